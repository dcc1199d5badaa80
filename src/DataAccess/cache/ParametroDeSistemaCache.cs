/*
 * Caches system parameters in a list and in two dictionaries, one keyed by Id and one by Nome,
 * then sets the version from the newest time stamp.
 */
using System.Collections.Generic;
using System.Linq;
using Domain.Administracao;
using Infra.TypeExtension;

namespace DataAccess.Cache
{
    public class ParametroDeSistemaCache : CacheBase
    {
        public List<ParametroDeSistemaBO> Parametros { get; }

        public Dictionary<int, ParametroDeSistemaBO> ParametrosPorId { get; }

        public Dictionary<string, ParametroDeSistemaBO> ParametrosPorNome { get; }

        public ParametroDeSistemaCache(IEnumerable<ParametroDeSistemaBO> parametros)
        {
            Parametros = parametros.ToList();
            ParametrosPorId = parametros.ToDictionary(c => c.Id);
            // Nome must be unique just like Id, because ToDictionary throws on a repeated key. A
            // duplicate in either key aborts construction.
            ParametrosPorNome = parametros.ToDictionary(c => c.Nome);
            calculaVersao();
        }

        /// <summary>
        /// With no parameters, the version is 0.
        /// </summary>
        protected override sealed void calculaVersao() => CacheInfo.Versao = Parametros.Any() ? Parametros.OrderByDescending(e => e.TimeStamp.ConvertToInt()).Select(e => e.TimeStamp.ConvertToInt()).First() : 0;
    }
}
