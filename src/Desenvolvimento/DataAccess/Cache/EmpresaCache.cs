/*
 * Caches companies as a list and an Id dictionary and sets a version from their newest timestamp.
 * CacheContext replaces this stored version with a fresh repository read when reporting it.
 */
using System.Collections.Generic;
using System.Linq;
using Domain.ContabilidadeGerencial;
using Infra.TypeExtension;

namespace DataAccess.Cache
{
    public class EmpresaCache : CacheBase
    {
        public List<EmpresaBO> Empresas { get; }
        public Dictionary<int, EmpresaBO> EmpresasPorId { get; }

        public EmpresaCache(IEnumerable<EmpresaBO> empresas)
        {
            Empresas = empresas.ToList();
            // Repeated Ids make ToDictionary throw.
            EmpresasPorId = empresas.ToDictionary(empresa => empresa.Id, empresa => empresa);
            calculaVersao();
        }

        protected sealed override void calculaVersao()
        {
            CacheInfo.Versao = Empresas.Any()
                ? Empresas.OrderByDescending(e => e.TimeStamp.ConvertToInt()).Select(e => e.TimeStamp.ConvertToInt()).First()
                : 0;
        }
	}
}
