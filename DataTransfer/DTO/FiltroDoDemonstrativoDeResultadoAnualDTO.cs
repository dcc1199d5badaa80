namespace DataTransfer.DTO
{
    public class FiltroDoDemonstrativoDeResultadoAnualDTO
    {
        public string CriterioDeApuracao { get; set; }
        public string Grau { get; set; }
        public int IdAnoAgricola { get; set; }
        public int IdCenario { get; set; }
        public int IdMoeda { get; set; }
        public System.Collections.Generic.List<int> IdsEmpresas { get; set; }
        public System.Collections.Generic.List<int> IdsUnidadesDeNegocio { get; set; }
        public bool IncluirLancamentosSemUnidadeDefinida { get; set; }
        public bool IncluirProjecaoDeResultadosAgricolas { get; set; }
        /// <summary>"Valor" or "Alfabética" orders the accounts inside each group; anything else keeps the chart's order.</summary>
        public string Ordem { get; set; }
    }
}
