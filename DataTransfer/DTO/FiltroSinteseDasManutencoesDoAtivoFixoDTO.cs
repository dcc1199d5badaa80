/*
 * Fixed-asset maintenance summary by agricultural years, period and business units, each with its
 * own IsFiltrar… flag.
 */
namespace DataTransfer.DTO
{
    public class FiltroSinteseDasManutencoesDoAtivoFixoDTO
    {
        public bool IsFiltrarAnosAgricolas { get; set; }
        public bool IsFiltrarPeriodo { get; set; }
        public bool IsFiltrarUnidadesDeNegocios { get; set; }
        /// <summary>
        /// Unlike the two lists, which start empty, the period starts null.
        /// </summary>
        public PeriodoDTO Periodo { get; set; }
        public System.Collections.Generic.List<int> IdsAnosAgricolas { get; set; } = new System.Collections.Generic.List<int>();
        public System.Collections.Generic.List<int> IdsUnidadesDeNegocios { get; set; } = new System.Collections.Generic.List<int>();
    }
}
