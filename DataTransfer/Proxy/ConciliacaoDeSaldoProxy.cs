/*
 * A reconciled balance of one checking account on one date.
 */
namespace DataTransfer.Proxy
{
    public class ConciliacaoDeSaldoProxy
    {
        public int Id { get; set; }
        public System.DateTime Data { get; set; }
        public int IdContaCorrente { get; set; }
        public decimal Saldo { get; set; }
    }
}
