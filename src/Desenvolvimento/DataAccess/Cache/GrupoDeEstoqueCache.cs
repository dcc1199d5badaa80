/*
 * Caches stock groups as a list and an Id dictionary behind IGrupoDeEstoqueCache. Its version
 * equals the highest converted TimeStamp, or 0 when there are no groups.
 */
using System.Collections.Generic;
using System.Linq;
using Domain.Estoques;
using Domain.interfaces;
using Infra.TypeExtension;

namespace DataAccess.Cache
{
    public class GrupoDeEstoqueCache : CacheBase, IGrupoDeEstoqueCache
    {
        public List<GrupoDeEstoqueBO> Grupos { get; }
        public Dictionary<int, GrupoDeEstoqueBO> GruposPorId { get; }

        public GrupoDeEstoqueCache(IEnumerable<GrupoDeEstoqueBO> grupos)
        {
            Grupos = grupos.ToList();
            // Each group Id must be unique or ToDictionary throws.
            GruposPorId = grupos.ToDictionary(a => a.Id, a => a);
            calculaVersao();
        }

        protected sealed override void calculaVersao()
        {
            CacheInfo.Versao = Grupos.Any()
                ? Grupos.OrderByDescending(e => e.TimeStamp.ConvertToInt()).Select(e => e.TimeStamp.ConvertToInt()).First()
                : 0;
        }
    }
}
