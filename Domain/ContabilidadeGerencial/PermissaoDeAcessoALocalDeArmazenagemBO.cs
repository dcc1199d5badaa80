/*
 * Holds one grant of a user's access to a storage place, as two keys plus Id and TimeStamp.
 */
namespace Domain.ContabilidadeGerencial
{
    public class PermissaoDeAcessoALocalDeArmazenagemBO : Domain.BasicBO
    {
        public int Id { get; set; }
        public int IdLocalDeArmazenagem { get; set; }
        public int IdUsuario { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
