/*
 * Defines a supplier invoice as a plain data carrier. It holds the header with parties, dates and
 * totals, the lines with their tax bases, rates and amounts, and nested types for withholdings,
 * referenced notes and financial integrations. Every total and per-line value is an ordinary
 * stored property, so whoever fills the object must keep them consistent. The child types point
 * back to the note through IdNota. The collections start empty rather than null, so code can add
 * to them or loop over them on a new instance.
 */
using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    /// <summary>Uma nota fiscal de compra (de fornecedor) como os leitores a entregam: dados da nota, do fornecedor e do remetente,
    /// itens com as classificações contábeis, retenções, notas referenciadas, integrações com o financeiro e o conhecimento de transporte.</summary>
    public class NotaFiscalDeCompraDTO
    {
        public int Id { get; set; }
        /// <summary>
        /// A byte array kept as given; Item and Retencao carry their own.
        /// </summary>
        public byte[] TimeStamp { get; set; }
        /// <summary>
        /// The number is an int while the series is a string, so leading zeros in the number are
        /// not kept.
        /// </summary>
        public int NumeroNotaFiscal { get; set; }
        public string SerieNotaFiscal { get; set; }
        public string ChaveDeAcesso { get; set; }
        public string CodigoDocumentoFiscalIcms { get; set; }
        /// <summary>
        /// The issue and entry dates are not nullable and read as default(DateTime) when unset,
        /// whereas the due date stays null.
        /// </summary>
        public DateTime DataDeEmissao { get; set; }
        public DateTime DataDeEntrada { get; set; }
        public DateTime? DataDeVencimento { get; set; }
        /// <summary>
        /// Both the id and the EmpresaDTO object are carried, and nothing here keeps them in step.
        /// </summary>
        public int? IdEmpresa { get; set; }
        public EmpresaDTO Empresa { get; set; }
        public int? IdInscricaoEstadual { get; set; }
        public string NumeroDaInscricaoEstadual { get; set; }
        public int? IdUnidadeDeNegocio { get; set; }
        public string NomeDaUnidadeDeNegocio { get; set; }
        /// <summary>
        /// Not nullable, so an unset harvest year reads as 0.
        /// </summary>
        public int IdAnoAgricola { get; set; }
        public string NomeDoAnoAgricola { get; set; }
        public int IdTipoDeEntrada { get; set; }
        public string TipoDeOperacao { get; set; }
        public string NaturezaDaOperacao { get; set; }
        public int? ModalidadeFrete { get; set; }
        public string SiglaDoEstadoDeDestino { get; set; }
        public string Observacao { get; set; }
        public string InformacoesComplementares { get; set; }
        public string Tag1 { get; set; }
        public bool VerificarOrdemDeCompra { get; set; }
        public string Contabilizada { get; set; }
        public LancamentoContabilDTO LancamentoContabil { get; set; }

        /// <summary>
        /// Not nullable, so an unset supplier reads as 0; the supplier's name, trade name, document
        /// and state registration are copied beside it.
        /// </summary>
        public int IdFornecedor { get; set; }
        public string NomeDoFornecedor { get; set; }
        public string NomeFantasiaDoFornecedor { get; set; }
        public string CnpjCpfDoFornecedor { get; set; }
        public string InscricaoEstadualDoFornecedor { get; set; }
        public string CepRemetente { get; set; }
        public string CodigoIbgeDoMunicipioDoRemetente { get; set; }
        public string NomeDoMunicipioDoRemetente { get; set; }
        public string SiglaDoEstadoDoRemetente { get; set; }
        /// <summary>
        /// Only the sender's id is nullable; both CNPJ and CPF strings exist, and nothing here
        /// decides which one is filled.
        /// </summary>
        public int? IdRemetente { get; set; }
        public string NomeRemetente { get; set; }
        public string CnpjRemetente { get; set; }
        public string CpfRemetente { get; set; }
        public string InscricaoEstadualRemetente { get; set; }

        /// <summary>
        /// Not nullable, so a note with no debit note reads as 0, while the weighing and file links
        /// use null.
        /// </summary>
        public int IdNotaDeDebito { get; set; }
        public string DescricaoDaNotaDeDebito { get; set; }
        public int? IdPesagem { get; set; }
        public string DescricaoDaPesagem { get; set; }
        public int? IdArquivoPdf { get; set; }
        public int? IdArquivoRSE { get; set; }
        public int? IdArquivoXml { get; set; }

        /// <summary>
        /// These totals are stored, not derived; for example, ValorLiquido is not computed here
        /// from ValorTotalDosProdutos minus ValorDoDesconto.
        /// </summary>
        public decimal ValorTotalDosProdutos { get; set; }
        public decimal ValorDoDesconto { get; set; }
        public decimal ValorLiquido { get; set; }
        public decimal ValorLiquidoDosItens { get; set; }
        public decimal ValorImpostosARecuperar { get; set; }
        public decimal ValorIntegrado { get; set; }
        public decimal ValorTotalDasRetencoesPersistidas { get; set; }

        /// <summary>
        /// Separate accounting classifications for the discount and for the credit, each null until
        /// set.
        /// </summary>
        public ClassificacaoContabilDTO ClassificacaoContabilDoDesconto { get; set; }
        public ClassificacaoContabilDTO ClassificacaoContabilDoCredito { get; set; }
        public ConhecimentoDeTransporteDTO ConhecimentoDeTransporte { get; set; }
        /// <summary>
        /// Starts as an empty ExtendedBindingList, unlike the List-typed collections below.
        /// </summary>
        public ExtendedBindingList<Item> Itens { get; set; } = new ExtendedBindingList<Item>();
        /// <summary>
        /// Starts as a new object whose Itens list is also empty, so Retencoes.Itens can be read on
        /// a fresh note.
        /// </summary>
        public RetencoesDeImpostos Retencoes { get; set; } = new RetencoesDeImpostos();
        public List<NotaReferenciada> NotasReferenciadas { get; set; } = new List<NotaReferenciada>();
        public List<Integracao> Integracoes { get; set; } = new List<Integracao>();

        /// <summary>
        /// One line of the note; IdNota points back to it, and the note's date and its number with
        /// series are repeated here.
        /// </summary>
        public class Item
        {
            public int Id { get; set; }
            public byte[] TimeStamp { get; set; }
            public int IdNota { get; set; }
            public DateTime DataDaNotaFiscal { get; set; }
            public string NumeroESerieDaNotaFiscal { get; set; }
            /// <summary>
            /// Nullable, so a line can exist without a stock item reference.
            /// </summary>
            public int? IdItem { get; set; }
            public string NomeDoItemDeEstoque { get; set; }
            public string CodigoDoProduto { get; set; }
            public string CodigoNcmDoProduto { get; set; }
            public string CodigoExcecaoIpiDoProduto { get; set; }
            public string GTINDoProduto { get; set; }
            public string Cest { get; set; }
            public string OrigemMercadoria { get; set; }
            public int? IdContaEstoque { get; set; }
            public int? IdContaCustoDespesa { get; set; }
            public int? IdClassificacaoDeProduto { get; set; }
            public ClassificacaoDeProdutoDTO ClassificacaoDoProduto { get; set; }
            public ClassificacaoContabilDTO ClassificacaoContabil { get; set; }
            public ItemDeImobilizadoDTO ItemDeImobilizado { get; set; }
            public string Destino { get; set; }
            public string Especificacoes { get; set; }
            public int? IdCliente { get; set; }
            /// <summary>
            /// The entry and exit CFOPs are nullable ints, kept apart from the entry CFOP's
            /// description text.
            /// </summary>
            public int? CfopEntrada { get; set; }
            public string DescricaoCfopEntrada { get; set; }
            public int? CfopSaida { get; set; }
            public int? IdUnidade { get; set; }
            public string AbreviaturaDaUnidade { get; set; }
            /// <summary>
            /// Nullable, so a missing factor is distinguishable from a factor of zero.
            /// </summary>
            public decimal? FatorDeConversaoParaKg { get; set; }
            public int? IdLocalDeArmazenagem { get; set; }
            public string NomeDoLocalDeArmazenagem { get; set; }
            public int? IdLocalDeArmazenagemDeOrigem { get; set; }
            public string NomeDoLocalDeArmazenagemDeOrigem { get; set; }
            public string NumeroDoLote { get; set; }
            /// <summary>
            /// The purchase-order links and the order's currency and unit are nullable, while the
            /// order's average unit value is a plain decimal that reads 0 when unset.
            /// </summary>
            public int? IdOrdemDeCompra { get; set; }
            public int? IdItemDeOrdemDeCompra { get; set; }
            public string NumeroDoPedido { get; set; }
            public int? IdMoedaDaOrdemDeCompra { get; set; }
            public int? IdUnidadeDeMedidaDaOrdemDeCompra { get; set; }
            public decimal ValorUnitarioMedioDaOrdemDeCompra { get; set; }
            /// <summary>
            /// Gross, discounted and net quantities are stored separately, and nothing here derives
            /// the net quantity from the other two.
            /// </summary>
            public decimal Quantidade { get; set; }
            public decimal QuantidadeDescontos { get; set; }
            public decimal QuantidadeLiquida { get; set; }
            public decimal ValorUnitario { get; set; }
            public decimal Valor { get; set; }
            public decimal ValorDesconto { get; set; }
            public decimal ValorAcrescimosEDescontos { get; set; }
            public decimal ValorFrete { get; set; }
            public decimal ValorRateioFrete { get; set; }
            public decimal ValorSeguro { get; set; }
            public decimal ValorOutrasDespesas { get; set; }
            public decimal ValorNaoReembolsavel { get; set; }
            /// <summary>
            /// The several net values are independent stored figures, and the foreign-currency one
            /// is not converted here.
            /// </summary>
            public decimal ValorLiquido { get; set; }
            public decimal ValorFinalLiquido { get; set; }
            public decimal ValorLiquidoEmMoedaEstrangeira { get; set; }
            /// <summary>
            /// The credit flags for each tax sit beside the tax amounts, and nothing here links a
            /// flag to its amount.
            /// </summary>
            public bool GeraCreditoIcms { get; set; }
            public bool GeraCreditoIcmsSt { get; set; }
            public bool GeraCreditoIpi { get; set; }
            public string CstIcmsOrigem { get; set; }
            public string CstIcmsDestino { get; set; }
            public string CstPis { get; set; }
            public string CstCofins { get; set; }
            /// <summary>
            /// Each tax is kept as a base, a rate and an amount, all stored as given rather than
            /// computed.
            /// </summary>
            public decimal ValorBcIcms { get; set; }
            public decimal AliquotaIcms { get; set; }
            public decimal ValorIcms { get; set; }
            public decimal ValorBcIcmsSt { get; set; }
            public decimal AliquotaIcmsSt { get; set; }
            public decimal ValorIcmsSt { get; set; }
            public decimal ValorIpi { get; set; }
            public decimal ValorBcPis { get; set; }
            public decimal AliquotaPis { get; set; }
            public decimal ValorPis { get; set; }
            public decimal ValorBcPisSt { get; set; }
            public decimal AliquotaPisSt { get; set; }
            public decimal ValorPisSt { get; set; }
            public decimal ValorBcCofins { get; set; }
            public decimal AliquotaCofins { get; set; }
            public decimal ValorCofins { get; set; }
            public decimal ValorBcCofinsSt { get; set; }
            public decimal AliquotaCofinsSt { get; set; }
            public decimal ValorCofinsSt { get; set; }
        }

        /// <summary>
        /// The base, total percentage and total value sit beside the list; ValorTotal is not summed
        /// from Itens here.
        /// </summary>
        public class RetencoesDeImpostos
        {
            public decimal ValorDaBaseDeCalculo { get; set; }
            public decimal PercentagemTotal { get; set; }
            public decimal ValorTotal { get; set; }
            public List<Retencao> Itens { get; set; } = new List<Retencao>();
        }

        /// <summary>
        /// One withheld tax, given by name, with its percentage and value.
        /// </summary>
        public class Retencao
        {
            public int Id { get; set; }
            public byte[] TimeStamp { get; set; }
            public int IdNota { get; set; }
            public string NomeDoImposto { get; set; }
            public decimal Percentagem { get; set; }
            public decimal Valor { get; set; }
        }

        /// <summary>
        /// Two nullable ids, one for a supplier note and one for an outgoing note; nothing here
        /// requires exactly one of them to be set.
        /// </summary>
        public class NotaReferenciada
        {
            public int Id { get; set; }
            public int IdNota { get; set; }
            public int? IdNotaDeFornecedorReferenciada { get; set; }
            public int? IdNotaDeSaidaReferenciada { get; set; }
        }

        /// <summary>A parte da nota integrada a um objeto do financeiro (conta a pagar, adiantamento…).</summary>
        public class Integracao
        {
            public int Id { get; set; }
            public int IdNota { get; set; }
            public int IdObjeto { get; set; }
            /// <summary>
            /// The integration type is a free string.
            /// </summary>
            public string TipoDeIntegracao { get; set; }
            /// <summary>
            /// The note's ValorIntegrado is stored separately and is not summed from these values
            /// here.
            /// </summary>
            public decimal Valor { get; set; }
        }
    }
}
