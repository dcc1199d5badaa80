namespace DataTransfer.DTO
{
    public class FiltroDoLivroDiarioIRPFDTO
    {
    }
}
