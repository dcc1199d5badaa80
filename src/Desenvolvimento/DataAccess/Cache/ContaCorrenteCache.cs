/*
 * Holds current accounts as a list and an Id index, both built once in the constructor. Its
 * version equals the highest converted TimeStamp, or 0 for an empty set.
 */
using System.Collections.Generic;
using System.Linq;
using Domain.Financeiro;
using Infra.TypeExtension;

namespace DataAccess.Cache
{
    public class ContaCorrenteCache : CacheBase
    {
        public List<ContaCorrenteBO> Contas { get; }
        public Dictionary<int, ContaCorrenteBO> ContasPorId { get; }

        public ContaCorrenteCache(IEnumerable<ContaCorrenteBO> contas)
        {
            Contas = contas.ToList();
            // Duplicate Ids make ToDictionary throw.
            ContasPorId = contas.ToDictionary(a => a.Id, a => a);
            calculaVersao();
        }

        protected sealed override void calculaVersao()
        {
            CacheInfo.Versao = Contas.Any()
                ? Contas.OrderByDescending(e => e.TimeStamp.ConvertToInt()).Select(e => e.TimeStamp.ConvertToInt()).First()
                : 0;
        }
    }
}
