/*
 * Loads and saves feed loading orders and their items through the LINQ to SQL context `Db`
 * inherited from RepositoryBase. QueryOrdens and QueryItens build composable queries that turn
 * table rows into business objects. CriaPool, ConsultaOrdem and ListaOrdens run those queries and
 * attach each order's items through AdicionaItens. After CriaPool runs, ConsultaOrdem reads from
 * the in-memory pool instead of the database. SalvaOrdem and ExcluiOrdem only stage inserts,
 * updates and deletes on the context, and no code here calls SubmitChanges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Linq;
using Domain.Racoes;
using Domain.Pesagens;
using DataAccess.Entity;
using DataAccess.EntityComp;
using DataAccess.DBView;
using Domain.entity;
using Domain.interfaces;

namespace DataAccess.Repository
{
    public class OrdemDeCarregamentoDeRacaoRepository : RepositoryBase, IOrdemDeCarregamentoDeRacaoRepository
    {
        /// <summary>
        /// Stays null until CriaPool runs. Once it is set, ConsultaOrdem answers only from it, so
        /// an order that exists in the database but falls outside the loaded date window comes back
        /// as null.
        /// </summary>
        private Dictionary<int, OrdemDeCarregamentoDeRacaoBO> pool;

        private IQueryable<OrdemDeCarregamentoDeRacaoBO> QueryOrdens
        {
            get
            {
                Table<OrdemDeCarregamentoDeRacaoEntity> ordens = Db.GetTable<OrdemDeCarregamentoDeRacaoEntity>();
                Table<OrdemDeCarregamentoDeRacaoDBView> tabelaViewOrdens = Db.GetTable<OrdemDeCarregamentoDeRacaoDBView>();

                // The left join with DefaultIfEmpty keeps orders that have no matching view row,
                // and no view column is projected below.
                var query = from ordem in ordens
                            join viewOrdem in tabelaViewOrdens
                            on ordem.Id equals viewOrdem.IdOrdem
                            into viewOrdens
                            from viewOrdem in viewOrdens.DefaultIfEmpty()
                            select new OrdemDeCarregamentoDeRacaoBO
                            {
                                DataDeEmbarque = ordem.DataDeEmbarque,
                                DataDeEmissao = ordem.DataDeEmissao,
                                DataDeEntrega = ordem.DataDeEntrega,
                                Id = ordem.Id,
                                IdGranja = ordem.IdGranja,
                                IdPesagem = ordem.IdPesagem,
                                IdUsuarioDeEmbarque = ordem.IdUsuarioDeEmbarque,
                                IdUsuarioDeEmissao = ordem.IdUsuarioDeEmissao,
                                IdUsuarioDeEntrega = ordem.IdUsuarioDeEntrega,
                                NomeDoMotorista = ordem.NomeDoMotorista,
                                PlacaDoVeiculo = ordem.PlacaDoVeiculo,
                                TimeStamp = ordem.TimeStamp
                            };

                // The query is returned without running, so callers can add Where clauses that
                // LINQ to SQL translates into the same SQL statement.
                return query;
            }
        }

        private IQueryable<OrdemDeCarregamentoDeRacaoBO.Item> QueryItens
        {
            get
            {
                Table<ItemDeOrdemDeCarregamentoDeRacaoEntity> itens = Db.GetTable<ItemDeOrdemDeCarregamentoDeRacaoEntity>();
                Table<ItemDePedidoDeRacao> itensPedido = Db.GetTable<ItemDePedidoDeRacao>();

                // This is an inner join, so an item whose IdItemDePedido has no matching
                // order-request row is left out. The join supplies IdItemDeEstoque, which the item
                // table does not hold.
                var query = from item in itens
                            join itemDePedido in itensPedido
                            on item.IdItemDePedido equals itemDePedido.Id
                            select new OrdemDeCarregamentoDeRacaoBO.Item()
                            {
                                Id = item.Id,
                                IdItemDeEstoque = itemDePedido.IdItemDeEstoque,
                                IdItemDePedido = item.IdItemDePedido,
                                IdOrdem = item.IdOrdem,
                                Quantidade = item.Quantidade,
                                IdBatelada = item.IdBatelada,
                                NumeroDaCaixa = item.NumeroDaCaixa,
                                NumeroDoLacre = item.NumeroDoLacre
                            };

                return query;
            }
        }


        /// <summary>
        /// Loads every order whose DataDeEmbarque falls in the range, plus their items, and
        /// replaces any previous pool.
        /// </summary>
        public void CriaPool(DateTime? dataInicial, DateTime? dataFinal)
        {
            // The null-conditional operator leaves a missing start as null, which means no lower
            // bound. A given start is moved back one calendar month, so the loaded window begins a
            // month before the caller's date.
            dataInicial = dataInicial?.AddMonths(-1);

            // Both bounds are inclusive, and a null bound turns off that side of the filter.
            IQueryable<OrdemDeCarregamentoDeRacaoBO> queryOrdens = QueryOrdens.Where(ordem =>
                (dataInicial == null || ordem.DataDeEmbarque >= dataInicial) && (dataFinal == null || ordem.DataDeEmbarque <= dataFinal));

            // This runs the order query once. The join below runs its own query for the items of
            // orders in the same window.
            List<OrdemDeCarregamentoDeRacaoBO> ordens = queryOrdens.ToList();

            var query = from ordem in queryOrdens
                        join item in QueryItens
                        on ordem.Id equals item.IdOrdem
                        where (dataInicial == null || ordem.DataDeEmbarque >= dataInicial) && (dataFinal == null || ordem.DataDeEmbarque <= dataFinal)
                        select item;

            // ToLookup runs the item query. Indexing a lookup with a key it lacks returns an empty
            // sequence, so orders without items still get a call to AdicionaItens.
            var itens = query.ToLookup(i => i.IdOrdem);

            foreach (OrdemDeCarregamentoDeRacaoBO ordem in ordens)
            {
                ordem.AdicionaItens(itens[ordem.Id]);
            }

            // ToDictionary throws ArgumentException if two loaded orders share an Id.
            pool = ordens.ToDictionary(o => o.Id);
        }

        public OrdemDeCarregamentoDeRacaoBO ConsultaOrdem(int idOrdem)
        {
            if (pool != null)
            {
                // With a pool loaded, a miss returns null without querying the database.
                return pool.ContainsKey(idOrdem) ? pool[idOrdem] : null;
            }
            else
            {
                // Without a pool, the order and its items are fetched in two separate queries.
                OrdemDeCarregamentoDeRacaoBO ordem = QueryOrdens.FirstOrDefault(o => o.Id == idOrdem);
                if (ordem != null)
                    ordem.AdicionaItens(QueryItens.Where(i => i.IdOrdem == idOrdem).ToList());
                return ordem;
            }
        }

        public List<OrdemDeCarregamentoDeRacaoBO> ListaOrdens(IEnumerable<int> idsOrdens)
        {
            // Contains over idsOrdens becomes an SQL IN list. Ids with no matching row are
            // skipped, and the result follows database order, not the order of the ids given.
            List<OrdemDeCarregamentoDeRacaoBO> ordens = QueryOrdens.Where(o => idsOrdens.Contains(o.Id)).ToList();
            var itens = QueryItens.Where(i => idsOrdens.Contains(i.IdOrdem)).ToLookup(i => i.IdOrdem);

            foreach (OrdemDeCarregamentoDeRacaoBO ordem in ordens)
            {
                ordem.AdicionaItens(itens[ordem.Id]);
            }

            return ordens;
        }

        public void SalvaOrdem(OrdemDeCarregamentoDeRacaoBO ordem)
        {
            // The order is staged before its items. Each item's IdOrdem is copied exactly as it is
            // on the business object.
            salvaOrdem(ordem);

            foreach(OrdemDeCarregamentoDeRacaoBO.Item item in ordem.Itens)
            {
                salvaItem(item);
            }
        }

        public void ExcluiOrdem(int idOrdem)
        {
            Table<OrdemDeCarregamentoDeRacaoEntity> ordens = Db.GetTable<OrdemDeCarregamentoDeRacaoEntity>();

            OrdemDeCarregamentoDeRacaoEntity ordemEntity = ordens.Cast<OrdemDeCarregamentoDeRacaoEntity>().Where(o => o.Id == idOrdem).FirstOrDefault();
            if (ordemEntity == null)
                throw new Exception("Ordem não encontrada!");

            // This only marks the order for deletion on the next submit; its items are not touched
            // here.
            ordens.DeleteOnSubmit(ordemEntity);
        }

        private void salvaOrdem(OrdemDeCarregamentoDeRacaoBO ordem)
        {
            // An Id of 0 marks an order not yet stored, so a new entity is queued for insert.
            if (ordem.Id == 0)
            {
                OrdemDeCarregamentoDeRacaoEntity ordemEntity = new OrdemDeCarregamentoDeRacaoEntity();
                setaPropriedades(ordemEntity);
                // The handler is attached after the values are copied, so the copying itself is
                // not reported back to the business object.
                ordemEntity.PropertyChanged += ordem.EntityChanged;

                Db.GetTable<OrdemDeCarregamentoDeRacaoEntity>().InsertOnSubmit(ordemEntity);
            }
            else
            {
                Table<OrdemDeCarregamentoDeRacaoEntity> ordensEntity = Db.GetTable<OrdemDeCarregamentoDeRacaoEntity>();

                // The cast to BasicEntity gives access to the Id used in the lookup.
                OrdemDeCarregamentoDeRacaoEntity ordemEntity = ordensEntity.Where(o => ((BasicEntity)o).Id == ordem.Id).FirstOrDefault();
                if (ordemEntity == null)
                    throw new Exception(string.Format("Ordem {0} não encontrada!", ordem.Id));

                setaPropriedades(ordemEntity);
                ordemEntity.PropertyChanged += ordem.EntityChanged;
            }

            // This local function captures `ordem`. It copies every field except Id, which stays
            // as the entity already has it.
            void setaPropriedades(OrdemDeCarregamentoDeRacaoEntity entity)
            {
                Copia(ordem.TimeStamp, entity.TimeStamp);
                entity.DataDeEmbarque = ordem.DataDeEmbarque;
                entity.DataDeEmissao = ordem.DataDeEmissao;
                entity.DataDeEntrega = ordem.DataDeEntrega;
                entity.IdGranja = ordem.IdGranja;
                entity.IdPesagem = ordem.IdPesagem;
                entity.IdUsuarioDeEmbarque = ordem.IdUsuarioDeEmbarque;
                entity.IdUsuarioDeEmissao = ordem.IdUsuarioDeEmissao;
                entity.IdUsuarioDeEntrega = ordem.IdUsuarioDeEntrega;
                entity.NomeDoMotorista = ordem.NomeDoMotorista;
                entity.PlacaDoVeiculo = ordem.PlacaDoVeiculo;
            }
        }

        private void salvaItem(OrdemDeCarregamentoDeRacaoBO.Item item)
        {
            if (item.Id == 0)
            {
                ItemDeOrdemDeCarregamentoDeRacaoEntity itemEntity = new ItemDeOrdemDeCarregamentoDeRacaoEntity();
                setaPropriedades(itemEntity);
                itemEntity.PropertyChanged += item.EntityChanged;
                // Items are wired both ways. Entity changes reach the item through EntityChanged,
                // and later item changes reach the entity through BOChanged, whereas the order
                // only receives entity changes.
                item.PropertyChanged += itemEntity.BOChanged;

                Db.GetTable<ItemDeOrdemDeCarregamentoDeRacaoEntity>().InsertOnSubmit(itemEntity);
            }
            else
            {
                Table<ItemDeOrdemDeCarregamentoDeRacaoEntity> ordensEntity = Db.GetTable<ItemDeOrdemDeCarregamentoDeRacaoEntity>();

                // Updating an existing item requires its row to exist; otherwise the exception
                // reports the missing item Id.
                ItemDeOrdemDeCarregamentoDeRacaoEntity itemEntity = ordensEntity.Where(o => ((BasicEntity)o).Id == item.Id).FirstOrDefault();
                if (itemEntity == null)
                    throw new Exception(string.Format("Item de ordem {0} não encontrado!", item.Id));

                setaPropriedades(itemEntity);
                itemEntity.PropertyChanged += item.EntityChanged;
                item.PropertyChanged += itemEntity.BOChanged;

            }

            // IdItemDeEstoque is not copied, because it comes from the joined order-request row
            // rather than the item table.
            void setaPropriedades(ItemDeOrdemDeCarregamentoDeRacaoEntity entity)
            {
                entity.IdBatelada = item.IdBatelada;
                entity.IdItemDePedido = item.IdItemDePedido;
                entity.IdOrdem = item.IdOrdem;
                entity.NumeroDaCaixa = item.NumeroDaCaixa;
                entity.NumeroDoLacre = item.NumeroDoLacre;
                entity.Quantidade = item.Quantidade;
            }
        }
    }
}
