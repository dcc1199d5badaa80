/*
 * Links one user to one checking account for access, with an id and TimeStamp.
 */
namespace Domain.BasicInterfaces
{
    public class PermissaoDeAcessoAContaCorrenteBO : Domain.BasicBO
    {
        public int Id { get; set; }
        public int IdContaCorrente { get; set; }
        public int IdUsuario { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
