/*
 * Document template (name, type, text); unlike the neighboring classes it does not extend BasicBO.
 */
namespace Domain.Administracao
{
    public class ModeloDeDocumentoBO
    {
        public string TipoDeDocumento { get; set; }
        public byte[] TimeStamp { get; set; }
        public string Texto { get; set; }
        public string Nome { get; set; }
        public int Id { get; set; }
    }
}
