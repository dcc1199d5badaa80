/*
 * Deferred query listing sales-order items with their stock item's name, for callers to filter by
 * IdPedido.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class PedidoDeVendaReader
    {
        private IQueryable<PedidoDeVendaDTO.Item> QueryItens =>
            from i in Db.GetTable<ItemDePedidoDeVendaEntity>()
            join item in Db.GetTable<ItemDeEstoqueEntity>() on i.IdItemDeEstoque equals item.Id
            select new PedidoDeVendaDTO.Item
            {
                // The inner join drops an item whose stock item is missing. Valor is read as
                // stored, not computed from price times quantity.
                Id = i.Id, IdPedido = i.IdPedido, IdItemDeEstoque = i.IdItemDeEstoque, NomeDoItemDeEstoque = item.Nome, IdLocalDeArmazenagem = i.IdLocalDeArmazenagem,
                IdLavoura = i.IdLavoura, PrecoUnitario = i.PrecoUnitario, Quantidade = i.Quantidade, Valor = i.Valor
            };
    }
}
