/*
 * Caches municipalities as a list and an Id-keyed dictionary built from the same input, then sets
 * the version. A duplicate Id makes the constructor throw.
 */
using System.Collections.Generic;
using System.Linq;
using Domain.Financeiro;
using Infra.TypeExtension;

namespace DataAccess.Cache
{
    public class MunicipioCache : CacheBase
    {
        public List<MunicipioBO> Municipios { get; }

        public Dictionary<int, MunicipioBO> MunicipiosPorId { get; }

        public MunicipioCache(IEnumerable<MunicipioBO> municipios)
        {
            Municipios = municipios.ToList();
            MunicipiosPorId = municipios.ToDictionary(a => a.Id);
            calculaVersao();
        }

        /// <summary>
        /// The version is the newest converted time stamp, or 0 when there are no municipalities.
        /// </summary>
        protected override sealed void calculaVersao() => CacheInfo.Versao = Municipios.Any() ? Municipios.OrderByDescending(e => e.TimeStamp.ConvertToInt()).Select(e => e.TimeStamp.ConvertToInt()).First() : 0;
    }
}
