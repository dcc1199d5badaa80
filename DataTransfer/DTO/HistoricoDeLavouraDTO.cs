/*
 * Summarises the history of one crop field: its area, season, crop and variety, planting period,
 * and estimated against actual productivity. A binding list of detail rows records what was
 * applied to the field.
 */
namespace DataTransfer.DTO
{
    public class HistoricoDeLavouraDTO
    {
        public decimal Area { get; set; }
        public string AnoSafra { get; set; }
        public string CulturaVariedade { get; set; }
        public string FazendaTalhao { get; set; }
        public decimal ProdutividadeEstimada { get; set; }
        public System.ComponentModel.BindingList<DataTransfer.DTO.HistoricoDeLavouraDTO.Detalhe> Detalhes { get; set; }
        public int IdLavoura { get; set; }
        public DataTransfer.DTO.PeriodoDTO PeriodoDePlantio { get; set; }
        public decimal ProdutividadeEfetiva { get; set; }

        public class Detalhe
        {
            /// <summary>
            /// Data is nullable while DataDaOperacao always has a value, so a row can lack the
            /// first date but not the second.
            /// </summary>
            public System.DateTime? Data { get; set; }
            public System.DateTime DataDaOperacao { get; set; }
            public string Descricao { get; set; }
            public int IdItemDeEstoque { get; set; }
            /// <summary>Key of the document the input was applied through: order of service, material requisition or application sheet, as Origem says.</summary>
            public int? IdOrigem { get; set; }
            public bool IsGrupo { get; set; }
            public string Origem { get; set; }
            /// <summary>
            /// Both values are stored, and nothing here derives one from the other or from the
            /// field's Area.
            /// </summary>
            public decimal ValorPorUnidadeDeArea { get; set; }
            public decimal ValorTotal { get; set; }
        }
    }
}
