/*
 * Projected cash flow choices: a preferred filter name, an interval, companies, business units and
 * bank accounts, and switches for overdue and pending sources.
 */
namespace DataTransfer.DTO
{
    public class FiltroDoFluxoDeCaixaProjetadoDTO
    {
        public string NomeDoFiltroPreferido { get; set; }
        public string Intervalo { get; set; }
        public System.Collections.Generic.List<int> IdsEmpresas { get; set; } = new System.Collections.Generic.List<int>();
        public System.Collections.Generic.List<int> IdsUnidadesDeNegocio { get; set; } = new System.Collections.Generic.List<int>();
        public System.Collections.Generic.List<int> IdsContasCorrentes { get; set; } = new System.Collections.Generic.List<int>();
        /// <summary>
        /// An integer code whose values aren't defined in this class.
        /// </summary>
        public int CriterioVencimento { get; set; }
        public bool ConsiderarContasAReceberVencidas { get; set; }
        public bool ConsiderarContasAPagarVencidas { get; set; }
        public bool ConsiderarOrdensDeCompra { get; set; }
        public bool ConsiderarServicosAFaturar { get; set; }
        /// <summary>
        /// Kept beside IdsUnidadesDeNegocio; the class does not clear that list when this is set.
        /// </summary>
        public bool QualquerUnidadeDeNegocio { get; set; }
    }
}
