namespace DataTransfer.DTO
{
    public class InventarioDeRacoesEmGranjaDTO
    {
        public int Ano { get; set; }
        public System.DateTime DataFinal { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.InventarioDeRacoesEmGranjaDTO.Item> Itens { get; set; }
        public int Mes { get; set; }

        public class Item
        {
            public int Consumo { get; set; }
            public int Entradas { get; set; }
            public int OutrasSaidas { get; set; }
            public int SaldoAnterior { get; set; }
        }
    }
}
