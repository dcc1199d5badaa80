/*
 * Caches business units as a list and an Id-keyed dictionary built from the same input, then sets
 * the version. A duplicate Id makes construction throw.
 */
using System.Collections.Generic;
using System.Linq;
using Domain.ContabilidadeGerencial;
using Infra.TypeExtension;

namespace DataAccess.Cache
{
    public class UnidadeDeNegocioCache : CacheBase
    {
        public List<UnidadeDeNegocioBO> Unidades { get; }

        public Dictionary<int, UnidadeDeNegocioBO> UnidadesPorId { get; }

        public UnidadeDeNegocioCache(IEnumerable<UnidadeDeNegocioBO> unidades)
        {
            Unidades = unidades.ToList();
            UnidadesPorId = unidades.ToDictionary(a => a.Id);
            calculaVersao();
        }

        /// <summary>
        /// The version is the largest converted time stamp, or 0 when the list is empty.
        /// </summary>
        protected override sealed void calculaVersao() => CacheInfo.Versao = Unidades.Any() ? Unidades.OrderByDescending(e => e.TimeStamp.ConvertToInt()).Select(e => e.TimeStamp.ConvertToInt()).First() : 0;
    }
}
