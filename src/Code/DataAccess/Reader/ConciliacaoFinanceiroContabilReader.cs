/*
 * Produces a day-by-day reconciliation between the financial movements of the given bank accounts
 * and the accounting entries posted to the ledger accounts linked to them, optionally limited to a
 * date range. ConsultaConciliacao resolves the linked ledger accounts, computes both opening
 * balances, builds deferred queries for movements and entries, and then drives a fresh Builder
 * through a fixed sequence. That sequence adds the opening row, adds the movement rows, attaches
 * the accounting entries to the movement rows they originate from, sorts the rows, and computes
 * running balances. Throughout, the first element of the list is the opening-balance row, which is
 * why the later steps take it out and put it back.
 */
using DataAccess.Entity;
using DataTransfer.DTO;
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;

namespace DataAccess.Reader
{
    public partial class ConciliacaoFinanceiroContabilReader : BasicReader
    {
        /// <summary>
        /// Projection of one financial movement. Natureza is expected to be "ENTRADA" or "SAIDA";
        /// any other value puts the amount in neither column.
        /// </summary>
        private class Movimentacao
        {
            public int Id { get; set; }
            public DateTime Data { get; set; }
            public int? IdAdiantamento { get; set; }
            public string Descricao { get; set; }
            public string Natureza { get; set; }
            public decimal Valor { get; set; }
        }

        /// <summary>
        /// Projection of one accounting line item joined to its entry header. Origem and IdOrigem
        /// name the record that generated the entry, and Natureza is expected to be "CREDITO" or
        /// "DEBITO".
        /// </summary>
        private class Lancamento
        {
            public int Id { get; set; }
            public DateTime Data { get; set; }
            public string Origem { get; set; }
            public int IdOrigem { get; set; }
            public string Historico { get; set; }
            public string Natureza { get; set; }
            public decimal Valor { get; set; }
        }

        /// <summary>
        /// Accumulates the reconciliation rows in Conciliacao; its public methods depend on being
        /// called in the order ConsultaConciliacao uses.
        /// </summary>
        private class Builder
        {
            public ConciliacaoFinanceiroContabilDTO Conciliacao { get; }

            public Builder()
            {
                Conciliacao = new ConciliacaoFinanceiroContabilDTO();
                Conciliacao.Lancamentos = new List<ConciliacaoFinanceiroContabilDTO.Lancamento>();
            }

            /// <summary>
            /// Must run first, because every later step treats Lancamentos.First() as the opening
            /// row.
            /// </summary>
            public void CarregaSaldoFinanceiroInicial(decimal saldo)
            {
                var lancamento = new ConciliacaoFinanceiroContabilDTO.Lancamento
                {
                    Historico = "SALDO INICIAL",
                    ValorSaldoFinanceiro = saldo
                };

                Conciliacao.Lancamentos.Add(lancamento);
            }

            public void CarregaSaldoContabilInicial(decimal saldo)
            {
                // First() throws on an empty list, so CarregaSaldoFinanceiroInicial has to have
                // added the opening row already.
                var lancamento = Conciliacao.Lancamentos.First();
                lancamento.ValorSaldoContabil = saldo;
            }

            public void CarregaMovimentacaoFinanceira(IQueryable<Movimentacao> queryMovimentacaoFinanceira)
            {
                // Enumerating the query is what executes it against the database.
                foreach (var movimentacao in queryMovimentacaoFinanceira)
                {
                    var lancamento = new ConciliacaoFinanceiroContabilDTO.Lancamento
                    {
                        Data = movimentacao.Data,
                        Historico = movimentacao.Descricao,
                        IdAdiantamento = movimentacao.IdAdiantamento,
                        IdMovimentacao = movimentacao.Id,
                        ValorEntrada = (movimentacao.Natureza == "ENTRADA") ? movimentacao.Valor : (decimal?)null,
                        ValorSaida = (movimentacao.Natureza == "SAIDA") ? movimentacao.Valor : (decimal?)null
                    };

                    Conciliacao.Lancamentos.Add(lancamento);
                }
            }

            public void CarregaLancamentosContabeis(IQueryable<Lancamento> queryLancamentosContabeis)
            {
                // ToLookup runs the query once and groups the entries by origin, so each origin
                // gets a single pass over the rows.
                var lancamentosAgrupadosPorOrigem = queryLancamentosContabeis.ToLookup(l => l.Origem);
                foreach (var grupoDeLancamentos in lancamentosAgrupadosPorOrigem)
                {
                    switch (grupoDeLancamentos.Key)
                    {
                        case "MovimentacaoFinanceira":
                            // Movement rows are indexed by IdMovimentacao so that entries
                            // generated by a movement land on that movement's row. The opening row
                            // has no IdMovimentacao, so it is left out. ToDictionary throws if two
                            // rows share a key.
                            var lancamentosMEnIdMovimentacao = Conciliacao.Lancamentos
                                .Where(l => l.IdMovimentacao.HasValue)
                                .ToDictionary(l => l.IdMovimentacao.Value);
                            carregaLancamentosContabeis(grupoDeLancamentos.ToList(), lancamentosMEnIdMovimentacao);
                            break;

                        case "Adiantamento":
                            // Same as the movement case, but keyed by IdAdiantamento; two movement
                            // rows with the same advance id would make ToDictionary throw.
                            var lancamentosMEnIdAdiantamento = Conciliacao.Lancamentos
                                .Where(l => l.IdAdiantamento.HasValue)
                                .ToDictionary(l => l.IdAdiantamento.Value);
                            carregaLancamentosContabeis(grupoDeLancamentos.ToList(), lancamentosMEnIdAdiantamento);
                            break;

                        default:
                            // Entries of any other origin get no lookup, so each of them becomes a
                            // row of its own.
                            carregaLancamentosContabeis(grupoDeLancamentos.ToList(), null);
                            break;
                    }
                }
            }

