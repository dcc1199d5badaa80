namespace DataTransfer.DTO
{
    public class FiltroDeAtivacoesDeCustosDTO
    {
    }
}
