/*
 * Links one user to one company for access, with an id and TimeStamp.
 */
namespace Domain.BasicInterfaces
{
    public class PermissaoDeAcessoAEmpresaBO : Domain.BasicBO
    {
        public int Id { get; set; }
        public int IdEmpresa { get; set; }
        public int IdUsuario { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
