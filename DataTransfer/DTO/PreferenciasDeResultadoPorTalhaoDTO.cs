namespace DataTransfer.DTO
{
    public class PreferenciasDeResultadoPorTalhaoDTO
    {
        public string CriterioDeApuracao { get; set; }
        public int IdMoeda { get; set; }
        public bool IsProducaoEstimada { get; set; }
        public string Ordem { get; set; }
    }
}
