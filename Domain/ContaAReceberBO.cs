/*
 * Holds one account receivable. It records the customer, company, currency, bank account and
 * business unit, plus issue, due, cash-flow, receipt and settlement dates, document and instalment
 * numbers, and protest settings. The principal is kept apart from fines, interest, other
 * additions, discounts and exchange variation. No total is computed here, so any amount due must
 * be derived from these parts by the caller. Receipt and settlement dates, like the invoice,
 * financial movement, origin and business unit links, are nullable and may stay empty.
 */
namespace Domain
{
    public class ContaAReceberBO : BasicBO
    {
        public string CodigoDoTipoDeDocumento { get; set; }
        public System.DateTime DataEmissao { get; set; }
        public System.DateTime DataFluxoDeCaixa { get; set; }
        public System.DateTime? DataLiquidacao { get; set; }
        public System.DateTime? DataRecebimento { get; set; }
        public System.DateTime DataVencimento { get; set; }
        public int DiasProtesto { get; set; }
        public int IdAnoAgricola { get; set; }
        public int IdCliente { get; set; }
        public int IdContaCorrente { get; set; }
        public int IdEmpresa { get; set; }
        public int? IdFatura { get; set; }
        public int IdMoeda { get; set; }
        public int? IdMovimentacaoFinanceira { get; set; }
        public int? IdOrigem { get; set; }
        public int? IdUnidadeDeNegocio { get; set; }
        public bool IsProtestar { get; set; }
        public string NfEntrada { get; set; }
        public string NumeroDaDotacao { get; set; }
        public string NumeroDaLiquidacao { get; set; }
        public string NumeroDocumento { get; set; }
        public string NumeroParcela { get; set; }
        public string Observacoes { get; set; }
        public string Origem { get; set; }
        public string Tipo { get; set; }
        public decimal ValorDaMultaAReceber { get; set; }
        public decimal ValorDaVariacaoCambial { get; set; }
        public decimal ValorDeOutrosAcrescimosAReceber { get; set; }
        public decimal ValorDosDescontosAAplicar { get; set; }
        public decimal ValorDosJurosAReceber { get; set; }
        public decimal ValorPrincipal { get; set; }
    }
}
