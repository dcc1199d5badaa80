/*
 * Realized cash flow between two dates for chosen companies and bank accounts, laid out by grade,
 * interval and ordering.
 */
namespace DataTransfer.DTO
{
    public class FiltroDoFluxoDeCaixaRealizadoDTO
    {
        public System.DateTime DataFinal { get; set; }
        public System.DateTime DataInicial { get; set; }
        public string Ordem { get; set; }
        /// <summary>"Analítico", "Sintético" or "Analítico sem hierarquia".</summary>
        public string Grau { get; set; }
        /// <summary>"IntervaloDiario", "IntervaloSemanal", "IntervaloQuinzenal", "IntervaloMensal" or "IntervaloAnual".</summary>
        public string Intervalo { get; set; }
        /// <summary>
        /// Both lists start empty rather than null; Grau and Intervalo, by contrast, start null
        /// until set.
        /// </summary>
        public System.Collections.Generic.List<int> IdsEmpresas { get; set; } = new System.Collections.Generic.List<int>();
        public System.Collections.Generic.List<int> IdsContasCorrentes { get; set; } = new System.Collections.Generic.List<int>();
    }
}
