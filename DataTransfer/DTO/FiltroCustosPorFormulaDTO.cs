/*
 * Formula-cost filter with one period, which is not created here and starts null.
 */
namespace DataTransfer.DTO
{
    public class FiltroCustosPorFormulaDTO
    {
        public PeriodoDTO Periodo { get; set; }
    }
}
