/*
 * Loads orders and their items using the same ingredient data, then attaches the items to each
 * order by order id.
 */
namespace DataAccess.Reader
{
	using Domain.entity;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;

	public partial class PedidosComSaldoAEmbarcarReader : BasicReader
	{
		public Domain.dto.PedidosComSaldoAEmbarcarDTO ListaPedidos()
		{
			Domain.dto.PedidosComSaldoAEmbarcarDTO ps = new Domain.dto.PedidosComSaldoAEmbarcarDTO();
			var ingredientesDeRacoes = recuperaIngredientesDeRacoes();
			ps.Pedidos               = recuperaPedidos(ingredientesDeRacoes);
			carregaItens(ps.Pedidos, recuperaItens(ingredientesDeRacoes));
			return ps;
		}

		private void carregaItens(List<PedidoDeRacao> pedidos, List<ItemDePedidoDeRacao> itens)
		{
			// Orders with no matching items get an empty BindingList, because a missing lookup key
			// yields an empty sequence.
			var itensPorPedido = itens.ToLookup(i => i.IdPedidoDeRacao);
			foreach(var pedido in pedidos)
			{
				var itens2 = itensPorPedido[pedido.Id].ToList();
				pedido.Itens = new BindingList<ItemDePedidoDeRacao>(itens2);
			}
		}
	}

}
