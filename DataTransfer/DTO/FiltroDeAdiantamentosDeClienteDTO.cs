/*
 * Advances of one client at one company, optionally limited to a period that starts created.
 */
namespace DataTransfer.DTO
{
    public class FiltroDeAdiantamentosDeClienteDTO
    {
        public int IdEmpresa { get; set; }
        public int IdCliente { get; set; }
        public bool IsFiltrarPeriodo { get; set; }
        public PeriodoDTO Periodo { get; set; } = new PeriodoDTO();
    }
}
