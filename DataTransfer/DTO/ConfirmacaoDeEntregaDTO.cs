/*
 * Each item keeps the quantity invoiced beside the quantity, value and weights the customer
 * confirmed. It also holds two classifications, one at the exit and one at the destination, and
 * its split across sales contracts. Each volume keeps the count invoiced beside the count and
 * weights received. The entry documents (invoice, romaneio and ticket numbers) record how the
 * goods arrived. Every child row carries its own Id and TimeStamp, and most repeat IdNota.
 */
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    /// <summary>A sales invoice with the delivery its customer confirmed: the items and volumes as invoiced and as received, the grain classification
    /// at the exit (the invoice's weighing) and at the destination, and the share of each item in sales contracts.</summary>
    public class ConfirmacaoDeEntregaDTO
    {
        public int Id { get; set; }
        public byte[] TimeStamp { get; set; }
        public int IdNota { get; set; }
        public int IdEmpresa { get; set; }
        public int IdCliente { get; set; }
        public int IdAnoAgricola { get; set; }
        public System.DateTime DataDeEmissao { get; set; }
        public System.DateTime DataDaEntrega { get; set; }
        public string NumeroNFSaida { get; set; }
        public string SerieNFSaida { get; set; }
        public string NumeroNFEntrada { get; set; }
        public string NumeroRomaneioEntrada { get; set; }
        public string NumeroTicketEntrada { get; set; }
        /// <summary>
        /// No initializer; null until assigned, like Volumes.
        /// </summary>
        public List<Item> Itens { get; set; }
        public List<Volume> Volumes { get; set; }

        public class Item
        {
            public int Id { get; set; }
            public byte[] TimeStamp { get; set; }
            public int IdNota { get; set; }
            public int IdItemDeNota { get; set; }
            public int? IdItemDeEstoque { get; set; }
            /// <summary>
            /// Always present, taken from the invoice; the confirmed quantity and values below are
            /// nullable and stay null until the customer confirms.
            /// </summary>
            public decimal QuantidadeFaturada { get; set; }
            public decimal? Quantidade { get; set; }
            public decimal? ValorUnitario { get; set; }
            public decimal? ValorTotal { get; set; }
            /// <summary>
            /// Gross weight, tare and net weight are plain decimals; nothing here derives the net
            /// from the other two.
            /// </summary>
            public decimal PesoBruto { get; set; }
            public decimal Tara { get; set; }
            public decimal PesoLiquido { get; set; }
            /// <summary>
            /// The exit classification and the destination one share the same shape, so both can be
            /// compared variable by variable.
            /// </summary>
            public Classificacao ClassificacaoDeSaida { get; set; }
            public Classificacao ClassificacaoDeEntrada { get; set; }
            /// <summary>
            /// The item's shares in sales contracts, each with a quantity and a percentage.
            /// </summary>
            public List<ApropriacaoPorContrato> ApropriacoesPorContrato { get; set; }
        }

        public class Classificacao
        {
            public int IdTabela { get; set; }
            /// <summary>
            /// Nullable; may stay null when no base quantity was set.
            /// </summary>
            public int? QuantidadeBase { get; set; }
            public List<ItemDeClassificacao> Itens { get; set; }
        }

        public class ItemDeClassificacao
        {
            public int IdNota { get; set; }
            public int IdItemDeNota { get; set; }
            public int IdVariavel { get; set; }
            public string NomeDaVariavel { get; set; }
            public decimal Leitura { get; set; }
            public decimal PercentagemDesconto { get; set; }
            /// <summary>
            /// Whole-number quantities, unlike the item's decimal weights.
            /// </summary>
            public int QuantidadeBase { get; set; }
            public int QuantidadeDesconto { get; set; }
            /// <summary>
            /// Marks a discount that was fixed rather than derived from the reading.
            /// </summary>
            public bool IsDescontoFixado { get; set; }
        }

        public class Volume
        {
            public int Id { get; set; }
            public byte[] TimeStamp { get; set; }
            public int IdNota { get; set; }
            public int IdVolumeDeNota { get; set; }
            public string Especie { get; set; }
            /// <summary>
            /// Nullable, so a volume can exist before either count is known.
            /// </summary>
            public int? QuantidadeFaturada { get; set; }
            public int? Quantidade { get; set; }
            /// <summary>
            /// Weights are nullable; an unconfirmed volume leaves them null.
            /// </summary>
            public decimal? PesoBruto { get; set; }
            public decimal? PesoLiquido { get; set; }
        }

        public class ApropriacaoPorContrato
        {
            public int Id { get; set; }
            public byte[] TimeStamp { get; set; }
            public int IdItemDeConfirmacaoDeEntrega { get; set; }
            public int IdContrato { get; set; }
            public decimal Quantidade { get; set; }
            /// <summary>
            /// Kept beside Quantidade; nothing here keeps the two consistent.
            /// </summary>
            public decimal Percentagem { get; set; }
        }
    }
}
