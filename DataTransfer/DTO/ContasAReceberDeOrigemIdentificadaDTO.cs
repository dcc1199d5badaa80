namespace DataTransfer.DTO
{
    public class ContasAReceberDeOrigemIdentificadaDTO
    {

        public class Item
        {
        }
    }
}