            private void carregaLancamentosContabeis(IEnumerable<Lancamento> lancamentosContabeis, Dictionary<int, ConciliacaoFinanceiroContabilDTO.Lancamento> lancamentosDaConciliacao)
            {
                foreach (var lancamentoContabil in lancamentosContabeis)
                {
                    // Finds the row whose key equals the entry's IdOrigem, or null when there is
                    // no lookup or no match.
                    var lancamentoConciliacao = (lancamentosDaConciliacao != null) && lancamentosDaConciliacao.ContainsKey(lancamentoContabil.IdOrigem) ? lancamentosDaConciliacao[lancamentoContabil.IdOrigem] : null;
                    if (lancamentoConciliacao == null)
                    {
                        // An entry that matches no row gets a new row carrying only its date and
                        // history, with no financial values.
                        lancamentoConciliacao =
                            new ConciliacaoFinanceiroContabilDTO.Lancamento
                            {
                                Data = lancamentoContabil.Data,
                                Historico = lancamentoContabil.Historico
                            };
                        Conciliacao.Lancamentos.Add(lancamentoConciliacao);
                    }

                    // A row holds the values of one accounting entry. Another entry with the same
                    // IdOrigem replaces IdLancamento, origin, credit and debit on that row.
                    lancamentoConciliacao.IdLancamento = lancamentoContabil.Id;
                    lancamentoConciliacao.OrigemDoLancamento = lancamentoContabil.Origem;
                    lancamentoConciliacao.ValorCredito = (lancamentoContabil.Natureza == "CREDITO") ? lancamentoContabil.Valor : (decimal?)null;
                    lancamentoConciliacao.ValorDebito = (lancamentoContabil.Natureza == "DEBITO") ? lancamentoContabil.Valor : (decimal?)null;
                }
            }

            public void ReordenaLancamentos()
            {
                // The opening row is taken out so the sort cannot move it, and it is put back at
                // index 0 afterwards.
                var saldoInicial = Conciliacao.Lancamentos.First();

                Conciliacao.Lancamentos.Remove(saldoInicial);
                // Rows are sorted by date, then by IdMovimentacao. OrderBy is stable, so rows that
                // tie, such as accounting-only rows with a null IdMovimentacao on the same date,
                // keep the order in which they were added.
                Conciliacao.Lancamentos = Conciliacao.Lancamentos.OrderBy(l => l.Data).ThenBy(l => l.IdMovimentacao).ToList();
                Conciliacao.Lancamentos.Insert(0, saldoInicial);
            }

            /// <summary>
            /// Each row's balance is the previous row's balance plus the row's own amounts. Worked
            /// example: opening 100/100, then an ENTRADA of 50 debited for 50 gives 150/150, then a
            /// SAIDA of 30 credited for 30 gives 120/120.
            /// </summary>
            public void CalculaSaldos()
            {
                var saldoInicial = Conciliacao.Lancamentos.First();
                var saldoFinanceiroAnterior = saldoInicial.ValorSaldoFinanceiro;
                var saldoContabilAnterior = saldoInicial.ValorSaldoContabil;

                // The opening row is removed so the loop starts from the first real row and does
                // not overwrite the opening balances; it is reinserted at index 0 afterwards.
                Conciliacao.Lancamentos.Remove(saldoInicial);
                foreach (var lancamento in Conciliacao.Lancamentos)
                {
                    lancamento.ValorSaldoFinanceiro = saldoFinanceiroAnterior + (lancamento.ValorEntrada ?? 0) - (lancamento.ValorSaida ?? 0);
                    // The ledger side uses debit minus credit, matching the sign rule in
                    // recuperaSaldoContabilInicial.
                    lancamento.ValorSaldoContabil = saldoContabilAnterior + (lancamento.ValorDebito ?? 0) - (lancamento.ValorCredito ?? 0);

                    saldoFinanceiroAnterior = lancamento.ValorSaldoFinanceiro;
                    saldoContabilAnterior = lancamento.ValorSaldoContabil;
                }
                Conciliacao.Lancamentos.Insert(0, saldoInicial);
            }
        }

