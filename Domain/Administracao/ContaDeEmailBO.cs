/*
 * Settings of an outgoing mail account built on BasicBO: SMTP server, port, SSL switch, user,
 * password, token, domain and reply-to address.
 */
namespace Domain.Administracao
{
    public class ContaDeEmailBO : BasicBO
    {
        public string Descricao { get; set; }
        public string Dominio { get; set; }
        public string EmailParaResposta { get; set; }
        public bool IsSslHabilitado { get; set; }
        public int Porta { get; set; }
        public string Senha { get; set; }
        public string ServidorSMTP { get; set; }
        public string Token { get; set; }
        public string Usuario { get; set; }
    }
}
