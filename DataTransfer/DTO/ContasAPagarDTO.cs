namespace DataTransfer.DTO
{
    public class ContasAPagarDTO
    {
    }
}
