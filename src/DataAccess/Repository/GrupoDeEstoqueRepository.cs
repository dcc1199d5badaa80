/*
 * Maps stock groups from the database into GrupoDeEstoqueBO objects and serves reads from a cache
 * held per database, with a path that skips the cache. The cache is created lazily from
 * QueryGrupos on first use. Saves and deletes are only queued on Db and are written when Db's
 * changes are submitted. Saving also subscribes the business object to the entity's
 * PropertyChanged so it hears later changes to that entity.
 */
using Domain.Estoques;
using System;
using System.Collections.Generic;
using System.Linq;

using System.Linq;
using Domain.interfaces;
using Domain.Validacao;
using DataAccess.Cache;

namespace DataAccess.Repository
{
    public class GrupoDeEstoqueRepository : RepositoryBase, IGrupoDeEstoqueRepository
    {
        /// <summary>
        /// Deferred query: nothing runs until it is enumerated, so each enumeration reads the table
        /// again.
        /// </summary>
        public IQueryable<GrupoDeEstoqueBO> QueryGrupos
        {
            get
            {
                return from grupo in Db.GetTable<DataAccess.Entity.GrupoDeEstoqueEntity>() select
                       new GrupoDeEstoqueBO
                       {
                           Id=grupo.Id,
                           Ativo=grupo.Ativo,
                           IdContaContabil=grupo.IdContaContabil,
                           IdContaOrcamento=grupo.IdContaOrcamento,
                           IdCustoDespesa=grupo.IdCustoDespesa,
                           IdContaMercadoriasAReceber=grupo.idContaMercadoriasAReceber,
                           Nome=grupo.Nome,
                           TimeStamp=grupo.TimeStamp
                       };
            }
        }

        public IGrupoDeEstoqueCache Cache
        {
            get
            {
                // The cache is looked up by the connection's database name, so repositories on the
                // same database share one group cache.
                CacheContext cache = CacheProvider.RecuperaCache(Db.Connection.Database);
                if(cache.GruposDeEstoque!=null)
                {
                    return cache.GruposDeEstoque;
                }
                // Built only when the shared context has none yet; later calls return the stored
                // instance.
                cache.GruposDeEstoque = new GrupoDeEstoqueCache(this.QueryGrupos);

                return cache.GruposDeEstoque;
            }
        }
        public List<GrupoDeEstoqueBO> ListaGrupos()
        {
            // Ordered by Nome and copied into a new list, so callers cannot change the cached
            // collection through the result.
            var lista = this.Cache.Grupos.OrderBy(grupo=>grupo.Nome);

            return lista.ToList(); 
        }
        public GrupoDeEstoqueBO ConsultaGrupo(int idGrupo)
        {
            // Returns null for an unknown id instead of throwing.
            return this.Cache.GruposPorId.ContainsKey(idGrupo) ? this.Cache.GruposPorId[idGrupo] : null;
        }
        /// <summary>
        /// Reads straight from the database, so it sees rows the cache has not picked up; returns
        /// null when no row matches.
        /// </summary>
        public GrupoDeEstoqueBO ConsultaGrupoSemUsarCahe(int idGrupo)
        {
            return QueryGrupos.FirstOrDefault(g=>g.Id==idGrupo);
        }

        public void SalvaGrupo(GrupoDeEstoqueBO grupo)
        {
            // Id 0 marks a new group; any other Id must already exist or the method throws.
            if (grupo.Id == 0)
            {
                var entity = new DataAccess.Entity.GrupoDeEstoqueEntity();
                Copia(entity);

                // Subscribed after Copia, so the copy's own assignments do not reach
                // grupo.EntityChanged; only later changes to the entity do.
                entity.PropertyChanged += grupo.EntityChanged;

                // Only queued; the row is written when Db submits its changes.
                Db.GetTable<DataAccess.Entity.GrupoDeEstoqueEntity>().InsertOnSubmit(entity);
            }
            else
            {
                DataAccess.Entity.GrupoDeEstoqueEntity entity = Db.GetTable<DataAccess.Entity.GrupoDeEstoqueEntity>().Cast<DataAccess.Entity.GrupoDeEstoqueEntity>().Where(u => u.Id == grupo.Id).FirstOrDefault();

                if (entity == null) throw new Exception(String.Format("Grupo {0} não encontrado!", grupo.Id));

                Copia(entity);

                entity.PropertyChanged += grupo.EntityChanged;

            }


            void Copia(DataAccess.Entity.GrupoDeEstoqueEntity entity)
            {
                entity.Id = grupo.Id;
                entity.Nome = grupo.Nome;
                entity.Ativo = grupo.Ativo;
                entity.IdContaOrcamento = grupo.IdContaOrcamento;
                entity.IdContaContabil = grupo.IdContaContabil;
                entity.IdCustoDespesa = grupo.IdCustoDespesa;
                entity.idContaMercadoriasAReceber = grupo.IdContaMercadoriasAReceber;
                // The this. prefix calls the instance Copia method, not this local function.
                this.Copia(grupo.TimeStamp, entity.TimeStamp);
            }
        }

        public void ExcluiGrupo(int idGrupo)
        {
            DataAccess.Entity.GrupoDeEstoqueEntity entity = Db.GetTable<DataAccess.Entity.GrupoDeEstoqueEntity>().Cast<DataAccess.Entity.GrupoDeEstoqueEntity>().Where(u => u.Id == idGrupo).FirstOrDefault();

            if (entity == null) throw new Exception(String.Format("Grupo {0} não encontrado!", idGrupo));
            // Queued like the insert in SalvaGrupo; nothing is removed until Db submits its
            // changes.
            Db.GetTable<DataAccess.Entity.GrupoDeEstoqueEntity>().DeleteOnSubmit(entity);
        }
    }
}
