/*
 * Describes a payment notice to a supplier: the e-mail address, the payment form and date, the
 * total value, the notice text, an optional receipt template id, and a database-supplied
 * TimeStamp.
 */
namespace DataTransfer.DTO
{
    public class NotificacaoDePagamentoDTO
    {
        public System.DateTime DataDoEnvio { get; set; }
        public System.DateTime DataDoPagamento { get; set; }
        public string Email { get; set; }
        public string FormaDePagamento { get; set; }
        public int Id { get; set; }
        public int IdEmpresa { get; set; }
        public int IdFornecedor { get; set; }
        public int? IdModeloDoRecibo { get; set; }
        public string Texto { get; set; }
        public byte[] TimeStamp { get; set; }
        public decimal ValorTotal { get; set; }
    }
}
