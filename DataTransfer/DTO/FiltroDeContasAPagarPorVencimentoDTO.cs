/*
 * Payables-by-due-date filter in which each date is paired with a Has flag and WithPrevisoes adds
 * forecasts. Companies and business units are selectable lists that start created, and
 * AnyUnidadeDeNegocio is a separate switch.
 */
namespace DataTransfer.DTO
{
    public class FiltroDeContasAPagarPorVencimentoDTO
    {
        public bool AnyUnidadeDeNegocio { get; set; }
        public System.DateTime DataFinal { get; set; }
        public System.DateTime DataInicial { get; set; }
        public bool HasDataFinal { get; set; }
        public bool HasDataInicial { get; set; }
        public bool WithPrevisoes { get; set; }
        public Domain.selectable.SelectableList Empresas { get; set; } = new Domain.selectable.SelectableList();
        public Domain.selectable.SelectableList UnidadesDeNegocio { get; set; } = new Domain.selectable.SelectableList();
    }
}
