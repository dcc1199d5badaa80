/*
 * Carries one financial movement of a current account. It holds the dates, description, direction
 * and status strings, value, payee and document, optional links to a balance reconciliation, a
 * supplier advance and a grain-sale contract, and its accounting entry.
 */
namespace DataTransfer.DTO
{
    public class MovimentacaoFinanceiraDTO
    {
        public int Id { get; set; }
        public int IdContaCorrente { get; set; }
        public System.DateTime Data { get; set; }
        public System.DateTime DataVencimento { get; set; }
        public string Descricao { get; set; }
        public string Natureza { get; set; }
        public string Situacao { get; set; }
        public string Origem { get; set; }
        public decimal Valor { get; set; }
        public string NomeFavorecido { get; set; }
        public string NumeroDoDocumento { get; set; }
        /// <summary>
        /// Each nullable id stays null when the movement has no such link.
        /// </summary>
        public int? IdConciliacaoDeSaldo { get; set; }
        public int? IdAdiantamentoAFornecedor { get; set; }
        /// <summary>
        /// These flags are set apart from the nullable ids above; nothing in this class ties a flag
        /// to its id.
        /// </summary>
        public bool IsAdiantamentoAFornecedor { get; set; }
        public bool IsAdiantamentoDeCliente { get; set; }
        public int? IdContratoDeVendaDeGraos { get; set; }
        public string NumeroDoContratoDeVendaDeGraos { get; set; }
        public LancamentoContabilDTO LancamentoContabil { get; set; }
    }
}
