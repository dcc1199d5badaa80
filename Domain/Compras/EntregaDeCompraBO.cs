/*
 * Ties a supplier-note item to a purchase-order item with the quantity delivered and its unit
 * price.
 */
namespace Domain.Compras
{
    public class EntregaDeCompraBO : BasicBO
    {
        public int IdItemDeNotaFiscalDeFornecedor { get; set; }
        public int IdItemDeOrdemDeCompra { get; set; }
        public decimal PrecoUnitario { get; set; }
        public decimal Quantidade { get; set; }
    }
}
