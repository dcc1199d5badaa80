/*
 * Holds one account payable: supplier, company, currency and business unit, with optional
 * financing contract and origin links. It also records document, order, cheque and receipt
 * numbers, barcode, payment and collection forms, due and cash-flow dates, two free tags and the
 * LCDPR history text. The principal is kept apart from fine, interest paid and provisioned, other
 * additions, discounts and exchange variation, alongside a separate Valor. Nothing here computes
 * Valor from those parts or checks them against each other.
 */
namespace Domain.ContabilidadeGerencial
{
    public class ContaAPagarBO : BasicBO
    {
        public string CodigoDeBarras { get; set; }
        public string CodigoDoTipoDeDocumento { get; set; }
        public System.DateTime? DataEmissao { get; set; }
        public System.DateTime DataFluxoDeCaixa { get; set; }
        public string FormaDeCobranca { get; set; }
        public string FormaPagamento { get; set; }
        public string HistoricoLCDPR { get; set; }
        public int IdAnoAgricola { get; set; }
        public int IdMoeda { get; set; }
        public string NumeroCheque { get; set; }
        public string NumeroComprovante { get; set; }
        public string NumeroDoPedido { get; set; }
        public string NumeroDocumento { get; set; }
        public string NumeroParcela { get; set; }
        public string Observacoes { get; set; }
        public string Tag1 { get; set; }
        public string Tag2 { get; set; }
        public string Tipo { get; set; }
        public decimal Valor { get; set; }
        public decimal ValorDaMulta { get; set; }
        public decimal ValorDaVariacaoCambial { get; set; }
        public decimal ValorDeOutrosAcrescimos { get; set; }
        public decimal ValorDosDescontos { get; set; }
        public decimal ValorDosJurosPagos { get; set; }
        public decimal ValorDosJurosProvisionados { get; set; }
        public decimal ValorPrincipal { get; set; }
        public System.DateTime DataVencimento { get; set; }
        public int? IdContratoDeFinanciamento { get; set; }
        public int IdEmpresa { get; set; }
        public int IdFornecedor { get; set; }
        public int? IdOrigem { get; set; }
        public int? IdUnidadeDeNegocio { get; set; }
        public string Origem { get; set; }
    }
}
