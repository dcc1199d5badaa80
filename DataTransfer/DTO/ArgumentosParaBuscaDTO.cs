namespace DataTransfer.DTO
{
    public class ArgumentosParaBuscaDTO
    {
    }
}
