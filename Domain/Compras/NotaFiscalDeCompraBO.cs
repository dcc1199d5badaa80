/*
 * A purchase note with its items, referenced notes and tax withholdings, plus header fields for
 * dates, parties, numbering and stored totals. Related records are read on demand, mostly through
 * Repositorio when it has the needed repository and otherwise through a new one; they are
 * JsonIgnore'd, so Newtonsoft serialization does not run those queries. File ids and the
 * integrated value are queried through WorkingUnit.GetDb() on each read. The recoverable taxes and
 * the items' net value are summed from the item list each time, and CalculaValorEmMoedaEstrangeira
 * fills converted values only after the items and DataDeEmissao are in place.
 */
using System.Linq;

namespace Domain.Compras
{
    public class NotaFiscalDeCompraBO : Domain.BasicBO
    {
        /// <summary>
        /// Starts empty; AdicionaNotasReferenciadas recreates it if a caller set it to null.
        /// </summary>
        public System.Collections.Generic.List<Domain.Compras.NotaFiscalDeCompraBO.NotaReferenciada> NotasReferenciadas { get; set; } = new System.Collections.Generic.List<Domain.Compras.NotaFiscalDeCompraBO.NotaReferenciada>();
        /// <summary>
        /// PercentagemTotal, ValorDaBaseDeCalculo and ValorTotal in here are set by callers;
        /// nothing in this class derives them from the withholding lines.
        /// </summary>
        public RetencoesDaNota Retencoes { get; set; } = new RetencoesDaNota();
        /// <summary>
        /// Starts empty; PossuiVinculoComOrdensDeCompraEmMoedaEstrangeira and the two sums treat
        /// null as no items, while CalculaValorEmMoedaEstrangeira expects it non-null.
        /// </summary>
        public System.Collections.Generic.List<Domain.Compras.NotaFiscalDeCompraBO.Item> Itens { get; set; } = new System.Collections.Generic.List<Domain.Compras.NotaFiscalDeCompraBO.Item>();
        public string ChaveDeAcesso { get; set; }
        public string CodigoDocumentoFiscalIcms { get; set; }
        public System.DateTime DataDeEmissao { get; set; }
        public System.DateTime DataDeEntrada { get; set; }
        public System.DateTime? DataDeVencimento { get; set; }
        /// <summary>
        /// The key for the accounting entry lookup, the three file views and the integration sum.
        /// </summary>
        public int Id { get; set; }
        public int IdAnoAgricola { get; set; }
        public int? IdEmpresa { get; set; }
        public int IdFornecedor { get; set; }
        public int? IdInscricaoEstadual { get; set; }
        public int IdNotaDeDebito { get; set; }
        public int? IdPesagem { get; set; }
        public int? IdRemetente { get; set; }
        public int IdTipoDeEntrada { get; set; }
        public int? IdUnidadeDeNegocio { get; set; }
        public string InformacoesComplementares { get; set; }
        public int? ModalidadeFrete { get; set; }
        public string NaturezaDaOperacao { get; set; }
        public int NumeroNotaFiscal { get; set; }
        public string Observacao { get; set; }
        /// <summary>Whether any item comes from a purchase order priced in a foreign currency.</summary>
        public bool PossuiVinculoComOrdensDeCompraEmMoedaEstrangeira => Itens != null && System.Linq.Enumerable.Any(Itens, i => i.IdMoedaDaOrdemDeCompra.HasValue);
        public string SerieNotaFiscal { get; set; }
        public string SiglaDoEstadoDeDestino { get; set; }
        public string SiglaDoEstadoDeOrigem { get; set; }
        public string Tag1 { get; set; }
        public byte[] TimeStamp { get; set; }
        public string TipoDeOperacao { get; set; }
        public decimal ValorDoDesconto { get; set; }
        /// <summary>
        /// Stored header value, separate from ValorLiquidoDosItens, which is summed from the items.
        /// </summary>
        public decimal ValorLiquido { get; set; }
        public decimal ValorTotalDasRetencoesPersistidas { get; set; }
        public decimal ValorTotalDosProdutos { get; set; }
        public bool VerificarOrdemDeCompra { get; set; }
        /// <summary>
        /// Has no id check, since IdFornecedor is not nullable, so every read queries, with an id
        /// of 0 as well.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public Domain.Financeiro.ClienteFornecedorBO Fornecedor => (Repositorio?.ClientesFornecedores ?? new global::DataAccess.Repository.ClienteFornecedorRepository()).Consulta(IdFornecedor);
        /// <summary>
        /// Each of these lookups returns null when its id is absent, prefers the repository on
        /// Repositorio, uses a new one when Repositorio or its member is null, and queries again on
        /// every read.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public Domain.Financeiro.ClienteFornecedorBO Remetente => IdRemetente.HasValue ? (Repositorio?.ClientesFornecedores ?? new global::DataAccess.Repository.ClienteFornecedorRepository()).Consulta(IdRemetente.Value) : null;
        [Newtonsoft.Json.JsonIgnore] public Domain.ContabilidadeGerencial.EmpresaBO Empresa => IdEmpresa.HasValue ? (Repositorio?.Empresas ?? new global::DataAccess.Repository.EmpresaRepository()).ConsultaEmpresa(IdEmpresa.Value) : null;
        [Newtonsoft.Json.JsonIgnore] public Domain.Vendas.InscricaoEstadualBO InscricaoEstadual => IdInscricaoEstadual.HasValue ? (Repositorio?.InscricoesEstaduais ?? new global::DataAccess.Repository.InscricaoEstadualRepository()).Consulta(IdInscricaoEstadual.Value) : null;
        [Newtonsoft.Json.JsonIgnore] public Domain.ContabilidadeGerencial.UnidadeDeNegocioBO UnidadeDeNegocio => IdUnidadeDeNegocio.HasValue ? (Repositorio?.UnidadesDeNegocio ?? new global::DataAccess.Repository.UnidadeDeNegocioRepository()).ConsultaUnidade(IdUnidadeDeNegocio.Value) : null;
        /// <summary>
        /// Always uses a new PesagemRepository, never Repositorio.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public Domain.PesagemBO Pesagem => IdPesagem.HasValue ? new global::DataAccess.Repository.PesagemRepository().ConsultaPesagem(IdPesagem.Value) : null;
        /// <summary>The debit note the purchase is billed against (IdNotaDeDebito 0: none).</summary>
        [Newtonsoft.Json.JsonIgnore] public Domain.NotaDeDebitoBO NotaDeDebito => IdNotaDeDebito == 0 ? null : new global::DataAccess.Repository.NotaDeDebitoRepository().ConsultaNota(IdNotaDeDebito);
        /// <summary>The accounting entry of the note (origin "NotaFiscalDeFornecedor"), read once.</summary>
        [Newtonsoft.Json.JsonIgnore] public Domain.ContabilidadeGerencial.LancamentoContabilBO LancamentoContabil => lancamentoContabil ?? (lancamentoContabil = (Repositorio?.LancamentosContabeis ?? new global::DataAccess.Repository.LancamentoContabilRepository()).Consulta("NotaFiscalDeFornecedor", Id));
        /// <summary>
        /// Cache for LancamentoContabil: once filled, later reads skip the query, but a null result
        /// is not kept, so a note with no entry queries on every read.
        /// </summary>
        private Domain.ContabilidadeGerencial.LancamentoContabilBO lancamentoContabil;
        /// <summary>
        /// Resolved by the static TipoDeEntradaVO.Tipo on each read.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public global::Constants.VO.TipoDeEntradaVO TipoDeEntrada => global::Constants.VO.TipoDeEntradaVO.Tipo(IdTipoDeEntrada);
        /// <summary>The files attached to the note: its PDF, RSE and XML (the latest of each kind).</summary>
        [Newtonsoft.Json.JsonIgnore] public int? IdArquivoPdf => global::DataAccess.Context.WorkingUnit.GetDb().GetTable<global::DataAccess.DBView.PDFDeNFDeFornecedorDBView>().Where(a => a.IdNota == Id).Max(a => (int?)a.IdArquivo);
        /// <summary>
        /// Same as IdArquivoPdf over the RSE view; the (int?) cast lets Max return null when the
        /// note has no rows instead of throwing.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public int? IdArquivoRSE => global::DataAccess.Context.WorkingUnit.GetDb().GetTable<global::DataAccess.DBView.RSEDeNFDeFornecedorDBView>().Where(a => a.IdNota == Id).Max(a => (int?)a.IdArquivo);
        /// <summary>
        /// Same for the XML view; each of the three runs its own query on every read.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public int? IdArquivoXml => global::DataAccess.Context.WorkingUnit.GetDb().GetTable<global::DataAccess.DBView.XMLDeNFDeFornecedorDBView>().Where(a => a.IdNota == Id).Max(a => (int?)a.IdArquivo);
        /// <summary>The part of the note already tied to the financial side (its integrations: contas a pagar, adiantamentos…).</summary>
        [Newtonsoft.Json.JsonIgnore] public decimal ValorIntegrado => global::DataAccess.Context.WorkingUnit.GetDb().GetTable<Domain.entity.IntegracaoDeNotaFiscalDeFornecedor>().Where(i => i.IdNotaFiscal == Id).Sum(i => (decimal?)i.Valor) ?? 0;
        /// <summary>The taxes the items credit (ICMS, ICMS ST and IPI of the items that generate the credit).</summary>
        public decimal ValorImpostosARecuperar => (Itens ?? new System.Collections.Generic.List<Item>()).Sum(i => (i.GeraCreditoIcms ? i.ValorIcms : 0) + (i.GeraCreditoIcmsSt ? i.ValorIcmsSt : 0) + (i.GeraCreditoIpi ? i.ValorIpi : 0));
        /// <summary>
        /// Sums each item's stored ValorLiquido, not ValorFinalLiquido: items of 100.00 and 50.50
        /// give 150.50, and no items give 0.
        /// </summary>
        public decimal ValorLiquidoDosItens => (Itens ?? new System.Collections.Generic.List<Item>()).Sum(i => i.ValorLiquido);

