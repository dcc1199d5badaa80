/*
 * Read-only LINQ to SQL mapping of view_ultimaEntregaDeCompraPorRequisicao, pairing a purchase
 * requisition id with a delivery date. The date is non-nullable, so rows with a NULL date fail to
 * load.
 */
namespace DataAccess.DBView
{
    using System;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name = "view_ultimaEntregaDeCompraPorRequisicao")]
    public class UltimaEntregaDeCompraPorRequisicaoDBView
    {

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdRequisicaoDeCompra { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime DataDeEntrega { get; set; }
    }
}
