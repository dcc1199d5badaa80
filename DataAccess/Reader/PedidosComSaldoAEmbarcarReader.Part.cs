using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class PedidosComSaldoAEmbarcarReader
    {
        /// <summary>Os produtos usados como ingredientes nas bateladas: vão para a fábrica, não são embarcados para as granjas.</summary>
        private List<int> recuperaIngredientesDeRacoes()
        {
            return Db.GetTable<IngredienteDeBateladaEntity>().Select(i => i.IdProduto).Distinct().ToList();
        }

        /// <summary>Cada item de pedido de ração (não ingrediente, de pedido não cancelado) com a quantidade que falta embarcar: pedida menos a já posta em ordens de carregamento.</summary>
        private List<ItemDePedidoDeRacao> recuperaItens(List<int> ingredientesDeRacoes)
        {
            var itens = from item in Db.GetTable<ItemDePedidoDeRacao>()
                        join pedido in Db.GetTable<PedidoDeRacao>() on item.IdPedidoDeRacao equals pedido.Id
                        join estoque in Db.GetTable<ItemDeEstoqueEntity>() on item.IdItemDeEstoque equals estoque.Id
                        where pedido.DataDeCancelamento == null && !ingredientesDeRacoes.Contains(item.IdItemDeEstoque)
                        let embarcado = Db.GetTable<ItemDeOrdemDeCarregamentoDeRacaoEntity>().Where(c => c.IdItemDePedido == item.Id).Sum(c => (decimal?)c.Quantidade) ?? 0
                        where item.Quantidade - embarcado > 0
                        orderby item.Id
                        select new { item.Id, item.IdItemDeEstoque, item.IdPedidoDeRacao, Saldo = item.Quantidade - embarcado, estoque.Nome };
            return itens.ToList().Select(i => new ItemDePedidoDeRacao
            {
                Id = i.Id, IdItemDeEstoque = i.IdItemDeEstoque, IdPedidoDeRacao = i.IdPedidoDeRacao, Quantidade = i.Saldo, NomeDoItemDeEstoque = i.Nome
            }).ToList();
        }

        /// <summary>Os pedidos não cancelados que ainda têm algum item a embarcar, por data.</summary>
        private List<PedidoDeRacao> recuperaPedidos(List<int> ingredientesDeRacoes)
        {
            var idsPedidos = recuperaItens(ingredientesDeRacoes).Select(i => i.IdPedidoDeRacao).Distinct().ToList();
            return Db.GetTable<PedidoDeRacao>().Where(p => idsPedidos.Contains(p.Id)).OrderBy(p => p.DataDoPedido).ThenBy(p => p.Id).ToList();
        }
    }
}