        /// <summary>
        /// One note line with quantities, per-tax rate, base and value, CFOPs, storage places and
        /// its purchase-order link; IdMoedaDaOrdemDeCompra marks lines tied to a foreign currency.
        /// </summary>
        public class Item : Domain.BasicBO
        {
            public decimal AliquotaCofins { get; set; }
            public decimal AliquotaCofinsSt { get; set; }
            public decimal AliquotaIcms { get; set; }
            public decimal AliquotaIcmsSt { get; set; }
            public decimal AliquotaPis { get; set; }
            public decimal AliquotaPisSt { get; set; }
            public int? CfopEntrada { get; set; }
            public int? CfopSaida { get; set; }
            public string CodigoDeFrota { get; set; }
            public string CodigoDoProduto { get; set; }
            public string CstCofins { get; set; }
            public string CstIcmsDestino { get; set; }
            public string CstIcmsOrigem { get; set; }
            public string CstPis { get; set; }
            public System.DateTime DataDaNotaFiscal { get; set; }
            public string DescricaoDeItemDeImobilizado { get; set; }
            public string Destino { get; set; }
            public string Especialidade { get; set; }
            public string Especificacoes { get; set; }
            /// <summary>
            /// These three flags pick which of ValorIcms, ValorIcmsSt and ValorIpi count in the
            /// note's recoverable taxes: ICMS 18 with credit and IPI 5 without give 18.
            /// </summary>
            public bool GeraCreditoIcms { get; set; }
            public bool GeraCreditoIcmsSt { get; set; }
            public bool GeraCreditoIpi { get; set; }
            public int Id { get; set; }
            public int? IdClassificaoDeProduto { get; set; }
            public int? IdCliente { get; set; }
            public int? IdItem { get; set; }
            public int? IdItemDeImobilizado { get; set; }
            public int? IdItemDeOrdemDeCompra { get; set; }
            public int? IdLocalDeArmazenagem { get; set; }
            public int? IdLocalDeArmazenagemDeOrigem { get; set; }
            /// <summary>
            /// When set, CalculaValorEmMoedaEstrangeira converts this item and
            /// PossuiVinculoComOrdensDeCompraEmMoedaEstrangeira becomes true.
            /// </summary>
            public int? IdMoedaDaOrdemDeCompra { get; set; }
            /// <summary>
            /// AdicionaItens does not set it, and no Id handler copies the note's key here, so
            /// items keep whatever IdNota they came with.
            /// </summary>
            public int IdNota { get; set; }
            public int? IdOrdemDeCompra { get; set; }
            public int? IdUnidade { get; set; }
            public int? IdUnidadeDeMedidaDaOrdemDeCompra { get; set; }
            public decimal LeituraHorimetro { get; set; }
            public string NomeDoLocalDeArmazenagem { get; set; }
            public string NomeDoLocalDeArmazenagemDeOrigem { get; set; }
            public string NumeroDoLote { get; set; }
            public string NumeroDoPedido { get; set; }
            public string NumeroESerieDaNotaFiscal { get; set; }
            public decimal Quantidade { get; set; }
            public decimal QuantidadeDescontos { get; set; }
            public decimal QuantidadeLiquida { get; set; }
            public byte[] TimeStamp { get; set; }
            public decimal Valor { get; set; }
            public decimal ValorAcrescimosEDescontos { get; set; }
            public decimal ValorBcCofins { get; set; }
            public decimal ValorBcCofinsSt { get; set; }
            public decimal ValorBcIcms { get; set; }
            public decimal ValorBcIcmsSt { get; set; }
            public decimal ValorBcPis { get; set; }
            public decimal ValorBcPisSt { get; set; }
            public decimal ValorCofins { get; set; }
            public decimal ValorCofinsSt { get; set; }
            public decimal ValorDesconto { get; set; }
            public decimal ValorFinalLiquido { get; set; }
            public decimal ValorFrete { get; set; }
            public decimal ValorIcms { get; set; }
            public decimal ValorIcmsSt { get; set; }
            public decimal ValorIpi { get; set; }
            public decimal ValorLiquido { get; set; }
            /// <summary>
            /// Written in this class only by CalculaValorEmMoedaEstrangeira; 0 when the currency
            /// has no usable rate.
            /// </summary>
            public decimal ValorLiquidoEmMoedaEstrangeira { get; set; }
            public decimal ValorNaoReembolsavel { get; set; }
            public decimal ValorOutrasDespesas { get; set; }
            public decimal ValorPis { get; set; }
            public decimal ValorPisSt { get; set; }
            public decimal ValorRateioFrete { get; set; }
            public decimal ValorSeguro { get; set; }
            public decimal ValorUnitario { get; set; }
            public decimal ValorUnitarioMedioDaOrdemDeCompra { get; set; }
            /// <summary>
            /// Like the note's lookups: null without IdItem, the repository on Repositorio
            /// preferred, and a query on each read.
            /// </summary>
            [Newtonsoft.Json.JsonIgnore] public Domain.Estoques.ItemDeEstoqueBO ItemDeEstoque => IdItem.HasValue ? (Repositorio?.ItensDeEstoque ?? new global::DataAccess.Repository.ItemDeEstoqueRepository()).Consulta(IdItem.Value) : null;
            [Newtonsoft.Json.JsonIgnore] public Domain.Estoques.UnidadeDeMedidaBO UnidadeDeMedida => IdUnidade.HasValue ? (Repositorio?.UnidadesDeMedida ?? new global::DataAccess.Repository.UnidadeDeMedidaRepository()).ConsultaUnidade(IdUnidade.Value) : null;
            /// <summary>
            /// Always a new CfopRepository, null when CfopEntrada is absent; CfopSaida has no
            /// lookup here.
            /// </summary>
            [Newtonsoft.Json.JsonIgnore] public Domain.ContabilidadeGerencial.CfopBO CfopEntradaBO => CfopEntrada.HasValue ? new global::DataAccess.Repository.CfopRepository().Consulta(CfopEntrada.Value) : null;
            /// <summary>The item's accounting classification, when one was given to it (the readers fill it from the note's entry otherwise).</summary>
            public DataTransfer.DTO.ClassificacaoContabilDTO ClassificacaoContabil { get; set; }
        }

