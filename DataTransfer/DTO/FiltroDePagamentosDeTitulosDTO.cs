using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class FiltroDePagamentosDeTitulosDTO
    {
        /// <summary>Payment dates; each end counts only when its Considerar… flag is set.</summary>
        public PeriodoDTO Periodo { get; set; } = new PeriodoDTO();
        /// <summary>Companies (none: every company the user may see).</summary>
        public List<int> IdsEmpresas { get; set; } = new List<int>();
        public List<int> IdsContasCorrentes { get; set; } = new List<int>();
        public List<int> IdsFornecedores { get; set; } = new List<int>();
    }
}
