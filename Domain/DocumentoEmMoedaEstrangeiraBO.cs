/*
 * Holds one document's foreign-currency figures: principal, interest and total at the initial and
 * final exchange rates, and the resulting exchange variations. All values are stored as given.
 * Nothing here multiplies by a rate or subtracts initial from final, so
 * ValorDaVariacaoCambialTotal, for example, is not checked against the other two variations.
 */
namespace Domain
{
    public class DocumentoEmMoedaEstrangeiraBO : BasicBO
    {
        public System.DateTime DataDoCambioFinal { get; set; }
        public System.DateTime DataDoCambioInicial { get; set; }
        public int IdDocumento { get; set; }
        public int IdMoeda { get; set; }
        public int IdSituacaoDoCambio { get; set; }
        public decimal TaxaDeCambioFinal { get; set; }
        public decimal TaxaDeCambioInicial { get; set; }
        public string TipoDeDocumento { get; set; }
        public decimal ValorDaVariacaoCambialDoPrincipal { get; set; }
        public decimal ValorDaVariacaoCambialDosJuros { get; set; }
        public decimal ValorDaVariacaoCambialTotal { get; set; }
        public decimal ValorDosJuros { get; set; }
        public decimal ValorDosJurosAoCambioFinal { get; set; }
        public decimal ValorDosJurosAoCambioInicial { get; set; }
        public decimal ValorPrincipal { get; set; }
        public decimal ValorPrincipalAoCambioFinal { get; set; }
        public decimal ValorPrincipalAoCambioInicial { get; set; }
        public decimal ValorTotal { get; set; }
        public decimal ValorTotalAoCambioFinal { get; set; }
        public decimal ValorTotalAoCambioInicial { get; set; }
    }
}
