namespace DataTransfer.DTO
{
    public class LogDTO
    {
    }
}
