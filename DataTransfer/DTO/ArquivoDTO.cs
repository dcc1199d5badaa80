/*
 * Carries a stored file with its bytes in Dados, along with its name, extension, size, comments,
 * document type, optional folder and origin, user and filing time.
 */
namespace DataTransfer.DTO
{
    public class ArquivoDTO
    {
        public System.DateTime ArquivadoEm { get; set; }
        public string Comentarios { get; set; }
        public byte[] Dados { get; set; }
        public string Extensao { get; set; }
        public int Id { get; set; }
        public int? IdOrigem { get; set; }
        public int? IdPasta { get; set; }
        public int IdTipoDeDocumento { get; set; }
        public string NomeTipoDeDocumento { get; set; }
        public int IdUsuario { get; set; }
        public string Nome { get; set; }
        public string NomeUsuario { get; set; }
        public string Origem { get; set; }
        /// <summary>
        /// Held as given; it is not computed from Dados here.
        /// </summary>
        public int Tamanho { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
