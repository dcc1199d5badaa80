/*
 * Groups one fixed-asset item with its list of meter readings, each reading giving its item id,
 * source, details, date and value.
 */
namespace Domain.Almoxarifado
{
    public class HistoricoDeHorimetroOdometroBO
    {
        public Domain.Almoxarifado.HistoricoDeHorimetroOdometroBO.ItemDeImobilizado Item { get; set; }
        /// <summary>
        /// Starts null, unlike the lists in the BasicBO classes; set it before adding readings.
        /// </summary>
        public System.Collections.Generic.List<Domain.Almoxarifado.HistoricoDeHorimetroOdometroBO.Leitura> Leituras { get; set; }

        public class ItemDeImobilizado
        {
            public string CodigoDeFrota { get; set; }
            public string Descricao { get; set; }
            public int Id { get; set; }
        }

        /// <summary>
        /// Each reading carries its own IdItemDeImobilizado besides the Item above it, so the two
        /// are filled separately.
        /// </summary>
        public class Leitura
        {
            public System.DateTime DataDeReferencia { get; set; }
            public string Detalhes { get; set; }
            public int IdItemDeImobilizado { get; set; }
            public int IdOrigem { get; set; }
            public string Origem { get; set; }
            public decimal Valor { get; set; }
        }
    }
}
