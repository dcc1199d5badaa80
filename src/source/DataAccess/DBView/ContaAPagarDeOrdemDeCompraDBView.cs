/*
 * Maps rows of View_ContaAPagarDeOrdemDeCompra to IdOrdem and Valor pairs for LINQ to SQL reads.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace DataAccess.DBView
{
    [Table(Name = "View_ContaAPagarDeOrdemDeCompra")]
    public class ContaAPagarDeOrdemDeCompraDBView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdOrdem { get; set; }

        /// <summary>
        /// Valor is int here, while the other value columns in these views are decimal.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int Valor { get; set; }
    }
}