        public ConciliacaoFinanceiroContabilDTO ConsultaConciliacao(IEnumerable<int> idsContasCorrentes, DateTime? dataInicial, DateTime? dataFinal)
        {
            // A new Builder for each call, so results from separate queries never share rows.
            var builder = new Builder();

            var contasCorrentes = new ContaCorrenteReader().ListaContas(idsContasCorrentes);
            // Every bank account must be linked to a ledger account, because the accounting side
            // is queried only by those ledger ids.
            if (contasCorrentes.Any(c => !c.IdContaContabil.HasValue))
                throw new Exception("Conta corrente não vinculada a uma conta contábil!");

            // Distinct is used because several bank accounts can point to the same ledger account.
            var idsContasContabeis = contasCorrentes.Select(c => c.IdContaContabil.Value).Distinct().ToList();
            var saldoFinanceiroInicial = recuperaSaldoFinanceiroInicial(idsContasCorrentes, dataInicial);
            var saldoContabilInicial = recuperaSaldoContabilInicial(idsContasContabeis, dataInicial);

            // These two calls only build queries. They run when the Builder enumerates them.
            var movimentacoesFinanceiras = recuperaMovimentacaoFinanceira(idsContasCorrentes, dataInicial, dataFinal);
            var lancamentosContabeis = recuperaLancamentosContabeis(idsContasContabeis, dataInicial, dataFinal);

            builder.CarregaSaldoFinanceiroInicial(saldoFinanceiroInicial);
            builder.CarregaSaldoContabilInicial(saldoContabilInicial);
            builder.CarregaMovimentacaoFinanceira(movimentacoesFinanceiras);
            builder.CarregaLancamentosContabeis(lancamentosContabeis);
            builder.ReordenaLancamentos();
            builder.CalculaSaldos();

            return builder.Conciliacao;
        }

        private decimal recuperaSaldoFinanceiroInicial(IEnumerable<int> idsContasCorrentes, DateTime? dataInicial)
        {
            // With no start date the whole history is inside the period, so the opening balance is
            // zero.
            if (!dataInicial.HasValue)
                return 0;

            try
            {
                // Only movements strictly before dataInicial count, because movements on that day
                // are part of the period itself.
                var movimentacoesAnteriores =
                    Db
                        .GetTable<MovimentacaoFinanceiraEntity>()
                        .Where(movimentacao => idsContasCorrentes.Contains(movimentacao.IdContaCorrente) && movimentacao.Data < dataInicial);

                // ENTRADA adds and every other nature subtracts; the sum is computed by the
                // database.
                return movimentacoesAnteriores.Select(movimentacao => (movimentacao.Natureza == "ENTRADA") ? movimentacao.Valor : -movimentacao.Valor).Sum();
            }
            catch (Exception)
            {
                // Any exception raised while building or running the query is turned into a zero
                // opening balance.
                return 0;
            }
        }

        private decimal recuperaSaldoContabilInicial(IEnumerable<int> idsContasContabeis, DateTime? dataInicial)
        {
            if (!dataInicial.HasValue)
                return 0;

            try
            {
                // Line items dated strictly before dataInicial in any of the linked ledger
                // accounts.
                var lancamentosAnteriores =
                    Db
                        .GetTable<Domain.entity.PartidaContabil>()
                        .Where(partida => idsContasContabeis.Contains(partida.IdContaContabil) && partida.DataReferencia < dataInicial);

                // DEBITO adds and every other nature subtracts, which is the same convention
                // CalculaSaldos uses for the running ledger balance.
                return lancamentosAnteriores.Select(partida => (partida.Natureza == "DEBITO") ? partida.Valor : -partida.Valor).Sum();
            }
            catch (Exception)
            {
                return 0;
            }
        }

        private IQueryable<Lancamento> recuperaLancamentosContabeis(IEnumerable<int> idsContasContabeis, DateTime? dataInicial, DateTime? dataFinal)
        {
            // Joins each line item to its entry header and keeps items in the linked ledger
            // accounts within an inclusive range, where either bound can be null. Id is the
            // header's id, so line items from the same header share it.
            return
                Db
                    .GetTable<Domain.entity.PartidaContabil>()
                    .Join(Db.GetTable<LancamentoContabilEntity>(), partida => partida.IdLancamento, lancamento => lancamento.Id, (partida, lancamento) => new { partida, lancamento })
                    .Where(partidaELancamento => idsContasContabeis.Contains(partidaELancamento.partida.IdContaContabil) && (dataInicial == null || partidaELancamento.partida.DataReferencia >= dataInicial) && (dataFinal == null || partidaELancamento.partida.DataReferencia <= dataFinal))
                    .OrderBy(partidaELancamento => partidaELancamento.partida.DataReferencia)
                    .ThenBy(partidaELancamento => partidaELancamento.partida.IdLancamento)
                    .Select(partidaELancamento =>
                    new Lancamento
                    {
                        Data = partidaELancamento.partida.DataReferencia,
                        Historico = partidaELancamento.lancamento.Historico,
                        Id = partidaELancamento.partida.IdLancamento,
                        IdOrigem = partidaELancamento.lancamento.IdOrigem,
                        Natureza = partidaELancamento.partida.Natureza,
                        Origem = partidaELancamento.lancamento.Origem,
                        Valor = partidaELancamento.partida.Valor
                    });
        }
    }
}
