/*
 * Holds a debit amount and a credit amount, either of which may be null, for one account and
 * company on a reference date.
 */
namespace DataTransfer.DTO
{
    public class SaldoIRPFDTO
    {
        public System.DateTime DataDeReferencia { get; set; }
        public int IdConta { get; set; }
        public int IdEmpresa { get; set; }
        public decimal? ValorCredito { get; set; }
        public decimal? ValorDebito { get; set; }
    }
}
