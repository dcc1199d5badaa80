namespace DataTransfer.DTO
{
    public class CollectionHelper
    {
    }
}
