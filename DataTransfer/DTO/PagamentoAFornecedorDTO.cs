/*
 * A plain data row with no behaviour. IsCollapsed, IsGroupSummary and IsSummary are only stored
 * here, so the code that builds the rows sets them.
 */
namespace DataTransfer.DTO
{
    /// <summary>A payment to a supplier, or the summary row (IsGroupSummary) of one supplier's payments.</summary>
    public class PagamentoAFornecedorDTO
    {
        public string Caption { get; set; }
        public System.DateTime Data { get; set; }
        /// <summary>
        /// DataVencimento, IdContaAPagar and IdFornecedor are nullable, so a summary row can leave
        /// them null.
        /// </summary>
        public System.DateTime? DataVencimento { get; set; }
        public int? IdContaAPagar { get; set; }
        public int? IdFornecedor { get; set; }
        public bool IsCollapsed { get; set; }
        public bool IsGroupSummary { get; set; }
        public bool IsSummary { get; set; }
        public string NomeDaContaCorrente { get; set; }
        public string NomeDaEmpresa { get; set; }
        public string NomeDoFornecedor { get; set; }
        public string NumeroDoDocumento { get; set; }
        public string NumeroNotaFiscal { get; set; }
        public string Origem { get; set; }
        public string Situacao { get; set; }
        public decimal Valor { get; set; }
    }
}
