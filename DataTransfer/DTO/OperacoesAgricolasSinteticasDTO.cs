/*
 * Carries summary rows of agricultural operations, each identified by crop year, crop, farm and
 * operation ids, with their names for display.
 */
namespace DataTransfer.DTO
{
    public class OperacoesAgricolasSinteticasDTO
    {
        public System.Collections.Generic.List<Item> Itens { get; set; }

        public class Item
        {
            /// <summary>
            /// The planting, ordered and realized areas and the hours worked are stored as given;
            /// no ratio or difference between them is computed here.
            /// </summary>
            public decimal AreaDePlantio { get; set; }
            public decimal AreaOrdenada { get; set; }
            public decimal AreaRealizada { get; set; }
            public decimal HorasTrabalhadas { get; set; }
            public int IdAnoAgricola { get; set; }
            public int IdCultura { get; set; }
            public int IdFazenda { get; set; }
            public int IdOperacaoAgricola { get; set; }
            public string NomeDaCultura { get; set; }
            public string NomeDaFazenda { get; set; }
            public string NomeDaOperacao { get; set; }
            public string NomeDoAnoAgricola { get; set; }
            public string Safra { get; set; }
        }
    }
}
