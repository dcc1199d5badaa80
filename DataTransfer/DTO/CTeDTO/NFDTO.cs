/*
 * Describes an invoice listed on a CT-e and linked to it through IdCTe. It holds the invoice's
 * number, series, model, issue and expected delivery dates, CFOP, order and romaneio numbers, and
 * Suframa PIN. It also carries the ICMS and ICMS-ST bases and values, the product and invoice
 * totals, the weight in kilograms, and the transport units that carried the invoice.
 */
namespace DataTransfer.DTO.CTeDTO
{
    public class NFDTO
    {
        public string CfopPredominante { get; set; }
        public System.DateTime DataDeEmissao { get; set; }
        /// <summary>
        /// Nullable, so an invoice with no expected delivery date stays null here rather than
        /// holding a default date.
        /// </summary>
        public System.DateTime? DataPrevistaDeEntrega { get; set; }
        public int Id { get; set; }
        public int IdCTe { get; set; }
        public int ModeloDaNF { get; set; }
        public string Numero { get; set; }
        public string NumeroDoPedido { get; set; }
        public string NumeroDoRomaneio { get; set; }
        public decimal PesoTotalEmKg { get; set; }
        public string PinSuframa { get; set; }
        public string Serie { get; set; }
        /// <summary>
        /// Has no initializer, so it is null until the caller assigns a list; each unit refers back
        /// through IdNFDeCTe.
        /// </summary>
        public System.Collections.Generic.List<DataTransfer.DTO.CTeDTO.UnidadeDeTransporteDeNFDTO> UnidadesDeTransporte { get; set; }
        public decimal ValorBcIcms { get; set; }
        public decimal ValorBcIcmsSt { get; set; }
        public decimal ValorIcms { get; set; }
        public decimal ValorIcmsSt { get; set; }
        public decimal ValorTotalDaNota { get; set; }
        public decimal ValorTotalDosProdutos { get; set; }
    }
}
