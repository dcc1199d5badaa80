/*
 * Fuel-fill filter that holds only a period, which is created with it.
 */
namespace DataTransfer.DTO
{
    public class FiltroAbastecimentosDeCombustiveisDTO
    {
        public PeriodoDTO Periodo { get; set; } = new PeriodoDTO();
    }
}
