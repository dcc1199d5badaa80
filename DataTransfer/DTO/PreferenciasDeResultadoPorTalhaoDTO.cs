namespace DataTransfer.DTO
{
    public class PreferenciasDeResultadoPorTalhaoDTO
    {
        public string CriterioDeApuracao { get; set; }
        public int IdMoeda { get; set; }
        public bool IsProducaoEstimada { get; set; }
        /// <summary>"Valor total", "Valor por unidade de área" or "Valor por unidade produzida".</summary>
        public string Metrica { get; set; }
        public string Ordem { get; set; }
    }
}
