/*
 * Reads and writes animal records through the shared data context. QueryAnimais projects each
 * AnimalEntity into an AnimalBO, and the lookups filter that projection. SalvaAnimal and
 * SalvaAnimais only queue inserts or change tracked entities and never call SubmitChanges, so the
 * caller must submit on the same Db. Each saved entity's PropertyChanged is subscribed to the
 * business object's EntityChanged. ExcluiAnimaisSemMovimentacao runs raw SQL inside the context's
 * current transaction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using DataAccess.Entity;
using Domain.interfaces;
using Domain.Pecuaria;
using System.Data.SqlClient;

namespace DataAccess.Repository
{
    public class AnimalRepository : RepositoryBase, IAnimalRepository    
    {
        /// <summary>
        /// The projection stays a query, so filters added by callers are translated to SQL and only
        /// the listed columns are read.
        /// </summary>
        private IQueryable<AnimalBO> QueryAnimais
        {
            get
            {
                return Db.GetTable<AnimalEntity>().Select(a => new AnimalBO
                {
                    Categoria = a.Categoria,
                    Codigo = a.Codigo,
                    Codigo2 = a.Codigo2,
                    Codigo3 = a.Codigo3,
                    CodigoAntigo = a.CodigoAntigo,
                    Id = a.Id,
                    IdRaca = a.IdRaca,
                    Procedencia = a.Procedencia,
                    TimeStamp = a.TimeStamp,
                });
            }
        }

        public List<AnimalBO> ListaAnimais(IEnumerable<int> idsAnimais)
        {
            // Contains over idsAnimais becomes a SQL IN list. An empty sequence yields an empty
            // list.
            return QueryAnimais.Where(a => idsAnimais.Contains(a.Id)).ToList();
        }

        public AnimalBO Consulta(int idAnimal)
        {
            // Returns null when no animal has the id. With duplicate codes, the overload below
            // returns whichever matching row the database yields first.
            return QueryAnimais.FirstOrDefault(a => a.Id == idAnimal);
        }

        public AnimalBO Consulta(string codigo)
        {
            return QueryAnimais.FirstOrDefault(a => a.Codigo == codigo);
        }

        public void SalvaAnimal(AnimalBO animal)
        {
            if (animal.Id == 0)
            {
                var entity = new AnimalEntity();
                adapta(animal, entity);
                // The handler is attached before the entity is queued, so notifications raised on
                // it later reach the business object.
                entity.PropertyChanged += animal.EntityChanged;
                Db.GetTable<AnimalEntity>().InsertOnSubmit(entity);
            }
            else
            {
                // consulta registro para manter integridade do concorrencia otimista
                var entity = Db.GetTable<AnimalEntity>().Cast<AnimalEntity>().Where(a=> a.Id == animal.Id).FirstOrDefault();
                if (entity == null) throw new Exception(string.Format("Animal {0} não cadastrado!", animal.Id));
                adapta(animal, entity);
                // Each call adds another subscription, so saving the same animal twice on one
                // context attaches the handler twice.
                entity.PropertyChanged += animal.EntityChanged;
            }
        }

        public void SalvaAnimais(IEnumerable<AnimalBO> animais)
        {
            // Existing rows are fetched in one query keyed by Id, instead of one lookup per animal
            // as in SalvaAnimal.
            var ids = animais.Where(a => a.Id > 0).Select(a => a.Id).ToList();
            var entities = Db.GetTable<AnimalEntity>().Where(a => ids.Contains(a.Id)).ToDictionary(a => a.Id);
            foreach (var animal in animais)
            {
                if (animal.Id == 0)
                {
                    var entity = new AnimalEntity();
                    adapta(animal, entity);
                    entity.PropertyChanged += animal.EntityChanged;
                    Db.GetTable<AnimalEntity>().InsertOnSubmit(entity);
                }
                else
                {
                    // consulta registro para manter integridade do concorrencia otimista
                    var entity = entities.ContainsKey(animal.Id) ? entities[animal.Id] : null;
                    // An id missing from the fetched set stops the loop. Entities already adapted
                    // or queued stay in the context until it is submitted or discarded.
                    if (entity == null) throw new Exception(string.Format("Animal {0} não cadastrado!", animal.Id));
                    adapta(animal, entity);
                    entity.PropertyChanged += animal.EntityChanged;
                }
            }
        }

        public void ExcluiAnimaisSemMovimentacao()
        {
            // The command is bound to Db.Transaction, so the delete joins whatever transaction the
            // context has open.
            var escopoDb = Db.Connection.CreateCommand();
            escopoDb.Transaction = Db.Transaction;

            // The left join keeps animals with no MovimentoDeAnimal row (Movimento.id is null), so
            // only animals that were never moved are deleted.
            escopoDb.CommandText = "delete Animal from Animal left join MovimentoDeAnimal Movimento on Movimento.idAnimal = Animal.id where Movimento.id is null;";
            escopoDb.ExecuteNonQuery();
        }

        private void adapta(AnimalBO bo, AnimalEntity entity)
        {
            entity.Categoria = bo.Categoria;
            entity.Codigo = bo.Codigo;
            entity.Codigo2 = bo.Codigo2;
            entity.Codigo3 = bo.Codigo3;
            entity.CodigoAntigo = bo.CodigoAntigo;
            // Id is copied too, so a new entity starts at 0 and an existing one keeps its own key.
            entity.Id = bo.Id;
            entity.IdRaca = bo.IdRaca;
            entity.Procedencia = bo.Procedencia;
        }
    }
}
