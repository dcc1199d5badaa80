/*
 * Field-plot result for one year and crop, narrowed by farm and plot lists that start null, each
 * with its own flag.
 */
namespace DataTransfer.DTO
{
    public class FiltroDeResultadoPorTalhaoDTO
    {
        public int IdAnoAgricola { get; set; }
        public int IdCultura { get; set; }
        public System.Collections.Generic.List<int> IdsFazendas { get; set; }
        public System.Collections.Generic.List<int> IdsTalhoes { get; set; }
        public bool IsFiltrarFazendas { get; set; }
        public bool IsFiltrarTalhoes { get; set; }
    }
}
