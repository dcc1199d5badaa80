/*
 * LCDPR book selection by companies and period, both created up front, with a group switch.
 */
namespace DataTransfer.DTO
{
    public class FiltroDoLCDPRDTO
    {
        public bool IsGrupo { get; set; }
        public System.Collections.Generic.List<int> IdsEmpresas { get; set; } = new System.Collections.Generic.List<int>();
        public DataTransfer.DTO.PeriodoDTO Periodo { get; set; } = new DataTransfer.DTO.PeriodoDTO();
    }
}
