/*
 * Reads and writes currencies, projecting MoedaEntity rows into MoedaBO objects. CriaPool can load
 * all currencies once into an in-memory dictionary keyed by Id, after which ConsultaMoeda answers
 * from it instead of querying. SalvaMoeda and ExcluiMoeda only queue changes on the shared context
 * and never touch the pool, so a pool built earlier keeps the values it was loaded with.
 */
using DataAccess.Entity;
using Domain.Financeiro;
using Domain.interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Repository
{
    public class MoedaRepository : RepositoryBase, IMoedaRepository
    {
        /// <summary>
        /// Null until CriaPool runs; whether it is set decides where ConsultaMoeda looks.
        /// </summary>
        private Dictionary<int, MoedaBO> pool;

        public IQueryable<MoedaBO> QueryMoedas
        {
            get
            {
                return from moeda in Db.GetTable<MoedaEntity>()
                       select new MoedaBO
                       {
                           Id = moeda.Id,
                           Nome = moeda.Nome,
                           Simbolo = moeda.Simbolo,
                           TimeStamp = moeda.TimeStamp
                       };
            }
        }

        public void CriaPool()
        {
            // ToDictionary throws if two currencies share an Id, and calling this again replaces
            // the whole snapshot.
            this.pool = QueryMoedas.ToDictionary(m => m.Id);
        }

        public List<MoedaBO> ListaMoedas()
        {
            return QueryMoedas.ToList();
        }

        /// <summary>
        /// Returns null for an unknown Id on both paths.
        /// </summary>
        public MoedaBO ConsultaMoeda(int id)
        {
            if (pool == null)
                return QueryMoedas.FirstOrDefault(m => m.Id == id);
            else
                return pool.ContainsKey(id) ? pool[id] : null;
        }

        /// <summary>
        /// Id 0 inserts a new entity, and any other Id must already exist or an exception is
        /// thrown. In both cases the BO's EntityChanged handler is attached to the entity's
        /// PropertyChanged event.
        /// </summary>
        public void SalvaMoeda(MoedaBO moeda)
        {
            if (moeda.Id == 0)
            {
                MoedaEntity entity = new MoedaEntity();
                adapta(moeda, entity);
                entity.PropertyChanged += moeda.EntityChanged;
                Db.GetTable<MoedaEntity>().InsertOnSubmit(entity);
            }
            else
            {
                MoedaEntity entity = Db.GetTable<MoedaEntity>().Cast<MoedaEntity>().Where(m => m.Id == moeda.Id).FirstOrDefault();
                if (entity == null) throw new Exception(string.Format("Moeda {0} não encontrada!", moeda.Id));
                adapta(moeda, entity);
                entity.PropertyChanged += moeda.EntityChanged;
            }
        }

        public void ExcluiMoeda(int id)
        {
            MoedaEntity entity = Db.GetTable<MoedaEntity>().Cast<MoedaEntity>().Where(m => m.Id == id).FirstOrDefault();
			if (entity == null) throw new Exception(string.Format("MoedaDTO {0} não encontrada!", id));
			Db.GetTable<MoedaEntity>().DeleteOnSubmit(entity);
		}

		private void adapta(MoedaBO bo, MoedaEntity entity)
        {
            entity.Id = bo.Id;
            entity.Nome = bo.Nome;
            entity.Simbolo = bo.Simbolo;
            Copia(bo.TimeStamp, entity.TimeStamp);
        }
    }
}
