/*
 * Carries the filter for following service orders: the chosen Safra and IdAnoAgricola, plus
 * selectable lists of years, Safras, farms, Culturas and operations for the user to pick from.
 */
namespace DataAccess
{
    public class FiltroDeAcompanhamentoDeOrdensDeServicosDTO
    {
        public string Safra { get; set; }
        public int IdAnoAgricola { get; set; }
        public Domain.selectable.SelectableList AnosAgricolas { get; set; }
        public Domain.selectable.SelectableList Safras { get; set; }
        public Domain.selectable.SelectableList Fazendas { get; set; }
        public Domain.selectable.SelectableList Culturas { get; set; }
        public Domain.selectable.SelectableList Operacoes { get; set; }
    }
}
