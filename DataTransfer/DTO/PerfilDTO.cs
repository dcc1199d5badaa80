/*
 * An access profile: its Id, its name and a TimeStamp.
 */
namespace DataTransfer.DTO
{
    public class PerfilDTO
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
