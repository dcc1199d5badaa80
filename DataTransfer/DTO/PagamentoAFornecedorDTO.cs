namespace DataTransfer.DTO
{
    public class PagamentoAFornecedorDTO
    {
        public bool IsCollapsed { get; set; }
        public bool IsGroupSummary { get; set; }
        public bool IsSummary { get; set; }
    }
}
