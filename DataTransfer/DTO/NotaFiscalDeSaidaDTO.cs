/*
 * Carries one outgoing invoice: header fields, transport data, stored tax totals and child
 * collections whose rows point back to it by IdNota. CalculaTotaisDosItens is the only logic here;
 * it overwrites the ICMSTot totals from the current Itens, so it must run again after any item is
 * added, removed or changed, or the totals go stale. The child lists start out empty on
 * construction, but their setters accept null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace DataTransfer.DTO
{
    /// <summary>Uma nota fiscal de saída (NF-e) com os seus itens, duplicatas, volumes, eventos e notas referenciadas.</summary>
    public class NotaFiscalDeSaidaDTO
    {
        public int Id { get; set; }
        public byte[] TimeStamp { get; set; }
        public int TipoDeNotaFiscal { get; set; }
        public int IdTipo { get; set; }
        public int IdEmpresa { get; set; }
        public int? IdInscricaoEstadual { get; set; }
        public int IdCliente { get; set; }
        public int IdNaturezaDeOperacao { get; set; }
        public int? IdAnoAgricola { get; set; }
        public int? IdPedido { get; set; }
        public int? IdPesagem { get; set; }
        public int? IdLocalDeEntrega { get; set; }
        /// <summary>
        /// Holds the delivery place as a loaded object next to IdLocalDeEntrega; nothing in this
        /// class keeps the two in step.
        /// </summary>
        public Domain.Financeiro.ClienteFornecedorBO LocalDeEntrega { get; set; }
        public DateTime DataDeEmissao { get; set; }
        public DateTime DataDeSaida { get; set; }
        public string NumeroNotaFiscal { get; set; }
        public string SerieNotaFiscal { get; set; }
        public string ChaveDeAcesso { get; set; }
        public string SituacaoNFe { get; set; }
        public string NumeroReciboSefaz { get; set; }
        public string CodigoSituacaoSefaz { get; set; }
        public string MotivoRejeicaoSefaz { get; set; }
        public int? Finalidade { get; set; }
        public int? IsConsumidorFinal { get; set; }
        public bool DispensaConfirmacao { get; set; }
        public string Observacoes { get; set; }
        public string InformacoesAdicionaisFisco { get; set; }
        public string InformacoesComplementares { get; set; }
        public int? IdTransportadora { get; set; }
        public int? ModalidadeFrete { get; set; }
        public string PlacaDoVeiculo { get; set; }
        public int? IdUnidadeDaFederacaoDoVeiculo { get; set; }
        public string PlacaDoReboque { get; set; }
        public int? IdUnidadeDaFederacaoDoReboque { get; set; }
        /// <summary>
        /// These three header values are set from outside; CalculaTotaisDosItens leaves them alone,
        /// so ValorLiquido can differ from ValorTotalDosItens.
        /// </summary>
        public decimal ValorTotalDosProdutos { get; set; }
        public decimal ValorAcrescimosEDescontos { get; set; }
        public decimal ValorLiquido { get; set; }

        // Totais dos itens (grupo ICMSTot da NF-e), calculados por CalculaTotaisDosItens.
        public decimal ValorTotalBcIcms { get; set; }
        public decimal ValorTotalIcms { get; set; }
        public decimal ValorTotalIcmsDesonerado { get; set; }
        public decimal ValorTotalBcIcmsSt { get; set; }
        public decimal ValorTotalIcmsSt { get; set; }
        public decimal ValorTotalIpi { get; set; }
        public decimal ValorTotalPis { get; set; }
        public decimal ValorTotalCofins { get; set; }
        public decimal ValorTotalFrete { get; set; }
        public decimal ValorTotalSeguro { get; set; }
        public decimal ValorTotalDesconto { get; set; }
        public decimal ValorTotalOutrasDespesas { get; set; }
        /// <summary>
        /// Holds the sum of the items' ValorLiquido, not of their ValorTotal.
        /// </summary>
        public decimal ValorTotalDosItens { get; set; }

        /// <summary>
        /// Starts as an empty list, but the setter can still store null; CalculaTotaisDosItens
        /// copes with that, and other code reading Itens must check for it.
        /// </summary>
        public BindingList<Item> Itens { get; set; } = new BindingList<Item>();
        /// <summary>
        /// Duplicatas and NotasReferenciadas are plain lists, so unlike the BindingList members
        /// they raise no change events when rows are added or removed.
        /// </summary>
        public List<Duplicata> Duplicatas { get; set; } = new List<Duplicata>();
        public BindingList<Volume> Volumes { get; set; } = new BindingList<Volume>();
        public BindingList<Evento> Eventos { get; set; } = new BindingList<Evento>();
        public List<NotaReferenciada> NotasReferenciadas { get; set; } = new List<NotaReferenciada>();

        /// <summary>Soma nos totais da nota os valores e impostos dos seus itens.</summary>
        public void CalculaTotaisDosItens()
        {
            // A null Itens is treated as empty, so every total becomes zero instead of throwing.
            var itens = Itens ?? new BindingList<Item>();
            // Each total is a plain decimal sum with no rounding; for example, items with
            // ValorIcms 10.50 and 4.25 give ValorTotalIcms 14.75.
            ValorTotalBcIcms = itens.Sum(i => i.ValorBcIcms);
            ValorTotalIcms = itens.Sum(i => i.ValorIcms);
            ValorTotalIcmsDesonerado = itens.Sum(i => i.ValorIcmsDesonerado);
            ValorTotalBcIcmsSt = itens.Sum(i => i.ValorBcIcmsSt);
            ValorTotalIcmsSt = itens.Sum(i => i.ValorIcmsSt);
            ValorTotalIpi = itens.Sum(i => i.ValorIpi);
            ValorTotalPis = itens.Sum(i => i.ValorPis);
            ValorTotalCofins = itens.Sum(i => i.ValorCofins);
            ValorTotalFrete = itens.Sum(i => i.ValorFrete);
            ValorTotalSeguro = itens.Sum(i => i.ValorSeguro);
            ValorTotalDesconto = itens.Sum(i => i.ValorDesconto);
            ValorTotalOutrasDespesas = itens.Sum(i => i.ValorOutrasDespesas);
            ValorTotalDosItens = itens.Sum(i => i.ValorLiquido);
        }

        /// <summary>
        /// A line of the invoice whose values are stored as given; nothing here derives ValorTotal
        /// or ValorLiquido from Quantidade and ValorUnitario.
        /// </summary>
        public class Item
        {
            public int Id { get; set; }
            public byte[] TimeStamp { get; set; }
            public int IdNota { get; set; }
            public int? IdItem { get; set; }
            public int? CfopSaida { get; set; }
            public string Especificacoes { get; set; }
            public int? IdUnidadeDeMedida { get; set; }
            public int? IdLocalDeArmazenagem { get; set; }
            public int? IdRomaneio { get; set; }
            public int? IdContratoDeServicos { get; set; }
            public int? IdContratoDeVendaDeGraos { get; set; }
            public string DescricaoDoContratoDeVendaDeGraos { get; set; }
            public int? IdImovelRural { get; set; }
            public int? IdContaDeReceita { get; set; }
            public int? IdCentroDeCusto { get; set; }
            public int? IdUnidadeDeNegocio { get; set; }
            public string NumeroDoLote { get; set; }
            public decimal Quantidade { get; set; }
            public decimal ValorUnitario { get; set; }
            public decimal ValorTotal { get; set; }
            public decimal ValorDesconto { get; set; }
            public decimal ValorFrete { get; set; }
            public decimal ValorSeguro { get; set; }
            public decimal ValorOutrasDespesas { get; set; }
            public decimal ValorAcrescimosEDescontos { get; set; }
            public decimal ValorLiquido { get; set; }
            /// <summary>
            /// CstIcms and Csosn are both kept; nothing in this class picks which one applies.
            /// </summary>
            public string CstIcms { get; set; }
            public string Csosn { get; set; }
            public decimal ValorBcIcms { get; set; }
            public decimal AliquotaIcms { get; set; }
            public decimal ValorIcms { get; set; }
            public decimal ValorIcmsDesonerado { get; set; }
            public decimal ValorBcIcmsSt { get; set; }
            public decimal ValorIcmsSt { get; set; }
            public decimal ValorIpi { get; set; }
            public decimal ValorPis { get; set; }
            public decimal ValorCofins { get; set; }
            /// <summary>
            /// Starts empty so an item can be given origin plots without a null check first.
            /// </summary>
            public List<LavouraDeOrigem> LavourasDeOrigem { get; set; } = new List<LavouraDeOrigem>();
        }

        /// <summary>
        /// Ties part of an item to a plot through IdNota and IdItemDeNota; nothing here checks that
        /// the quantities or percentages add up to the item.
        /// </summary>
        public class LavouraDeOrigem
        {
            public int Id { get; set; }
            public int IdNota { get; set; }
            public int IdItemDeNota { get; set; }
            public int IdLavoura { get; set; }
            public decimal Quantidade { get; set; }
            public decimal Percentagem { get; set; }
        }

        /// <summary>
        /// Has no Id of its own; the pair IdNota and IdContaAReceber links the instalment to its
        /// receivable.
        /// </summary>
        public class Duplicata
        {
            public int IdNota { get; set; }
            public int IdContaAReceber { get; set; }
            public string NumeroParcela { get; set; }
            public DateTime DataVencimento { get; set; }
            public decimal ValorPrincipal { get; set; }
        }

        public class Volume
        {
            public int Id { get; set; }
            public int IdNota { get; set; }
            public string Especie { get; set; }
            /// <summary>
            /// Quantity and weights are nullable, so a value never entered stays null and is not
            /// the same as zero.
            /// </summary>
            public int? Quantidade { get; set; }
            public decimal? PesoBruto { get; set; }
            public decimal? PesoLiquido { get; set; }
        }

        public class Evento
        {
            public int Id { get; set; }
            public int IdNota { get; set; }
            public string NomeEvento { get; set; }
            public DateTime DataEHora { get; set; }
            public string CodigoSituacao { get; set; }
            public string NumeroProtocolo { get; set; }
            /// <summary>
            /// Holds the event's XML as text.
            /// </summary>
            public string ArquivoXml { get; set; }
        }

        public class NotaReferenciada
        {
            public int Id { get; set; }
            public int IdNota { get; set; }
            public string ChaveDeAcesso { get; set; }
        }
    }
}
