/*
 * A cheque of a checking account: number, sequence, payee, status text, and an issue date, value
 * and client or supplier that may each be absent.
 */
namespace Domain
{
    public class ChequeBO : BasicBO
    {
        public System.DateTime? DataDeEmissao { get; set; }
        public int? IdClienteFornecedor { get; set; }
        public int IdContaCorrente { get; set; }
        public int IdSequencia { get; set; }
        public string NomeDoFavorecido { get; set; }
        public int Numero { get; set; }
        public string Situacao { get; set; }
        public decimal? Valor { get; set; }
    }
}
