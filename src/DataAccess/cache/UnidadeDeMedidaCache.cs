/*
 * Caches units of measure as a list and an Id-keyed dictionary, exposed through
 * IUnidadeDeMedidaCache, and sets the version from their time stamps. A duplicate Id throws.
 */
using System.Collections.Generic;
using System.Linq;
using Domain.Estoques;
using Domain.interfaces;
using Infra.TypeExtension;

namespace DataAccess.Cache
{
    public class UnidadeDeMedidaCache : CacheBase, IUnidadeDeMedidaCache
    {
        public List<UnidadeDeMedidaBO> Unidades { get; }

        public Dictionary<int, UnidadeDeMedidaBO> UnidadesPorId { get; }

        public UnidadeDeMedidaCache(IEnumerable<UnidadeDeMedidaBO> unidades)
        {
            Unidades = unidades.ToList();
            UnidadesPorId = unidades.ToDictionary(a => a.Id);
            calculaVersao();
        }

        /// <summary>
        /// For example, stamps converting to 2 and 8 give version 8, and no units give 0.
        /// </summary>
        protected override sealed void calculaVersao() => CacheInfo.Versao = Unidades.Any() ? Unidades.OrderByDescending(e => e.TimeStamp.ConvertToInt()).Select(e => e.TimeStamp.ConvertToInt()).First() : 0;
    }
}
