/*
 * One row of the payables-by-supplier report: a supplier's payable title with its due date sits
 * beside display fields, a caption, a collapsed flag and flags marking group-summary and summary
 * rows.
 */
namespace DataTransfer.DTO
{
    public class ContasAPagarPorFornecedorDetailDTO
    {
        public int IdFornecedor { get; set; }
        public string NomeDoFornecedor { get; set; }
        public int IdContaAPagar { get; set; }
        public string Tipo { get; set; }
        public string NumeroDocumento { get; set; }
        public string NumeroParcela { get; set; }
        public System.DateTime? DataVencimento { get; set; }

        public string Caption { get; set; }
        public bool IsCollapsed { get; set; }
        public bool IsGroupSummary { get; set; }
        public bool IsSummary { get; set; }
        public decimal Valor { get; set; }
    }
}
