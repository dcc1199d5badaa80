/*
 * Read-only LINQ to SQL mapping of view_contagemDeAnotacoes: each row pairs a link id and an
 * object id with a count, matched to columns by property name.
 */
namespace DataAccess.DBView
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name = "view_contagemDeAnotacoes")]
    public class ContagemDeAnotacoesDBView
    {

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdVinculo { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdObjeto { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int Quantidade { get; set; }
    }
}
