/*
 * Builds a deferred query of crop fields as LavouraProxy rows. Farm, culture and cost centre are
 * inner joins, so a crop field missing any one of them is dropped from the result. The plot is an
 * outer join, so fields without a plot are kept with empty plot code and name. Rows are sorted by
 * plot code, with the crop-field id breaking ties between fields on the same plot.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.Proxy;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class LavourasProxyReader
    {
        /// <summary>Each crop field with its farm (and the farm's company), culture, plot and cost centre, by plot.</summary>
        private IQueryable<LavouraProxy> QueryLavouras =>
            from lavoura in Db.GetTable<Lavoura>()
            join fazenda in Db.GetTable<Fazenda>() on lavoura.IdFazenda equals fazenda.Id
            join cultura in Db.GetTable<CulturaEntity>() on lavoura.IdCultura equals cultura.Id
            join centro in Db.GetTable<CentroDeCusto>() on lavoura.IdCentroDeCusto equals centro.Id
            join talhao in Db.GetTable<Talhao>() on lavoura.IdTalhao equals talhao.Id into talhoes
            from talhao in talhoes.DefaultIfEmpty()
            orderby talhao.Codigo, lavoura.Id
            select new LavouraProxy
            {
                // IdEmpresa is taken from the farm, not from the crop field. The two activity
                // flags come from the crop field's Situacao and the cost centre's Ativo, so
                // callers can leave out either kind of inactive row.
                Id = lavoura.Id,
                IdAnoAgricola = lavoura.IdAnoAgricola,
                Safra = lavoura.Safra,
                IdEmpresa = fazenda.IdEmpresa,
                IdFazenda = lavoura.IdFazenda,
                NomeDaFazenda = fazenda.Nome,
                IdCultura = lavoura.IdCultura,
                NomeDaCultura = cultura.Nome,
                IdTalhao = lavoura.IdTalhao,
                CodigoDoTalhao = talhao.Codigo,
                NomeDoTalhao = talhao.Nome,
                Area = lavoura.Area,
                PercentagemColhida = lavoura.PercentagemColhida,
                IdCentroDeCusto = lavoura.IdCentroDeCusto,
                IsLavouraAtiva = lavoura.Situacao,
                IsCentroDeCustoAtivo = centro.Ativo
            };
    }
}
