/*
 * Deferred queries for a service-order proxy. One lists the orders with their farm, crop and
 * operation names. The other lists each order's crop fields with the plot code. Callers filter the
 * IQueryable results before they are read.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.Proxy;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class OrdemDeServicoProxyReader
    {
        /// <summary>
        /// The joins are inner, so an order whose farm, crop or operation is missing is left out.
        /// IdEmpresa is taken from the farm, not from the order.
        /// </summary>
        private IQueryable<OrdemDeServicoProxy> QueryOrdens =>
            from o in Db.GetTable<OrdemDeServicoEntity>()
            join fazenda in Db.GetTable<Fazenda>() on o.IdFazenda equals fazenda.Id
            join cultura in Db.GetTable<CulturaEntity>() on o.IdCultura equals cultura.Id
            join operacao in Db.GetTable<OperacaoAgricolaEntity>() on o.IdOperacaoAgricola equals operacao.Id
            select new OrdemDeServicoProxy
            {
                Id = o.Id, Numero = o.Numero, DataDeEmissao = o.DataDeEmissao, IdEmpresa = fazenda.IdEmpresa, IdAnoAgricola = o.IdAnoAgricola, Safra = o.Safra,
                IdFazenda = o.IdFazenda, NomeDaFazenda = fazenda.Nome, IdCultura = o.IdCultura, NomeDaCultura = cultura.Nome, IdOperacao = o.IdOperacaoAgricola,
                NomeDaOperacao = operacao.Nome, Situacao = o.Situacao, AreaTotal = o.AreaTotal
            };

        /// <summary>As lavouras de cada ordem: talhão e cultura, com o ano agrícola, safra e fazenda da lavoura para os filtros.</summary>
        private IQueryable<LavouraDeOrdem> QueryLavouras =>
            from l in Db.GetTable<LavouraDeOrdemDeServicoEntity>()
            join lavoura in Db.GetTable<Lavoura>() on l.IdLavoura equals lavoura.Id
            join cultura in Db.GetTable<CulturaEntity>() on lavoura.IdCultura equals cultura.Id
            join talhao in Db.GetTable<Talhao>() on lavoura.IdTalhao equals (int?)talhao.Id into talhoes
            from talhao in talhoes.DefaultIfEmpty()
            select new LavouraDeOrdem
            {
                // The crop, year, season and farm come from the crop field (lavoura) itself, not
                // from the order. CodigoDoTalhao is null when the field has no plot, because
                // IdTalhao is nullable and the plot join is a left join; the (int?) cast lets the
                // keys compare.
                IdOrdemDeServico = l.IdOrdemDeServico, IdAnoAgricola = lavoura.IdAnoAgricola, Safra = lavoura.Safra, IdCultura = lavoura.IdCultura,
                IdFazenda = lavoura.IdFazenda, NomeDaCultura = cultura.Nome, CodigoDoTalhao = talhao.Codigo
            };
    }
}
