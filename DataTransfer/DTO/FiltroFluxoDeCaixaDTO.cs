/*
 * Cash flow choices held as three SelectableList instances for companies, business units and
 * accounts, plus interval, preferred filter name and an any-unit switch.
 */
namespace DataTransfer.DTO
{
    public class FiltroFluxoDeCaixaDTO
    {
        public string NomeDoFiltroPreferido { get; set; }
        /// <summary>
        /// Each of the three lists is created up front.
        /// </summary>
        public Domain.selectable.SelectableList Empresas { get; set; } = new Domain.selectable.SelectableList();
        public Domain.selectable.SelectableList UnidadesDeNegocio { get; set; } = new Domain.selectable.SelectableList();
        public Domain.selectable.SelectableList Contas { get; set; } = new Domain.selectable.SelectableList();
        public string Intervalo { get; set; }
        public bool QualquerUnidadeDeNegocio { get; set; }
    }
}
