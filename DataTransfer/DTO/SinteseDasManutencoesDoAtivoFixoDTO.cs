namespace DataTransfer.DTO
{
    public class SinteseDasManutencoesDoAtivoFixoDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.SinteseDasManutencoesDoAtivoFixoDTO.Item> Itens { get; set; }

        public class Item
        {
        }
    }
}
