namespace DataTransfer.DTO
{
    public class ContaIRPFDTO
    {
    }
}
