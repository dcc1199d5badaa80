/*
 * Pairs a history text with the integer id of the record it belongs to.
 */
namespace DataTransfer.DTO
{
    public class HistoricoLCDPRDTO
    {
        public string HistoricoLCDPR { get; set; }
        public int IdOrigem { get; set; }
    }
}
