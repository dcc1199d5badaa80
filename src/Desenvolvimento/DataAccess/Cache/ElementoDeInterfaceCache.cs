/*
 * Caches interface element DTOs as a list plus an Id lookup, both computed at construction. It
 * exposes a version equal to the greatest converted TimeStamp among them.
 */
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using Infra.TypeExtension;

namespace DataAccess.Cache
{
    public class ElementoDeInterfaceCache : CacheBase
    {
        public List<ElementoDeInterfaceDTO> Elementos { get; }
        public Dictionary<int, ElementoDeInterfaceDTO> ElementosPorId { get; }

        public ElementoDeInterfaceCache(IEnumerable<ElementoDeInterfaceDTO> elementos)
        {
            Elementos = elementos.ToList();
            ElementosPorId = elementos.ToDictionary(e => e.Id, e => e);
            calculaVersao();
        }

        protected sealed override void calculaVersao()
        {
            // Sorting descending and taking First is the maximum converted TimeStamp; an empty set
            // yields version 0.
            CacheInfo.Versao = Elementos.Any()
                ? Elementos.OrderByDescending(e => e.TimeStamp.ConvertToInt()).Select(e => e.TimeStamp.ConvertToInt()).First()
                : 0;
        }
    }
}
