/*
 * Loads and saves weighing/vaccination records (pesagens) together with their supplies (insumos),
 * animal lines (itens) and per-animal supply quantities (subitens), using LINQ queries over the
 * tables of the `Db` context. `Consulta` builds a full item-by-supply grid, filling missing
 * quantities with zero. `Salva` queues the header first, then the supplies, the items and finally
 * the subitems, in that order. Every step only queues inserts and deletes on the context; nothing
 * here submits them. Saving subitems depends on each item's `SubItens` list lining up by position
 * with `Insumos`, which is exactly the shape `Consulta` produces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using Domain.interfaces;
using Domain.Pecuaria;
using DataAccess.Context;

namespace DataAccess.Repository
{
    public class PesagemVacinacaoRepository : RepositoryBase, IPesagemVacinacaoRepository
    {
        /// <summary>
        /// Separate repository instance, used here only to fetch the list of company ids the
        /// current context may see.
        /// </summary>
        private readonly IRepositorio repositorio = new Repositorio();
   
        public IQueryable<PesagemVacinacaoBO> QueryPesagens
        {
            get
            {
                // The id list is read when the property is accessed, not when the query runs. Only
                // pesagens whose livestock location belongs to one of these companies come back,
                // so `Consulta` returns null for pesagens of other companies.
                var idsEmpresas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();
                return from pesagem in Db.GetTable<PesagemVacinacaoEntity>()
                       join localDePecuaria in Db.GetTable<LocalDePecuariaEntity>() on pesagem.IdLocalDePecuaria equals localDePecuaria.Id
                       where idsEmpresas.Contains(localDePecuaria.IdEmpresa)
                       select new PesagemVacinacaoBO
                       {
                           DataRealizacao = pesagem.DataRealizacao,
                           Id = pesagem.Id,
                           IdLocalDeArmazenagem = pesagem.IdLocalDeArmazenagem,
                           IdLocalDePecuaria = pesagem.IdLocalDePecuaria,
                           TimeStamp = pesagem.TimeStamp
                       };
            }
        }

        /// <summary>
        /// Unlike `QueryPesagens`, this query has no company filter; callers narrow it by pesagem
        /// id.
        /// </summary>
        public IQueryable<PesagemVacinacaoBO.Insumo> QueryInsumos
        {
            get
            {
                return from insumo in Db.GetTable<InsumoDePesagemVacinacaoEntity>()
                       select new PesagemVacinacaoBO.Insumo
                       {
                           Id = insumo.Id,
                           IdItemDeEstoque = insumo.IdItemDeEstoque,
                           IdPesagemVacinacao = insumo.IdPesagemVacinacao,
                           TimeStamp = insumo.TimeStamp
                       };
            }
        }

        public IQueryable<PesagemVacinacaoBO.Item> QueryItens
        {
            get
            {
                return from item in Db.GetTable<ItemDePesagemVacinacaoEntity>()
                       select new PesagemVacinacaoBO.Item
                       {
                           CodigoAnimal = item.CodigoAnimal,
                           CodigoAntigo = item.CodigoAntigo,
                           Id = item.Id,
                           IdAnimal = item.IdAnimal,
                           IdLocalDeDestino = item.IdLocalDeDestino,
                           IdPesagemVacinacao = item.IdPesagemVacinacao,
                           Peso = item.Peso,
                           TimeStamp = item.TimeStamp
                       };
            }
        }

        public IQueryable<PesagemVacinacaoBO.SubItem> QuerySubItens
        {
            get
            {
                // Subitem rows carry no pesagem id of their own, so they are joined to their item
                // row to get `IdPesagemVacinacao` for filtering.
                return Db.GetTable<SubItemDePesagemVacinacaoEntity>().Join(Db.GetTable<ItemDePesagemVacinacaoEntity>(), subitem => subitem.IdItemDePesagemVacinacao, item => item.Id,
               (subitem, item) => new PesagemVacinacaoBO.SubItem
               {
                   Id = subitem.Id,
                   IdInsumoDePesagemVacinacao = subitem.IdInsumoDePesagemVacinacao,
                   IdItemDePesagemVacinacao = subitem.IdItemDePesagemVacinacao,
                   IdPesagemVacinacao = item.IdPesagemVacinacao,
                   Quantidade = subitem.Quantidade
               });
            }
        }

        public PesagemVacinacaoBO Consulta(int idPesagem)
        {
            // Null when the id does not exist or the pesagem's location is outside the permitted
            // companies; in both cases null is returned unchanged.
            var pesagem = QueryPesagens.FirstOrDefault(p => p.Id == idPesagem);
            if (pesagem != null)
            {
                // Supplies are ordered by id, and that order sets the column positions that
                // `salvaSubItens` later reads by index.
                pesagem.AdicionaInsumos(QueryInsumos.Where(i => i.IdPesagemVacinacao == idPesagem).OrderBy(i => i.Id));
                pesagem.AdicionaItens(QueryItens.Where(i => i.IdPesagemVacinacao == idPesagem).OrderBy(i => i.Id));
                // Groups the stored quantities by item id. An item with no stored rows yields an
                // empty group rather than an error.
                var agrupadorPorItem = QuerySubItens.Where(a => a.IdPesagemVacinacao == idPesagem).ToLookup(s => s.IdItemDePesagemVacinacao);
                foreach (var item in pesagem.Itens)
                {
                    // Builds one lookup per item, keyed by supply id. Two stored rows for the same
                    // item and supply would make `ToDictionary` throw.
                    var linha = agrupadorPorItem[item.Id].ToDictionary(s => s.IdInsumoDePesagemVacinacao);
                    foreach (var insumo in pesagem.Insumos)
                    {
                        // Creates one subitem for every supply, in supply order. For example, with
                        // supplies [A, B] and a stored row only for B with 2.5, the item gets [0,
                        // 2.5].
                        var subitem = new PesagemVacinacaoBO.SubItem()
                        {
                            IdInsumoDePesagemVacinacao = insumo.Id,
                            IdItemDePesagemVacinacao = item.Id,
                            Quantidade = linha.ContainsKey(insumo.Id) ? linha[insumo.Id].Quantidade : 0.0M
                        };
                        item.SubItens.Add(subitem);
                    }
                }
            }
            return pesagem;
        }

        public void Salva(PesagemVacinacaoBO pesagem)
        {
            // The header goes first so that its entity exists before any child entity is linked to
            // the pesagem's `PropertyChanged`. Subitems go last because they need both the items
            // and the supplies.
            salvaPesagemVacinacao(pesagem);
            salvaInsumos(pesagem);
            salvaItens(pesagem);
            salvaSubItens(pesagem);
        }

        public void Exclui(int idPesagem)
        {
            // Only the header row is queued for deletion. How its supplies, items and subitems are
            // removed is not handled here.
            var pesagem = (from p in Db.GetTable<PesagemVacinacaoEntity>().Cast<PesagemVacinacaoEntity>()
                           where p.Id == idPesagem
                           select p).FirstOrDefault();

            if (pesagem == null)
                throw new Exception("Lançamento não encontrado!");

            Db.GetTable<PesagemVacinacaoEntity>().DeleteOnSubmit(pesagem);
        }

        private void salvaPesagemVacinacao(PesagemVacinacaoBO pesagem)
        {
            // An id of 0 marks a new pesagem, which gets a fresh entity. Any other id must match
            // an existing row, or an exception is thrown.
            if (pesagem.Id == 0)
            {
                var entity = new PesagemVacinacaoEntity();
                adapta(pesagem, entity);
                // Subscribes the BO's `EntityChanged` handler, so property changes raised by the
                // entity reach the BO.
                entity.PropertyChanged += pesagem.EntityChanged;
                Db.GetTable<PesagemVacinacaoEntity>().InsertOnSubmit(entity);
            }
            else
            {
                var entity = (from p in Db.GetTable<PesagemVacinacaoEntity>().Cast<PesagemVacinacaoEntity>()
                              where p.Id == pesagem.Id
                              select p).FirstOrDefault();
                if (entity == null)
                    throw new Exception("Registro da pesagem não encontrado!");

                adapta(pesagem, entity);
                entity.PropertyChanged += pesagem.EntityChanged;
            }
        }

        private void salvaInsumos(PesagemVacinacaoBO pesagem)
        {
            // A new pesagem has no stored supplies, so the dictionary starts empty. Otherwise it
            // holds every stored supply row of this pesagem, keyed by id.
            var entitiesDic = pesagem.Id == 0 ? new Dictionary<int, InsumoDePesagemVacinacaoEntity>() :
                Db.GetTable<InsumoDePesagemVacinacaoEntity>().Where(i => i.IdPesagemVacinacao == pesagem.Id).ToDictionary(i => i.Id);

            foreach (var item in pesagem.Insumos)
            {
                if (item.Id == 0)
                {
                    var entity = new InsumoDePesagemVacinacaoEntity();
                    adapta(pesagem.Id, item, entity);
                    entity.PropertyChanged += item.EntityChanged;
                    // Links the child entity to the pesagem's `PropertyChanged`, so header changes
                    // raised by the BO are delivered to this entity.
                    pesagem.PropertyChanged += entity.PesagemVacinacaoBOChanged;
                    Db.GetTable<InsumoDePesagemVacinacaoEntity>().InsertOnSubmit(entity);
                }
                else
                {
                    var entity = entitiesDic.ContainsKey(item.Id) ? entitiesDic[item.Id] : null;
                    if (entity == null)
                        throw new Exception("Item de estoque não encontrado!");

                    // Removing matched rows leaves in the dictionary only the stored supplies that
                    // are no longer in the BO.
                    entitiesDic.Remove(item.Id);
                    adapta(pesagem.Id, item, entity);
                    entity.PropertyChanged += item.EntityChanged;
                    pesagem.PropertyChanged += entity.PesagemVacinacaoBOChanged;
                }
            }

            // Deletes the leftover rows. For example, if A, B and C were stored and the BO now
            // holds only A and C, B is deleted.
            Db.GetTable<InsumoDePesagemVacinacaoEntity>().DeleteAllOnSubmit(entitiesDic.Values);
        }

        private void salvaItens(PesagemVacinacaoBO pesagem)
        {
            // Same reconciliation as for supplies: match by id, update the matched rows, insert
            // rows with id 0, and delete whatever is left.
            var entitiesDic = pesagem.Id == 0 ? new Dictionary<int, ItemDePesagemVacinacaoEntity>() :
                Db.GetTable<ItemDePesagemVacinacaoEntity>().Where(i => i.IdPesagemVacinacao == pesagem.Id).ToDictionary(i => i.Id);

            foreach (var item in pesagem.Itens)
            {
                if (item.Id == 0)
                {
                    var entity = new ItemDePesagemVacinacaoEntity();
                    adapta(pesagem.Id, item, entity);
                    entity.PropertyChanged += item.EntityChanged;
                    pesagem.PropertyChanged += entity.PesagemVacinacaoBOChanged;
                    Db.GetTable<ItemDePesagemVacinacaoEntity>().InsertOnSubmit(entity);
                }
                else
                {
                    var entity = entitiesDic.ContainsKey(item.Id) ? entitiesDic[item.Id] : null;
                    if (entity == null)
                        throw new Exception("Item de pesagem não encontrado!");

                    entitiesDic.Remove(item.Id);
                    adapta(pesagem.Id, item, entity);
                    entity.PropertyChanged += item.EntityChanged;
                    pesagem.PropertyChanged += entity.PesagemVacinacaoBOChanged;
                }
            }

            Db.GetTable<ItemDePesagemVacinacaoEntity>().DeleteAllOnSubmit(entitiesDic.Values);
        }

        /// <summary>
        /// Subitems are never updated in place. All stored rows for the pesagem's items are
        /// deleted, and the current grid is inserted again.
        /// </summary>
        private void salvaSubItens(PesagemVacinacaoBO pesagem)
        {
            // Exclui os subitens anteriores
            var subitens = from item in Db.GetTable<ItemDePesagemVacinacaoEntity>()
                           join subitem in Db.GetTable<SubItemDePesagemVacinacaoEntity>() on item.Id equals subitem.IdItemDePesagemVacinacao
                           where item.IdPesagemVacinacao == pesagem.Id
                           select subitem;
            Db.GetTable<SubItemDePesagemVacinacaoEntity>().DeleteAllOnSubmit(subitens);

            // Insere os subitens editados
            foreach (PesagemVacinacaoBO.Item item in pesagem.Itens)
            {
                // Reads `item.SubItens` by supply position, so each item needs at least
                // `Insumos.Count` subitems in the same order, or `SubItens[i]` throws.
                for (int i = 0; i < pesagem.Insumos.Count; i++)
                {
                    PesagemVacinacaoBO.SubItem subitem = item.SubItens[i];
                    // Zero quantities are not stored. `Consulta` turns the missing rows back into
                    // zeros.
                    if (subitem.Quantidade == 0.0M)
                        continue;
                    PesagemVacinacaoBO.Insumo insumo = pesagem.Insumos[i];
                    var entity = new SubItemDePesagemVacinacaoEntity();
                    // The ids passed here are the current BO ids, which are still 0 for items or
                    // supplies created in this same save.
                    adapta(item.Id, insumo.Id, subitem, entity);
                    entity.PropertyChanged += subitem.EntityChanged;
                    // Subscribes the entity to both its item and its supply, so changes those BOs
                    // raise are delivered to the subitem row.
                    item.PropertyChanged += entity.ItemDePesagemVacinacaoBOChanged;
                    insumo.PropertyChanged += entity.InsumoDePesagemVacinacaoBOChanged;
                    Db.GetTable<SubItemDePesagemVacinacaoEntity>().InsertOnSubmit(entity);
                }
            }
        }

        private void adapta(PesagemVacinacaoBO bo, PesagemVacinacaoEntity entity)
        {
            entity.DataRealizacao = bo.DataRealizacao;
            // Unlike the child adapters, the header adapter also copies the id.
            entity.Id = bo.Id;
            entity.IdLocalDeArmazenagem = bo.IdLocalDeArmazenagem;
            entity.IdLocalDePecuaria = bo.IdLocalDePecuaria;
            // The timestamp is transferred through the `Copia` helper rather than by assigning the
            // property.
            Copia(bo.TimeStamp, entity.TimeStamp);
        }

        /// <summary>
        /// Only the stock item and the parent id are written; the row id and timestamp are left as
        /// the entity holds them.
        /// </summary>
        private void adapta(int idPesagemVacinacao, PesagemVacinacaoBO.Insumo bo, InsumoDePesagemVacinacaoEntity entity)
        {
            entity.IdItemDeEstoque = bo.IdItemDeEstoque;
            entity.IdPesagemVacinacao = idPesagemVacinacao;
        }

        /// <summary>
        /// Copies the animal, location and weight fields onto the row and sets its parent pesagem
        /// id. The row id is not copied.
        /// </summary>
        private void adapta(int idPesagemVacinacao, PesagemVacinacaoBO.Item bo, ItemDePesagemVacinacaoEntity entity)
        {
            entity.CodigoAnimal = bo.CodigoAnimal;
            entity.CodigoAntigo = bo.CodigoAntigo;
            entity.IdAnimal = bo.IdAnimal;
            entity.IdLocalDeDestino = bo.IdLocalDeDestino;
            entity.IdPesagemVacinacao = idPesagemVacinacao;
            entity.Peso = bo.Peso;
        }

        /// <summary>
        /// The links to the item and the supply come from the arguments, not from the BO's own id
        /// fields.
        /// </summary>
        private void adapta(int idItem, int idInsumo, PesagemVacinacaoBO.SubItem bo, SubItemDePesagemVacinacaoEntity entity)
        {
            entity.IdItemDePesagemVacinacao = idItem;
            entity.IdInsumoDePesagemVacinacao = idInsumo;
            entity.Quantidade = bo.Quantidade;
        }

    }
}
