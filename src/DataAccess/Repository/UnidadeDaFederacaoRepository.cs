/*
 * Looks up, saves and deletes federation units, serving ConsultaUnidade from a per-database cache
 * that is built from the full unit query on first use. ConsultaUnidadeSemUsarCache reads the table
 * directly instead. Saves and deletes only queue changes on the Db context and leave the cache as
 * it is, so cached lookups can differ from the table until the cache is rebuilt.
 */
using System.Linq;
using DataAccess.Context;
using Domain.Financeiro;
using Domain.interfaces;
using System;
using System.Linq.Expressions;
using Domain.entity;
using DataAccess.Cache;
using System.Data;
using DataAccess.Entity;

namespace DataAccess.Repository
{
    public class UnidadeDaFederacaoRepository : RepositoryBase, IUnidadeDaFederacaoRepository
    {

        private IQueryable<UnidadeDaFederacaoBO> QueryUnidadesDaFederacao
        {
            get
            {
                var unitTable = Db.GetTable<UnidadeDaFederacaoEntity>();

                var query = from unidade in unitTable
                            select new UnidadeDaFederacaoBO
                            {
                                Id = unidade.Id,
                                Nome = unidade.Nome,
                                Sigla = unidade.Sigla,
                                TimeStamp = unidade.TimeStamp
                            };

                return query;
            }
        }

        /// <summary>
        /// The cache is looked up by the connection's database name, so each database keeps its own
        /// unit list; if none is stored yet, every unit is loaded once and kept.
        /// </summary>
        private UnidadeDaFederacaoCache cache
        {
            get
            {
                var cacheContext = CacheProvider.RecuperaCache(Db.Connection.Database);
                return cacheContext.UnidadesDaFederacao ?? (cacheContext.UnidadesDaFederacao = new UnidadeDaFederacaoCache(QueryUnidadesDaFederacao.ToList()));
            }
        }

        public UnidadeDaFederacaoBO ConsultaUnidade(int idUnidade)
        {
            // Returns null for an id absent from the cache rather than throwing.
            return cache.UnidadesPorId.ContainsKey(idUnidade) ? cache.UnidadesPorId[idUnidade] : null;
        }

        public UnidadeDaFederacaoBO ConsultaUnidadeSemUsarCache(int idUnidade)
        {
            return QueryUnidadesDaFederacao.FirstOrDefault(m => m.Id == idUnidade);
        }

        public void SalvaUnidade(UnidadeDaFederacaoBO unidade)
        {
            if (unidade.Id == 0)
            {
                var entity = new UnidadeDaFederacaoEntity();
                adaptar(entity);
                // Attaches the BO's EntityChanged handler to the entity, so property changes
                // raised on it, including any during a later submit, reach the BO.
                entity.PropertyChanged += unidade.EntityChanged;

                Db.GetTable<UnidadeDaFederacaoEntity>().InsertOnSubmit(entity);
            }
            else
            {
                var entity = Db.GetTable<UnidadeDaFederacaoEntity>().Cast<UnidadeDaFederacaoEntity>().Where(u => u.Id == unidade.Id).FirstOrDefault();

                if (entity == null)
                    throw new Exception(String.Format("Unidade da federação {0} não encontrada!", unidade.Id));

                adaptar(entity);
                entity.PropertyChanged += unidade.EntityChanged;
            }

            // Local function that reads name, acronym and timestamp from the captured unidade, so
            // both branches fill the entity the same way.
            void adaptar(UnidadeDaFederacaoEntity entity)
            {

                entity.Nome = unidade.Nome;
                entity.Sigla = unidade.Sigla;
                Copia(unidade.TimeStamp, entity.TimeStamp);
            }
        }

        public void ExcluiUnidade(int idUnidade)
        {
            var excluirEntity = Db.GetTable<UnidadeDaFederacaoEntity>().Cast<UnidadeDaFederacaoEntity>().Where(u => u.Id == idUnidade).FirstOrDefault();

            if (excluirEntity == null)
                throw new Exception(String.Format("Unidade da federação {0} não encontrada!", idUnidade));

            // Queues the delete without submitting; the cached list still holds the unit until it
            // is rebuilt.
            Db.GetTable<UnidadeDaFederacaoEntity>().DeleteOnSubmit(excluirEntity);
        }
    }
}
