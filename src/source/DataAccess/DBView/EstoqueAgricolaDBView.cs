/*
 * Maps rows of view_estoqueAgricola to this class for LINQ to SQL reads; its seven properties
 * match ColheitaProjetadaDBView by name and type, less IdAnoAgricola and Safra.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace DataAccess.DBView
{
    [Table(Name = "view_estoqueAgricola")]
    public class EstoqueAgricolaDBView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdCultura { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDaCultura { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdUnidadeDeNegocio { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDaUnidadeDeNegocio { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdEmpresa { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDaEmpresa { get; set; }

        /// <summary>
        /// Quantidade is int in both views, so the two can be matched on IdCultura,
        /// IdUnidadeDeNegocio and IdEmpresa and compared without conversion.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int Quantidade { get; set; }
    }
}
