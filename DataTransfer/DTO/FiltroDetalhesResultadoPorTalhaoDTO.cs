/*
 * Pins one cost centre and one ledger account for a plot-result detail.
 */
namespace DataTransfer.DTO
{
    public class FiltroDetalhesResultadoPorTalhaoDTO
    {
        public int IdCentroDeCustos { get; set; }
        public int IdContaContabil { get; set; }
    }
}
