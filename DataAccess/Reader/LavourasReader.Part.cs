/*
 * Builds the unsorted, deferred base query of crop fields as LavouraDTO rows. It is internal so
 * that other readers can reuse it, as the tree reader does. Farm and culture are inner joins, so a
 * field missing either one is dropped. The plot is an outer join, so a field with no plot is kept
 * with a null plot code and name.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class LavourasReader
    {
        /// <summary>Each crop field (lavoura) with its farm, culture and plot (talhão, when there is one).</summary>
        internal IQueryable<LavouraDTO> QueryLavouras =>
            from lavoura in Db.GetTable<Lavoura>()
            join fazenda in Db.GetTable<Fazenda>() on lavoura.IdFazenda equals fazenda.Id
            join cultura in Db.GetTable<CulturaEntity>() on lavoura.IdCultura equals cultura.Id
            join talhao in Db.GetTable<Talhao>() on lavoura.IdTalhao equals talhao.Id into talhoes
            from talhao in talhoes.DefaultIfEmpty()
            select new LavouraDTO
            {
                // Unlike the proxy query, this projection carries Producao and names the key
                // IdLavoura. The code that builds the tree leaves reads IdLavoura and CodigoTalhao
                // by these names.
                IdLavoura = lavoura.Id,
                IdAnoAgricola = lavoura.IdAnoAgricola,
                Safra = lavoura.Safra,
                IdFazenda = lavoura.IdFazenda,
                NomeDaFazenda = fazenda.Nome,
                IdCultura = lavoura.IdCultura,
                NomeDaCultura = cultura.Nome,
                IdTalhao = lavoura.IdTalhao,
                CodigoTalhao = talhao.Codigo,
                NomeDoTalhao = talhao.Nome,
                Area = lavoura.Area,
                Producao = lavoura.Producao,
                PercentagemColhida = lavoura.PercentagemColhida
            };
    }
}
