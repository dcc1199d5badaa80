/*
 * Builds a cost-per-formula report. Rows from selecionaItens are grouped into one item per
 * production date, product and farm, each holding its ingredient costs. Each item then gets a
 * factory-cost line taken from its farm's latest cost up to the filter's end date. Finally,
 * distinct farm, product and ingredient lists are derived from the items. Every step writes into
 * the single relatorio object held by the reader, and the steps must run in the order ListaCustos
 * calls them, because each one reads what the previous one filled.
 */
using System;
using System.Linq;
using Components;
using DataTransfer.DTO;
using DataAccess.Context;
using System.Collections.Generic;
using Components.Interfaces;
using Domain.Filtros;
using Domain.interfaces;
using Domain.Racoes;
using Infra.TypeExtension;

namespace DataAccess.Reader
{
    public partial class CustosPorFormulaReader : BasicReader
    {
        private readonly IRepositorio repositorio = new Repositorio();
        /// <summary>
        /// Stored by ListaCustos so that carregaCustoFabril can later read Periodo.DataFinal.
        /// </summary>
        private FiltroCustosPorFormulaDTO filtro;
        /// <summary>
        /// Created once per reader, so calling ListaCustos again on the same instance appends to
        /// the items already present.
        /// </summary>
        private readonly CustosPorFormulaDTO relatorio = new CustosPorFormulaDTO
            {
                Itens = new List<CustosPorFormulaDTO.Item>()
            };

        public CustosPorFormulaDTO ListaCustos(FiltroCustosPorFormulaDTO filtro)
        {
            this.filtro = filtro;
            carregaItens(selecionaItens());
            carregaCustoFabril();
            normaliza();
            return relatorio;
        }

        /// <summary>
        /// Relies on row order: only consecutive rows that share date, product and farm land in one
        /// item, and a zero-cost row is skipped without breaking the run. For example, rows
        /// (d,P,G1,I1), (d,P,G1,I2), (d,P,G2,I1) give two items, the first with two subitems and
        /// the second with one.
        /// </summary>
        private void carregaItens(IEnumerable<Linha> query)
        {
            CustosPorFormulaDTO.Item itemAtual = null;
            foreach (var linha in query)
            {
                // Ignora todas as linhas com custo total = zero 
                if (linha.CustoTotal == 0)
                {
                    continue;
                }

                bool mesmoItemDeEstoque = itemAtual != null &&
                                          linha.DataDeProducao == itemAtual.DataDeProducao &&
                                          linha.IdProduto == itemAtual.IdItemDeEstoque;

                // Mas, caso seja o mesmo item de estoque e seja de uma outra granja
                // Acrescenta uma linha nova
                if (!mesmoItemDeEstoque || linha.IdGranja != itemAtual.IdGranja)

                {
                    itemAtual = new CustosPorFormulaDTO.Item
                    {
                        DataDeProducao = linha.DataDeProducao,
                        IdGranja = linha.IdGranja,
                        IdItemDeEstoque = linha.IdProduto,
                        NomeDaGranja = linha.NomeDaGranja,
                        NomeDoItemDeEstoque = linha.NomeDoProduto,
                        Subitens = new List<CustosPorFormulaDTO.Subitem>()
                    };
                    relatorio.Itens.Add(itemAtual);
                }

                // E inclui sempre os ingredientes
                var ingrediente = new CustosPorFormulaDTO.Subitem
                {
                    IdItemDeEstoque = linha.IdIngrediente,
                    NomeDoItemDeEstoque = linha.NomeDoIngrediente,
                    QuantidadeUtilizada = linha.Quantidade,
                    CustoTotal = linha.CustoTotal
                };
                // itemAtual cannot be null here, because the first counted row always fails
                // mesmoItemDeEstoque and creates an item.
                itemAtual.Subitens.Add(ingrediente);
            }


        }

