namespace DataTransfer.DTO
{
    public class ObrigacoesDTO
    {

        public class Item
        {
        }
    }
}
