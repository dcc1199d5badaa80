namespace DataTransfer.DTO
{
    public class ContaContabilDTO
    {
    }
}
