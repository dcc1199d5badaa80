/*
 * Holds a result-by-plot table: a tree of account lines, each with a decimal array of values and a
 * summary, next to the list of plots with their area, variety and estimated and actual production.
 * ItensGrau2 flattens two levels of that tree, and ProdutividadeEfetiva derives yield per area for
 * each plot.
 */
namespace DataTransfer.DTO
{
    public class ResultadoPorTalhaoDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.ResultadoPorTalhaoDTO.Item> Grupos { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.ResultadoPorTalhaoDTO.Talhao> Talhoes { get; set; }
        /// <summary>The analytic accounts' lines (third level: group, synthetic account, analytic account).</summary>
        public System.Collections.Generic.IEnumerable<Item> ItensGrau2 => System.Linq.Enumerable.SelectMany(System.Linq.Enumerable.SelectMany(Grupos, g => g.Itens), i => i.Itens);

        public class Item
        {
            public int CodigoReduzido { get; set; }
            public int Grau { get; set; }
            public string GrupoDeOrcamentoAgricola { get; set; }
            public int IdConta { get; set; }
            /// <summary>
            /// Each line nests its children here; ItensGrau2 reaches down two levels of this
            /// nesting.
            /// </summary>
            public System.Collections.Generic.List<DataTransfer.DTO.ResultadoPorTalhaoDTO.Item> Itens { get; set; }
            public string Natureza { get; set; }
            public string NomeConta { get; set; }
            public decimal Sumario { get; set; }
            /// <summary>
            /// A raw array; nothing here ties its length to Talhoes or sums it into Sumario.
            /// </summary>
            public decimal[] Valores { get; set; }
        }

        public class Talhao
        {
            public decimal Area { get; set; }
            public string CodigoDoTalhao { get; set; }
            public int IdCentroDeCusto { get; set; }
            public int IdLavoura { get; set; }
            public int IdUnidadeDeNegocio { get; set; }
            public string NomeDaVariedade { get; set; }
            public string NomeDoTalhao { get; set; }
            public decimal ProducaoEfetiva { get; set; }
            public decimal ProducaoEstimada { get; set; }
            /// <summary>Harvested production per unit of area.</summary>
            public decimal ProdutividadeEfetiva => Area == 0 ? 0 : decimal.Round(ProducaoEfetiva / Area, 2);
            public string Safra { get; set; }
            public int Sequencia { get; set; }
        }
    }
}
