/*
 * Caches stock items as a list and an Id dictionary, exposed through IItemDeEstoqueCache. It
 * records the highest converted TimeStamp as its version, or 0 when empty.
 */
using System.Collections.Generic;
using System.Linq;
using Domain.Estoques;
using Domain.interfaces;
using Infra.TypeExtension;

namespace DataAccess.Cache
{
    public class ItemDeEstoqueCache : CacheBase, IItemDeEstoqueCache
    {
        public List<ItemDeEstoqueBO> Itens { get; }
        public Dictionary<int, ItemDeEstoqueBO> ItensPorId { get; }

        public ItemDeEstoqueCache(IEnumerable<ItemDeEstoqueBO> itens)
        {
            Itens = itens.ToList();
            // A repeated Id makes ToDictionary throw, so the constructor fails on duplicate items.
            ItensPorId = itens.ToDictionary(a => a.Id, a => a);
            calculaVersao();
        }

        protected sealed override void calculaVersao()
        {
            CacheInfo.Versao = Itens.Any()
                ? Itens.OrderByDescending(e => e.TimeStamp.ConvertToInt()).Select(e => e.TimeStamp.ConvertToInt()).First()
                : 0;
        }
    }
}
