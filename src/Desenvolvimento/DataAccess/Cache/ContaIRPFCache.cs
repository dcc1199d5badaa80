/*
 * Follows the same pattern for IRPF accounts: a list, an Id index, and a code index restricted to
 * the deepest Grau, plus a timestamp-based version.
 */
using System.Collections.Generic;
using System.Linq;
using Domain.IRPF;
using Infra.TypeExtension;

namespace DataAccess.Cache
{
    public class ContaIRPFCache : CacheBase
    {
        public List<ContaIRPFBO> Contas { get; }
        public Dictionary<int, ContaIRPFBO> ContasPorId { get; }
        public Dictionary<int, ContaIRPFBO> ContasPorCodigo { get; }

        public ContaIRPFCache(IEnumerable<ContaIRPFBO> contas)
        {
            Contas = contas.ToList();
            ContasPorId = contas.ToDictionary(c => c.Id, c => c);

            // With Grau values 1, 2 and 3, only Grau 3 accounts with CodigoReduzido above zero are
            // indexed by code; an empty input yields the default Grau and an empty index.
            var maiorGrau = contas.Select(c => c.Grau).DefaultIfEmpty().Max();
            ContasPorCodigo = contas.Where(c => c.Grau == maiorGrau && c.CodigoReduzido > 0).ToDictionary(c => c.CodigoReduzido);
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
