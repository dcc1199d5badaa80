/*
 * Records one financial movement on a bank account for a client or supplier. It holds date, due
 * date, amount, nature, status, origin, operation, agricultural year and document numbers. It can
 * also link to a balance reconciliation, financing contract and transfer.
 */
namespace Domain.Financeiro
{
    public class MovimentacaoFinanceiraBO : Domain.BasicBO
    {
        public int? CodigoDoTipoDeDocumento { get; set; }
        public System.DateTime Data { get; set; }
        public System.DateTime DataVencimento { get; set; }
        public string Descricao { get; set; }
        public int Id { get; set; }
        public int IdAnoAgricola { get; set; }
        public int IdClienteFornecedor { get; set; }
        /// <summary>
        /// The optional links are nullable. IdClienteFornecedor, IdContaCorrente and IdOperacao are
        /// plain ints that stay 0 until set.
        /// </summary>
        public int? IdConciliacaoDeSaldo { get; set; }
        public int IdContaCorrente { get; set; }
        public int? IdContratoDeFinanciamento { get; set; }
        public int IdOperacao { get; set; }
        public int? IdTransferencia { get; set; }
        public string Natureza { get; set; }
        public string NomeFavorecido { get; set; }
        public string NumeroDoDocumento { get; set; }
        public string NumeroDoDocumentoBancario { get; set; }
        public string Origem { get; set; }
        public string Situacao { get; set; }
        public byte[] TimeStamp { get; set; }
        public decimal Valor { get; set; }
    }
}
