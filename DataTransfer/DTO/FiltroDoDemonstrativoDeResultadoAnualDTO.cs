namespace DataTransfer.DTO
{
    public class FiltroDoDemonstrativoDeResultadoAnualDTO
    {
        public string CriterioDeApuracao { get; set; }
        public string Grau { get; set; }
        public int IdAnoAgricola { get; set; }
        public int IdCenario { get; set; }
        public int IdMoeda { get; set; }
        public bool IncluirLancamentosSemUnidadeDefinida { get; set; }
        public bool IncluirProjecaoDeResultadosAgricolas { get; set; }
    }
}
