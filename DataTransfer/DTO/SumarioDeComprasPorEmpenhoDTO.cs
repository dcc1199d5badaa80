/*
 * Purchase totals for one IdEmpenho, split into parts and services and, within each, into invoices
 * (Notas) and orders (Ordens).
 */
namespace DataTransfer.DTO
{
    public class SumarioDeComprasPorEmpenhoDTO
    {
        public int IdEmpenho { get; set; }
        public decimal ValorNotasPecas { get; set; }
        public decimal ValorNotasServicos { get; set; }
        public decimal ValorOrdensPecas { get; set; }
        public decimal ValorOrdensServicos { get; set; }
    }
}
