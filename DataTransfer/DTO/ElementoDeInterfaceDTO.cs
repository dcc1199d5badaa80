/*
 * Describes one interface element in a tree, with an optional parent, a name, an availability flag
 * and a row timestamp.
 */
namespace DataTransfer.DTO
{
    public class ElementoDeInterfaceDTO
    {
        public bool Disponivel { get; set; }
        public int Id { get; set; }
        public int? IdElementoPai { get; set; }
        public string Nome { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
