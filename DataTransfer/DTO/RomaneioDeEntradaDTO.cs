/*
 * Holds an incoming romaneio: where the load came from and went to, its producer, plot, crop,
 * variety and contract, the vehicle and weights, the freight accounting, and the discounts
 * applied. The weights are whole kilograms stored as int, while each Desconto works in decimal.
 * Nothing here recomputes PesoLiquidoFinal from the discounts.
 */
namespace DataTransfer.DTO
{
    public class RomaneioDeEntradaDTO
    {
        public int Id { get; set; }
        public int IdAnoAgricola { get; set; }
        public string Safra { get; set; }
        public int IdItemDeEstoque { get; set; }
        public int? IdProdutor { get; set; }
        public string NomeDoProdutor { get; set; }
        public int? IdLocalOrigem { get; set; }
        public string NomeDoLocalDeOrigem { get; set; }
        public int? IdLocalDestino { get; set; }
        public string NomeDoLocalDeDestino { get; set; }
        public int? IdTalhao { get; set; }
        public string CodigoDoTalhao { get; set; }
        public int? IdCultura { get; set; }
        public string NomeDaCultura { get; set; }
        public int? IdVariedade { get; set; }
        public string NomeDaVariedade { get; set; }
        public int? IdContrato { get; set; }
        public string NumeroDoContrato { get; set; }
        public System.DateTime DataDaEntrada { get; set; }
        public string Finalidade { get; set; }
        public string TipoDeOrigem { get; set; }
        /// <summary>
        /// The origin's romaneio number is a nullable int while its invoice number is text; either
        /// one may be absent.
        /// </summary>
        public int? NumeroRomaneioOrigem { get; set; }
        public string NumeroNotaFiscalOrigem { get; set; }
        public int? NumeroDoTicket { get; set; }
        public string PlacaDoVeiculo1 { get; set; }
        /// <summary>Net weight stated by the origin document (kg).</summary>
        public int PesoLiquido { get; set; }
        /// <summary>Net weight at the destination's scale, after the discounts (kg).</summary>
        public int PesoLiquidoFinal { get; set; }
        public int? IdAutorizacaoDePagamentoDoFrete { get; set; }
        public int? IdContaDebitoFrete { get; set; }
        public string DescricaoDaContaDebitoFrete { get; set; }
        public int? IdCentroDeCustoFrete { get; set; }
        public string NomeDoCentroDeCustoFrete { get; set; }
        /// <summary>
        /// Has no initializer and no normalizing step, so it stays null until it is assigned.
        /// </summary>
        public System.Collections.Generic.List<Desconto> Descontos { get; set; }

        public class Desconto
        {
            public int Id { get; set; }
            public int IdVariavel { get; set; }
            public string NomeDoParametro { get; set; }
            /// <summary>
            /// Every value here is stored as given; PesoDesconto is not derived from PesoBase and
            /// PercentagemDesconto in this class.
            /// </summary>
            public bool IsDescontoFixado { get; set; }
            public decimal PercentagemObservada { get; set; }
            public decimal PercentagemDesconto { get; set; }
            public decimal PesoBase { get; set; }
            public decimal PesoDesconto { get; set; }
            public int IdRomaneio { get; set; }
            public string Tipo { get; set; }
        }
    }
}
