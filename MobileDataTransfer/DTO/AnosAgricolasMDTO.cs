namespace MobileDataTransfer.DTO
{
    public class AnosAgricolasMDTO
    {
    }
}
