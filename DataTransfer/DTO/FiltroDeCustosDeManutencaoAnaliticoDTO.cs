/*
 * Maintenance-cost selection where each of five criteria has its own IsFiltrar… flag beside the
 * matching list or period.
 */
namespace DataTransfer.DTO
{
    public class FiltroDeCustosDeManutencaoAnaliticoDTO
    {
        public bool IsFiltrarAnosAgricolas { get; set; }
        public bool IsFiltrarCategorias { get; set; }
        public bool IsFiltrarFazendas { get; set; }
        public bool IsFiltrarPeriodo { get; set; }
        public bool IsFiltrarUnidadesDeNegocio { get; set; }
        /// <summary>
        /// Created up front, so a new instance never has a null period; the four id lists, by
        /// contrast, start null.
        /// </summary>
        public BasicPeriodoDTO Periodo { get; set; } = new BasicPeriodoDTO();
        public System.Collections.Generic.List<int> IdsAnosAgricolas { get; set; }
        public System.Collections.Generic.List<int> IdsCategorias { get; set; }
        public System.Collections.Generic.List<int> IdsFazendas { get; set; }
        public System.Collections.Generic.List<int> IdsUnidadesDeNegocio { get; set; }
    }
}
