/*
 * Builds a bank-account statement for one account and period as a flat list of items, optionally
 * grouped by balance reconciliation. Lista chooses one of two paths. The first lists movements due
 * in the period. The second places reconciled movements under their reconciliation, adds a summary
 * row after each group, and then appends the unreconciled movements. Both paths end by computing
 * an opening balance from earlier movements and inserting it as the first row. Every step appends
 * to one list held by the reader instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class MovimentacoesFinanceirasReader : BasicReader
    {
        /// <summary>
        /// Lista and each carrega method write into this single list. The returned DTO is therefore
        /// this instance's object, and a second Lista call on the same reader adds to what is
        /// already there.
        /// </summary>
        private readonly MovimentacoesFinanceirasDTO movimentacoes = new MovimentacoesFinanceirasDTO
        {
            Itens = new List<MovimentacoesFinanceirasDTO.Item>()
        };


        public MovimentacoesFinanceirasDTO Lista(FiltroDeMovimentacoesFinanceirasDTO filtro)
        {
            // Order matters in this path: reconciled groups come first, then unreconciled items,
            // and the opening balance is inserted at the front last of all.
            if(filtro.AgruparPorConciliacao)
            {
                var conciliacoes = recuperaConciliacoes(filtro);

                var idsConciliacoes = conciliacoes.Select(c => c.Id).ToList();

                var movimentacoesFinanceiras = recuperaMovimentacoesReconciliadas(filtro);

                carregaMovimentacoesReconciliadas(movimentacoesFinanceiras, conciliacoes);

                carregaMovimentacoesNaoReconciliadas(movimentacoesFinanceiras);

                // Here the opening balance depends on reconciliation ids, not on the period's
                // start date.
                var saldoInicial = calculaSaldoInicial(idsConciliacoes, filtro.IdConta);

                carregaSaldoInicial(saldoInicial, filtro.Periodo.DataInicial);
            } else
            {
                movimentacoes.Itens.AddRange(recuperaMovimentacoes(filtro));

                var saldoInicial = calculaSaldoInicial(filtro.IdConta, filtro.Periodo.DataInicial);

                carregaSaldoInicial(saldoInicial, filtro.Periodo.DataInicial);
            }

            return movimentacoes;
        }

        private List<Conciliacao> recuperaConciliacoes(FiltroDeMovimentacoesFinanceirasDTO filtro)
        {
            // Only reconciliations on or after the start date are selected; there is no upper
            // bound on the date. Sorting by Id sets the order of the groups in the output.
            var queryConciliacoes = from conciliacao in Db.GetTable<ConciliacaoDeSaldoEntity>()
                                    where conciliacao.IdContaCorrente == filtro.IdConta
                                    && conciliacao.Data >= filtro.Periodo.DataInicial
                                    orderby conciliacao.Id
                                    select new Conciliacao
                                    {
                                        Data = conciliacao.Data,
                                        Id = conciliacao.Id,
                                        Saldo = conciliacao.Saldo
                                    };

            return queryConciliacoes.ToList();
        }

        private List<MovimentacoesFinanceirasDTO.Item> recuperaMovimentacoes(FiltroDeMovimentacoesFinanceirasDTO filtro)
        {
            // Both date bounds are inclusive. Natureza is sorted as a string, so on the same due
            // date "ENTRADA" comes before "SAIDA".
            var queryMovimentacoes = from movimentacao in Db.GetTable<MovimentacaoFinanceiraEntity>()
                                     where movimentacao.IdContaCorrente == filtro.IdConta
                                       && movimentacao.DataVencimento >= filtro.Periodo.DataInicial
                                       && movimentacao.DataVencimento <= filtro.Periodo.DataFinal
                                     orderby movimentacao.DataVencimento, movimentacao.Natureza, movimentacao.Id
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

            return queryMovimentacoes.ToList();
        }

        private void carregaMovimentacoesReconciliadas(IEnumerable<MovimentacoesFinanceirasDTO.Item> itens, IEnumerable<Conciliacao> conciliacoes)
        {
            // The lookup returns an empty sequence for an id with no movements, so a
            // reconciliation without items still gets its summary row. Movements whose
            // reconciliation id is not in the list are never added.
            var movimentacoesPorConciliacao = itens
                .Where(m => m.IdConciliacaoDeSaldo.HasValue)
                .OrderBy(m => m.DataVencimento).ThenBy(m => m.Natureza).ThenBy(m => m.Id)
                .ToLookup(m => m.IdConciliacaoDeSaldo.Value);

            foreach (var conciliacao in conciliacoes)
            {
                movimentacoes.Itens.AddRange(movimentacoesPorConciliacao[conciliacao.Id]);

                // Data.Value throws if a selected reconciliation has no date. A zero balance gets
                // "SAIDA", because only Saldo > 0 counts as ENTRADA. The id uses a grouping
                // pattern, so 1234 prints as "1,234" under a culture that uses commas.
                var itemConcilicacao = new MovimentacoesFinanceirasDTO.Item
                {
                    Data = conciliacao.Data.Value,
                    DataVencimento = conciliacao.Data.Value,
                    Descricao = $"CONCILIAÇÃO NÚMERO {conciliacao.Id:#,##0}",
                    IsConciliacao = true,
                    Situacao = "N",
                    ValorSaldo = conciliacao.Saldo,
                    Natureza = conciliacao.Saldo > 0 ? "ENTRADA" : "SAIDA",
                    IdConciliacaoDeSaldo = conciliacao.Id
                };

                movimentacoes.Itens.Add(itemConcilicacao);
            }
        }

        private void carregaMovimentacoesNaoReconciliadas(IEnumerable<MovimentacoesFinanceirasDTO.Item> itens)
        {
            // These items are sorted with the same keys as the database query, so this tail reads
            // in the same order as the ungrouped statement.
            var reconciliacoesOrdenadas = itens
                .Where(m => !m.IdConciliacaoDeSaldo.HasValue)
                .OrderBy(m => m.DataVencimento).ThenBy(m => m.Natureza).ThenBy(m => m.Id)
                .ToList();

            movimentacoes.Itens.AddRange(reconciliacoesOrdenadas);
        }

        private decimal calculaSaldoInicial(int idConta, DateTime dataInicial)
        {
            // Every Natureza other than "ENTRADA" is subtracted. For example, an ENTRADA of 100
            // and a SAIDA of 30 give 70. Movements due exactly on the start date are left out,
            // because they belong to the period itself.
            var queryMovimentacoes = from movimentacao in Db.GetTable<MovimentacaoFinanceiraEntity>()
                                     where movimentacao.IdContaCorrente == idConta
                                       && movimentacao.DataVencimento < dataInicial
                                     select (decimal?)(movimentacao.Natureza == "ENTRADA" ? movimentacao.Valor : -movimentacao.Valor);

            // The values are cast to decimal? so that summing zero rows yields null instead of
            // failing, and GetValueOrDefault turns that null into 0.
            return queryMovimentacoes.Sum().GetValueOrDefault();
        }

        private decimal calculaSaldoInicial(List<int> idsConciliacoes, int idConta)
        {
            // With no reconciliations in range, int.MaxValue makes every reconciled movement of
            // the account count toward the balance. With ids [5, 7], only movements tied to
            // reconciliations below 5 count.
            var minIdConciliacao = idsConciliacoes.Any() ?
                idsConciliacoes.Select(id => id).Min() :
                int.MaxValue;

            // Unreconciled movements are excluded here, whatever their due date.
            var queryMovimentacoes = from movimentacao in Db.GetTable<MovimentacaoFinanceiraEntity>()
                                     where movimentacao.IdContaCorrente == idConta
                                       && movimentacao.IdConciliacaoDeSaldo != null
                                       && movimentacao.IdConciliacaoDeSaldo.Value < minIdConciliacao
                                     select (decimal?)(movimentacao.Natureza == "ENTRADA" ? movimentacao.Valor : -movimentacao.Valor);

            return queryMovimentacoes.Sum().GetValueOrDefault();
        }

        private void carregaSaldoInicial(decimal saldoInicial, DateTime dataInicial)
        {
            var itemSaldoInicial = new MovimentacoesFinanceirasDTO.Item
            {
                Descricao = "SALDO INICIAL",
                Natureza = "ENTRADA",
                IsSaldo = true,
                Data = dataInicial,
                DataVencimento = dataInicial,
                ValorSaldo = saldoInicial
            };

            // Inserting at index 0 after all other rows are added keeps the opening balance first
            // on both paths.
            movimentacoes.Itens.Insert(0, itemSaldoInicial);
        }


        /// <summary>
        /// Data is nullable, but carregaMovimentacoesReconciliadas reads Data.Value without
        /// checking it.
        /// </summary>
        private class Conciliacao
        {
            public int Id { get; set; }

            public DateTime? Data { get; set; }

            public decimal Saldo { get; set; }
        }
    }
}
