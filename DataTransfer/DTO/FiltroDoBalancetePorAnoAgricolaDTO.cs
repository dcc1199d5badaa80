namespace DataTransfer.DTO
{
    public class FiltroDoBalancetePorAnoAgricolaDTO
    {
        public int IdGrau { get; set; }
        public bool IncluirContasSemSaldo { get; set; }
    }
}
