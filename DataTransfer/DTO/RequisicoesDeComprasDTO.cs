namespace DataTransfer.DTO
{
    public class RequisicoesDeComprasDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.RequisicoesDeComprasDTO.Item> Itens { get; set; }

        public class Item
        {
            public System.Collections.Generic.List<DataTransfer.DTO.RequisicoesDeComprasDTO.ItemDeImobilizadoVinculado> ItensDeImobilizadoVinculados { get; set; }
        }

        public class ItemDeImobilizadoVinculado
        {
        }
    }
}
