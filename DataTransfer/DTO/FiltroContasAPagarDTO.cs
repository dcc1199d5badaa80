namespace DataTransfer.DTO
{
    public class FiltroContasAPagarDTO
    {
    }
}
