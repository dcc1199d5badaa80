/*
 * Budget-appropriation filter by accounts, checking accounts, companies and date, each turned on
 * by its Is flag, and the lists and the period start created. IsConsiderarTransferencias has no
 * matching list and only says whether transfers count.
 */
namespace DataTransfer.DTO
{
    public class FiltroDeApropriacoesDoBudgetDTO
    {
        public System.Collections.Generic.List<int> IdsContas { get; set; } = new System.Collections.Generic.List<int>();
        public System.Collections.Generic.List<int> IdsContasCorrentes { get; set; } = new System.Collections.Generic.List<int>();
        public System.Collections.Generic.List<int> IdsEmpresas { get; set; } = new System.Collections.Generic.List<int>();
        public PeriodoDTO Periodo { get; set; } = new PeriodoDTO();
        public bool IsConsiderarTransferencias { get; set; }
        public bool IsFiltrarContas { get; set; }
        public bool IsFiltrarContasCorrentes { get; set; }
        public bool IsFiltrarData { get; set; }
        public bool IsFiltrarEmpresas { get; set; }
    }
}
