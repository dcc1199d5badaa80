/*
 * Editable properties of a shared document: name, extension, comments and document type. IdPasta,
 * the folder Id, may be null, and a TimeStamp is carried along.
 */
namespace DataTransfer.DTO
{
    public class PropriedadesDeDocumentoCompartilhadoDTO
    {
        public string Comentarios { get; set; }
        public string Extensao { get; set; }
        public int Id { get; set; }
        public int? IdPasta { get; set; }
        public int IdTipoDeDocumento { get; set; }
        public string NomeTipoDeDocumento { get; set; }
        public string Nome { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
