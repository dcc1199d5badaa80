/*
 * A cheque to be issued from a bank account, with date, amount and payee name, optionally linked
 * to a registered client or supplier.
 */
namespace Domain.Financeiro
{
    public class ChequeAEmitirBO : BasicBO
    {
        public System.DateTime Data { get; set; }
        public int? IdClienteFornecedor { get; set; }
        public int IdContaCorrente { get; set; }
        public string NomeDoFavorecido { get; set; }
        public decimal Valor { get; set; }
    }
}
