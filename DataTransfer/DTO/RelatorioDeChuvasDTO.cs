/*
 * Holds a rain report grouped by farm. Each group holds its gauges, each with one nullable value
 * per column and an accumulated total. RemoveGruposVazios drops groups whose Itens is null or
 * empty, which the averaging would otherwise dereference. Call it before CalculaMediasDosGrupos,
 * which fills each farm's own values with averages over its gauges.
 */
using System.Linq;

namespace DataTransfer.DTO
{
    public class RelatorioDeChuvasDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.RelatorioDeChuvasDTO.Grupo> Grupos { get; set; }

        /// <summary>Tira as fazendas sem nenhum pluviômetro no relatório.</summary>
        public void RemoveGruposVazios()
        {
            // Throws if Grupos is null. Groups with a null Itens are removed along with empty
            // ones.
            Grupos.RemoveAll(g => g.Itens == null || g.Itens.Count == 0);
        }

        /// <summary>Em cada fazenda, cada coluna e o acumulado recebem a média (arredondada) dos pluviômetros que mediram algo nela.</summary>
        public void CalculaMediasDosGrupos()
        {
            foreach (var grupo in Grupos)
            {
                // The column count comes from the group's own Valor array, which must already be
                // allocated, and each gauge's Valor must be at least that long.
                for (var coluna = 0; coluna < grupo.Valor.Length; coluna++)
                    grupo.Valor[coluna] = Media(grupo.Itens.Select(i => i.Valor[coluna]));
                grupo.ValorAcumulado = Media(grupo.Itens.Select(i => i.ValorAcumulado));
            }
        }

        private static int? Media(System.Collections.Generic.IEnumerable<int?> valores)
        {
            var medidos = valores.Where(v => v != null).ToList();
            // Nulls are skipped, not counted as zero: 10, null and 15 average 12.5, which rounds
            // away from zero to 13. If every value is null the result is null.
            return medidos.Count == 0 ? (int?)null : (int)System.Math.Round(medidos.Average(v => v.Value), System.MidpointRounding.AwayFromZero);
        }

        public class Grupo
        {
            public int IdFazenda { get; set; }
            public System.Collections.Generic.List<DataTransfer.DTO.RelatorioDeChuvasDTO.Item> Itens { get; set; }
            public string NomeDaFazenda { get; set; }
            public int?[] Valor { get; set; }
            public int? ValorAcumulado { get; set; }
        }

        public class Item
        {
            public int IdPluviometro { get; set; }
            public string NomeDoPluviometro { get; set; }
            public int?[] Valor { get; set; }
            public int? ValorAcumulado { get; set; }
        }
    }
}
