/*
 * Links one user to one cost center they may access, by their ids.
 */
namespace Domain
{
    public class PermissaoDeAcessoACentroDeCustosBO : Domain.BasicBO
    {
        public int Id { get; set; }
        public int IdCentroDeCustos { get; set; }
        public int IdUsuario { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
