/*
 * Reads and writes sales orders (PedidoDeVendaEntity) and their item rows through tables from the
 * inherited Db. Queries project entities into PedidoDeVendaBO and its nested Item type, and the
 * read methods attach each order's items sorted by item Id. Saving writes the order header first
 * and then brings its items in line with the BO. Like the deletes, a save only queues changes on
 * the tables, which are applied when they are submitted elsewhere.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using Domain.Vendas;
using Domain.interfaces;
using Domain;

namespace DataAccess.Repository
{
    public class PedidoDeVendaRepository : RepositoryBase, IPedidoDeVendaRepository
    {
        public IQueryable<PedidoDeVendaBO> QueryPedidos
            => from pedido in Db.GetTable<PedidoDeVendaEntity>()
               select new PedidoDeVendaBO
               {
                   DataDeEmissao = pedido.DataDeEmissao,
                   Id = pedido.Id,
                   IdCliente = pedido.IdCliente,
                   IdEmpresa = pedido.IdEmpresa,
                   NumeroDoPedido = pedido.NumeroDoPedido,
                   TimeStamp = pedido.TimeStamp
               };

        /// <summary>
        /// Unfiltered item projection. Callers narrow it by IdPedido before it runs.
        /// </summary>
        public IQueryable<PedidoDeVendaBO.Item> QueryItens
            => from item in Db.GetTable<ItemDePedidoDeVendaEntity>()
               select new PedidoDeVendaBO.Item
               {
                   Id = item.Id,
                   IdItemDeEstoque = item.IdItemDeEstoque,
                   IdLavoura = item.IdLavoura,
                   IdLocalDeArmazenagem = item.IdLocalDeArmazenagem,
                   IdPedido = item.IdPedido,
                   PrecoUnitario = item.PrecoUnitario,
                   Quantidade = item.Quantidade,
                   Valor = item.Valor
               };

        /// <summary>
        /// For an unknown id, returns null without querying items. Otherwise it attaches that
        /// order's items in ascending Id order.
        /// </summary>
        public PedidoDeVendaBO ConsultaPedido(int idPedido)
        {
            var pedido = QueryPedidos.FirstOrDefault(p => p.Id == idPedido);
            if (pedido == null)
                return null;

            pedido.AdicionaItens(QueryItens.Where(i => i.IdPedido == idPedido).OrderBy(i => i.Id));
            return pedido;
        }

        public List<PedidoDeVendaBO> ListaPedidos(IEnumerable<int> idsPedidos)
        {
            var pedidos = QueryPedidos.Where(p => idsPedidos.Contains(p.Id))
                .ToList();
            // Loads the items of every requested order in one query and groups them by order,
            // rather than running one item query per order.
            var itens = QueryItens.Where(i => idsPedidos.Contains(i.IdPedido))
                .ToLookup(i => i.IdPedido);

            // Indexing a lookup with an absent key yields an empty sequence, so an order with no
            // items still gets AdicionaItens called with nothing to add.
            foreach (var pedido in pedidos)
                pedido.AdicionaItens(itens[pedido.Id].OrderBy(i => i.Id));

            return pedidos;
        }

        public void SalvaPedido(PedidoDeVendaBO pedido)
        {
            // Header before items. salvaItens looks up stored items by pedido.Id, so for an
            // unsaved order (Id 0) it searches for rows whose IdPedido is 0.
            salvaPedido(pedido);
            salvaItens(pedido);
        }

        public void ExcluiPedidos(IEnumerable<int> idsPedidos)
        {
            var table = Db.GetTable<PedidoDeVendaEntity>();
            // Ids with no matching order are skipped without error. Only order rows are queued
            // here, and item rows are not touched.
            var pedidos = from p in table
                            where idsPedidos.Contains(p.Id)
                            select p;

            table.DeleteAllOnSubmit(pedidos);
        }

        void salvaPedido(PedidoDeVendaBO pedido)
        {
            var table = Db.GetTable<PedidoDeVendaEntity>();

            void fromBO(PedidoDeVendaBO bo, PedidoDeVendaEntity entity)
            {
                entity.DataDeEmissao = bo.DataDeEmissao;
                entity.IdCliente = bo.IdCliente;
                entity.IdEmpresa = bo.IdEmpresa;
                entity.NumeroDoPedido = bo.NumeroDoPedido;
                Copia(bo.TimeStamp, entity.TimeStamp);
            }

            // Id 0 means a new order to insert. Any other id must already exist, or an exception
            // is thrown.
            if (pedido.Id == 0)
            {
                var entity = new PedidoDeVendaEntity();
                fromBO(pedido, entity);
                entity.PropertyChanged += pedido.EntityChanged;
                table.InsertOnSubmit(entity);
            }
            else
            {
                var entity = table.Cast<PedidoDeVendaEntity>()
                                 .Where(m => m.Id == pedido.Id)
                                 .FirstOrDefault();
                if (entity == null)
                    throw new Exception("Pedido não encontrado!");

                fromBO(pedido, entity);
                entity.PropertyChanged += pedido.EntityChanged;
            }
        }

        /// <summary>
        /// Copies all item fields except Id, taking IdPedido from the BO as it stands.
        /// </summary>
        static void fromBO(PedidoDeVendaBO.Item bo, ItemDePedidoDeVendaEntity entity)
        {
            entity.IdItemDeEstoque = bo.IdItemDeEstoque;
            entity.IdLavoura = bo.IdLavoura;
            entity.IdLocalDeArmazenagem = bo.IdLocalDeArmazenagem;
            entity.IdPedido = bo.IdPedido;
            entity.PrecoUnitario = bo.PrecoUnitario;
            entity.Quantidade = bo.Quantidade;
            entity.Valor = bo.Valor;
        }

        void salvaItens(PedidoDeVendaBO pedido)
        {
            var table = Db.GetTable<ItemDePedidoDeVendaEntity>();
            // This order's stored items, keyed by Id. Each BO item that claims an entry removes
            // it, so whatever remains afterwards is a row the BO no longer holds.
            var currentItems = table.Where(n => n.IdPedido == pedido.Id).ToDictionary(n => n.Id);

            foreach (var item in pedido.Itens)
            {
                if (item.Id == 0)
                {
                    var entity = new ItemDePedidoDeVendaEntity();
                    fromBO(item, entity);
                    entity.PropertyChanged += item.EntityChanged;
                    // Links the two in both directions: the BO receives entity changes through
                    // EntityChanged, and the entity receives BO changes through BOChanged.
                    item.PropertyChanged += entity.BOChanged;
                    table.InsertOnSubmit(entity);
                }
                else
                {
                    // An item id that is not among this order's stored items throws, and that
                    // includes an id that belongs to another order.
                    if (!currentItems.ContainsKey(item.Id))
                        throw new Exception($"Item {item.Id} não encontrado no pedido!");

                    var entity = currentItems[item.Id];
                    currentItems.Remove(item.Id);
                    fromBO(item, entity);
                    entity.PropertyChanged += item.EntityChanged;
                    item.PropertyChanged += entity.BOChanged;
                }
            }

            // Example: stored items 5, 6 and 7, with a BO holding 5 plus a new item, leave 6 and 7
            // here, and both are queued for deletion.
            if (currentItems.Any())
                table.DeleteAllOnSubmit(currentItems.Values);
        }
    }
}