        /// <summary>
        /// Points at another note through two nullable ids, one for a supplier note and one for an
        /// outgoing note; nothing here requires exactly one of them.
        /// </summary>
        public class NotaReferenciada : Domain.BasicBO
        {
            public int Id { get; set; }
            public int IdNota { get; set; }
            public int? IdNotaDeFornecedorReferenciada { get; set; }
            public int? IdNotaDeSaidaReferenciada { get; set; }
            public byte[] TimeStamp { get; set; }
        }

        /// <summary>The note's tax withholdings: the base, total percentage and total value, and one line per tax.</summary>
        public class RetencoesDaNota
        {
            /// <summary>
            /// The per-tax lines that AdicionaRetencoes appends to and RemoveRetencoes empties.
            /// </summary>
            public System.Collections.Generic.List<Retencao> Itens { get; set; } = new System.Collections.Generic.List<Retencao>();
            public decimal PercentagemTotal { get; set; }
            public decimal ValorDaBaseDeCalculo { get; set; }
            public decimal ValorTotal { get; set; }
        }

        /// <summary>
        /// One withheld tax of a note: its name, percentage and value.
        /// </summary>
        public class Retencao : Domain.BasicBO
        {
            public int Id { get; set; }
            public int IdNota { get; set; }
            public string NomeDoImposto { get; set; }
            public decimal Percentagem { get; set; }
            public byte[] TimeStamp { get; set; }
            public decimal Valor { get; set; }
        }
    
