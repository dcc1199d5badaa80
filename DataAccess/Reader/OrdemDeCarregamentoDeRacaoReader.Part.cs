/*
 * Supplies the queries for feed loading orders and their items. Each item reaches the stock item's
 * name through the feed-order item it loads, so every row also carries the feed-order and
 * stock-item ids.
 */
using DataAccess.Entity;
using DataTransfer.DTO;
using System.Linq;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class OrdemDeCarregamentoDeRacaoReader
    {
        /// <summary>
        /// Maps the order row as it is, including the date and the user of each of its three
        /// stages: issue, loading and delivery.
        /// </summary>
        private IQueryable<OrdemDeCarregamentoDeRacaoDTO> QueryOrdens =>
            from e in Db.GetTable<OrdemDeCarregamentoDeRacaoEntity>()
            select new OrdemDeCarregamentoDeRacaoDTO { Id = e.Id, TimeStamp = e.TimeStamp, IdGranja = e.IdGranja, DataDeEmissao = e.DataDeEmissao, IdUsuarioDeEmissao = e.IdUsuarioDeEmissao, DataDeEmbarque = e.DataDeEmbarque, IdUsuarioDeEmbarque = e.IdUsuarioDeEmbarque, DataDeEntrega = e.DataDeEntrega, IdUsuarioDeEntrega = e.IdUsuarioDeEntrega, NomeDoMotorista = e.NomeDoMotorista, PlacaDoVeiculo = e.PlacaDoVeiculo, IdPesagem = e.IdPesagem };

        /// <summary>
        /// Both joins are inner. An item whose feed-order item or stock item is missing is dropped,
        /// so a loading order can show fewer items than its table holds.
        /// </summary>
        private IQueryable<OrdemDeCarregamentoDeRacaoDTO.Item> QueryItensDeOrdens =>
            from i in Db.GetTable<ItemDeOrdemDeCarregamentoDeRacaoEntity>()
            join itemDePedido in Db.GetTable<ItemDePedidoDeRacao>() on i.IdItemDePedido equals itemDePedido.Id
            join item in Db.GetTable<ItemDeEstoqueEntity>() on itemDePedido.IdItemDeEstoque equals item.Id
            select new OrdemDeCarregamentoDeRacaoDTO.Item
            {
                Id = i.Id, IdOrdem = i.IdOrdem, IdItemDePedido = i.IdItemDePedido, IdPedidoDeRacao = itemDePedido.IdPedidoDeRacao, IdItemDeEstoque = itemDePedido.IdItemDeEstoque,
                NomeDoItemDeEstoque = item.Nome, Quantidade = i.Quantidade, IdBatelada = i.IdBatelada, NumeroDaCaixa = i.NumeroDaCaixa, NumeroDoLacre = i.NumeroDoLacre
            };
    }
}
