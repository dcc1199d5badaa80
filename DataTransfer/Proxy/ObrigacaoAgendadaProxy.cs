/*
 * Row of a scheduled obligation for a client: date, name, status text and document number, with
 * optional links to an obligation, a user and a last-update time.
 */
namespace DataTransfer.Proxy
{
    public class ObrigacaoAgendadaProxy
    {
        public int Id { get; set; }
        public System.DateTime DataAgendada { get; set; }
        public string Nome { get; set; }
        public string Situacao { get; set; }
        public string NumeroDocumento { get; set; }
        public int IdCliente { get; set; }
        public string NomeDoCliente { get; set; }
        public int? IdObrigacao { get; set; }
        public int? IdUsuario { get; set; }
        public System.DateTime? DataDaUltimaAtualizacao { get; set; }
    }
}
