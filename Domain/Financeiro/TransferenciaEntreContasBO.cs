/*
 * Holds a transfer of an amount from an origin account to a destination account, with its date,
 * transfer type, description and document number.
 */
namespace Domain.Financeiro
{
    /// <summary>
    /// Unlike most entities here, this class does not derive from BasicBO.
    /// </summary>
    public class TransferenciaEntreContasBO
    {
        public System.DateTime Data { get; set; }
        public string Descricao { get; set; }
        public int Id { get; set; }
        public int IdContaDeDestino { get; set; }
        public int IdContaDeOrigem { get; set; }
        public int IdTipoDeTransferencia { get; set; }
        public string NumeroDoDocumento { get; set; }
        public byte[] TimeStamp { get; set; }
        public decimal Valor { get; set; }
    }
}
