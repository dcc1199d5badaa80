/*
 * Holds a checking account balance recorded by a user for reconciliation, with an optional date.
 */
namespace Domain.Financeiro
{
    public class ConciliacaoDeSaldoBO : BasicBO
    {
        public System.DateTime? Data { get; set; }
        public int IdUsuario { get; set; }
        public decimal Saldo { get; set; }
        public int IdContaCorrente { get; set; }
    }
}
