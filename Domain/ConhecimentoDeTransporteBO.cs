/*
 * Holds a transport document for a load: emission and entry dates, carrier, driver and vehicle
 * plates, weights, and the price, discount and total values. Weights are whole numbers, while
 * money and the discount base weight are decimal. Nothing here enforces a relation between
 * PesoBruto, Tara and PesoLiquido, or between the values, so whoever sets them must keep them
 * consistent.
 */
namespace Domain
{
    public class ConhecimentoDeTransporteBO : BasicBO
    {
        public System.DateTime DataDeEmissao { get; set; }
        public System.DateTime DataDeEntrada { get; set; }
        public System.DateTime? DataDeFechamento { get; set; }
        public int IdAnoAgricola { get; set; }
        public int? IdAutorizacaoDePagamento { get; set; }
        public int IdEmpresa { get; set; }
        public int? IdOrigem { get; set; }
        public int? IdTransportadora { get; set; }
        public string NomeDoMotorista { get; set; }
        public int? Numero { get; set; }
        public string Observacoes { get; set; }
        public string Origem { get; set; }
        public decimal PesoBaseDesconto { get; set; }
        public int PesoBruto { get; set; }
        public int PesoLiquido { get; set; }
        public string PlacaDoVeiculo1 { get; set; }
        public string PlacaDoVeiculo2 { get; set; }
        public decimal PrecoDesconto { get; set; }
        public string Serie { get; set; }
        public int Tara { get; set; }
        public int? TipoDeSincronizacaoDePesos { get; set; }
        public decimal ValorDesconto { get; set; }
        public decimal ValorPorTonelada { get; set; }
        public decimal ValorTotalBruto { get; set; }
        public decimal ValorTotalLiquido { get; set; }
    }
}
