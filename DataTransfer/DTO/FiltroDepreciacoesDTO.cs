/*
 * Depreciation by annual frequency, with an optional agricultural year or reference date.
 */
namespace DataTransfer.DTO
{
    public class FiltroDepreciacoesDTO
    {
        public bool IsFrequenciaAnual { get; set; }
        public int? IdAnoAgricola { get; set; }
        public System.DateTime? DataDeReferencia { get; set; }
    }
}
