/*
 * Totals for reconciling one supplier: write-offs, payables, payments and provisions.
 */
namespace DataTransfer.DTO
{
    public class ConciliacaoDeFornecedorDTO
    {
        public decimal Baixas { get; set; }
        public decimal ContasAPagar { get; set; }
        public int IdFornecedor { get; set; }
        public decimal Pagamentos { get; set; }
        public decimal Provisoes { get; set; }
    }
}
