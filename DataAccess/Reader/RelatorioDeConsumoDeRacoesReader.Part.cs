using System;
using System.Linq;
using DataAccess.Entity;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class RelatorioDeConsumoDeRacoesReader
    {
        /// <summary>O consumo de ração de cada centro de custo (lote/galpão) por dia e item no período, ordenado por centro de custo e dia, como carregaConsumos os agrupa.</summary>
        private IQueryable<Consumo> recuperaConsumos(DateTime dataInicial, DateTime dataFinal)
        {
            return from consumo in Db.GetTable<ConsumoDeRacaoEntity>()
                   join item in Db.GetTable<ItemDeEstoqueEntity>() on consumo.IdItemDeEstoque equals item.Id
                   join centro in Db.GetTable<CentroDeCusto>() on consumo.IdCentroDeCusto equals centro.Id
                   where consumo.DataDeReferencia >= dataInicial && consumo.DataDeReferencia <= dataFinal
                   orderby consumo.IdCentroDeCusto, consumo.DataDeReferencia, consumo.IdItemDeEstoque
                   select new Consumo
                   {
                       IdCentroDeCusto = consumo.IdCentroDeCusto, NomeDoCentroDeCusto = centro.Nome, IdItemDeEstoque = consumo.IdItemDeEstoque,
                       NomeDoItemDeEstoque = item.Nome, DataDeReferencia = consumo.DataDeReferencia, Quantidade = (int)consumo.Quantidade
                   };
        }
    }
}
