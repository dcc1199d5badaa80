namespace DataTransfer.DTO
{
    public class FiltroDoRelatorioDeFinanciamentosDTO
    {
    }
}
