/*
 * Holds agricultural years both as a list and as a dictionary keyed by Id, and keeps the two in
 * step on every change. The cache version is the highest TimeStamp converted by ConvertToInt. It
 * is recalculated after construction and after each update, and it is forced to long.MaxValue
 * after a delete.
 */
using Domain.ContabilidadeGerencial;
using Infra.TypeExtension;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Cache
{
    public class AnoAgricolaCache : CacheBase
    {
        public List<AnoAgricolaBO> Anos { get; }
        public Dictionary<int, AnoAgricolaBO> AnosPorId { get; }

        public AnoAgricolaCache(IEnumerable<AnoAgricolaBO> anos)
        {
            Anos = anos.ToList();
            // ToDictionary throws if the input has two entries with the same Id.
            AnosPorId = anos.ToDictionary(a => a.Id);
            calculaVersao();
        }

        public void Atualiza(AnoAgricolaBO ano)
        {
            var velho = Anos.FirstOrDefault(a => a.Id == ano.Id);
            if (velho != null) Anos.Remove(velho);
            // Replacing an entry moves it to the end of the list, so the list order is not stable.
            Anos.Add(ano);
            if (AnosPorId.ContainsKey(ano.Id)) AnosPorId[ano.Id] = ano;
            else AnosPorId.Add(ano.Id, ano);
            calculaVersao();
        }

        public void Exclui(int idAnoAgricola)
        {
            var old = Anos.FirstOrDefault(a => a.Id == idAnoAgricola);
            if (old != null) Anos.Remove(old);
            if (AnosPorId.ContainsKey(idAnoAgricola)) AnosPorId.Remove(idAnoAgricola);
            // long.MaxValue is above any value calculateVersao can produce, so the version still
            // changes after a delete.
            CacheInfo.Versao = long.MaxValue;
        }

        protected sealed override void calculaVersao()
        {
            // An empty list gives version 0.
            CacheInfo.Versao = Anos.Any()
                ? Anos.OrderByDescending(e => e.TimeStamp.ConvertToInt())
                    .Select(e => e.TimeStamp.ConvertToInt()).First()
                : 0;
        }
    }
}
