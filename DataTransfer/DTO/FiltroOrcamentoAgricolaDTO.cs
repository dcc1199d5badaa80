/*
 * Agricultural budget for one year, ledger account and crop season.
 */
namespace DataTransfer.DTO
{
    public class FiltroOrcamentoAgricolaDTO
    {
        public int IdAnoAgricola { get; set; }
        public int IdContaContabil { get; set; }
        public string Safra { get; set; }
    }
}
