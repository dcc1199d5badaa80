/*
 * Caches storage locations as a list and as an Id-keyed dictionary, both built once from the same
 * input, and derives the cache version from their time stamps. A duplicate Id makes the
 * constructor throw.
 */
using System.Collections.Generic;
using System.Linq;
using Domain.Estoques;
using Infra.TypeExtension;

namespace DataAccess.Cache
{
    public class LocalDeArmazenagemCache : CacheBase
    {
        public List<LocalDeArmazenagemBO> Locais { get; }

        public Dictionary<int, LocalDeArmazenagemBO> LocaisPorId { get; }

        public LocalDeArmazenagemCache(IEnumerable<LocalDeArmazenagemBO> locais)
        {
            Locais = locais.ToList();
            LocaisPorId = locais.ToDictionary(a => a.Id);
            calculaVersao();
        }

        /// <summary>
        /// The version is the largest converted time stamp. For example, stamps converting to 3, 7
        /// and 5 give 7, and an empty list gives 0.
        /// </summary>
        protected override sealed void calculaVersao() => CacheInfo.Versao = Locais.Any() ? Locais.OrderByDescending(l => l.TimeStamp.ConvertToInt()).Select(l => l.TimeStamp.ConvertToInt()).First() : 0;
    }
}
