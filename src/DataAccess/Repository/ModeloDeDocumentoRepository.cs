/*
 * Manages document templates backed by a per-database cache: the first read for a database loads
 * every template into a ModeloDeDocumentoCache held by CacheProvider, and all lookups then come
 * from that cache. SalvaModelo and ExcluiModelo submit their changes straight away and then update
 * or evict the cached entry, so the cache follows changes made through this repository. Consulta
 * returns a new ModeloDeDocumentoBO built from the cached DTO, while the ConsultaModelo overloads
 * return the DTO found in the cache.
 */
using DataAccess.Entity;
using Domain.Administracao;
using Domain.interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Repository
{
    public class ModeloDeDocumentoRepository : RepositoryBase, IModeloDeDocumentoRepository
    {
        private IQueryable<DataTransfer.DTO.ModeloDeDocumentoDTO> QueryModelos
        {
            get
            {
                return from modelo in Db.GetTable<ModeloDeDocumentoEntity>()
                       select new DataTransfer.DTO.ModeloDeDocumentoDTO
                       {
                           Id = modelo.Id,
                           TipoDeDocumento = modelo.TipoDeDocumento,
                           Nome = modelo.Nome,
                           Texto = modelo.Texto,
                           TimeStamp = modelo.TimeStamp
                       };
            }
        }

        /// <summary>
        /// The cache is looked up by the connection's database name on each access, so repositories
        /// on different databases do not share templates; the ?? assignment builds it only when
        /// that database has none yet.
        /// </summary>
        private Cache.ModeloDeDocumentoCache cache
        {
            get
            {
                var cacheContext = Cache.CacheProvider.RecuperaCache(Db.Connection.Database);
                return cacheContext.ModelosDeDocumentos ?? (cacheContext.ModelosDeDocumentos = new Cache.ModeloDeDocumentoCache(QueryModelos.ToList()));
            }
        }

        public List<DataTransfer.DTO.ModeloDeDocumentoDTO> ListaModelos()
        {
            return cache.Modelos;
        }

        public ModeloDeDocumentoBO Consulta(int idModelo)
        {
            var modelo = cache.ModelosPorId.ContainsKey(idModelo) ? cache.ModelosPorId[idModelo] : null;
            return geraModeloDeDocumentoBO(modelo);
        }

        public DataTransfer.DTO.ModeloDeDocumentoDTO ConsultaModelo(int idModelo)
        {
            return cache.ModelosPorId.ContainsKey(idModelo) ? cache.ModelosPorId[idModelo] : null;
        }

        /// <summary>
        /// Exact, case-sensitive match on both type and name over the cached list; null when none
        /// matches.
        /// </summary>
        public DataTransfer.DTO.ModeloDeDocumentoDTO ConsultaModelo(string tipoDeDocumento, string nome)
        {
            return cache.Modelos.FirstOrDefault(m => m.TipoDeDocumento == tipoDeDocumento && m.Nome == nome);
        }

        /// <summary>
        /// Id 0 inserts, and any other Id must exist. The cache is updated only after SubmitChanges
        /// succeeds, so a failed save leaves it unchanged.
        /// </summary>
        public void SalvaModelo(DataTransfer.DTO.ModeloDeDocumentoDTO modelo)
        {
            try
            {
                ModeloDeDocumentoEntity entity;

                if (modelo.Id == 0)
                {
                    entity = new Entity.ModeloDeDocumentoEntity();
                    adapta(modelo, entity);
                    Db.GetTable<ModeloDeDocumentoEntity>().InsertOnSubmit(entity);
                }
                else
                {
                    entity = Db.GetTable<ModeloDeDocumentoEntity>().Cast<ModeloDeDocumentoEntity>().Where(m => m.Id == modelo.Id).FirstOrDefault();
                    if (entity == null) throw new Exception(string.Format("Modelo {0} não encontrado!", modelo.Id));
                    adapta(modelo, entity);
                }

                Db.SubmitChanges();

                // Id and TimeStamp are read back from the entity after submit, so the caller's DTO
                // and the cached entry carry the stored values.
                modelo.Id = entity.Id;
                modelo.TimeStamp = entity.TimeStamp;

                cache.Atualiza(modelo);
            }
            catch (Exception e)
            {
                // A message naming the MODELODEDOCUMENTO_UK01 constraint, matched
                // case-insensitively through ToUpper, is turned into a duplicate-template error;
                // any other failure is rethrown unchanged with its stack.
                if (e.Message.ToUpper().Contains("MODELODEDOCUMENTO_UK01"))
                    throw new Exception("Modelo já existe!");
                else
                    throw;
            }
        }

        /// <summary>
        /// Deletes at once and then evicts the Id from the cache; an unknown Id throws before
        /// anything changes.
        /// </summary>
        public void ExcluiModelo(int idModelo)
        {
            ModeloDeDocumentoEntity entity = Db.GetTable<ModeloDeDocumentoEntity>().Cast<ModeloDeDocumentoEntity>().Where(m => m.Id == idModelo).FirstOrDefault();
            if (entity == null) throw new Exception(string.Format("Modelo {0} não encontrado!", idModelo));
            Db.GetTable<ModeloDeDocumentoEntity>().DeleteOnSubmit(entity);
            Db.SubmitChanges();

            cache.Exclui(idModelo);
        }

        private void adapta(DataTransfer.DTO.ModeloDeDocumentoDTO bo, ModeloDeDocumentoEntity entity)
        {
            entity.Id = bo.Id;
            entity.TipoDeDocumento = bo.TipoDeDocumento;
            entity.Nome = bo.Nome;
            entity.Texto = bo.Texto;
            Copia(bo.TimeStamp, entity.TimeStamp);
        }

        /// <summary>
        /// Returns null for a null DTO, which is what Consulta passes when the Id is not cached.
        /// </summary>
        private ModeloDeDocumentoBO geraModeloDeDocumentoBO(DataTransfer.DTO.ModeloDeDocumentoDTO dto)
        {
            if (dto == null) return null;

            ModeloDeDocumentoBO bo = new ModeloDeDocumentoBO();
            bo.Id = dto.Id;
            bo.Nome = dto.Nome;
            bo.Texto = dto.Texto;
            bo.TimeStamp = dto.TimeStamp;
            bo.TipoDeDocumento = dto.TipoDeDocumento;
            return bo;
        }
    }
}
