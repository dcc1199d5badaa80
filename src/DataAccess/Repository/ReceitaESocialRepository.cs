/*
 * Maps rows of the ReceitaESocialEntity table to ReceitaESocialBO objects and writes them back
 * through the LINQ to SQL table returned by Db. Reads go through the QueryReceitas projection.
 * ConsultaReceita first looks in an in-memory dictionary, which exists only after CriaPool has
 * run. Saves and deletes only queue inserts, updates or deletions on the table, and these take
 * effect when the data context submits its changes.
 */
using Domain.interfaces;
using Domain.Financeiro;
using System.Collections.Generic;
using System.Data.Linq;
using DataAccess.Entity;
using System.Linq;
using System;

namespace DataAccess.Repository
{
    public class ReceitaESocialRepository : RepositoryBase, IReceitaESocialRepository
    {
        /// <summary>
        /// Keyed by Id, and null until CriaPool runs. It holds the receitas as they were loaded at
        /// that call.
        /// </summary>
        Dictionary<int, ReceitaESocialBO> pool;

        public IQueryable<ReceitaESocialBO> QueryReceitas
        {
            get
            {
                Table<ReceitaESocialEntity> table = Db.GetTable<ReceitaESocialEntity>();

                // Deferred projection: each access builds a new query, which runs only when it is
                // enumerated.
                return table.Select(receita => new ReceitaESocialBO
                {
                    Codigo = receita.Codigo,
                    Id = receita.Id,
                    IdContaDebito = receita.IdContaDebito,
                    Descricao = receita.Descricao,
                    TimeStamp = receita.TimeStamp,
                });
            }
        }

        public void CriaPool()
        {
            pool = QueryReceitas.ToDictionary(r => r.Id, r => r);
        }

        public List<ReceitaESocialBO> ListaReceitas()
        {
            return QueryReceitas.ToList();
        }

        public ReceitaESocialBO ConsultaReceita(int idReceita)
        {
            // Falls back to a database query when the pool is absent or lacks the id. Returns null
            // if no row matches.
            return pool != null && pool.ContainsKey(idReceita) ? pool[idReceita] : QueryReceitas.FirstOrDefault(e =>
                e.Id == idReceita);
        }

        public void SalvaReceita(ReceitaESocialBO receita)
        {
            Table<ReceitaESocialEntity> table = Db.GetTable<ReceitaESocialEntity>();
            // An Id of 0 marks a receita not yet stored. Otherwise the existing row is loaded and
            // overwritten, or the method throws if no row has that Id.
            if (receita.Id == 0)
            {
                ReceitaESocialEntity entity = new ReceitaESocialEntity();
                adaptaReceita(entity);
                // The handler is attached after the copy, so the assignments made by adaptaReceita
                // do not reach the receita's handler.
                entity.PropertyChanged += receita.EntityChanged;
                table.InsertOnSubmit(entity);
            }
            else
            {
                ReceitaESocialEntity entity = table.Cast<ReceitaESocialEntity>().FirstOrDefault(e => e.Id == receita.Id);
                if (entity == null) throw new Exception("Receita não encontrada!");
                adaptaReceita(entity);
                entity.PropertyChanged += receita.EntityChanged;
            }

            void adaptaReceita(ReceitaESocialEntity entity)
            {
                entity.Codigo = receita.Codigo;
                entity.IdContaDebito = receita.IdContaDebito;
                entity.Descricao = receita.Descricao;
                Copia(receita.TimeStamp, entity.TimeStamp);
            }
        }

        public void ExcluiReceitas(IEnumerable<int> idsReceitas)
        {
            Table<ReceitaESocialEntity> table = Db.GetTable<ReceitaESocialEntity>();
            List<ReceitaESocialEntity> entitys = table.Cast<ReceitaESocialEntity>().Where(r => idsReceitas.Contains(r.Id)).ToList();
            // idsReceitas is counted as given. A duplicate id such as {5, 5} with one matching row
            // gives 1 < 2, and the method throws.
            if (entitys.Count < idsReceitas.Count()) throw new Exception("Receita(s) não encontrada(s)!");
            table.DeleteAllOnSubmit(entitys);
        }
    }
}
