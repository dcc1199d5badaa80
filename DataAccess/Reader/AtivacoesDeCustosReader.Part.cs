/*
 * Builds the two sides of a crop-cost activation report for one fiscal year: the costs booked to
 * crop-field cost centres and the amounts already activated. Both are grouped by company,
 * agricultural year, crop and calendar month. Both readers resolve the filter's companies and the
 * year's date range the same way, then pass their lists through nomeia, which fills the company,
 * year and crop names with one query per lookup table. Entries that originate from an activation
 * are left out of the costs, so activations are never counted as costs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class AtivacoesDeCustosReader
    {
        /// <summary>The origin of the accounting entries that activate a crop's costs (IdOrigem: the AtivacaoDeCustos).</summary>
        public const string OrigemDaAtivacao = "AtivacaoDeCustos";

        // the fiscal year whose balance closes at the end of MesDeEncerramentoDeBalanco of filtro.Ano
        DateTime DataFinal => new DateTime(filtro.Ano, MesDeEncerramentoDeBalanco, 1).AddMonths(1).AddDays(-1);
        /// <summary>
        /// Starts on the day after the previous fiscal year ends. For example, Ano 2023 with
        /// closing month 6 gives a DataFinal of 30 Jun 2023 (1 Jun, plus a month, minus a day) and
        /// a DataInicial of 1 Jul 2022.
        /// </summary>
        DateTime DataInicial => DataFinal.AddDays(1).AddYears(-1);

        /// <summary>
        /// With no companies in the filter, all of IdsEmpresas is used; otherwise only the filter's
        /// companies that are also in IdsEmpresas, so the filter can narrow the set but never widen
        /// it.
        /// </summary>
        List<int> empresasDoFiltro() =>
            filtro.IdsEmpresas == null || !filtro.IdsEmpresas.Any() ? IdsEmpresas : IdsEmpresas.Intersect(filtro.IdsEmpresas).ToList();

        /// <summary>The fiscal year's costs (cost accounts, not forecasts nor the activations themselves) booked to the cost
        /// centres of the crop fields, per company, agricultural year, crop and month.</summary>
        private IEnumerable<AtivacoesDeCustosDTO.Item> recuperaCustos()
        {
            var idsEmpresas = empresasDoFiltro();
            // Copied into locals so the query captures plain values rather than the reader's
            // properties.
            DateTime dataInicial = DataInicial, dataFinal = DataFinal;
            var idCultura = filtro.IdCultura;
            // Debits add and credits subtract, so a month's Custo is a net figure: a 100 debit and
            // a 30 credit give 70. The crop and agricultural year come from the field that shares
            // the entry's cost centre. An entry whose cost centre matches no field is dropped, and
            // one matching several fields counts once per field.
            var custos = (from p in Db.GetTable<Domain.entity.PartidaContabil>()
                          join lancamento in Db.GetTable<LancamentoContabilEntity>() on p.IdLancamento equals lancamento.Id
                          join conta in Db.GetTable<ContaContabilEntity>() on p.IdContaContabil equals conta.Id
                          join lavoura in Db.GetTable<Domain.entity.Lavoura>() on p.IdCentroDeCusto equals lavoura.IdCentroDeCusto
                          where idsEmpresas.Contains(p.IdEmpresa) && !p.IsPrevisao && lancamento.Origem != OrigemDaAtivacao
                                && (conta.GrupoDeOrcamentoAgricola == "CUSTOS VARIAVEIS" || conta.GrupoDeOrcamentoAgricola == "CUSTOS FIXOS")
                                && p.DataReferencia >= dataInicial && p.DataReferencia <= dataFinal && (idCultura == null || lavoura.IdCultura == idCultura)
                          group p.Natureza == "DEBITO" ? p.Valor : -p.Valor by new { p.IdEmpresa, lavoura.IdAnoAgricola, lavoura.IdCultura, p.DataReferencia.Year, p.DataReferencia.Month } into g
                          select new AtivacoesDeCustosDTO.Item
                          {
                              IdEmpresa = g.Key.IdEmpresa, IdAnoAgricola = g.Key.IdAnoAgricola, IdCultura = g.Key.IdCultura, Ano = g.Key.Year, Mes = g.Key.Month, Custo = g.Sum()
                          }).ToList();
            // Read into a list first because nomeia sets the names on the items in memory.
            return nomeia(custos);
        }

        /// <summary>The activations of the fiscal year: the entries each AtivacaoDeCustos gave rise to, per month.</summary>
        private IQueryable<AtivacoesDeCustosDTO.Item> recuperaAtivacoes()
        {
            var idsEmpresas = empresasDoFiltro();
            DateTime dataInicial = DataInicial, dataFinal = DataFinal;
            var idCultura = filtro.IdCultura;
            // Only entries whose Origem is the activation constant and whose IdOrigem is this
            // activation's id are joined, and the date range is tested on the entry's date.
            // Grouping runs in memory after ToList, and Id is the largest activation id in the
            // month's group, so one id stands for all activations that fall in the same month.
            var ativacoes = (from a in Db.GetTable<AtivacaoDeCustosEntity>()
                             join lancamento in Db.GetTable<LancamentoContabilEntity>() on new { Origem = OrigemDaAtivacao, IdOrigem = a.Id } equals new { lancamento.Origem, lancamento.IdOrigem }
                             where idsEmpresas.Contains(a.IdEmpresa) && (idCultura == null || a.IdCultura == idCultura)
                                   && lancamento.DataReferencia >= dataInicial && lancamento.DataReferencia <= dataFinal
                             select new { a.Id, a.IdEmpresa, a.IdAnoAgricola, a.IdCultura, lancamento.DataReferencia, lancamento.Valor }).ToList()
                .GroupBy(a => new { a.IdEmpresa, a.IdAnoAgricola, a.IdCultura, a.DataReferencia.Year, a.DataReferencia.Month })
                .Select(g => new AtivacoesDeCustosDTO.Item
                {
                    Id = g.Max(a => a.Id), IdEmpresa = g.Key.IdEmpresa, IdAnoAgricola = g.Key.IdAnoAgricola, IdCultura = g.Key.IdCultura,
                    Ano = g.Key.Year, Mes = g.Key.Month, ValorAtivado = g.Sum(a => a.Valor)
                }).ToList();
            // Wrapped as a queryable after naming, so any operators applied to the result run in
            // memory, not in the database.
            return nomeia(ativacoes).AsQueryable();
        }

        /// <summary>
        /// Sets the display names on the given items in place and returns the same list. Each
        /// lookup table is read once for the distinct ids, and an id that is not found leaves its
        /// name null.
        /// </summary>
        List<AtivacoesDeCustosDTO.Item> nomeia(List<AtivacoesDeCustosDTO.Item> itens)
        {
            var idsEmpresas = itens.Select(i => i.IdEmpresa).Distinct().ToList();
            var idsAnos = itens.Select(i => i.IdAnoAgricola).Distinct().ToList();
            var idsCulturas = itens.Select(i => i.IdCultura).Distinct().ToList();
            var empresas = Db.GetTable<EmpresaEntity>().Where(e => idsEmpresas.Contains(e.Id)).Select(e => new { e.Id, e.Nome }).ToDictionary(e => e.Id, e => e.Nome);
            var anos = Db.GetTable<AnoAgricolaEntity>().Where(a => idsAnos.Contains(a.Id)).Select(a => new { a.Id, a.AnoFormatado }).ToDictionary(a => a.Id, a => a.AnoFormatado);
            var culturas = Db.GetTable<CulturaEntity>().Where(c => idsCulturas.Contains(c.Id)).Select(c => new { c.Id, c.Nome }).ToDictionary(c => c.Id, c => c.Nome);
            foreach (var item in itens)
            {
                item.NomeDaEmpresa = empresas.TryGetValue(item.IdEmpresa, out var empresa) ? empresa : null;
                item.NomeDoAnoAgricola = anos.TryGetValue(item.IdAnoAgricola, out var ano) ? ano : null;
                item.NomeDaCultura = culturas.TryGetValue(item.IdCultura, out var cultura) ? cultura : null;
            }
            return itens;
        }
    }
}
