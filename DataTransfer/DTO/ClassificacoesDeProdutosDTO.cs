namespace DataTransfer.DTO
{
    public class ClassificacoesDeProdutosDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.ClassificacoesDeProdutosDTO.Item> Itens { get; set; }

        public class Item
        {
        }
    }
}
