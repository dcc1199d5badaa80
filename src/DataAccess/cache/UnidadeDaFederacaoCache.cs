/*
 * Caches federative units as a list and an Id-keyed dictionary built from the same input, then
 * sets the version. A duplicate Id makes construction throw.
 */
using System.Collections.Generic;
using System.Linq;
using Domain.Financeiro;
using Infra.TypeExtension;

namespace DataAccess.Cache
{
    public class UnidadeDaFederacaoCache : CacheBase
    {
        public List<UnidadeDaFederacaoBO> Unidades { get; }

        public Dictionary<int, UnidadeDaFederacaoBO> UnidadesPorId { get; }

        public UnidadeDaFederacaoCache(IEnumerable<UnidadeDaFederacaoBO> unidades)
        {
            Unidades = unidades.ToList();
            UnidadesPorId = unidades.ToDictionary(a => a.Id);
            calculaVersao();
        }

        /// <summary>
        /// The newest converted time stamp becomes the version, or 0 when empty.
        /// </summary>
        protected override sealed void calculaVersao() => CacheInfo.Versao = Unidades.Any() ? Unidades.OrderByDescending(e => e.TimeStamp.ConvertToInt()).Select(e => e.TimeStamp.ConvertToInt()).First() : 0;
    }
}
