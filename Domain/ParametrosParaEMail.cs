/*
 * Bundles the settings for one outgoing e-mail: sender, host and port, user name, password, token,
 * domain, SSL switch, subject and body text.
 */
namespace Domain
{
    public class ParametrosParaEMail
    {
        public string Remetente { get; set; }
        public string Host { get; set; }
        public int Porta { get; set; }
        public string NomeDoUsuario { get; set; }
        public string Senha { get; set; }
        public string Token { get; set; }
        public string Dominio { get; set; }
        public bool IsSslHabilitado { get; set; }
        public string Assunto { get; set; }
        public string Texto { get; set; }
    }
}
