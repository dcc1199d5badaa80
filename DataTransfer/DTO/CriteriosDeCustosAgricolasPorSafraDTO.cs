namespace DataTransfer.DTO
{
    public class CriteriosDeCustosAgricolasPorSafraDTO
    {
        public string CriterioDeApuracao { get; set; }
        public bool IncluirContasSemMovimentacao { get; set; }
        public bool IsProducaoEstimada { get; set; }
        /// <summary>"Valor total", "Valor por unidade de área" or "Valor por unidade produzida".</summary>
        public string Metrica { get; set; }
    }
}
