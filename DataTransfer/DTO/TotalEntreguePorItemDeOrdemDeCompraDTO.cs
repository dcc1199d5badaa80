/*
 * For one purchase-order item, the quantity ordered beside the quantity delivered.
 */
namespace DataTransfer.DTO
{
    public class TotalEntreguePorItemDeOrdemDeCompraDTO
    {
        public int IdItemDeOrdem { get; set; }
        public decimal QuantidadeEntregue { get; set; }
        public decimal QuantidadePedida { get; set; }
    }
}
