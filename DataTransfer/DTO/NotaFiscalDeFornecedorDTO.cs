using System.Linq;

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
        /// <summary>Whether any item comes from a purchase order in a foreign currency.</summary>
        public bool PossuiVinculoComOrdensDeCompraEmMoedaEstrangeira => Itens != null && Itens.Any(i => i.IdMoedaDaOrdemDeCompra.HasValue);
        /// <summary>The items' value in the currency of their purchase orders (CalculaValorEmMoedaEstrangeira).</summary>
        public decimal ValorEmMoedaEstrangeira { get; set; }
        /// <summary>What is still to be tied to accounts payable: the net value, less the taxes withheld and what is already integrated.</summary>
        public decimal SaldoAIntegrarComFinanceiro => ValorLiquido - ValorTotalDasRetencoes - ValorIntegrado;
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
            public decimal ValorEmMoedaEstrangeira { get; set; }
            public DataTransfer.DTO.ClassificacaoContabilDTO ClassificacaoContabil { get; set; }
        }

        /// <summary>
        /// Values each item tied to a foreign-currency purchase order at the order's average unit price: the item's quantity,
        /// converted into the order's unit of measure (through the units' multiples of a common basic unit, or their factors to kg),
        /// times that price (zero where the units have no conversion); the note's value is the items' sum.
        /// </summary>
        public void CalculaValorEmMoedaEstrangeira(System.Collections.Generic.List<DataTransfer.DTO.UnidadeDeMedidaDTO> unidadesDeMedida)
        {
            var unidades = unidadesDeMedida.ToDictionary(u => u.Id);
            foreach (var item in Itens.Where(i => i.IdMoedaDaOrdemDeCompra.HasValue))
                item.ValorEmMoedaEstrangeira = System.Math.Round(item.Quantidade * FatorDeConversao(unidades, item.IdUnidade, item.IdUnidadeDeMedidaDaOrdemDeCompra) * item.ValorUnitarioMedioDaOrdemDeCompra, 2);
            ValorEmMoedaEstrangeira = Itens.Sum(i => i.ValorEmMoedaEstrangeira);
        }

        private static decimal FatorDeConversao(System.Collections.Generic.Dictionary<int, DataTransfer.DTO.UnidadeDeMedidaDTO> unidades, int? de, int? para)
        {
            if (de == null || para == null || de == para || !unidades.TryGetValue(de.Value, out var origem) || !unidades.TryGetValue(para.Value, out var destino)) return 1;
            if ((origem.IdUnidadeBasica ?? origem.Id) == (destino.IdUnidadeBasica ?? destino.Id)) return (origem.Multiplo == 0 ? 1 : origem.Multiplo) / (destino.Multiplo == 0 ? 1 : destino.Multiplo);
            if (origem.FatorDeConversaoParaKg > 0 && destino.FatorDeConversaoParaKg > 0) return origem.FatorDeConversaoParaKg.Value / destino.FatorDeConversaoParaKg.Value;
            return 0; // units with no conversion between them: the item is not valued
        }

        /// <summary>One withholding per tax that has withholdings, in their order: the note's own where it has one, else an empty one.</summary>
        public void MergeRetencoes(System.Collections.Generic.IEnumerable<string> nomesDeImpostos)
        {
            var existentes = Retencoes ?? new DataTransfer.DTO.ExtendedBindingList<Retencao>();
            Retencoes = new DataTransfer.DTO.ExtendedBindingList<Retencao>(nomesDeImpostos.Select(nome =>
                existentes.FirstOrDefault(r => r.NomeDoImposto == nome) ?? new Retencao { IdNota = Id, NomeDoImposto = nome }).ToList());
        }

        /// <summary>
        /// Each item's accounting classification, from the debit partidas of the note's entry: the partidas tied to the item
        /// ("Item NF Fornecedor"); else an untied partida of the item's value; else all untied partidas when they add up to it;
        /// and a single untied partida left that adds up to the items still unclassified is shared among those not bound for stock.
        /// Without an entry, each item gets one line to be classified, of its net value.
        /// </summary>
        public void CarregaClassificacoesContabeis()
        {
            var fabrica = new DataTransfer.DTO.ClassificacaoContabilFactory();
            var idEmpresa = IdEmpresa.GetValueOrDefault();
            var debitos = (LancamentoContabil?.Partidas ?? new System.ComponentModel.BindingList<LancamentoContabilDTO.Partida>()).Where(p => p.ValorDebito.HasValue).ToList();
            if (!debitos.Any())
            {
                foreach (var item in Itens) item.ClassificacaoContabil = fabrica.Cria(item.ValorLiquido);
                return;
            }
            var vinculadas = debitos.Where(p => p.TipoDeVinculo == "Item NF Fornecedor" && p.IdVinculo.HasValue).ToLookup(p => p.IdVinculo.Value);
            var semVinculo = debitos.Where(p => !p.IdVinculo.HasValue).ToList();
            foreach (var item in Itens)
            {
                var doValor = semVinculo.FirstOrDefault(d => d.ValorDebito.Value == item.ValorLiquido || d.ValorDebito.Value == item.Valor);
                if (vinculadas.Contains(item.Id)) item.ClassificacaoContabil = fabrica.Cria(idEmpresa, vinculadas[item.Id]);
                else if (doValor != null) { item.ClassificacaoContabil = fabrica.Cria(idEmpresa, doValor); semVinculo.Remove(doValor); }
                else if (semVinculo.Any() && semVinculo.Sum(d => d.ValorDebito.Value) == item.ValorLiquido) { item.ClassificacaoContabil = fabrica.Cria(idEmpresa, semVinculo.ToList()); semVinculo.Clear(); }
            }
            var semClassificacao = Itens.Where(i => i.ClassificacaoContabil == null).ToList();
            if (semVinculo.Count != 1 || !semClassificacao.Any() || semVinculo[0].ValorDebito.Value != semClassificacao.Sum(i => i.ValorLiquido)) return;
            foreach (var item in semClassificacao.Where(i => i.Destino != "Estoque"))
                item.ClassificacaoContabil = fabrica.Cria(idEmpresa, semVinculo[0], item.ValorLiquido);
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
