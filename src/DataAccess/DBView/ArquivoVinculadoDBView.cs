/*
 * Maps rows of the view view_arquivoVinculado to objects that LINQ to SQL fills by matching each
 * property to the column of the same name. No primary key is declared, so the DataContext can read
 * these rows but cannot insert, update or delete them.
 */
namespace DataAccess.DBView
{
    using System;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name = "view_arquivoVinculado")]
    public class ArquivoVinculadoDBView
    {

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int Id { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Nome { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Extensao { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdTipo { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int Tamanho { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdUsuario { get; set; }

        /// <summary>
        /// A NULL in this column fails materialization, since DateTime here is not nullable.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime ArquivadoEm { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Origem { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdOrigem { get; set; }
    }
}
