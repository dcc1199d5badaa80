using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class FiltroDoRelatorioDeFinanciamentosDTO
    {
        /// <summary>Period of the installments' due dates.</summary>
        public PeriodoDTO Periodo { get; set; } = new PeriodoDTO();
        /// <summary>Parts of the lender's name (any of them matches).</summary>
        public List<string> NomesDosFornecedores { get; set; } = new List<string>();
        public List<int> IdsEmpresas { get; set; } = new List<int>();
        /// <summary>Bank accounts the installments were paid from.</summary>
        public List<int> IdsContasCorrentes { get; set; } = new List<int>();
        /// <summary>How the lender collects the installments (the title's FormaDeCobranca).</summary>
        public List<string> FormasDeRecebimento { get; set; } = new List<string>();
    }
}
