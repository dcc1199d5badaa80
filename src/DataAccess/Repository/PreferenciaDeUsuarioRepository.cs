/*
 * Keeps user preferences, which are named string variables per user id, in a cache shared per
 * database name. Reads are served from the cache, and writes go to the database. The cache is
 * filled lazily, on its first access, with every preference row in the table. After each save the
 * stored `TimeStamp` values are copied into the DTOs, and those DTOs are passed to the cache's
 * `Atualiza` so later reads see the new values without reloading.
 */
using System;
using DataAccess.Cache;
using System.Linq;
using System.Collections.Generic;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Repository
{
    public class PreferenciaDeUsuarioRepository : RepositoryBase
    {
        /// <summary>
        /// Each access goes through `CacheProvider`, keyed by `Db.Connection.Database`, so
        /// repositories on the same database share one cache. When no preference cache exists yet,
        /// the full table is loaded via `lista()`.
        /// </summary>
        private PreferenciaDeUsuarioCache cache
        {
            get
            {
                CacheContext cacheContext = CacheProvider.RecuperaCache(Db.Connection.Database);
                if (cacheContext.PreferenciasDeUsuarios == null) cacheContext.PreferenciasDeUsuarios = new PreferenciaDeUsuarioCache(lista());
                return cacheContext.PreferenciasDeUsuarios;
            }
        }

        public List<PreferenciaDeUsuarioDTO> ListaPreferencias(int idUsuario)
        {
            // The cache is indexed by user id, then by variable name. A user with no stored
            // preferences gets a new empty list rather than null.
            return cache.Preferencias.ContainsKey(idUsuario) ? cache.Preferencias[idUsuario].Values.ToList() : new List<PreferenciaDeUsuarioDTO>();
        }

        public PreferenciaDeUsuarioDTO ConsultaPreferencia(int idUsuario, String nomeDaVariavel)
        {
            // Returns null for an unknown user or an unknown variable name, instead of throwing.
            if (!cache.Preferencias.ContainsKey(idUsuario)) return null;
            if (!cache.Preferencias[idUsuario].ContainsKey(nomeDaVariavel)) return null;
            return cache.Preferencias[idUsuario][nomeDaVariavel];
        }

        public void SalvaPreferencias(List<PreferenciaDeUsuarioDTO> preferencias, int idUsuario)
        {
            // An empty list leaves both the database and the cache untouched.
            if (preferencias.Count == 0) return;
            // `ToDictionary` keys this user's existing rows by variable name, so each DTO is
            // matched to its row without another query.
            Dictionary<String, PreferenciaDeUsuarioEntity> preferenciasObtidas = 
                Db.GetTable<PreferenciaDeUsuarioEntity>()
                    .Where((p) => p.IdUsuario == idUsuario)
                        .ToDictionary((p) => p.NomeDaVariavel);
            foreach (PreferenciaDeUsuarioDTO dto in preferencias)
            {
                if (!preferenciasObtidas.ContainsKey(dto.NomeDaVariavel))
                {
                    PreferenciaDeUsuarioEntity entity = new PreferenciaDeUsuarioEntity();
                    // The new entity is added to the dictionary. If a later DTO in the same list
                    // repeats the name, it updates this pending entity instead of queuing a second
                    // insert.
                    preferenciasObtidas.Add(dto.NomeDaVariavel, entity);
                    adapta(dto, entity);
                    Db.GetTable<PreferenciaDeUsuarioEntity>().InsertOnSubmit(entity);
                }
                else
                {
                    PreferenciaDeUsuarioEntity entity = preferenciasObtidas[dto.NomeDaVariavel];
                    // The value is assigned only when it differs, which leaves unchanged rows
                    // unmodified in the context.
                    if (dto.ValorDaVariavel != entity.ValorDaVariavel) entity.ValorDaVariavel = dto.ValorDaVariavel; 
                }
            }
            Db.SubmitChanges();
            foreach (PreferenciaDeUsuarioDTO preferencia in preferencias)
            {
                // After the loop above every name is in the dictionary, so every DTO receives the
                // timestamp produced by the submit.
                if (!preferenciasObtidas.ContainsKey(preferencia.NomeDaVariavel)) continue;
                preferencia.TimeStamp = preferenciasObtidas[preferencia.NomeDaVariavel].TimeStamp;
            }
            cache.Atualiza(preferencias);
        }

        public void SalvaPreferencia(PreferenciaDeUsuarioDTO preferencia)
        {
            // The row is found by user id plus variable name. A miss becomes an insert and a hit
            // updates only the value.
            PreferenciaDeUsuarioEntity entity =
                Db.GetTable<PreferenciaDeUsuarioEntity>()
                    .Where((p) => p.IdUsuario == preferencia.IdUsuario && p.NomeDaVariavel == preferencia.NomeDaVariavel).FirstOrDefault();
            if (entity == null)
            {
                entity = new PreferenciaDeUsuarioEntity();
                adapta(preferencia, entity);
                Db.GetTable<PreferenciaDeUsuarioEntity>().InsertOnSubmit(entity);
            }
            else entity.ValorDaVariavel = preferencia.ValorDaVariavel;
            Db.SubmitChanges();
            preferencia.TimeStamp = entity.TimeStamp;
            cache.Atualiza(preferencia);
        }

        private List<PreferenciaDeUsuarioDTO> lista()
        {
            IQueryable<PreferenciaDeUsuarioEntity> queryPreferenciasDeUsuario = Db.GetTable<PreferenciaDeUsuarioEntity>().Select(preferencia => preferencia);
            return montaPreferencias(queryPreferenciasDeUsuario);
        }

        /// <summary>
        /// Projects rows into DTOs in the database query itself. The query runs once, at `ToList`.
        /// </summary>
        public List<PreferenciaDeUsuarioDTO> montaPreferencias(IQueryable<PreferenciaDeUsuarioEntity> queryBase)
        {
            IQueryable<PreferenciaDeUsuarioDTO> query1 = queryBase.Select(preferencia => new PreferenciaDeUsuarioDTO
            {
                TimeStamp = preferencia.TimeStamp,
                IdUsuario = preferencia.IdUsuario,
                NomeDaVariavel = preferencia.NomeDaVariavel,
                ValorDaVariavel = preferencia.ValorDaVariavel
            });   
            return query1.ToList();
        }

        /// <summary>
        /// Timestamp is not copied here; it comes back from the database after submit.
        /// </summary>
        private void adapta(PreferenciaDeUsuarioDTO dto, PreferenciaDeUsuarioEntity entity)
        {
            entity.IdUsuario = dto.IdUsuario;
            entity.NomeDaVariavel = dto.NomeDaVariavel;
            entity.ValorDaVariavel = dto.ValorDaVariavel;
        }
    }
}