        private void carregaCustoFabril()
        {
            // Encodes the year followed by a two-digit month as one integer, so month 7 becomes 07
            // after the year digits and integer comparison with AnoEMes follows calendar order.
            var anoEMes = string.Format("{0}{1:00}", filtro.Periodo.DataFinal.Year, filtro.Periodo.DataFinal.Month).ToInt();
            var todosCustos = repositorio.CustosFabrisRacoes.ListaCustosFabris();
            var custosAteAData = todosCustos.Where(c => c.AnoEMes <= anoEMes && c.Valor > 0);
            // Only costs with a positive Valor at or before that month are grouped by farm, and
            // items of farms with no such cost get no factory line.
            var custosPorGranja = custosAteAData.ToLookup(c => c.IdGranja);

            foreach (var item in relatorio.Itens)
            {
                if( !custosPorGranja.Contains(item.IdGranja))
                {
                    continue;
                }

                // Takes the most recent eligible cost, ordered by Ano and then Mes.
                CustoFabrilRacoesBO custoFabril = custosPorGranja[item.IdGranja]
                    .OrderByDescending(c => c.Ano)
                    .ThenByDescending(c => c.Mes)
                    .First();

                // Summed before the factory subitem is added, and that subitem's cost is Valor
                // times this total: Valor 0.05 with quantities 600 and 400 gives 50.
                var quantidadeTotal = item.Subitens.Sum(s => s.QuantidadeUtilizada);

                item.AnoDoCustoFabril = custoFabril.Ano;
                item.MesDoCustoFabril = custoFabril.Mes;

                // Id 0 and quantity 0 mark the factory line, so normaliza leaves it out of the
                // ingredient list and later sums of quantity are unchanged.
                var subitem = new CustosPorFormulaDTO.Subitem
                {
                    CustoTotal = custoFabril.Valor*quantidadeTotal,
                    IdItemDeEstoque = 0,
                    NomeDoItemDeEstoque = "CUSTO FABRIL",
                    QuantidadeUtilizada = 0
                };

                item.Subitens.Add(subitem);
            }
        }

        /// <summary>
        /// Derives distinct farms, products and ingredients from the finished items by grouping on
        /// id together with name, so one id seen under two names appears twice; ingredients with id
        /// zero or below are excluded.
        /// </summary>
        private void normaliza()
        {
            // Lista de Granjas
            IEnumerable<CustosPorFormulaDTO.Granja> granjas =
                relatorio
                    .Itens
                    .GroupBy(item => new {item.IdGranja, item.NomeDaGranja})
                    .Select(grupo => new CustosPorFormulaDTO.Granja
                    {
                        Id = grupo.Key.IdGranja,
                        Nome = grupo.Key.NomeDaGranja
                    });

            relatorio.Granjas = granjas.ToList();

            // Lista de produtos
            IEnumerable<CustosPorFormulaDTO.ItemDeEstoque> produtos =
                relatorio
                    .Itens
                    .GroupBy(item => new {item.IdItemDeEstoque, item.NomeDoItemDeEstoque})
                    .Select(grupo => new CustosPorFormulaDTO.ItemDeEstoque
                    {
                        Id = grupo.Key.IdItemDeEstoque,
                        Nome = grupo.Key.NomeDoItemDeEstoque
                    });
            relatorio.Produtos = produtos.ToList();

            // Lista de Ingredientes
            IEnumerable<CustosPorFormulaDTO.ItemDeEstoque> ingredientes =
                relatorio
                    .Itens
                    .SelectMany(item => item.Subitens, (item, ingrediente) => new {item, ingrediente})
                    .Where(a => a.ingrediente.IdItemDeEstoque > 0)
                    .GroupBy(a => new {a.ingrediente.IdItemDeEstoque, a.ingrediente.NomeDoItemDeEstoque},
                        a => a.ingrediente)
                    .Select(grupo => new CustosPorFormulaDTO.ItemDeEstoque
                    {
                        Id = grupo.Key.IdItemDeEstoque,
                        Nome = grupo.Key.NomeDoItemDeEstoque
                    });
            relatorio.Ingredientes = ingredientes.ToList();
        }

        /// <summary>
        /// Flat row shape consumed by carregaItens, with one row per ingredient of a produced item.
        /// </summary>
        private class Linha
        {
            public DateTime DataDeProducao { get; set; }
            public int IdProduto { get; set; }
            public int IdGranja { get; set; }
            public int IdIngrediente { get; set; }
            public string NomeDoProduto { get; set; }
            public string NomeDaGranja { get; set; }
            public string NomeDoIngrediente { get; set; }
            public decimal Quantidade { get; set; }
            public decimal CustoTotal { get; set; }
        }
    }
}
