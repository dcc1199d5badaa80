namespace DataTransfer.DTO
{
    public class ReciboDeServicosDTO
    {

        public class Item
        {
        }
    }
}
