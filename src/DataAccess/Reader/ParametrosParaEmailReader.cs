/*
 * Builds the settings for sending purchase-order emails. A system parameter chooses the email
 * account, and the account supplies the SMTP connection and credentials. Two more parameters
 * supply the subject and body text.
 */
namespace DataAccess.Reader
{
    using Domain;
    using Domain.Administracao;
    using DataAccess.Repository;
    using Domain.interfaces;
    using Infra.Email;

    public class ParametrosParaEmailReader : BasicReader
    {
        private readonly IRepositorio repositorio = new Context.Repositorio();

        public ParametrosParaEMail ConsultaParametrosParaEmailDeOrdemDeCompra()
        {
            // The parameter holds the id of the account in the email accounts repository.
            int idConta = new ParametroDeSistemaRepository().ValorDeParametroAsInt("ID_CONTA_EMAIL_ORDENS_DE_COMPRA");
            ContaDeEmailBO conta = repositorio.ContasDeEmails.ConsultaConta(idConta);

            var parametrosParaEmail = new ParametrosParaEMail
            {
                Remetente = conta.Usuario,
                Host = conta.ServidorSMTP,
                Porta = conta.Porta,
                NomeDoUsuario = conta.Usuario,
                Senha = conta.Senha,
                Token = conta.Token,
                Dominio = conta.Dominio,
                IsSslHabilitado = conta.IsSslHabilitado,
                Assunto = new ParametroDeSistemaRepository().ValorDeParametro("ASSUNTO_DE_EMAIL_DE_ORDEM_DE_COMPRA"),
                Texto = new ParametroDeSistemaRepository().ValorDeParametro("EMAIL_TEXT"),
            };

            return parametrosParaEmail;
        }
    }
}
