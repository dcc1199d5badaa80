/*
 * Builds loading-order DTOs from QueryOrdens and attaches each order's items and a total requested
 * quantity taken from the linked order items. ListaOrdens handles many orders: it runs one query
 * per kind of data and matches results to orders in memory through lookups keyed by IdOrdem.
 * ConsultaOrdem does the same for a single order with direct filtered queries. Both methods depend
 * on QueryItensDePedidos having removed duplicate join rows, so each linked order item is counted
 * once per order.
 */
using DataAccess.Entity;
using Domain.entity;
using System.Collections.Generic;
using System.Linq;
using DTO = DataTransfer.DTO;

namespace DataAccess.Reader
{

	public partial class OrdemDeCarregamentoDeRacaoReader : BasicReader
	{
		//--------------------------------------------------------------------------------------------
		//# ENCAPSULAMENTO DE PROPRIEDADES
		//--------------------------------------------------------------------------------------------
		private IQueryable<ItemDePedido> QueryItensDePedidos =>
			from item in Db.GetTable<ItemDeOrdemDeCarregamentoDeRacaoEntity>()
			join itemDePedido in Db.GetTable<ItemDePedidoDeRacao>() on item.IdItemDePedido equals itemDePedido.Id
			group new { item.IdOrdem, itemDePedido.Id, itemDePedido.Quantidade } by new { item.IdOrdem, itemDePedido.Id, itemDePedido.Quantidade } into grupo
			select new ItemDePedido {
				// Grouping on all three fields removes duplicates: if two items of order 7 point
				// to the same order item with quantity 10, one row remains, so the sum for order 7
				// is 10, not 20.
				IdItemDePedido = grupo.Key.Id,
				IdOrdem        = grupo.Key.IdOrdem,
				QuantidadePedida = grupo.Key.Quantidade
			};

		//--------------------------------------------------------------------------------------------
		//# MÉTODOS PÚBLICOS
		//--------------------------------------------------------------------------------------------
		public List<DTO.OrdemDeCarregamentoDeRacaoDTO> ListaOrdens(IEnumerable<int> idsOrdens)
		{
			// Ids with no matching order are dropped, and the result is sorted by emission date,
			// then by Id.
			var ordens          = QueryOrdens.Where(o => idsOrdens.Contains(o.Id)).OrderBy(o => o.DataDeEmissao).ThenBy(o => o.Id).ToList();
			var queryItens      = QueryItensDeOrdens.Where(i => idsOrdens.Contains(i.IdOrdem));
			var queryItensPedido = QueryItensDePedidos.Where(i => idsOrdens.Contains(i.IdOrdem));
			// The item queries run only here, inside the loaders, each in a single round trip
			// before the per-order loop.
			carregaItensDeOrdens(ordens, queryItens);
			carregaItensDePedidos(ordens, queryItensPedido);
			return ordens;
		}

		public DTO.OrdemDeCarregamentoDeRacaoDTO ConsultaOrdem(int idOrdem)
		{
			var ordem        = QueryOrdens.FirstOrDefault(o => o.Id == idOrdem);
			// An unknown id returns null without querying any items.
			if (ordem == null) return null;
			ordem.Itens      = QueryItensDeOrdens.Where(i => i.IdOrdem == idOrdem).OrderBy(i => i.Id).ToList();
			ordem.QuantidadePedida = QueryItensDePedidos.Where(i => i.IdOrdem == idOrdem).Sum(i => i.QuantidadePedida);
			return ordem;
		}

		//--------------------------------------------------------------------------------------------
		//# MÉTODOS PRIVADOS
		//--------------------------------------------------------------------------------------------
		private void carregaItensDeOrdens(IEnumerable<DTO.OrdemDeCarregamentoDeRacaoDTO> ordens, IQueryable<DTO.OrdemDeCarregamentoDeRacaoDTO.Item> queryItens)
		{
			// A single pass groups every fetched item by order, so each order needs only an
			// in-memory lookup.
			var itensDasOrdens = queryItens.ToLookup(i => i.IdOrdem);
			foreach(var ordem in ordens)
			{
				// Orders with no items get an empty list instead of null.
				ordem.Itens = itensDasOrdens.Contains(ordem.Id) 
					? itensDasOrdens[ordem.Id].OrderBy(i => i.Id).ToList() 
					: new List<DTO.OrdemDeCarregamentoDeRacaoDTO.Item>();
			}
		}

		private void carregaItensDePedidos(IEnumerable<DTO.OrdemDeCarregamentoDeRacaoDTO> ordens, IQueryable<ItemDePedido> queryItens)
		{
			var itensDosPedidos = queryItens.ToLookup(i => i.IdOrdem);
			foreach(var ordem in ordens)
			{
				// The lookup indexer yields an empty sequence for a missing key, so an order with
				// no linked order items gets 0.
				ordem.QuantidadePedida = itensDosPedidos[ordem.Id].Sum(i => i.QuantidadePedida);
			}
		}

		//********************************************************************************************
		//# TIPOS
		//********************************************************************************************
		private class ItemDePedido
		{
			/// <summary>
			/// IdItemDePedido is part of the grouping key, so distinct order items with equal
			/// quantities stay separate rows.
			/// </summary>
			public int IdOrdem           { get; set;}
			public int IdItemDePedido    { get; set;}
			public decimal QuantidadePedida { get; set;}
		}

	}

}
