/*
 * Maps rows of View_ContaPagaDeOrdemDeCompra to IdOrdem and ValorPago pairs for LINQ to SQL reads.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace DataAccess.DBView
{
    [Table(Name = "View_ContaPagaDeOrdemDeCompra")]
    public class ContaPagaDeOrdemDeCompraDBView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdOrdem { get; set; }

        /// <summary>
        /// This is decimal, but Valor in ContaAPagarDeOrdemDeCompraDBView is int, so convert before
        /// comparing.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorPago { get; set; }
    }
}
