/*
 * Fetches one feed order's items, inner-joined to stock items to get the product name, sorts them
 * by item id and wraps them in a BindingList.
 */
using System.ComponentModel;
using System.Linq;
using DataAccess.Entity;
using Domain.entity;

namespace DataAccess.DAO
{
    public partial class ItemDePedidoDeRacaoDAO
    {
        /// <summary>The items of a feed order, in order, with the names of their products.</summary>
        private BindingList<ItemDePedidoDeRacao> listaItensDoPedido(int idPedidoDeRacao)
        {
            // An item whose stock item row is missing is dropped by the inner join.
            var rows = (from item in db.GetTable<ItemDePedidoDeRacao>()
                        join produto in db.GetTable<ItemDeEstoqueEntity>() on item.IdItemDeEstoque equals produto.Id
                        where item.IdPedidoDeRacao == idPedidoDeRacao
                        orderby item.Id
                        select new { item, produto.Nome }).ToList();
            rows.ForEach(row => row.item.NomeDoItemDeEstoque = row.Nome);
            // BindingList raises ListChanged on adds and removes, so a bound view follows the
            // list.
            return new BindingList<ItemDePedidoDeRacao>(rows.Select(row => row.item).ToList());
        }
    }
}
