/*
 * Carries a document template's name, text and type, with a TimeStamp byte array kept as given.
 */
namespace DataTransfer.DTO
{
    public class ModeloDeDocumentoDTO
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public string Texto { get; set; }
        public byte[] TimeStamp { get; set; }
        public string TipoDeDocumento { get; set; }
    }
}
