/*
 * Folder row: name, an optional IdPasta and a byte-array TimeStamp.
 */
namespace DataTransfer.Proxy
{
    public class PastaProxy
    {
        public int Id { get; set; }
        public int? IdPasta { get; set; }
        public string Nome { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
