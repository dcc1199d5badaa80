/*
 * Carries one scheduled maintenance of a fixed-asset item, with the planned hour-meter, km or date
 * and the reading or date at which it was done, all nullable so an unset value stays null.
 */
using System;
namespace DataTransfer.DTO
{
    public class ManutencaoAgendadaDTO
    {
        public int Id { get; set; }
        public int? IdRegra { get; set; }
        public int IdItemDeImobilizado { get; set; }
        public int IdTipoDeManutencao { get; set; }
        public string TipoDeCiclo { get; set; }
        public int? HorimetroPrevisto { get; set; }
        public int? KmPrevisto { get; set; }
        public DateTime? DataPrevista { get; set; }
        public int? HorimetroRealizado { get; set; }
        public int? KmRealizado { get; set; }
        public DateTime? DataRealizada { get; set; }
        public string Observacoes { get; set; }
    }
}
