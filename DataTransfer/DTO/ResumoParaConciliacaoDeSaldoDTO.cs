/*
 * Gathers the starting point for reconciling a balance: the date of the last reconciliation, if
 * any, the opening balance, and the counts and totals of entries and exits.
 */
namespace DataTransfer.DTO
{
    public class ResumoParaConciliacaoDeSaldoDTO
    {
        public System.DateTime? DataDaUltimaConciliacao { get; set; }
        public decimal SaldoInicial { get; set; }

        public System.DateTime MaiorDataDeMovimentacao { get; set; }
        public int NumeroDeEntradas { get; set; }
        public int NumeroDeSaidas { get; set; }
        public decimal ValorDasEntradas { get; set; }
        public decimal ValorDasSaidas { get; set; }
    }
}