        /// <summary>
        /// Appends after recreating the list if it was null; duplicates are kept and a null
        /// argument makes AddRange throw.
        /// </summary>
        public void AdicionaNotasReferenciadas(System.Collections.Generic.IEnumerable<Domain.Compras.NotaFiscalDeCompraBO.NotaReferenciada> itens)
        {
            (NotasReferenciadas ?? (NotasReferenciadas = new System.Collections.Generic.List<Domain.Compras.NotaFiscalDeCompraBO.NotaReferenciada>())).AddRange(itens);
        }
    
        /// <summary>
        /// Appends to Retencoes.Itens, creating Retencoes first when null; the totals in Retencoes
        /// are left unchanged.
        /// </summary>
        public void AdicionaRetencoes(System.Collections.Generic.IEnumerable<Domain.Compras.NotaFiscalDeCompraBO.Retencao> itens)
        {
            (Retencoes ?? (Retencoes = new RetencoesDaNota())).Itens.AddRange(itens);
        }

        /// <summary>
        /// Wraps one withholding in an array so it goes through the same null handling.
        /// </summary>
        public void AdicionaRetencao(Retencao retencao) => AdicionaRetencoes(new[] { retencao });

        /// <summary>
        /// Empties the lines but keeps PercentagemTotal, ValorDaBaseDeCalculo and ValorTotal;
        /// creates Retencoes first when null.
        /// </summary>
        public void RemoveRetencoes() => (Retencoes ?? (Retencoes = new RetencoesDaNota())).Itens.Clear();

