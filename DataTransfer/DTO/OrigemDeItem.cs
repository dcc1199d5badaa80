namespace DataTransfer.DTO
{
    public class OrigemDeItem
    {
    }
}
