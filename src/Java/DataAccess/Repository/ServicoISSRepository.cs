/*
 * Reads ISS service records as business objects, with an optional in-memory cache keyed by Id.
 * Consulta queries the database until CriaPool fills the cache, and from then on answers only from
 * that snapshot.
 */
#region

using System.Collections.Generic;
using System.Linq;
using Domain.interfaces;
using Domain.Servicos;
using DataAccess.Entity;
using DataAccess.Orm;

#endregion

namespace DataAccess.Repository
{
    public class ServicoISSRepository : RepositoryBase, IServicoISSRepository
    {
        public IQueryable<ServicoISSBO> QueryServicos
        {
            get
            {
                var servicos = Db.GetTable<ServicoISSEntity>();
                return from servico in servicos
                       select new ServicoISSBO
                       {
                           Codigo = servico.Codigo,
                           CodigoCnae = servico.CodigoCnae,
                           CodigoMunicipal = servico.Codigo,
                           Descricao = servico.Descricao,
                           Id = servico.Id,
                           TimeStamp = servico.TimeStamp
                       };
            }
        }

        #region IServicoISSRepository Members

        /// <summary>
        /// Stays null until CriaPool runs. Once it is filled, Consulta no longer queries the
        /// database.
        /// </summary>
        private Dictionary<int, ServicoISSBO> pool;

        public void CriaPool()
        {
            // Loads all services in one query. ToDictionary throws if two rows share an Id.
            pool = QueryServicos.ToDictionary(s => s.Id);
        }

        public ServicoISSBO Consulta(int idServico)
        {
            // Without a pool, each call runs its own query. With a pool, an Id missing from the
            // snapshot returns null, even if that row was stored later.
            return pool == null
                       ? QueryServicos.FirstOrDefault(s => s.Id == idServico)
                       : (pool.ContainsKey(idServico) ? pool[idServico] : null);
        }

        #endregion
    }
}
