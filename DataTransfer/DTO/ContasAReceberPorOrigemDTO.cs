namespace DataTransfer.DTO
{
    public class ContasAReceberPorOrigemDTO
    {

        public class Item
        {
        }
    }
}
