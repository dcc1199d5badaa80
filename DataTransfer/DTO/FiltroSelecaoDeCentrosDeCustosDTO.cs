namespace DataTransfer.DTO
{
    public class FiltroSelecaoDeCentrosDeCustosDTO
    {
    }
}
