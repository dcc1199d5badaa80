/*
 * Supplier-advance filter with a reference date and whether to omit suppliers without a balance.
 */
namespace DataTransfer.DTO
{
    public class FiltroDeAdiantamentosAFornecedoresDTO
    {
        public System.DateTime DataDeReferencia { get; set; }
        public bool IsOmitirFornecedoresSemSaldo { get; set; }
    }
}
