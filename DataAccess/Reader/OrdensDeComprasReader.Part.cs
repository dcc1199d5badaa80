/*
 * Two period queries for the purchase-order listing, both on the order-item view. One groups items
 * into orders with summed values. The other lists each item's fleet code and source purchase
 * requisition. Both use the same day range, so they cover the same orders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.DBView;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class OrdensDeComprasReader
    {
        /// <summary>As ordens elaboradas no período, com o valor líquido somado dos itens.</summary>
        private IQueryable<OrdensDeComprasDTO.Ordem> recuperaOrdens(DateTime dataInicial, DateTime dataFinal)
        {
            // The range covers whole days. With dataInicial 1 Mar and dataFinal 31 Mar at any
            // time, it keeps items from 1 Mar 00:00 up to but not including 1 Apr 00:00. The
            // grouping key holds every header column, so an order is one row only while those
            // columns match on all its items.
            return Db.GetTable<ItemDeOrdemDeCompraDBView>()
                .Where(i => i.DataDeElaboracao >= dataInicial.Date && i.DataDeElaboracao < dataFinal.Date.AddDays(1))
                .GroupBy(i => new { i.IdOrdem, i.DataDeElaboracao, i.Titulo, i.Situacao, i.NumeroDoPedido, i.IdEmpresa, i.NomeDaEmpresa, i.IdFornecedor, i.NomeDoFornecedor, i.NomeDaMoeda })
                .Select(g => new OrdensDeComprasDTO.Ordem
                {
                    Id = g.Key.IdOrdem, DataDeElaboracao = g.Key.DataDeElaboracao, Titulo = g.Key.Titulo, Situacao = g.Key.Situacao, NumeroDoPedido = g.Key.NumeroDoPedido,
                    IdEmpresa = g.Key.IdEmpresa, NomeDaEmpresa = g.Key.NomeDaEmpresa, IdFornecedor = g.Key.IdFornecedor, NomeDoFornecedor = g.Key.NomeDoFornecedor,
                    NomeDaMoeda = g.Key.NomeDaMoeda, ValorLiquido = g.Sum(i => i.ValorLiquido)
                });
        }

        /// <summary>Para cada item das ordens do período: o bem (código de frota) a que se destina e a requisição de compra de que veio.</summary>
        private IEnumerable<Destinacao> recuperaDestinacoes(DateTime dataInicial, DateTime dataFinal)
        {
            // Both joins are left joins. An item with no origin still yields a row with
            // IdRequisicao null, and an item with several origins yields one row per origin. The
            // int? casts give both join keys the same nullable type. Unlike recuperaOrdens, the
            // result is read at once with ToList.
            return (from i in Db.GetTable<ItemDeOrdemDeCompraDBView>()
                    where i.DataDeElaboracao >= dataInicial.Date && i.DataDeElaboracao < dataFinal.Date.AddDays(1)
                    join o in Db.GetTable<OrigemDeItemDeOrdemDeCompraEntity>() on i.IdItemDeOrdem equals (int?)o.IdItemDeOrdem into origens
                    from o in origens.DefaultIfEmpty()
                    join r in Db.GetTable<ItemDeRequisicaoDeCompraEntity>() on (int?)o.IdItemDeRequisicao equals (int?)r.Id into requisicoes
                    from r in requisicoes.DefaultIfEmpty()
                    select new Destinacao { IdOrdem = i.IdOrdem, CodigoDeFrota = i.CodigoDeFrota, IdRequisicao = (int?)r.IdRequisicaoDeCompra }).ToList();
        }
    }
}
