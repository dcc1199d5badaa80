/*
 * Holds payment-term ranges both as a list and as a dictionary keyed by Id, and keeps the two in
 * step on every change. The version is the highest TimeStamp converted by ConvertToInt. It is
 * recalculated after construction and after each Atualiza, while Exclui sets it to long.MaxValue
 * instead.
 */
using Domain.Financeiro;
using Infra.TypeExtension;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Cache
{
    public class FaixaDePrazoDePagamentoCache : CacheBase
    {
        public List<FaixaDePrazoDePagamentoBO> Faixas { get; }
        public Dictionary<int, FaixaDePrazoDePagamentoBO> FaixasPorId { get; }

        public FaixaDePrazoDePagamentoCache(IEnumerable<FaixaDePrazoDePagamentoBO> faixas)
        {
            Faixas = faixas.ToList();
            // ToDictionary throws if two ranges share an Id, so the constructor fails on duplicate
            // input.
            FaixasPorId = faixas.ToDictionary(a => a.Id);
            calculaVersao();
        }

        public void Atualiza(FaixaDePrazoDePagamentoBO faixa)
        {
            var velha = Faixas.FirstOrDefault(a => a.Id == faixa.Id);
            if (velha != null) Faixas.Remove(velha);
            // Replacing an entry moves it to the end of the list.
            Faixas.Add(faixa);
            if (FaixasPorId.ContainsKey(faixa.Id)) FaixasPorId[faixa.Id] = faixa;
            else FaixasPorId.Add(faixa.Id, faixa);
            calculaVersao();
        }

        public void Exclui(int idFaixa)
        {
            var old = Faixas.FirstOrDefault(a => a.Id == idFaixa);
            if (old != null) Faixas.Remove(old);
            if (FaixasPorId.ContainsKey(idFaixa)) FaixasPorId.Remove(idFaixa);
            // long.MaxValue is above any timestamp-based version, so the version still changes
            // after a delete.
            CacheInfo.Versao = long.MaxValue;
        }

        protected sealed override void calculaVersao()
        {
            // An empty list gives version 0.
            CacheInfo.Versao = Faixas.Any()
                ? Faixas.OrderByDescending(e => e.TimeStamp.ConvertToInt())
                    .Select(e => e.TimeStamp.ConvertToInt()).First()
                : 0;
        }
    }
}
