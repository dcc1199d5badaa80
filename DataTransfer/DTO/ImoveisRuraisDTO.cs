namespace DataTransfer.DTO
{
    public class ImoveisRuraisDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.ImoveisRuraisDTO.Item> Itens { get; set; }

        public class Item
        {
        }
    }
}
