namespace DataTransfer.DTO
{
    public class FiltroDeAnalisesDeMilhoDTO
    {
    }
}
