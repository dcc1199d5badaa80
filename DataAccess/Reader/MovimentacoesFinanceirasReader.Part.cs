/*
 * Loads one current account's movements for a statement period and returns them as a list.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class MovimentacoesFinanceirasReader
    {
        /// <summary>The account's movements reconciled by the conciliations from the period's start on, and those not reconciled
        /// yet that fall due up to the period's end.</summary>
        private List<MovimentacoesFinanceirasDTO.Item> recuperaMovimentacoesReconciliadas(FiltroDeMovimentacoesFinanceirasDTO filtro)
        {
            // The period bounds are used with their time of day kept, unlike readers that take
            // .Date.
            var dataInicial = filtro.Periodo.DataInicial;
            var dataFinal = filtro.Periodo.DataFinal;
            // Movements that belong to a reconciliation are included when that reconciliation's
            // date is on or after the period start, with no upper bound. All other movements are
            // included when they fall due by the period end. For example, with a January period,
            // one reconciled on 15 Feb is included and one reconciled on 20 Dec is not. An
            // unreconciled movement due 5 Dec is included and one due 10 Mar is not.
            var query = from movimentacao in Db.GetTable<MovimentacaoFinanceiraEntity>()
                        join conciliacao in Db.GetTable<ConciliacaoDeSaldoEntity>() on movimentacao.IdConciliacaoDeSaldo equals (int?)conciliacao.Id into conciliacoes
                        from conciliacao in conciliacoes.DefaultIfEmpty()
                        where movimentacao.IdContaCorrente == filtro.IdConta
                           && (conciliacao == null ? movimentacao.DataVencimento <= dataFinal : conciliacao.Data >= dataInicial)
                        select new MovimentacoesFinanceirasDTO.Item
                        {
                            Data = movimentacao.Data,
                            DataVencimento = movimentacao.DataVencimento,
                            Descricao = movimentacao.Descricao,
                            Id = movimentacao.Id,
                            IdConciliacaoDeSaldo = movimentacao.IdConciliacaoDeSaldo,
                            IdTransferencia = movimentacao.IdTransferencia,
                            Natureza = movimentacao.Natureza,
                            NomeFavorecido = movimentacao.NomeFavorecido,
                            NumeroDoDocumento = movimentacao.NumeroDoDocumento,
                            Situacao = movimentacao.Situacao,
                            Valor = movimentacao.Valor
                        };
            // The query runs here, so the caller gets a list that no longer touches the database.
            return query.ToList();
        }
    }
}
