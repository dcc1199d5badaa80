/*
 * Projected balance of a checking account at a reference date, with the current balance and the
 * future movements kept as separate values.
 */
namespace DataTransfer.DTO
{
    public class ProjecaoDeSaldoEmContaCorrenteDTO
    {
        public System.DateTime DataDeReferencia { get; set; }
        public int IdContaCorrente { get; set; }
        public decimal ValorDaMovimentacaoFutura { get; set; }
        public decimal ValorDoSaldoAtual { get; set; }
    }
}
