/*
 * Maps business-unit rows to UnidadeDeNegocioBO objects and queues inserts, updates and deletes.
 * Lookups by Id go through a per-database cache built from QueryUnidades, or straight to the table
 * when the cache is bypassed. SalvaUnidade checks the name against that cache, then builds a new
 * entity or loads the existing one, copies fields through adapta and forwards the entity's
 * PropertyChanged events to the BO.
 */
namespace DataAccess.Repository
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Domain.ContabilidadeGerencial;
    using Domain.interfaces;
    using DataAccess.Entity;
    using DataAccess.Cache;

    public class UnidadeDeNegocioRepository : RepositoryBase, IUnidadeDeNegocioRepository
    {
        /// <summary>
        /// Deferred projection: each enumeration runs a fresh query against the table.
        /// </summary>
        public IQueryable<UnidadeDeNegocioBO> QueryUnidades
        {
            get
            {
                return Db.GetTable<UnidadeDeNegocioEntity>().Select(unidade => new UnidadeDeNegocioBO()
                {
                    Ativa = unidade.Ativa,
                    Id = unidade.Id,
                    IdUnidadeMae = unidade.IdUnidadeMae,
                    Nome = unidade.Nome,
                    TimeStamp = unidade.TimeStamp
                });
            }
        }

        /// <summary>
        /// There is one cache per database name. The first access builds UnidadeDeNegocioCache from
        /// QueryUnidades and stores it on the shared CacheContext, and later accesses reuse it.
        /// </summary>
        private UnidadeDeNegocioCache cache
        {
            get
            {
                CacheContext cache = CacheProvider.RecuperaCache(Db.Connection.Database);
                return cache.UnidadesDeNegocio ?? (cache.UnidadesDeNegocio = new UnidadeDeNegocioCache(QueryUnidades));
            }
        }

        /// <summary>
        /// Keeps only active units that have a parent, so root units are never returned. The join
        /// matches both unit Id and user Id, and no permission rows give an empty list.
        /// </summary>
        public List<int> ListaIdsDasUnidadesPermitidas (int idUsuario)
        {
            var idsDasUnidadesPermitidas = from unidade in Db.GetTable<UnidadeDeNegocioEntity>()
                                           join permissao in Db.GetTable<PermissaoDeAcessoAUnidadeDeNegocioEntity>()
                                           on new { IdUnidadeDeNegocio = unidade.Id, IdUsuario = idUsuario } equals new { permissao.IdUnidadeDeNegocio, permissao.IdUsuario }
                                           where unidade.IdUnidadeMae != null && unidade.Ativa
                                           select unidade.Id;

            return idsDasUnidadesPermitidas.ToList();
        }

        public UnidadeDeNegocioBO ConsultaUnidade(int idUnidade)
        {
            // An Id missing from the cache yields null instead of throwing.
            return cache.UnidadesPorId.ContainsKey(idUnidade)
                ? cache.UnidadesPorId[idUnidade]
                : null;
        }

        public UnidadeDeNegocioBO ConsultaUnidadeSemUsarCache(int idUnidade)
        {
            // Reads the table directly, so it can see rows the cached copy lacks.
            return QueryUnidades.FirstOrDefault(u => u.Id == idUnidade);
        }

        public void SalvaUnidade(UnidadeDeNegocioBO unidade)
        {
            // Ignores surrounding spaces and case and skips the unit itself. Renaming unit 5 from
            // "Vendas" to " vendas " passes, but another unit named "VENDAS" makes it throw.
            var jaCadastrada = cache.Unidades.Where(u => u.Nome.Trim().ToUpper() == unidade.Nome.Trim().ToUpper() && u.Id != unidade.Id);
            if (jaCadastrada.Any()) throw new Exception("Unidade já cadastrada!");

            if (unidade.Id == 0)
            {
                UnidadeDeNegocioEntity entity = new UnidadeDeNegocioEntity();
                adapta(unidade, entity);

                // Subscribed after adapta, so the assignments adapta makes are not forwarded to
                // unidade.EntityChanged.
                entity.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(unidade.EntityChanged);
                // Only queues the insert; the row is written when pending changes are submitted.
                Db.GetTable<UnidadeDeNegocioEntity>().InsertOnSubmit(entity);
            }
            else
            {
                UnidadeDeNegocioEntity entity = Db.GetTable<UnidadeDeNegocioEntity>().Cast<UnidadeDeNegocioEntity>().Where(u => u.Id == unidade.Id).FirstOrDefault();
                if (entity == null) throw new Exception(string.Format("Unidade {0} não encontrada!", unidade.Id));

                adapta(unidade, entity);
                entity.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(unidade.EntityChanged);
            }
        }

        public void ExcluiUnidade(int idUnidade)
        {
            UnidadeDeNegocioEntity entity = Db.GetTable<UnidadeDeNegocioEntity>().Cast<UnidadeDeNegocioEntity>().Where(u => u.Id == idUnidade).FirstOrDefault();
            if (entity == null) throw new Exception(string.Format("Unidade {0} não encontrada!", idUnidade));

            Db.GetTable<UnidadeDeNegocioEntity>().DeleteOnSubmit(entity);
        }

        private void adapta(UnidadeDeNegocioBO bo, UnidadeDeNegocioEntity entity)
        {
            entity.Ativa = bo.Ativa;
            entity.Id = bo.Id;
            entity.IdUnidadeMae = bo.IdUnidadeMae;
            entity.Nome = bo.Nome;

            Copia(bo.TimeStamp, entity.TimeStamp);
        }
    }
}
