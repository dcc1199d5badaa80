/*
 * Record of an obligation scheduled for a client: the scheduled date, an optional last-update
 * date, name, document number, notes and status, with nullable obligation and user keys.
 */
namespace Domain.Obrigacoes
{
    public class ObrigacaoAgendadaBO : Domain.BasicBO
    {
        public System.DateTime DataAgendada { get; set; }
        public System.DateTime? DataDaUltimaAtualizacao { get; set; }
        public int Id { get; set; }
        public int IdCliente { get; set; }
        public int? IdObrigacao { get; set; }
        public int? IdUsuario { get; set; }
        public string Nome { get; set; }
        public string NumeroDocumento { get; set; }
        public string Observacao { get; set; }
        /// <summary>
        /// Situacao is a string, and this class places no limit on its values.
        /// </summary>
        public string Situacao { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
