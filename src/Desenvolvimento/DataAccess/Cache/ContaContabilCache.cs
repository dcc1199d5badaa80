/*
 * Loads accounting accounts into a list, an Id index and a code index, then sets the version from
 * the highest converted timestamp.
 */
using System.Collections.Generic;
using System.Linq;
using Domain.ContabilidadeGerencial;
using Infra.TypeExtension;

namespace DataAccess.Cache
{
    public class ContaContabilCache : CacheBase
    {
        public List<ContaContabilBO> Contas { get; }
        public Dictionary<int, ContaContabilBO> ContasPorId { get; }
        public Dictionary<int, ContaContabilBO> ContasPorCodigo { get; }

        public ContaContabilCache(IEnumerable<ContaContabilBO> contas)
        {
            Contas = contas.ToList();
            ContasPorId = contas.ToDictionary(c => c.Id, c => c);

            // DefaultIfEmpty keeps Max from throwing on empty input. The code index holds only
            // accounts at the deepest Grau with a positive CodigoReduzido, and a repeated code
            // among them makes ToDictionary throw.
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
