/*
 * Builds a payments-of-services listing from a database view, either filtered by payment situation
 * for the companies the user may access or by a given set of service order ids. Both public Lista
 * overloads follow the same order: load the items into the shared pagamentos field, then fill each
 * item's plot names from QueryTalhoes grouped by order, then call Normaliza. The same DTO instance
 * is reused and returned by every call on a reader, so each call replaces its Itens and plot
 * names.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using DataAccess.DBView;
using DataAccess.Repository;
using DataTransfer.DTO;
using Infra.TypeExtension;

namespace DataAccess.Reader
{
    public partial class PagamentosDeServicosReader : BasicReader
    {
        /// <summary>
        /// Shared result object: created once per reader and overwritten by each Lista call rather
        /// than rebuilt.
        /// </summary>
        private readonly PagamentosDeServicosDTO pagamentos = new PagamentosDeServicosDTO();

        /// <summary>
        /// Projection of every row of the view into Item; it is still a query, so callers can add
        /// Where filters that run in the database before ToList.
        /// </summary>
        public IQueryable<PagamentosDeServicosDTO.Item> QueryItens => Db.GetTable<PagamentoDeServicosDBView>().Select(ordem =>
                    new PagamentosDeServicosDTO.Item
                    {
                        Area = ordem.Area,
                        DataLiquidacao = ordem.DataLiquidacao,
                        DataRealizacao = ordem.DataRealizacao,
                        IdAutorizacaoDePagamento = ordem.IdAutorizacaoDePagamento,
                        IdContrato = ordem.IdContrato,
                        IdCultura = ordem.IdCultura,
                        IdEmpresa = ordem.IdEmpresa,
                        IdFazenda = ordem.IdFazenda,
                        IdFornecedor = ordem.IdFornecedor,
                        IdOperacao = ordem.IdOperacao,
                        IdOrdemDeServico = ordem.IdOrdemDeServico,
                        NomeCultura = ordem.NomeCultura,
                        NomeDaFazenda = ordem.NomeDaFazenda,
                        NomeEmpresa = ordem.NomeEmpresa,
                        NomeFornecedor = ordem.NomeFornecedor,
                        NomeOperacao = ordem.NomeOperacao,
                        NumeroContrato = ordem.NumeroContrato,
                        NumeroOrdemDeServico = ordem.NumeroOrdemDeServico,
                        SituacaoOrdemDeServico = ordem.SituacaoOrdemDeServico,
                        valorHA = ordem.valorHA,
                    });

        /// <summary>
        /// situacaoDePagamento picks a liquidation filter: "Liquidadas" keeps rows with a
        /// liquidation date, "A liquidar" keeps rows without one, and any other value, including
        /// null, applies no date filter.
        /// </summary>
        public PagamentosDeServicosDTO Lista(string situacaoDePagamento)
        {
            var idsEmpresas = new EmpresaRepository().ListaIdsDasEmpresasPermitidas();

            // Items must be loaded before plots, because carregaTalhoes walks pagamentos.Itens to
            // attach names.
            carregaItens(recuperaItens(situacaoDePagamento, idsEmpresas));
            carregaTalhoes(recuperaTalhoes(situacaoDePagamento, idsEmpresas));
            pagamentos.Normaliza();

            return pagamentos;
        }

        /// <summary>
        /// Unlike the other overload, this one applies neither the permitted-company filter nor the
        /// exclusion of cancelled orders.
        /// </summary>
        public PagamentosDeServicosDTO Lista(IEnumerable<int> idsOrdensDeServicos)
        {
            carregaItens(recuperaItens(idsOrdensDeServicos));
            carregaTalhoes(recuperaTalhoes(idsOrdensDeServicos));
            pagamentos.Normaliza();

            return pagamentos;
        }

        private IQueryable<PagamentosDeServicosDTO.Item> recuperaItens(string situacaoDePagamento, IEnumerable<int> idsEmpresas)
        {
            var queryItens = QueryItens;

            queryItens = queryItens.Where(i => idsEmpresas.Contains(i.IdEmpresa));
            // Cancelled orders are dropped regardless of situacaoDePagamento.
            queryItens = queryItens.Where(i => i.SituacaoOrdemDeServico != "Cancelada");

            if (situacaoDePagamento == "Liquidadas")
                queryItens = queryItens.Where(i => i.DataLiquidacao != null);

            if (situacaoDePagamento == "A liquidar")
                queryItens = queryItens.Where(i => i.DataLiquidacao == null);

            return queryItens;
        }

        private IQueryable<PagamentosDeServicosDTO.Item> recuperaItens(IEnumerable<int> idsOrdensDeServicos) => QueryItens.Where(i => idsOrdensDeServicos.Contains(i.IdOrdemDeServico));

        /// <summary>
        /// Applies the same company, cancellation and liquidation filters as recuperaItens, so
        /// plots line up with the items that were loaded.
        /// </summary>
        private IQueryable<TalhaoDeOrdem> recuperaTalhoes(string situacaoDePagamento, IEnumerable<int> idsEmpresas)
        {
            IQueryable<TalhaoDeOrdem> queryTalhoes = QueryTalhoes;

            queryTalhoes = queryTalhoes.Where(i => idsEmpresas.Contains(i.IdEmpresa));
            queryTalhoes = queryTalhoes.Where(i => i.SituacaoOrdemDeServico != "Cancelada");

            if (situacaoDePagamento == "Liquidadas")
                queryTalhoes = queryTalhoes.Where(i => i.DataLiquidacao != null);

            if (situacaoDePagamento == "A liquidar")
                queryTalhoes = queryTalhoes.Where(i => i.DataLiquidacao == null);

            return queryTalhoes;
        }

        private IQueryable<TalhaoDeOrdem> recuperaTalhoes(IEnumerable<int> idsOrdensDeServicos) => QueryTalhoes.Where(i => idsOrdensDeServicos.Contains(i.IdOrdemDeServico));

        private void carregaItens(IQueryable<PagamentosDeServicosDTO.Item> queryItens) => pagamentos.Itens = queryItens.ToList();

        private void carregaTalhoes(IQueryable<TalhaoDeOrdem> queryTalhoes)
        {
            // ToLookup runs the query once and groups plots by order id; an order with no plots
            // yields an empty sequence, not an error.
            ILookup<int, TalhaoDeOrdem> talhoesPorOrdem = queryTalhoes.ToLookup(t => t.IdOrdemDeServico);
            foreach (PagamentosDeServicosDTO.Item item in pagamentos.Itens)
            {
                // Distinct keeps a plot code listed once per order even when several rows repeat
                // it; the codes are then passed to FromList with a comma separator.
                var talhoes = talhoesPorOrdem[item.IdOrdemDeServico].Select(t => t.CodigoDoTalhao).Distinct().ToList();
                item.NomesDosTalhoes = talhoes.FromList(", ");
            }
        }

        public class TalhaoDeOrdem
        {
            public int IdOrdemDeServico { get; set; }
            public int IdEmpresa { get; set; }
            public DateTime? DataLiquidacao { get; set; }
            public string SituacaoOrdemDeServico { get; set; }
            public string CodigoDoTalhao { get; set; }
        }
    }
}
