/*
 * Links one user to one business unit they may access, by their ids.
 */
namespace Domain
{
    public class PermissaoDeAcessoAUnidadeDeNegocioBO : Domain.BasicBO
    {
        public int Id { get; set; }
        public int IdUnidadeDeNegocio { get; set; }
        public int IdUsuario { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
