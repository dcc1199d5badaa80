namespace DataTransfer.DTO
{
    public class ApropriacoesDoBudgetDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.ApropriacoesDoBudgetDTO.Item> Itens { get; set; }

        public class Item
        {
            public System.DateTime Data { get; set; }
            public string Descricao { get; set; }
            public int? IdContaCorrente { get; set; }
            public int? IdContaDoBudget { get; set; }
            public int IdEmpresa { get; set; }
            public int IdOrigem { get; set; }
            public int? IdTransferencia { get; set; }
            public string Natureza { get; set; }
            public string NomeDaContaCorrente { get; set; }
            public string NomeDaContaDoBudget { get; set; }
            public string NomeDoFavorecido { get; set; }
            public string Origem { get; set; }
            public decimal Valor { get; set; }
        }
    }
}
