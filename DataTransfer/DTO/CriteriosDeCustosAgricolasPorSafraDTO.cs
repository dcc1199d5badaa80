namespace DataTransfer.DTO
{
    public class CriteriosDeCustosAgricolasPorSafraDTO
    {
        public string CriterioDeApuracao { get; set; }
        public bool IncluirContasSemMovimentacao { get; set; }
        public bool IsProducaoEstimada { get; set; }
    }
}
