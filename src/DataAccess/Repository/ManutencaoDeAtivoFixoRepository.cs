/*
 * Moves maintenance records and their line items between the data context's tables and the
 * business objects. Reads go through projected queries, while writes are staged with
 * InsertOnSubmit and DeleteAllOnSubmit. ConsultaManutencao loads a header and then attaches the
 * items whose IdManutencao matches. SalvaManutencao stages the header and then reconciles its
 * items, treating an Id of zero as a record not yet stored. No method here submits the context, so
 * staged changes take effect only when a caller submits it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using Domain.Imobilizado;
using Domain.interfaces;

namespace DataAccess.Repository
{
    public class ManutencaoDeAtivoFixoRepository : RepositoryBase, IManutencaoDeAtivoFixoRepository
    {
        /// <summary>
        /// The projection stays an IQueryable, so filters that callers add, like those in
        /// ConsultaManutencao, are composed into the query instead of running over loaded rows.
        /// </summary>
        public IQueryable<ManutencaoDeAtivoFixoBO> QueryManutencoes
        {
            get
            {
                return from manutencao in Db.GetTable<ManutencaoDeAtivoFixoEntity>()
                       select new ManutencaoDeAtivoFixoBO
                       {
                           DataReferencia = manutencao.DataReferencia,
                           HorimetroOdometro = manutencao.HorimetroOdometro,
                           Id = manutencao.Id,
                           IdFornecedor = manutencao.IdFornecedor,
                           IdItemDeImobilizado = manutencao.IdItemDeImobilizado,
                           IdAnoAgricola = manutencao.IdAnoAgricola,
                           Notas = manutencao.Notas,
                           TimeStamp = manutencao.TimeStamp,
                           Tipo = manutencao.Tipo
                       };
            }
        }

        public IQueryable<ManutencaoDeAtivoFixoBO.Item> QueryItens
        {
            get
            {
                return from item in Db.GetTable<ItemDeManutencaoDeAtivoFixoEntity>()
                       select new ManutencaoDeAtivoFixoBO.Item
                       {
                           Descricao = item.Descricao,
                           Id = item.Id,
                           IdManutencao = item.IdManutencao,
                           Quantidade = item.Quantidade,
                           TimeStamp = item.TimeStamp,
                           Unidade = item.Unidade,
                           Valor = item.Valor
                       };
            }
        }

        public ManutencaoDeAtivoFixoBO ConsultaManutencao(int idManutencao)
        {
            // A missing header returns null before any item query runs.
            var manutencao = QueryManutencoes.FirstOrDefault(i => i.Id == idManutencao);
            if (manutencao == null) return null;

            var itens = QueryItens.Where(c => c.IdManutencao == idManutencao).ToList();
            // The matching items are attached to the header through AdicionaItens before it is
            // returned.
            manutencao.AdicionaItens(itens);

            return manutencao;
        }

        public void SalvaManutencao(ManutencaoDeAtivoFixoBO manutencao)
        {
            salvaManutencao(manutencao);
            // The header is staged before its items, and salvaItens works from the header's Id and
            // its Itens collection.
            salvaItens(manutencao);
        }

        public void ExcluiManutencoes(IEnumerable<int> idsManutencoes)
        {
            var table = Db.GetTable<ManutencaoDeAtivoFixoEntity>();
            var lista = (from entity in table.Cast<ManutencaoDeAtivoFixoEntity>()
                         where idsManutencoes.Contains(entity.Id)
                         select entity).ToList();

            // Any requested id without a row makes the counts differ, and the method throws before
            // staging deletes. For example, ids {1,2,3} with only 1 and 3 stored gives 2 against
            // 3. A repeated id such as {5,5} also throws, since one row is found against a count
            // of two.
            if (lista.Count != idsManutencoes.Count())
                throw new Exception("Manutenção não encontrada!");

            table.DeleteAllOnSubmit(lista);
        }

        private void salvaManutencao(ManutencaoDeAtivoFixoBO manutencao)
        {
            // An Id of zero marks a header that has no stored row, so a new entity is staged for
            // insert.
            if (manutencao.Id == 0)
            {
                var entity = new ManutencaoDeAtivoFixoEntity();
                adapta(manutencao, entity);
                // Changes raised by the entity reach the business object through EntityChanged.
                entity.PropertyChanged += manutencao.EntityChanged;
                Db.GetTable<ManutencaoDeAtivoFixoEntity>().InsertOnSubmit(entity);
            }
            else
            {
                var entity =
                    (from c in Db.GetTable<ManutencaoDeAtivoFixoEntity>().Cast<ManutencaoDeAtivoFixoEntity>()
                     where c.Id == manutencao.Id
                     select c).FirstOrDefault();

                // A nonzero Id with no stored row is an error, not an insert.
                if (entity == null)
                    throw new Exception(string.Format("Manutenção {0} não encontrada!", manutencao.Id));

                adapta(manutencao, entity);
                entity.PropertyChanged += manutencao.EntityChanged;
            }
        }

        private void salvaItens(ManutencaoDeAtivoFixoBO manutencao)
        {
            var table = Db.GetTable<ItemDeManutencaoDeAtivoFixoEntity>();
            // Stored items of this maintenance are keyed by Id so they can be matched against the
            // business object's items.
            var lista = (from c in table.Cast<ItemDeManutencaoDeAtivoFixoEntity>()
                         where c.IdManutencao == manutencao.Id
                         select c).ToDictionary(p => p.Id);

            foreach (var itemBO in manutencao.Itens)
            {
                if (itemBO.Id == 0)
                {
                    var entity = new ItemDeManutencaoDeAtivoFixoEntity();
                    adapta(itemBO, entity);
                    entity.PropertyChanged += itemBO.EntityChanged;
                    // Only new items are also wired the other way, so later changes on the
                    // business object reach the entity.
                    itemBO.PropertyChanged += entity.BOChanged;
                    table.InsertOnSubmit(entity);
                }
                else
                {
                    // An Id missing from the dictionary throws, and this includes an item stored
                    // under a different maintenance.
                    if (!lista.ContainsKey(itemBO.Id))
                        throw new Exception(string.Format("Contraparte {0} não encontrada!", itemBO.Id));

                    var entity = lista[itemBO.Id];
                    // Each matched entry is removed, so the dictionary ends holding only the
                    // stored items that the business object no longer has.
                    lista.Remove(itemBO.Id);

                    adapta(itemBO, entity);
                    entity.PropertyChanged += itemBO.EntityChanged;
                }
            }

            // The leftover items are deleted. For example, if items 1, 2 and 3 are stored and the
            // object holds 1, 3 and a new item, then item 2 is deleted and one item is inserted.
            if (lista.Values.Any())
                table.DeleteAllOnSubmit(lista.Values);
        }

        private void adapta(ManutencaoDeAtivoFixoBO bo, ManutencaoDeAtivoFixoEntity entity)
        {
            Copia(bo.TimeStamp, entity.TimeStamp);
            entity.DataReferencia = bo.DataReferencia;
            entity.HorimetroOdometro = bo.HorimetroOdometro;
            entity.IdAnoAgricola = bo.IdAnoAgricola;
            entity.IdFornecedor = bo.IdFornecedor;
            entity.IdItemDeImobilizado = bo.IdItemDeImobilizado;
            entity.Notas = bo.Notas;
            entity.Tipo = bo.Tipo;
        }

        /// <summary>
        /// Like the header adapter, this copies every field except Id, so the key of an existing
        /// entity is never overwritten.
        /// </summary>
        private void adapta(ManutencaoDeAtivoFixoBO.Item bo, ItemDeManutencaoDeAtivoFixoEntity entity)
        {
            Copia(bo.TimeStamp, entity.TimeStamp);
            entity.IdManutencao = bo.IdManutencao;
            entity.Descricao = bo.Descricao;
            entity.Quantidade = bo.Quantidade;
            entity.Unidade = bo.Unidade;
            entity.Valor = bo.Valor;
        }


    }
}
