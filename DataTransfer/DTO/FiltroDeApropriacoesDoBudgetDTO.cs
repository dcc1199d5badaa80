namespace DataTransfer.DTO
{
    public class FiltroDeApropriacoesDoBudgetDTO
    {
        public bool IsConsiderarTransferencias { get; set; }
        public bool IsFiltrarContas { get; set; }
        public bool IsFiltrarContasCorrentes { get; set; }
        public bool IsFiltrarData { get; set; }
        public bool IsFiltrarEmpresas { get; set; }
    }
}
