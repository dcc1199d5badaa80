/*
 * Reads payables linked to receivable billings from a database view and filters them into a
 * report. QueryContasAPagar projects each view row into a report Item without running the query.
 * EmiteRelatorio narrows that query by companies, clients and optional emission and due-date
 * bounds, and keeps only accounts not fully paid. It then runs the query once, with ToList.
 */
using System;
using System.Linq;
using DataAccess;
using DataAccess.DBView;
using DataTransfer;
using DataTransfer.DTO;
using static DataTransfer.DTO.ContasAPagarVinculadasAContasAReceberDTO;

namespace DataAccess.Reader
{
    public class ContasAPagarVinculadasAContasAReceberReader : BasicReader
    {
        /// <summary>
        /// Each read builds a new deferred query that copies the view columns into Item field by
        /// field. Nothing reaches the database until the query is enumerated.
        /// </summary>
        public IQueryable<Item> QueryContasAPagar
        {
            get
            {
                var query = from contaAPagar in Db.GetTable<ContaAPagarVinculadaAFaturavelDBView>()
                            select new Item
                            {
                                CnpjDoFornecedor = contaAPagar.CnpjDoFornecedor,
                                DataDoUltimoPagamento = contaAPagar.DataDoUltimoPagamento,
                                DataEmissao = contaAPagar.DataEmissao,
                                DataVencimento = contaAPagar.DataVencimento,
                                IdCliente = contaAPagar.IdCliente,
                                IdContaAPagar = contaAPagar.IdContaAPagar,
                                IdEmpresa = contaAPagar.IdEmpresa,
                                NomeDaEmpresa = contaAPagar.NomeDaEmpresa,
                                NomeDoCliente = contaAPagar.NomeDoCliente,
                                NomeDoFornecedor = contaAPagar.NomeDoFornecedor,
                                NumeroDoPedido = contaAPagar.NumeroDoPedido,
                                NumeroDocumento = contaAPagar.NumeroDocumento,
                                NumeroParcela = contaAPagar.NumeroParcela,
                                ValorRecebido = contaAPagar.ValorRecebido,
                                ValorAguardandoAutorizacao = contaAPagar.ValorAguardandoAutorizacao,
                                ValorAguardandoEncaminhamento = contaAPagar.ValorAguardandoEncaminhamento,
                                ValorRecebidoPorAdiantamento = contaAPagar.ValorRecebidoPorAdiantamento,
                                ValorBrutoNotasFiscais = contaAPagar.ValorBrutoNotasFiscais,
                                ValorFaturado = contaAPagar.ValorFaturado,
                                ValorFaturamentoAutorizado = contaAPagar.ValorFaturamentoAutorizado,
                                ValorLiquidoNotasFiscais = contaAPagar.ValorLiquidoNotasFiscais,
                                ValorPago = contaAPagar.ValorPago,
                                ValorPrincipal = contaAPagar.ValorPrincipal
                            };
                return query;
            }
        }

        public ContasAPagarVinculadasAContasAReceberDTO EmiteRelatorio(FiltroDeContasAPagarVinculadasAContasAReceberDTO filtro)
        {
            var relatorio = new ContasAPagarVinculadasAContasAReceberDTO();

            var query = QueryContasAPagar;
            // The company and client filters always apply, so an empty id list in either one
            // matches no rows and the report comes back empty.
            query = query.Where(c => filtro.IdsEmpresas.Contains(c.IdEmpresa));
            query = query.Where(c => filtro.IdsClientes.Contains(c.IdCliente));

            // Each date bound is applied only when its flag is set, and every bound includes its
            // own limit (>= and <=).
            if (filtro.PeriodoDeEmissao.ConsiderarDataInicial)
                query = query.Where(c => c.DataEmissao >= filtro.PeriodoDeEmissao.DataInicial);

            if (filtro.PeriodoDeEmissao.ConsiderarDataFinal)
                query = query.Where(c => c.DataEmissao <= filtro.PeriodoDeEmissao.DataFinal);

            if (filtro.PeriodoDeVencimento.ConsiderarDataInicial)
                query = query.Where(c => c.DataVencimento >= filtro.PeriodoDeVencimento.DataInicial);

            if (filtro.PeriodoDeVencimento.ConsiderarDataFinal)
                query = query.Where(c => c.DataVencimento <= filtro.PeriodoDeVencimento.DataFinal);

            // Keeps only accounts with a balance still due: principal 1000 with 400 paid stays,
            // while principal 1000 with 1000 paid is dropped.
            query = query.Where(c => c.ValorPrincipal > c.ValorPago);

            // The combined filters run here, in a single query.
            relatorio.Itens = query.ToList();

            return relatorio;
        }
    }
}
