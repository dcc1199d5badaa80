/*
 * Profile record holding only a key, a name and a TimeStamp.
 */
namespace Domain
{
    public class PerfilBO : Domain.BasicBO
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
