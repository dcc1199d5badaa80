namespace DataTransfer.DTO
{
    public class AtivacoesDeCustosDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.AtivacoesDeCustosDTO.Item> Itens { get; set; }

        public class Item
        {
        }
    }
}
