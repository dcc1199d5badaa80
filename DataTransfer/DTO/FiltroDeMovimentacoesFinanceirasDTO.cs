/*
 * One account, a period that starts null, and a grouping-by-reconciliation switch.
 */
namespace DataTransfer.DTO
{
    public class FiltroDeMovimentacoesFinanceirasDTO
    {
        public bool AgruparPorConciliacao { get; set; }
        public int IdConta { get; set; }
        public PeriodoDTO Periodo { get; set; }
    }
}
