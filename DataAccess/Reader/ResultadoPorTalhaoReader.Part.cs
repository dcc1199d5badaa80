using System.Collections.Generic;
using System.Linq;
using DataAccess.DBView;
using DataAccess.Entity;
using Domain.ControleAgricola;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class ResultadoPorTalhaoReader
    {
        /// <summary>Every crop field of the filter's agricultural year (of any crop: the revenue of a business unit is shared
        /// among its fields), with its plot and variety, area, estimated production (area x expected yield) and the production
        /// harvested (view_sumarioDeProducaoPorLavoura).</summary>
        private IEnumerable<ProducaoEArea> recuperaProducaoEArea()
        {
            var producoes = Db.GetTable<SumarioDeProducaoPorLavouraDBView>().ToList().GroupBy(s => s.IdLavoura).ToDictionary(g => g.Key, g => (decimal)g.Sum(s => s.Producao));
            return (from l in Db.GetTable<Lavoura>()
                    join t in Db.GetTable<Talhao>() on l.IdTalhao equals (int?)t.Id into talhoes
                    from t in talhoes.DefaultIfEmpty()
                    join v in Db.GetTable<VariedadeEntity>() on l.IdVariedade equals (int?)v.Id into variedades
                    from v in variedades.DefaultIfEmpty()
                    where l.IdAnoAgricola == filtro.IdAnoAgricola
                    select new ProducaoEArea
                    {
                        IdLavoura = l.Id, IdCultura = l.IdCultura, IdFazenda = l.IdFazenda, IdTalhao = l.IdTalhao ?? 0, IdCentroDeCusto = l.IdCentroDeCusto,
                        IdUnidadeDeNegocio = l.IdUnidadeDeNegocio, CodigoDoTalhao = t.Codigo, NomeDoTalhao = t.Nome, NomeDaVariedade = v.Nome, Safra = l.Safra,
                        Area = l.Area, ProducaoEstimada = l.Area * l.Produtividade
                    }).ToList()
                   .Select(p => { p.ProducaoEfetiva = producoes.TryGetValue(p.IdLavoura, out var producao) ? producao : 0; return p; }).ToList();
        }

        /// <summary>The entries of the year on the crop's revenue account, per business unit, credits positive.</summary>
        private List<Receita> recuperaReceitas(CulturaBO cultura)
        {
            return QueryRazaoDoAno.Where(r => r.IdContaContabil == cultura.IdContaDeReceita).ToList()
                .Select(r => new Receita { IdUnidadeDeNegocio = r.IdUnidadeDeNegocio.Value, Natureza = r.Natureza, DataDeReferencia = r.DataReferencia, Valor = r.Natureza == "CREDITO" ? r.Valor : -r.Valor })
                .ToList();
        }

        /// <summary>The entries of the year on the revenue-deduction accounts that were posted together with the crop's
        /// revenue (in the same accounting entries), per business unit.</summary>
        private List<DeducaoDaReceita> recuperaDeducoesDasReceitas(CulturaBO cultura)
        {
            var lancamentosDaReceita = QueryRazaoDoAno.Where(r => r.IdContaContabil == cultura.IdContaDeReceita).Select(r => r.IdLancamento);
            return (from r in QueryRazaoDoAno
                    join conta in Db.GetTable<ContaContabilEntity>() on r.IdContaContabil equals conta.Id
                    where conta.GrupoDoDRE == "DEDUÇÕES DA RECEITA BRUTA" && lancamentosDaReceita.Contains(r.IdLancamento)
                    select new { r.IdContaContabil, r.IdUnidadeDeNegocio, r.Natureza, r.DataReferencia, r.Valor, conta.Classificacao, conta.Nome }).ToList()
                   .Select(r => new DeducaoDaReceita { IdConta = r.IdContaContabil, IdUnidadeDeNegocio = r.IdUnidadeDeNegocio.Value, Natureza = r.Natureza, DataDeReferencia = r.DataReferencia, Valor = r.Valor, Classificacao = r.Classificacao, NomeDaConta = r.Nome })
                   .ToList();
        }

        /// <summary>The actual entries charged to the cost centres of the year's crop fields of the filter's crop, one per field.</summary>
        private List<Movimento> recuperaCustos()
        {
            return (from r in Db.GetTable<RazaoDBView>()
                    join l in Db.GetTable<Lavoura>() on r.IdCentroDeCusto equals (int?)l.IdCentroDeCusto
                    where !r.IsPrevisao && l.IdAnoAgricola == filtro.IdAnoAgricola && l.IdCultura == filtro.IdCultura
                    select new Movimento { IdConta = r.IdContaContabil, IdLavoura = l.Id, Natureza = r.Natureza, DataDeReferencia = r.DataReferencia, Valor = r.Valor }).ToList();
        }

        /// <summary>The actual entries of the filter's agricultural year that carry a business unit.</summary>
        private IQueryable<RazaoDBView> QueryRazaoDoAno => Db.GetTable<RazaoDBView>().Where(r => !r.IsPrevisao && r.IdAnoAgricola == filtro.IdAnoAgricola && r.IdUnidadeDeNegocio != null);
    }
}
