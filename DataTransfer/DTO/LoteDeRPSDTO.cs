/*
 * Describes a batch of service invoices for a company: batch number, protocol number, status code,
 * optional receipt date and a TimeStamp.
 */
namespace DataTransfer.DTO
{
    public class LoteDeRPSDTO
    {
        /// <summary>
        /// Nullable, so a batch can exist with no receipt date.
        /// </summary>
        public System.DateTime? DataRecebimento { get; set; }
        public int Id { get; set; }
        public int IdEmpresa { get; set; }
        public string NomeDaEmpresa { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.NotaFiscalDeServicosDTO> Notas { get; set; }
        public int NumeroDoLote { get; set; }
        public string NumeroProtocolo { get; set; }
        public int Situacao { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
