namespace DataTransfer.DTO
{
    public class AdiantamentosDeClienteDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.AdiantamentosDeClienteDTO.Item> Itens { get; set; }

        public class Item
        {
            public string Descricao { get; set; }
            public bool IsSaldoInicial { get; set; }
            public int ValorDebito { get; set; }
            public int ValorSaldo { get; set; }
        }
    }
}
