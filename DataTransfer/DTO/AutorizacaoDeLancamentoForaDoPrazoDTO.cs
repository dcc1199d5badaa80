/*
 * Holds one user's authorization to post entries outside the deadline, with its reason, the period
 * it covers and the period it is valid in, plus a TimeStamp byte array.
 */
namespace DataTransfer.DTO
{
    public class AutorizacaoDeLancamentoForaDoPrazoDTO
    {
        public int Id { get; set; }
        public int IdUsuario { get; set; }
        public string Motivo { get; set; }
        public DataTransfer.DTO.PeriodoDTO PeriodoDeReferencia { get; set; }
        public DataTransfer.DTO.PeriodoDTO PeriodoDeVigencia { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
