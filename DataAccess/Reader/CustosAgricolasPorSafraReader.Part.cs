using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class CustosAgricolasPorSafraReader
    {
        /// <summary>The crop fields of the filter's crop in its agricultural years: area, estimated production (area x expected
        /// yield) and harvested production summed per year and season.</summary>
        private IQueryable<ProducaoEArea> recuperaProducaoEArea(FiltroDeCustosAgricolasPorSafraDTO filtro)
        {
            return (from l in Db.GetTable<Lavoura>()
                    join ano in Db.GetTable<AnoAgricolaEntity>() on l.IdAnoAgricola equals ano.Id
                    where l.IdCultura == filtro.IdCultura && filtro.IdsAnosAgricolas.Contains(l.IdAnoAgricola)
                    select new { l.IdAnoAgricola, ano.AnoFormatado, l.Safra, l.Area, l.Produtividade, l.Producao }).ToList()
                   .GroupBy(l => new { l.IdAnoAgricola, l.AnoFormatado, l.Safra })
                   .Select(g => new ProducaoEArea
                   {
                       IdAnoAgricola = g.Key.IdAnoAgricola, AnoFormatado = g.Key.AnoFormatado, Safra = g.Key.Safra, Area = g.Sum(l => l.Area),
                       ProducaoEstimada = g.Sum(l => decimal.Round(l.Area * l.Produtividade, 2)), ProducaoEfetiva = g.Sum(l => l.Producao)
                   }).AsQueryable();
        }

        /// <summary>The actual (non-forecast) accounting entries charged to the cost centres of those crop fields, debits and
        /// credits summed per account, year and season.</summary>
        private IQueryable<Movimento> recuperaMovimentacao(FiltroDeCustosAgricolasPorSafraDTO filtro)
        {
            return (from p in Db.GetTable<PartidaContabil>()
                    join l in Db.GetTable<Lavoura>() on p.IdCentroDeCusto equals (int?)l.IdCentroDeCusto
                    join ano in Db.GetTable<AnoAgricolaEntity>() on l.IdAnoAgricola equals ano.Id
                    where !p.IsPrevisao && l.IdCultura == filtro.IdCultura && filtro.IdsAnosAgricolas.Contains(l.IdAnoAgricola)
                    select new { p.IdContaContabil, ano.AnoFormatado, l.Safra, p.Natureza, p.Valor }).ToList()
                   .GroupBy(p => new { p.IdContaContabil, p.AnoFormatado, p.Safra })
                   .Select(g => new Movimento
                   {
                       IdConta = g.Key.IdContaContabil, AnoFormatado = g.Key.AnoFormatado, Safra = g.Key.Safra,
                       TotalDeDebitos = g.Where(p => p.Natureza == "DEBITO").Sum(p => p.Valor), TotalDeCreditos = g.Where(p => p.Natureza == "CREDITO").Sum(p => p.Valor)
                   }).AsQueryable();
        }
    }
}
