namespace Domain.Estoques
{
    public class FichaDeEstoqueBO
    {
        public System.Collections.Generic.List<Domain.Estoques.FichaDeEstoqueBO.Item> Itens { get; set; }
        public System.DateTime DataInicial { get; set; }
        public int IdItemDeEstoque { get; set; }
        public int IdLocalDeArmazenagem { get; set; }
        public string NumeroDoLote { get; set; }
        public decimal QuantidadeInicial { get; set; }
        public decimal ValorInicial { get; set; }

        public class Chave
        {
            public int IdItemDeEstoque { get; set; }
            public int IdLocalDeArmazenagem { get; set; }
            public string NumeroDoLote { get; set; }
        }

        public class Item
        {
            public decimal ValorOriginalMovimento { get; set; }
            public decimal ValorMovimento { get; set; }
            public decimal QuantidadeMovimento { get; set; }
            public string NumeroDocumento { get; set; }
            public decimal? NumeroDeVolumes { get; set; }
            public int? IdUnidadeDeVolume { get; set; }
            public int? IdUnidadeDeMedida { get; set; }
            public int? IdPesagem { get; set; }
            public string Historico { get; set; }
            public string Origem { get; set; }
            public string NumeroDoLote { get; set; }
            public string Natureza { get; set; }
            public decimal Multiplo { get; set; }
            public int IdUsuario { get; set; }
            public int IdOrigem { get; set; }
            public int IdItemDeEstoque { get; set; }
            public int IdLocalDeArmazenagem { get; set; }
            public int Id { get; set; }
            public System.DateTime DataReferencia { get; set; }
            public System.DateTime DataEHora { get; set; }
        }
    }
}
