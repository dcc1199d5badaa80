/*
 * RPS batch of a company with its number, protocol string, integer status and optional receipt
 * date.
 */
namespace Domain.Servicos
{
    public class LoteDeRPSBO : Domain.BasicBO
    {
        public System.DateTime? DataRecebimento { get; set; }
        public int Id { get; set; }
        public int IdEmpresa { get; set; }
        public int NumeroDoLote { get; set; }
        public string NumeroProtocolo { get; set; }
        public int Situacao { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
