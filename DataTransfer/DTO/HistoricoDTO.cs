/*
 * Records one logged transaction: when it happened, its duration, the entity and optional source
 * record it touched, and the user, computer and IP address it came from.
 */
namespace DataTransfer.DTO
{
    public class HistoricoDTO
    {
        public System.DateTime DataEHora { get; set; }
        public string Descricao { get; set; }
        public int Duracao { get; set; }
        public string Entidade { get; set; }
        public int? IdOrigem { get; set; }
        public string Ip { get; set; }
        public string NomeComputador { get; set; }
        public string NomeUsuario { get; set; }
        public string Transacao { get; set; }
    }
}