        /// <summary>
        /// Single-item form of AdicionaItens.
        /// </summary>
        public void AdicionaItem(Item item) => AdicionaItens(new[] { item });

        /// <summary>
        /// Converts each item tied to a foreign-currency purchase order into that currency: its net value divided by the
        /// currency's selling rate on the latest date up to the note's issue (zero when the currency has no rate yet).
        /// </summary>
        public void CalculaValorEmMoedaEstrangeira()
        {
            // Prefers Repositorio's ValoresDeMoedas and builds a new repository only when that is
            // missing.
            var valores = Repositorio?.ValoresDeMoedas ?? new DataAccess.Repository.ValorDeMoedaRepository();
            // Items without a currency keep their ValorLiquidoEmMoedaEstrangeira as it was.
            foreach (var item in Itens.Where(i => i.IdMoedaDaOrdemDeCompra.HasValue))
            {
                // The rate is looked up by the note's DataDeEmissao, so that date must be set
                // first; this is one query per item, even when items share a currency.
                var cotacao = valores.ConsultaValor(item.IdMoedaDaOrdemDeCompra.Value, DataDeEmissao);
                // ValorLiquido 1000.00 at a selling rate of 5.25 gives 190.476… rounded to 190.48;
                // Math.Round with two digits rounds halves to even, so 0.125 becomes 0.12, and a
                // missing or zero rate gives 0.
                item.ValorLiquidoEmMoedaEstrangeira = cotacao == null || cotacao.ValorVenda == 0 ? 0 : System.Math.Round(item.ValorLiquido / cotacao.ValorVenda, 2);
            }
        }
    
        /// <summary>
        /// Appends after recreating Itens if it was null; the items' IdNota and currency values are
        /// left untouched.
        /// </summary>
        public void AdicionaItens(System.Collections.Generic.IEnumerable<Domain.Compras.NotaFiscalDeCompraBO.Item> itens)
        {
            (Itens ?? (Itens = new System.Collections.Generic.List<Domain.Compras.NotaFiscalDeCompraBO.Item>())).AddRange(itens);
        }
    }
}
