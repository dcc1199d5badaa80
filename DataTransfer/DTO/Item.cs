namespace DataTransfer.DTO
{
    public class Item
    {
        public string Caption { get; set; }
        public string CnpjDoFornecedor { get; set; }
        public System.DateTime? DataDoUltimoPagamento { get; set; }
        public System.DateTime DataEmissao { get; set; }
        public System.DateTime? DataVencimento { get; set; }
        public int Id { get; set; }
        public int IdClassificacao { get; set; }
        public int IdCliente { get; set; }
        public int IdContaAPagar { get; set; }
        public int IdEmpresa { get; set; }
        public int IdVariavel { get; set; }
        public bool IsCollapsed { get; set; }
        public bool IsDescontoFixado { get; set; }
        public bool IsGroupSummary { get; set; }
        public bool IsSummary { get; set; }
        public DataTransfer.DTO.ItemDeImobilizadoDTO ItemDeImobilizado { get; set; }
        public decimal Leitura { get; set; }
        public string NomeDaEmpresa { get; set; }
        public string NomeDaVariavel { get; set; }
        public string NomeDoCliente { get; set; }
        public string NomeDoFornecedor { get; set; }
        public string NumeroDocumento { get; set; }
        public string NumeroDoPedido { get; set; }
        public string NumeroParcela { get; set; }
        public decimal PercentagemDesconto { get; set; }
        public int QuantidadeBase { get; set; }
        public int QuantidadeDesconto { get; set; }
        public decimal Valor { get; set; }
        public decimal ValorAguardandoAutorizacao { get; set; }
        public decimal ValorAguardandoEncaminhamento { get; set; }
        public decimal ValorBrutoNotasFiscais { get; set; }
        public decimal ValorFaturado { get; set; }
        public decimal ValorFaturamentoAutorizado { get; set; }
        public decimal ValorLiquidoNotasFiscais { get; set; }
        public decimal ValorPago { get; set; }
        public decimal ValorPrincipal { get; set; }
        public decimal ValorRecebido { get; set; }
        public decimal ValorRecebidoPorAdiantamento { get; set; }
    }
}
