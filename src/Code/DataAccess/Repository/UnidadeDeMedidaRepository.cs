/*
 * Reads and writes units of measure. All reads start from the QueryUnidades projection. Lookup by
 * Id goes through a per-database cache built lazily from that same query, while lookup by
 * abbreviation and the uncached Id lookup query the table directly. Saves and deletes copy values
 * onto tracked entities and queue them on Db for the caller to submit.
 */
using System;
using System.Collections.Generic;
using Domain.interfaces;
using Domain;
using System.Linq.Expressions;
using System.Linq;
using DataAccess;
using Domain.Estoques;
using DataAccess.Entity;
using MySql.Data.MySqlClient;
using DataAccess.Cache;



namespace DataAccess.Repository
{
  public class UnidadeDeMedidaRepository : RepositoryBase, IUnidadeDeMedidaRepository
    {
        #region Queries
        private IQueryable<UnidadeDeMedidaBO> QueryUnidades
        {
            get
            {return from unidade in Db.GetTable<UnidadeDeMedidaEntity>()
                        select new UnidadeDeMedidaBO
                        {
                            Abreviatura = unidade.Abreviatura,
                            FatorDeConversaoParaKg = unidade.FatorDeConversaoParaKg,
                            Id = unidade.Id,
                            IdUnidadeBasica = unidade.IdUnidadeBasica,
                            Multiplo = unidade.Multiplo,
                            TimeStamp = unidade.TimeStamp
                        };
            }
        }
        /// <summary>
        /// There is one cache per database name taken from Db.Connection. The first call builds a
        /// UnidadeDeMedidaCache from QueryUnidades and stores it, and later calls reuse that
        /// instance.
        /// </summary>
        public IUnidadeDeMedidaCache Cache
        {
            get
            {
                var cache  = CacheProvider.RecuperaCache(Db.Connection.Database);
                return cache.UnidadesDeMedida ?? (cache.UnidadesDeMedida = new UnidadeDeMedidaCache(QueryUnidades));
            }
        }
        public List<UnidadeDeMedidaBO> ListaUnidades()
        {
            return QueryUnidades.ToList();
        }

        public UnidadeDeMedidaBO ConsultaUnidade(int idUnidade)
        {
            // An Id absent from the cache yields null rather than an exception.
            if (Cache.UnidadesPorId.ContainsKey(idUnidade))
                return Cache.UnidadesPorId[idUnidade];
            return null;
        }
        public UnidadeDeMedidaBO ConsultaUnidadeSemUsarCache(int idUnidade)
        {
            return QueryUnidades.FirstOrDefault(u => u.Id == idUnidade);
        }

        public UnidadeDeMedidaBO ConsultaUnidade(string abreviatura)
        {
            // ToUpper on both sides makes the match case-insensitive, so "kg" finds "KG". With no
            // match this returns null; with several, it returns the first one the query yields.
            return QueryUnidades.FirstOrDefault(u => u.Abreviatura.ToUpper() == abreviatura.ToUpper());
        }

        public void SalvaUnidade(UnidadeDeMedidaBO unidade)
        {
            // The local function captures unidade, so both branches share one field copy. Unlike
            // the equivalence repository, it also copies Id.
            void adapta(UnidadeDeMedidaEntity entity)
            {
                entity.Abreviatura = unidade.Abreviatura;
                entity.FatorDeConversaoParaKg = unidade.FatorDeConversaoParaKg;
                entity.Id = unidade.Id;
                entity.IdUnidadeBasica = unidade.IdUnidadeBasica;
                entity.Multiplo = unidade.Multiplo;
                Copia(unidade.TimeStamp, entity.TimeStamp);
            }

            // Id 0 means a new unit. Any other Id must already exist, or an exception naming that
            // Id is thrown before anything changes.
            if (unidade.Id == 0)
            {
                UnidadeDeMedidaEntity entity = new UnidadeDeMedidaEntity();
                adapta(entity);
                entity.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(unidade.EntityChanged);
                Db.GetTable<UnidadeDeMedidaEntity>().InsertOnSubmit(entity);
            }
            else
            {
                var entity = Db.GetTable<UnidadeDeMedidaEntity>().Cast<UnidadeDeMedidaEntity>().Where(u => u.Id == unidade.Id).FirstOrDefault();
                if (entity == null)
                    throw new Exception(string.Format("Unidade {0} não encontrada!", unidade.Id));
                adapta(entity);
                entity.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(unidade.EntityChanged);
            }
        }

        public void ExcluiUnidade(int idUnidade) {
            UnidadeDeMedidaEntity entity = Db.GetTable<UnidadeDeMedidaEntity>().Cast<UnidadeDeMedidaEntity>().Where(u => u.Id == idUnidade).FirstOrDefault();
            if (entity == null)
                throw new Exception(string.Format("Unidade {0} não encontrada!", idUnidade));

            // Deletion is only queued here. A missing Id has already thrown above, so nothing is
            // queued for it.
            Db.GetTable<UnidadeDeMedidaEntity>().DeleteOnSubmit(entity);
        }
    }
    #endregion
}
