/*
 * Reads and maintains storage locations and the per-user permissions that control access to them.
 * QueryLocais and QueryPermissoes are deferred, composable projections that every read builds on.
 * Cache builds, per database name, a LocalDeArmazenagemCache holding every location together with
 * its authorized user ids. Each write method only queues changes on Db and then sets that cache to
 * null, so the next Cache access reloads it. The cache is cleared when a change is queued, not
 * when it is submitted.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DataAccess.Cache;
using DataAccess.Entity;
using Domain.Estoques;
using Domain.interfaces;

namespace DataAccess.Repository
{
#pragma warning disable 1591 // disable warning on missing comments
    public class LocalDeArmazenagemRepository : RepositoryBase, ILocalDeArmazenagemRepository
    {
        // Auxiliar para projetar um local de armazenagem a partir de uma default Entity
        public IQueryable<LocalDeArmazenagemBO> QueryLocais
        {
            get
            {
                // This projection leaves IdsUsuariosAutorizados unset. Only carregaLocais and
                // ConsultaLocalSemUsarCache fill it in.
                var locais = from localDeArmazenagem in Db.GetTable<LocalDeArmazenagemEntity>()
                    select new LocalDeArmazenagemBO
                    {
                        ArmazenaCombustivel = localDeArmazenagem.ArmazenaCombustivel,
                        ArmazenaGraos = localDeArmazenagem.ArmazenaGraos,
                        ArmazenaInsumos = localDeArmazenagem.ArmazenaInsumos,
                        ArmazenaRacoes = localDeArmazenagem.ArmazenaRacoes,
                        CalculaCustosDeArmazenagem = localDeArmazenagem.CalculaCustosDeArmazenagem,
                        Id = localDeArmazenagem.Id,
                        IdEmpresa = localDeArmazenagem.IdEmpresa,
                        IdUnidadeDeNegocio = localDeArmazenagem.IdUnidadeDeNegocio,
                        InscricaoEstadual = localDeArmazenagem.InscricaoEstadual,
                        Nome = localDeArmazenagem.Nome,
                        TimeStamp = localDeArmazenagem.TimeStamp
                    };
                return locais;
            }
        }

        // Classe auxiliar para leitura de permissões de forma otimizada.
        public class Permissao
        {
            public int IdLocal { get; set; }
            public int IdUsuario { get; set; }
            public byte[] TimeStamp { get; set; }
        }

        // Auxiliar para projetar um local de permissão a partir de uma default Entity, e otimizar as transferências
        public IQueryable<Permissao> QueryPermissoes
        {
            get
            {
                // Only these three columns are fetched from the permission table.
                var permissoes = from permissao in Db.GetTable<PermissaoDeLocalDeArmazenagemEntity>()
                    select new Permissao
                    {
                        IdLocal = permissao.IdLocalDeArmazenagem,
                        IdUsuario = permissao.IdUsuario,
                        TimeStamp = permissao.TimeStamp
                    };

                return permissoes;
            }
        }

        public LocalDeArmazenagemCache Cache
        {
            get
            {
                // The cache is looked up by the connection's database name, so each database keeps
                // its own set of locations. When that set is null, it is loaded with carregaLocais
                // on first access.
                var cache = CacheProvider.RecuperaCache(Db.Connection.Database);
                if (cache.LocaisDeArmazenagem == null)
                    cache.LocaisDeArmazenagem = new LocalDeArmazenagemCache(carregaLocais());

                return cache.LocaisDeArmazenagem;
            }
        }

        #region Read

        public List<LocalDeArmazenagemBO> ListaLocais()
        {
            return QueryLocais.ToList();
        }

        public List<int> ListaIdsDosLocaisPermitidos()
        {
            // Returns only the locations the current Db user is authorized for.
            return QueryPermissoes
                .Where(p => p.IdUsuario == Db.IdUsuario)
                .Select(p => p.IdLocal)
                .ToList();
        }

        public LocalDeArmazenagemBO ConsultaLocal(int idLocal)
        {
            // Returns null when the id does not exist, and the returned location has no authorized
            // user list filled in.
            return QueryLocais.FirstOrDefault(l => l.Id == idLocal);
        }

        /// <summary>
        /// Método utilizado para consultar os locais em que farei estoque, e de onde conterei bloqueios.
        /// Não deverá ser invalidado cache nestas consultas!
        /// </summary>
        public LocalDeArmazenagemBO ConsultaLocalSemUsarCache(int idLocal)
        {
            var vlocal = QueryLocais.FirstOrDefault(l => l.Id == idLocal);
            if (vlocal == null)
                return null;

            // A second query fills in the authorized users for just this location.
            vlocal.IdsUsuariosAutorizados = QueryPermissoes.Where(p => p.IdLocal == idLocal)
                .Select(p => p.IdUsuario)
                .ToList();
            return vlocal;
        }

        #endregion

        #region Save/Update

        public void SalvaLocal(LocalDeArmazenagemBO local)
        {
            // Id 0 means a new location to insert. Any other Id must already exist, or the method
            // throws.
            if (local.Id == 0)
            {
                var entity = new LocalDeArmazenagemEntity();
                adapta(local, entity);
                entity.PropertyChanged += local.EntityChanged;

                Db.GetTable<LocalDeArmazenagemEntity>().InsertOnSubmit(entity);
            }
            else
            {
                var entity = (from l in Db.GetTable<LocalDeArmazenagemEntity>().Cast<LocalDeArmazenagemEntity>()
                    where l.Id == local.Id
                    select l).FirstOrDefault();

                if (entity == null)
                    throw new System.Exception("Local de armazenagem não cadastrado!");

                adapta(local, entity);
                entity.PropertyChanged += local.EntityChanged;
            }

            CacheProvider.RecuperaCache(Db.Connection.Database).LocaisDeArmazenagem = null;
        }

        public void SalvaPermissoes(LocalDeArmazenagemBO local)
        {
            // Existing permissions are keyed by user id, and ToDictionary throws if the table
            // holds two rows for the same user and location.
            var permissoesExistentes = Db.GetTable<PermissaoDeLocalDeArmazenagemEntity>()
                .Where(e => e.IdLocalDeArmazenagem == local.Id)
                .ToDictionary(e => e.IdUsuario);

            // The loop works out the difference between old and new permissions. Users already
            // present are removed from the dictionary and kept, while missing users are queued for
            // insert. Whatever remains in the dictionary afterwards is deleted. For example, with
            // existing users {1, 2} and an authorized list of [2, 3], user 2 is kept, user 3 is
            // inserted and user 1 is deleted.
            foreach (var idUsuarioAutorizado in local.IdsUsuariosAutorizados)
            {
                if (permissoesExistentes.ContainsKey(idUsuarioAutorizado))
                    permissoesExistentes.Remove(idUsuarioAutorizado);
                else
                {
                    var permissao = new PermissaoDeLocalDeArmazenagemEntity
                    {
                        IdLocalDeArmazenagem = local.Id,
                        IdUsuario = idUsuarioAutorizado
                    };
                    Db.GetTable<PermissaoDeLocalDeArmazenagemEntity>().InsertOnSubmit(permissao);
                }
            }

            if (permissoesExistentes.Count > 0)
                Db.GetTable<PermissaoDeLocalDeArmazenagemEntity>().DeleteAllOnSubmit(permissoesExistentes.Values);

            CacheProvider.RecuperaCache(Db.Connection.Database).LocaisDeArmazenagem = null;
        }

        public void ExcluiLocal(int idLocal)
        {
            // The entity is loaded first so that a missing id throws instead of queueing a delete
            // for nothing.
            var entity = (from l in Db.GetTable<LocalDeArmazenagemEntity>().Cast<LocalDeArmazenagemEntity>()
                where l.Id == idLocal
                select l).FirstOrDefault();

            if (entity == null)
                throw new System.Exception("Local de armazenagem não encontrado!");

            Db.GetTable<LocalDeArmazenagemEntity>().DeleteOnSubmit(entity);

            CacheProvider.RecuperaCache(Db.Connection.Database).LocaisDeArmazenagem = null;
        }

        #endregion

        #region auxiliares

        /// <summary>
        /// Método auxiliar interno para ajuste de cache a partir da base.
        /// </summary>
        private List<LocalDeArmazenagemBO> carregaLocais()
        {
            // Two queries load all locations and all permissions, and the permissions are grouped
            // by location. A location with no permissions gets an empty lookup group, so its list
            // ends up empty rather than null.
            var locais = QueryLocais.ToList();
            var permissoes = QueryPermissoes.ToLookup(p => p.IdLocal);

            foreach (var local in locais)
            {
                var permissoesDoLocal = permissoes[local.Id];
                local.IdsUsuariosAutorizados = permissoesDoLocal
                    .Select(p => p.IdUsuario)
                    .ToList();
            }
            return locais;
        }

        private void adapta(LocalDeArmazenagemBO bo, LocalDeArmazenagemEntity entity)
        {
            entity.ArmazenaCombustivel = bo.ArmazenaCombustivel;
            entity.ArmazenaGraos = bo.ArmazenaGraos;
            entity.ArmazenaInsumos = bo.ArmazenaInsumos;
            entity.ArmazenaRacoes = bo.ArmazenaRacoes;
            entity.CalculaCustosDeArmazenagem = bo.CalculaCustosDeArmazenagem;
            entity.Id = bo.Id;
            entity.IdEmpresa = bo.IdEmpresa;
            entity.IdUnidadeDeNegocio = bo.IdUnidadeDeNegocio;
            entity.InscricaoEstadual = bo.InscricaoEstadual;
            entity.Nome = bo.Nome;
            // TimeStamp is passed through Copia instead of being assigned like the other fields.
            Copia(bo.TimeStamp, entity.TimeStamp);
        }

        #endregion
    }
#pragma warning restore 1591 // restore warning on missing comments
}
