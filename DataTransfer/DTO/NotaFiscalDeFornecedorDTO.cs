namespace DataTransfer.DTO
{
    public class NotaFiscalDeFornecedorDTO
    {
        /// <summary>The supplier's CNPJ (00.000.000/0000-00) or CPF (000.000.000-00) with its punctuation; other texts as they are.</summary>
        public string CnpjCpfFormatadoDoFornecedor
        {
        get
        {
        var d = new string(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Where(CnpjCpfDoFornecedor ?? "", char.IsDigit)));
        if (d.Length == 14) return System.Convert.ToUInt64(d).ToString(@"00\.000\.000\/0000\-00");
        if (d.Length == 11) return System.Convert.ToUInt64(d).ToString(@"000\.000\.000\-00");
        return CnpjCpfDoFornecedor;
        }
        }
        public string DescricaoDaPesagem { get; set; }
        public string ChaveDeAcesso { get; set; }
        public string CnpjCpfDoFornecedor { get; set; }
        public DataTransfer.DTO.ConhecimentoDeTransporteDTO ConhecimentoDeTransporte { get; set; }
        public string Contabilizada { get; set; }
        public System.DateTime DataDeEmissao { get; set; }
        public System.DateTime DataDeEntrada { get; set; }
        public System.DateTime? DataDeVencimento { get; set; }
        public string DescricaoDaNotaDeDebito { get; set; }
        public int Id { get; set; }
        public int IdAnoAgricola { get; set; }
        public int? IdEmpresa { get; set; }
        public int IdFornecedor { get; set; }
        public int IdNotaDeDebito { get; set; }
        public int? IdPesagem { get; set; }
        public int IdTipoDeEntrada { get; set; }
        public int? IdUnidadeDeNegocio { get; set; }
        public string InformacoesComplementares { get; set; }
        public DataTransfer.DTO.ExtendedBindingList<DataTransfer.DTO.NotaFiscalDeFornecedorDTO.Item> Itens { get; set; }
        public DataTransfer.DTO.LancamentoContabilDTO LancamentoContabil { get; set; }
        public string NaturezaDaOperacao { get; set; }
        public string NomeDaEmpresa { get; set; }
        public string NomeDaUnidadeDeNegocio { get; set; }
        public string NomeDoFornecedor { get; set; }
        public string NomeFantasiaDoFornecedor { get; set; }
        public int NumeroNotaFiscal { get; set; }
        public string Observacao { get; set; }
        public decimal PercentagemTotalDasRetencoes { get; set; }
        public bool PossuiVinculoComOrdensDeCompraEmMoedaEstrangeira { get; set; }
        public DataTransfer.DTO.ExtendedBindingList<DataTransfer.DTO.NotaFiscalDeFornecedorDTO.Retencao> Retencoes { get; set; }
        public string SerieNotaFiscal { get; set; }
        public string SiglaDoEstadoDeDestino { get; set; }
        public string SiglaDoEstadoDeOrigem { get; set; }
        public string Tag1 { get; set; }
        public byte[] TimeStamp { get; set; }
        public string TipoDeOperacao { get; set; }
        public decimal ValorDaBaseDeCalculoDasRetencoes { get; set; }
        public decimal ValorDoDesconto { get; set; }
        public decimal ValorIntegrado { get; set; }
        public decimal ValorLiquido { get; set; }
        public decimal ValorTotalDasRetencoes { get; set; }
        public decimal ValorTotalDasRetencoesPersistidas { get; set; }
        public decimal ValorTotalDosProdutos { get; set; }
        public bool VerificarOrdemDeCompra { get; set; }

        public class Item
        {
            public int? CfopEntrada { get; set; }
            public int? CfopSaida { get; set; }
            public string CodigoDeFrota { get; set; }
            public System.DateTime DataDaNotaFiscal { get; set; }
            public string DescricaoDeItemDeImobilizado { get; set; }
            public string Destino { get; set; }
            public string Especialidade { get; set; }
            public string Especificacoes { get; set; }
            public bool GeraCreditoIcms { get; set; }
            public bool GeraCreditoIcmsSt { get; set; }
            public bool GeraCreditoIpi { get; set; }
            public int Id { get; set; }
            public int? IdCliente { get; set; }
            public int? IdItem { get; set; }
            public int? IdItemDeImobilizado { get; set; }
            public int? IdItemDeOrdemDeCompra { get; set; }
            public int? IdLocalDeArmazenagem { get; set; }
            public int? IdLocalDeArmazenagemDeOrigem { get; set; }
            public int? IdMoedaDaOrdemDeCompra { get; set; }
            public int IdNota { get; set; }
            public int? IdOrdemDeCompra { get; set; }
            public int? IdUnidade { get; set; }
            public int? IdUnidadeDeMedidaDaOrdemDeCompra { get; set; }
            public decimal LeituraHorimetro { get; set; }
            public string NomeDoLocalDeArmazenagem { get; set; }
            public string NumeroDoPedido { get; set; }
            public string NumeroESerieDaNotaFiscal { get; set; }
            public decimal Quantidade { get; set; }
            public decimal QuantidadeDescontos { get; set; }
            public decimal QuantidadeLiquida { get; set; }
            public byte[] TimeStamp { get; set; }
            public string UnidadeDeTrabalho { get; set; }
            public decimal Valor { get; set; }
            public decimal ValorAcrescimosEDescontos { get; set; }
            public decimal ValorDesconto { get; set; }
            public decimal ValorFinalLiquido { get; set; }
            public decimal ValorFrete { get; set; }
            public decimal ValorIcms { get; set; }
            public decimal ValorIcmsSt { get; set; }
            public decimal ValorIpi { get; set; }
            public decimal ValorLiquido { get; set; }
            public decimal ValorNaoReembolsavel { get; set; }
            public decimal ValorOutrasDespesas { get; set; }
            public decimal ValorRateioFrete { get; set; }
            public decimal ValorSeguro { get; set; }
            public decimal ValorUnitario { get; set; }
            public decimal ValorUnitarioMedioDaOrdemDeCompra { get; set; }
        }

        public class Retencao
        {
            public int Id { get; set; }
            public int IdNota { get; set; }
            public string NomeDoImposto { get; set; }
            public decimal Percentagem { get; set; }
            public byte[] TimeStamp { get; set; }
            public decimal Valor { get; set; }
        }
    }
}
