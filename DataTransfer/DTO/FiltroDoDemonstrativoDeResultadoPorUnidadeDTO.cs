/*
 * Result statement per business unit between two dates, with scenario, currency, regime,
 * criterion, grade and ordering.
 */
namespace DataTransfer.DTO
{
    public class FiltroDoDemonstrativoDeResultadoPorUnidadeDTO
    {
        public string CriterioDeApuracao { get; set; }
        public System.DateTime DataFinal { get; set; }
        public System.DateTime DataInicial { get; set; }
        /// <summary>"Analítico", "Sintético" or "Analítico sem hierarquia".</summary>
        public string Grau { get; set; }
        public int IdCenario { get; set; }
        public int IdMoeda { get; set; }
        /// <summary>
        /// Both id lists start null, unlike the lists that other filters create up front, so check
        /// them before adding.
        /// </summary>
        public System.Collections.Generic.List<int> IdsEmpresas { get; set; }
        public System.Collections.Generic.List<int> IdsUnidadesDeNegocio { get; set; }
        public bool IsIncluirProjecaoDeResultadosAgricolas { get; set; }
        public string Ordem { get; set; }
        public string Regime { get; set; }
    }
}
