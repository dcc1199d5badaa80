/*
 * Holds a feed consumption report. It has cost centers by Id, columns by Id with a position, and
 * one group per cost center. Each group holds daily items with one quantity per column.
 * CalculaQuantidadeAcumulada fills each item's running totals from the items before it, in list
 * order.
 */
namespace DataTransfer.DTO
{
    public class RelatorioDeConsumoDeRacoesDTO
    {
        public System.Collections.Generic.Dictionary<int, global::Constants.VO.GenericoVO> CentrosDeCustos { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.RelatorioDeConsumoDeRacoesDTO.Grupo> Grupos { get; set; }
        public System.Collections.Generic.Dictionary<int, Coluna> Colunas { get; set; }

        /// <summary>Em cada centro de custo, a quantidade acumulada de cada ração dia a dia: a soma do consumo desde o primeiro dia do relatório.</summary>
        public void CalculaQuantidadeAcumulada()
        {
            foreach (var grupo in Grupos)
            {
                // The running array is reset for each group and sized from that group's first
                // item, so a group with no items changes nothing.
                int[] acumulado = null;
                foreach (var item in grupo.Itens)
                {
                    acumulado = acumulado ?? new int[item.Quantidade.Length];
                    for (var coluna = 0; coluna < item.Quantidade.Length; coluna++)
                        acumulado[coluna] += item.Quantidade[coluna];
                    // A copy is stored so that later additions leave earlier days unchanged. For
                    // example, daily amounts of 3, 5 and 2 in one column give running totals of 3,
                    // 8 and 10.
                    item.QuantidadeAcumulada = (int[])acumulado.Clone();
                }
            }
        }

        public class Coluna
        {
            public int IdItemDeEstoque { get; set; }
            public string NomeDoItemDeEstoque { get; set; }
            public int Posicao { get; set; }
        }

        public class Grupo
        {
            public int IdCentroDeCusto { get; set; }
            public System.Collections.Generic.List<DataTransfer.DTO.RelatorioDeConsumoDeRacoesDTO.Item> Itens { get; set; }
        }

        public class Item
        {
            public System.DateTime DataDeReferencia { get; set; }
            public int[] Quantidade { get; set; }
            public int[] QuantidadeAcumulada { get; set; }
        }
    }
}
