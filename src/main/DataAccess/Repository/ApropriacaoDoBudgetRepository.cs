/*
 * Reads and writes budget apportionments, where one apportionment is the set of rows sharing an
 * origin text and an origin id, and each row assigns a value and percentage to one budget account.
 * Reads go through a view and fold the rows of each origin into one business object with its
 * items. Writes go through the entity table and only queue inserts and deletes on the data
 * context, so nothing reaches the database until the caller submits. Salva reconciles the stored
 * rows of one origin with the object's item list.
 */
using DataAccess.DBView;
using DataAccess.Entity;
using Domain.ContabilidadeGerencial;
using Domain.interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace DataAccess.Repository
{
    public class ApropriacaoDoBudgetRepository : RepositoryBase, IApropriacaoDoBudgetRepository
    {
        /// <summary>
        /// Unfiltered query over the view; callers add their Where clauses before ToList, so the
        /// filtering runs in the database.
        /// </summary>
        private IQueryable<ApropriacaoDoBudgetDBView> QueryItens
        {
            get
            {
                var query = from apropriacao in Db.GetTable<ApropriacaoDoBudgetDBView>()
                            select apropriacao;
                return query;
            }
        }

        /// <summary>
        /// Builds one object per origin id that has rows; requested ids with no rows are simply
        /// absent from the result.
        /// </summary>
        public List<ApropriacaoDoBudgetBO> Lista(string origem, IEnumerable<int> idsOrigens)
        {
            var query = QueryItens;
            query = query.Where(a => a.Origem == origem);
            query = query.Where(a => idsOrigens.Contains(a.IdOrigem));
            var itensNoBanco = query.ToList();
            // With no rows the method returns an empty list rather than null, unlike Consulta.
            if (!itensNoBanco.Any()) return new List<ApropriacaoDoBudgetBO>();
            // Groups by origin id, e.g. rows for id 3 with values 100 and 50 give one object with
            // Valor 150 and two items.
            var itensNoBancoPorOrigem = itensNoBanco.ToLookup(a => a.IdOrigem);
            var apropriacoes = new List<ApropriacaoDoBudgetBO>();
            foreach (var grupo in itensNoBancoPorOrigem)
            {
                var apropriacao = new ApropriacaoDoBudgetBO();
                apropriacao.Origem = origem;
                apropriacao.IdOrigem = grupo.Key;
                apropriacao.Valor = grupo.Sum(r => r.Valor);
                // The description is taken from the group's first row, so rows of one origin are
                // expected to share it.
                apropriacao.Descricao = grupo.First().Descricao;
                foreach (var r in grupo)
                {
                    var item = new ApropriacaoDoBudgetBO.Item();
                    item.IdApropriacao = r.IdApropriacao;
                    item.IdConta = r.IdContaDoBudget;
                    item.Percentagem = r.Percentagem;
                    item.Valor = r.Valor;
                    apropriacao.IncluiItem(item);
                }
                apropriacoes.Add(apropriacao);
            }
            return apropriacoes;
        }

        /// <summary>
        /// Same folding as Lista for a single origin id, but returns null when the origin has no
        /// rows.
        /// </summary>
        public ApropriacaoDoBudgetBO Consulta(string origem, int idOrigem)
        {
            var query = QueryItens;
            query = query.Where(a => a.Origem == origem);
            query = query.Where(a => a.IdOrigem == idOrigem);
            var itensNoBanco = query.ToList();
            if (!itensNoBanco.Any()) return null;
            var apropriacao = new ApropriacaoDoBudgetBO();
            apropriacao.Origem = origem;
            apropriacao.IdOrigem = idOrigem;
            apropriacao.Valor = itensNoBanco.Sum(r => r.Valor);
            apropriacao.Descricao = itensNoBanco.Any() ? itensNoBanco.First().Descricao : string.Empty;
            foreach (var r in itensNoBanco)
            {
                var item = new ApropriacaoDoBudgetBO.Item();
                item.IdApropriacao = r.IdApropriacao;
                item.IdConta = r.IdContaDoBudget;
                item.Percentagem = r.Percentagem;
                item.Valor = r.Valor;
                apropriacao.IncluiItem(item);
            }
            return apropriacao;
        }

        /// <summary>
        /// Reconciles stored rows with the item list, e.g. stored ids 5, 6, 7 against items 0, 5, 7
        /// inserts one row, updates 5 and 7 and deletes 6.
        /// </summary>
        public void Salva(ApropriacaoDoBudgetBO apropriacao)
        {
            // Loads only this origin's rows keyed by id, so an item id belonging to another origin
            // is treated as not found.
            var entitiesNoBanco = Db.GetTable<ApropriacaoDoBudgetEntity>().Where(a => a.Origem == apropriacao.Origem && a.IdOrigem == apropriacao.IdOrigem)
                                                                .ToDictionary(e => e.Id);
            foreach (var itemBO in apropriacao.Itens)
            {
                // Id 0 marks an item not yet stored.
                if (itemBO.Id == 0)
                {
                    var entity = new ApropriacaoDoBudgetEntity();
                    adapta(apropriacao, itemBO, entity);
                    Db.GetTable<ApropriacaoDoBudgetEntity>().InsertOnSubmit(entity);
                }
                else
                {
                    // Items handled before this one have already been updated or queued for insert
                    // when this throws.
                    if (!entitiesNoBanco.ContainsKey(itemBO.Id)) throw new Exception("Apropriação não encontrada!");
                    var entity = entitiesNoBanco[itemBO.Id];
                    adapta(apropriacao, itemBO, entity);
                    // Removing matched rows leaves in the dictionary exactly the stored rows no
                    // item refers to.
                    entitiesNoBanco.Remove(entity.Id);
                }
            }
            // Rows left unmatched are queued for deletion, which is how items dropped from the
            // list disappear.
            if (entitiesNoBanco.Any()) Db.GetTable<ApropriacaoDoBudgetEntity>().DeleteAllOnSubmit(entitiesNoBanco.Values);
        }

        /// <summary>
        /// Queues deletion of every row of this apportionment's origin, ignoring its item list.
        /// </summary>
        public void Exclui(ApropriacaoDoBudgetBO apropriacao)
        {
            var entities = Db.GetTable<ApropriacaoDoBudgetEntity>().Where(a => a.Origem == apropriacao.Origem && a.IdOrigem == apropriacao.IdOrigem);
            Db.GetTable<ApropriacaoDoBudgetEntity>().DeleteAllOnSubmit(entities);
        }

        public void Exclui(string origem, IEnumerable<int> idsOrigens)
        {
            var entities = Db.GetTable<ApropriacaoDoBudgetEntity>().Where(a => a.Origem == origem && idsOrigens.Contains(a.IdOrigem));
            Db.GetTable<ApropriacaoDoBudgetEntity>().DeleteAllOnSubmit(entities);
        }

        /// <summary>
        /// Copies origin fields from the apportionment and the rest from the item into the entity,
        /// then hooks the item to the entity's change notifications.
        /// </summary>
        private void adapta(ApropriacaoDoBudgetBO bo, ApropriacaoDoBudgetBO.Item itemBO, ApropriacaoDoBudgetEntity entity)
        {
            entity.Id = itemBO.Id;
            entity.IdContaDoBudget = itemBO.IdConta;
            entity.IdOrigem = bo.IdOrigem;
            entity.Origem = bo.Origem;
            entity.Percentagem = itemBO.Percentagem;
            entity.Valor = itemBO.Valor;
            entity.PropertyChanged += new PropertyChangedEventHandler(itemBO.EntityChanged);
        }
    }
}
