/*
 * Assembles a feed consumption report as a grid: one group per cost center, one row per reference
 * date, and one column per stock item. MontaRelatorio loads the consumptions in the date range and
 * derives the distinct cost centers from them. It then queries each item's first consumption date
 * across those centers and uses that to order the columns. carregaConsumos fills the cells by item
 * position, and CalculaQuantidadeAcumulada runs last, after every cell is filled.
 */
using Constants.Enum;
using Constants.VO;
using DataAccess.Entity;
using DataTransfer.DTO;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Reader
{
    public partial class RelatorioDeConsumoDeRacoesReader : BasicReader
    {
        public RelatorioDeConsumoDeRacoesDTO MontaRelatorio(DateTime dataInicial, DateTime dataFinal)
        {
            RelatorioDeConsumoDeRacoesDTO relatorio = inicializaRelatorio();
            List<Consumo> consumos = recuperaConsumos(dataInicial, dataFinal).ToList();
            // Narrows the first-consumption query to the cost centers that actually have
            // consumptions in this range.
            List<int> idsCentrosDeCustos = extraiIdsCentrosDeCustos(consumos);
            List<PrimeiroConsumo> primeirosConsumos = recuperaPrimeirosConsumos(idsCentrosDeCustos, dataInicial, dataFinal).ToList();
            // Columns are keyed by position here; carregaConsumos re-keys them by item id for
            // lookup.
            relatorio.Colunas = carregaColunas(primeirosConsumos).ToDictionary(c => c.Posicao);
            carregaConsumos(relatorio, consumos);
            relatorio.CalculaQuantidadeAcumulada();
            return relatorio;
        }

        private RelatorioDeConsumoDeRacoesDTO inicializaRelatorio()
        {
            RelatorioDeConsumoDeRacoesDTO relatorio = new RelatorioDeConsumoDeRacoesDTO();
            relatorio.Grupos = new List<RelatorioDeConsumoDeRacoesDTO.Grupo>();
            relatorio.CentrosDeCustos = new Dictionary<int, GenericoVO>();
            return relatorio;
        }

        /// <summary>
        /// Returns each cost center id once, in order of first appearance in consumos.
        /// </summary>
        private List<int> extraiIdsCentrosDeCustos(List<Consumo> consumos)
        {
            return consumos.Select(c => c.IdCentroDeCusto).Distinct().ToList();
        }

        private class Consumo
        {
            public int IdCentroDeCusto { get; set; }
            public string NomeDoCentroDeCusto { get; set; }
            public int IdItemDeEstoque { get; set; }
            public string NomeDoItemDeEstoque { get; set; }
            public DateTime DataDeReferencia { get; set; }
            public int Quantidade { get; set; }
        }
        
        private class PrimeiroConsumo
        {
            public DateTime DataDeReferencia { get; set; }
            public int IdItemDeEstoque { get; set; }
            public string NomeDoItemDeEstoque { get; set; }
        }
        
        /// <summary>
        /// Joins consumptions to stock items and keeps those in the given cost centers and inside
        /// the inclusive date range. It groups them by item id and name, and takes the earliest
        /// reference date per group.
        /// </summary>
        private IQueryable<PrimeiroConsumo> recuperaPrimeirosConsumos(List<int> idsCentrosDeCustos, DateTime dataInicial, DateTime dataFinal)
        {
            var consumos = Db.GetTable<ConsumoDeRacaoEntity>();
            var itensDeEstoque = Db.GetTable<ItemDeEstoqueEntity>();

            return consumos.Join(
                itensDeEstoque,
                consumo => consumo.IdItemDeEstoque,
                itemDeEstoque => itemDeEstoque.Id,
                (consumo, itemDeEstoque) => new { consumo, itemDeEstoque })
                .Where(h => idsCentrosDeCustos.Contains(h.consumo.IdCentroDeCusto) && h.consumo.DataDeReferencia >= dataInicial && h.consumo.DataDeReferencia <= dataFinal)
                .GroupBy(h => new { h.consumo.IdItemDeEstoque, h.itemDeEstoque.Nome }, h => h.consumo)
                .Select(grupo => new PrimeiroConsumo
                {
                    IdItemDeEstoque = grupo.Key.IdItemDeEstoque,
                    NomeDoItemDeEstoque = grupo.Key.Nome,
                    DataDeReferencia = grupo.Min(c => c.DataDeReferencia)
                });
        }

        /// <summary>
        /// Numbers items by their earliest consumption date. For example, first dates on days 5, 1
        /// and 3 give positions 2, 0 and 1.
        /// </summary>
        private List<RelatorioDeConsumoDeRacoesDTO.Coluna> carregaColunas(List<PrimeiroConsumo> primeirosConsumos)
        {
            int posicao = 0;
            // posicao++ runs lazily while ToList enumerates the sorted sequence, so the numbering
            // follows the OrderBy order; items with equal dates keep their input order.
            IEnumerable<RelatorioDeConsumoDeRacoesDTO.Coluna> colunas = primeirosConsumos.OrderBy(primeiroConsumo => primeiroConsumo.DataDeReferencia).Select(primeiroConsumo => new RelatorioDeConsumoDeRacoesDTO.Coluna
            {
                IdItemDeEstoque = primeiroConsumo.IdItemDeEstoque,
                NomeDoItemDeEstoque = primeiroConsumo.NomeDoItemDeEstoque,
                Posicao = posicao++
            });
            return colunas.ToList();
        }

        /// <summary>
        /// Walks consumos in order, opening a new group when the cost center changes and a new row
        /// when the date changes. Consumptions for one center, and within it for one date, must be
        /// adjacent, or they are split across several groups or rows.
        /// </summary>
        private void carregaConsumos(RelatorioDeConsumoDeRacoesDTO relatorio, List<Consumo> consumos)
        {
            Dictionary<int, RelatorioDeConsumoDeRacoesDTO.Coluna> colunas = relatorio.Colunas.Values.ToDictionary(c => c.IdItemDeEstoque);
            // Row arrays are sized by the number of distinct items in consumos, and column
            // positions index into them.
            int quantidadeDeColunas = consumos.Select(c => c.IdItemDeEstoque).Distinct().Count();

            RelatorioDeConsumoDeRacoesDTO.Grupo grupo = null;
            RelatorioDeConsumoDeRacoesDTO.Item item = null;
            foreach (Consumo consumo in consumos)
            {
                // The first name seen for a cost center id is the one kept.
                if (!relatorio.CentrosDeCustos.ContainsKey(consumo.IdCentroDeCusto)) relatorio.CentrosDeCustos.Add(consumo.IdCentroDeCusto, new GenericoVO(consumo.IdCentroDeCusto, consumo.NomeDoCentroDeCusto));

                if (grupo == null || consumo.IdCentroDeCusto != grupo.IdCentroDeCusto)
                {
                    grupo = new RelatorioDeConsumoDeRacoesDTO.Grupo();
                    grupo.IdCentroDeCusto = consumo.IdCentroDeCusto;
                    grupo.Itens = new List<RelatorioDeConsumoDeRacoesDTO.Item>();
                    relatorio.Grupos.Add(grupo);
                    // Clearing item forces a new row in the new group, even if its first date
                    // equals the previous group's last row.
                    item = null;
                }

                if (item == null || item.DataDeReferencia != consumo.DataDeReferencia) 
                {
                    item = new RelatorioDeConsumoDeRacoesDTO.Item();
                    item.DataDeReferencia = consumo.DataDeReferencia;
                    item.Quantidade = new int[quantidadeDeColunas];
                    grupo.Itens.Add(item);
                }

                // Throws when a consumption's item did not come back from
                // recuperaPrimeirosConsumos, so it has no column.
                if (!colunas.ContainsKey(consumo.IdItemDeEstoque)) throw new Exception("Item de estoque não encontrado!");
                RelatorioDeConsumoDeRacoesDTO.Coluna coluna = colunas[consumo.IdItemDeEstoque];

                // Several consumptions of the same item, center and date add into one cell;
                // quantities 3 and 4 give 7.
                item.Quantidade[coluna.Posicao] += consumo.Quantidade;
            }
        }
    }
}
