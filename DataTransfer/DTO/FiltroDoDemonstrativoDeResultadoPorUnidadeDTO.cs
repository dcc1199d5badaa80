namespace DataTransfer.DTO
{
    public class FiltroDoDemonstrativoDeResultadoPorUnidadeDTO
    {
        public string CriterioDeApuracao { get; set; }
        public int IdCenario { get; set; }
        public int IdMoeda { get; set; }
        public bool IsIncluirProjecaoDeResultadosAgricolas { get; set; }
        public string Ordem { get; set; }
        public string Regime { get; set; }
    }
}
