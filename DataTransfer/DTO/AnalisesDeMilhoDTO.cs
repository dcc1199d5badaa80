namespace DataTransfer.DTO
{
    public class AnalisesDeMilhoDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.AnalisesDeMilhoDTO.Item> Itens { get; set; }

        public class Item
        {
        }
    }
}
