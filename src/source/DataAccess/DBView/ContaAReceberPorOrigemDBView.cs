/*
 * Maps rows of view_contaAReceberPorOrigem to Origem, IdOrigem and ValorPrincipal for LINQ to SQL
 * reads.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace DataAccess.DBView
{
    [Table(Name = "view_contaAReceberPorOrigem")]
    public class ContaAReceberPorOrigemDBView
    {
        /// <summary>
        /// Filter on Origem and IdOrigem together, because nothing in the mapping makes IdOrigem
        /// unique on its own.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Origem { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdOrigem { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorPrincipal { get; set; }
    }
}
