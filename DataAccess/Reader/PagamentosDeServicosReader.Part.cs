/*
 * Deferred query linking each service order from the payment view to the plots of its crop fields,
 * for filtering by company, settlement date or status.
 */
using System.Linq;
using DataAccess.DBView;
using DataAccess.Entity;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class PagamentosDeServicosReader
    {
        /// <summary>Os talhões das lavouras de cada ordem de serviço, com a empresa e a situação de pagamento da ordem.</summary>
        private IQueryable<TalhaoDeOrdem> QueryTalhoes =>
            from ordem in Db.GetTable<PagamentoDeServicosDBView>()
            join lavouraDaOrdem in Db.GetTable<LavouraDeOrdemDeServicoEntity>() on ordem.IdOrdemDeServico equals lavouraDaOrdem.IdOrdemDeServico
            join lavoura in Db.GetTable<Lavoura>() on lavouraDaOrdem.IdLavoura equals lavoura.Id
            join talhao in Db.GetTable<Talhao>() on lavoura.IdTalhao equals (int?)talhao.Id
            select new TalhaoDeOrdem
            {
                // All joins are inner, so a crop field without a plot yields no row here. An order
                // has one row per crop field, and its company, settlement date and status repeat
                // on each row.
                IdOrdemDeServico = ordem.IdOrdemDeServico, IdEmpresa = ordem.IdEmpresa, DataLiquidacao = ordem.DataLiquidacao,
                SituacaoOrdemDeServico = ordem.SituacaoOrdemDeServico, CodigoDoTalhao = talhao.Codigo
            };
    }
}
