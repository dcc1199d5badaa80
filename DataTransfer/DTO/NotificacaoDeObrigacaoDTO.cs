/*
 * Holds one notice sent to a client about an obligation: when it was sent, the due date, the
 * recipients as one string, the notice number and an optional user id.
 */
namespace DataTransfer.DTO
{
    public class NotificacaoDeObrigacaoDTO
    {
        public System.DateTime DataEnvio { get; set; }
        public System.DateTime DataVencimento { get; set; }
        public string Destinatarios { get; set; }
        public int Id { get; set; }
        public int IdCliente { get; set; }
        public int IdObrigacao { get; set; }
        public int? IdUsuario { get; set; }
        public int NumeroDoAviso { get; set; }
    }
}
