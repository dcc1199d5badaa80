namespace DataTransfer.DTO
{
    public class LogEstoqueDTO
    {
    }
}
