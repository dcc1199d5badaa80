namespace DataTransfer.DTO
{
    public class AdiantamentosAFornecedorDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.AdiantamentosAFornecedorDTO.Item> Itens { get; set; }

        public class Item
        {
            public string Historico { get; set; }
            public decimal Saldo { get; set; }
            public decimal? ValorCredito { get; set; }
            public decimal? ValorDebito { get; set; }
        }
    }
}
