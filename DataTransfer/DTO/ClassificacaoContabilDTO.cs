namespace DataTransfer.DTO
{
    public class ClassificacaoContabilDTO
    {
        public int IdEmpresa { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.ClassificacaoContabilDTO.Item> Itens { get; set; }

        public class Item
        {
        }
    }
}
