/*
 * Reads feed-order item rows from the ItemDePedidoDeRacaoDBView table through the shared
 * WorkingUnit database. Each public static method creates an instance and delegates to a private
 * query method. No state is kept between calls. Each query runs when ToList is called.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Context;
using DataAccess.DBView;

namespace DataAccess.DAO
{
    public class ViewItemDePedidoDeRacaoDAO
    {
        public static List<ItemDePedidoDeRacaoDBView> GetItensDoPedido(int idPedidoDeRacao)
        {
            return new ViewItemDePedidoDeRacaoDAO().getItensDoPedido(idPedidoDeRacao);
        }

        /// <summary>
        /// Returns an empty list when no row has this IdPedido, ordered by IdItemDePedido.
        /// </summary>
        private List<ItemDePedidoDeRacaoDBView> getItensDoPedido(int idPedidoDeRacao)
        {
            // The database handle comes from WorkingUnit on every call and is not disposed here.
            var db = WorkingUnit.GetDb();

            var itens = db.GetTable<ItemDePedidoDeRacaoDBView>()
                                       .Where(viewItemDePedidoDeRacao => viewItemDePedidoDeRacao.IdPedido == idPedidoDeRacao)
                                       .OrderBy(viewItemDePedidoDeRacao => viewItemDePedidoDeRacao.IdItemDePedido);

            return itens.ToList();
        }

        public static List<ItemDePedidoDeRacaoDBView> GetItensDePedidosEmAberto()
        {
            // Same delegation pattern as GetItensDoPedido.
            return new ViewItemDePedidoDeRacaoDAO().getItensDePedidosEmAberto();
        }

        private List<ItemDePedidoDeRacaoDBView> getItensDePedidosEmAberto()
        {
            var db = WorkingUnit.GetDb();

            // Inner join to PedidoDeRacao by IdPedido, so items without a matching order are
            // dropped. Rows are kept only when the order has no DataDeCancelamento and something
            // is still left to schedule. For example, 10 ordered and 4 scheduled gives 6 and is
            // kept, while 10 and 10 (0) or 10 and 12 (-2) are excluded. Rows are sorted by order,
            // then NumeroDoItem, and projected back to the view row.
            var itens = db.GetTable<ItemDePedidoDeRacaoDBView>()
                          .Join(db.GetTable<Domain.entity.PedidoDeRacao>(),
                                viewItemDePedidoDeRacao => viewItemDePedidoDeRacao.IdPedido,
                                pedidoDeRacao => pedidoDeRacao.Id,
                                (viewItemDePedidoDeRacao, pedidoDeRacao) =>
                                    new
                                    {
                                        viewItemDePedidoDeRacao,
                                        pedidoDeRacao
                                    })
                                     .Where(itemComPedido => !itemComPedido.pedidoDeRacao
                                                                           .DataDeCancelamento.HasValue
                                                             && (itemComPedido.viewItemDePedidoDeRacao.QuantidadePedida
                                                                 - itemComPedido.viewItemDePedidoDeRacao
                                                                                .QuantidadeProgramada
                                                                 > 0))
                                     .OrderBy(itemComPedido => itemComPedido
                                                                   .viewItemDePedidoDeRacao.IdPedido)
                                     .ThenBy(itemComPedido => itemComPedido
                                                                  .viewItemDePedidoDeRacao.NumeroDoItem)
                                     .Select(itemComPedido => itemComPedido
                                                                  .viewItemDePedidoDeRacao);

            // The join and filter run in the database only here.
            return itens.ToList();
        }
    }
}
