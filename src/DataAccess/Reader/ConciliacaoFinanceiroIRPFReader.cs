/*
 * Builds a reconciliation between the cash movements of a set of bank accounts and the accounting
 * (IRPF) entries of their linked ledger accounts for a date range. ConsultaConciliacao computes
 * both opening balances, fetches both sets of entries, and passes everything to the private
 * Builder in a fixed order. The Builder holds one shared list of rows. The opening-balance row
 * comes first, then the cash rows. Accounting entries are paired with cash rows of the same date
 * and value, and any that stay unpaired become rows of their own. The list is then sorted, and
 * running cash and accounting balances are written onto every row.
 */
using Constants;
using DataAccess.Entity;
using DataAccess.Repository;
using DataTransfer.DTO;
using Domain.Financeiro;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Reader
{
    public partial class ConciliacaoFinanceiroIRPFReader : BasicReader
    {
        /// <summary>
        /// Repository used for account lookups; database queries go through Db.
        /// </summary>
        private readonly Domain.interfaces.IRepositorio repositorio = new Context.Repositorio();

        public ConciliacaoFinanceiroIRPFDTO ConsultaConciliacao(IEnumerable<int> idsContasCorrentes, DateTime? dataInicial, DateTime? dataFinal)
        {
            // The Builder calls must keep this order. The opening row must exist before anything
            // else uses First(), cash rows must be loaded before accounting entries can pair with
            // them, and balances need the final sort.
            Builder builder = new Builder();

            List<ContaCorrenteBO> contasCorrentes = repositorio.ContasCorrentes.ListaContas(idsContasCorrentes);
            // Fails before any balance is queried if even one account lacks a ledger link, because
            // the accounting side is reached through that link.
            if (contasCorrentes.Any(c => !c.IdContaContabil.HasValue))
                throw new Exception("Conta corrente não vinculada a uma conta contábil!");
            repositorio.Associa(contasCorrentes);

            decimal saldoFinanceiroInicial = recuperaSaldoFinanceiroInicial(idsContasCorrentes, dataInicial);
            decimal saldoContabilInicial = recuperaSaldoContabilInicial(contasCorrentes, dataInicial);

            IQueryable<Movimentacao> queryMovimentacaoFinanceira = recuperaMovimentacaoFinanceira(idsContasCorrentes, dataInicial, dataFinal);

            IQueryable<Lancamento> queryLancamentosContabeis = recuperaLancamentosContabeis(contasCorrentes, dataInicial, dataFinal);

            builder.CarregaSaldoFinanceiroInicial(saldoFinanceiroInicial);
            builder.CarregaSaldoContabilInicial(saldoContabilInicial);

            builder.CarregaMovimentacaoFinanceira(queryMovimentacaoFinanceira);
            builder.CarregaLancamentosContabeis(queryLancamentosContabeis);

            builder.ReordenaLancamentos();
            builder.CalculaSaldos();

            return builder.Conciliacao;
        }

        /// <summary>
        /// Sums the signed cash movements dated strictly before dataInicial across all given
        /// accounts, with inflows positive and outflows negative. For example, an inflow of 100 and
        /// an outflow of 30 give 70. With no start date the opening balance is zero.
        /// </summary>
        private decimal recuperaSaldoFinanceiroInicial(IEnumerable<int> idsContasCorrentes, DateTime? dataInicial)
        {
            if (!dataInicial.HasValue) return decimal.Zero;

            try
            {
                return Db.GetTable<MovimentacaoFinanceiraEntity>()
                    .Where(movimentacao => idsContasCorrentes.Contains(movimentacao.IdContaCorrente) && movimentacao.Data < dataInicial)
                    .Select(movimentacao => movimentacao.Natureza == Natureza.Movimentacao.ENTRADA ? movimentacao.Valor : -movimentacao.Valor).Sum();
            }
            catch (Exception)
            {
                // Any failure of the query yields a zero opening balance instead of an error.
                return decimal.Zero;
            }

        }

        /// <summary>
        /// Combines the implanted IRPF opening balances of the linked IRPF accounts with the IRPF
        /// entries posted after that implantation date and before dataInicial. For example, a
        /// stored debit of 500 and credit of 200 give 300. A later debit entry of 40 then makes
        /// 340.
        /// </summary>
        private decimal recuperaSaldoContabilInicial(IEnumerable<ContaCorrenteBO> contasCorrentes, DateTime? dataInicial)
        {
            List<SaldoIRPFDTO> listaSaldos = new SaldoInicialIRPFRepository().ListaSaldos();
            // Accounts whose ledger account is absent, or has no IRPF account, contribute id 0.
            List<int> idsContasIrpf = contasCorrentes.Select(c => c.ContaContabil?.IdContaIRPF ?? 0).Distinct().ToList();

            var contasJoin = from saldo in listaSaldos
                             join idContaIrpf in idsContasIrpf on saldo.IdConta equals idContaIrpf
                             select saldo;

            List<SaldoIRPFDTO> saldos = contasJoin.ToList();

            // All matched balances must share one reference date; otherwise the period between
            // implantation and dataInicial would be ambiguous.
            if (saldos.Any() && saldos.Select(s => s.DataDeReferencia).Distinct().Count() > 1)
                throw new Exception("Empresas com saldos iniciais em datas diferentes!");

            // Uses the shared date of the matched balances. If none matched, it uses the earliest
            // date among all stored balances, and if there are none it uses DateTime.MinValue.
            DateTime dataDoSaldoInicial = saldos.Any() ? saldos.First().DataDeReferencia : (listaSaldos == null || !listaSaldos.Any() ? DateTime.MinValue : listaSaldos.Min(s => s.DataDeReferencia));

            // A null dataInicial makes this lifted comparison false, so no exception is raised
            // here.
            if (dataInicial < dataDoSaldoInicial) throw new Exception($"Data inicial inferior à data de implantação dos saldos ({dataDoSaldoInicial:dd/MM/yyyy})");

            decimal saldoLancamentosInclusosNosSaldosIniciais = saldos.Any() ? saldos.Sum(s => s.ValorDebito.GetValueOrDefault() - s.ValorCredito.GetValueOrDefault()) : decimal.Zero;

            decimal saldoLancamentosIrpfPosterioresADataInicial = decimal.Zero;
            try
            {
                // Both date bounds are exclusive, so entries on the implantation date itself are
                // treated as already in the stored balance. Debits add and credits subtract,
                // matching the debit-minus-credit sign of the stored balances.
                saldoLancamentosIrpfPosterioresADataInicial = Db.GetTable<PartidaIRPFEntity>()
                    .Join(Db.GetTable<LancamentoIRPFEntity>(), partida => partida.IdLancamento, lancamento => lancamento.Id, (partida, lancamento) => new { partida, lancamento })
                    .Where(arg => idsContasIrpf.Contains(arg.partida.IdContaIRPF) && arg.lancamento.DataReferencia < dataInicial.Value && arg.lancamento.DataReferencia > dataDoSaldoInicial)
                    .Select(arg => arg.partida.Natureza == NaturezaIRPF.DEBITO ? arg.partida.Valor : -arg.partida.Valor).Sum();
            }
            catch (Exception)
            {
                // Any failure of this query drops the post-implantation adjustment, leaving only
                // the stored balances.
                saldoLancamentosIrpfPosterioresADataInicial = decimal.Zero;
            }

            var saldoInicialContabil = saldoLancamentosInclusosNosSaldosIniciais + saldoLancamentosIrpfPosterioresADataInicial;

            return saldoInicialContabil;
        }

        /// <summary>
        /// Projection shape for one cash movement; Natureza holds the inflow/outflow constant.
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
        /// Projection shape for one accounting entry, with optional links back to a cash movement
        /// or an advance that drive pairing.
        /// </summary>
        private class Lancamento
        {
            public int? IdLancamento { get; set; }
            public int? IdOrigem { get; set; }
            public int? IdMovimentacao { get; set; }
            public int? IdAdiantamento { get; set; }
            public DateTime Data { get; set; }
            public DateTime? DataEHoraAtualizacao { get; set; }
            public DateTime? DataEHoraAtualizacaoOrigem { get; set; }
            public string Historico { get; set; }
            public string Natureza { get; set; }
            public decimal Valor { get; set; }

            /// <summary>
            /// A Natureza equal to neither IRPF constant makes both flags false, so such an entry
            /// never pairs with a cash row.
            /// </summary>
            public bool IsDebito
            {
                get { return Natureza == NaturezaIRPF.DEBITO; }
            }

            public bool IsCredito
            {
                get { return Natureza == NaturezaIRPF.CREDITO; }
            }

        }

        /// <summary>
        /// Accumulates the reconciliation rows; the first element of Lancamentos is always the
        /// opening-balance row, which has no date.
        /// </summary>
        private class Builder
        {
            public ConciliacaoFinanceiroIRPFDTO Conciliacao { get; }

            public Builder() : base()
            {
                Conciliacao = new ConciliacaoFinanceiroIRPFDTO();
                Conciliacao.Lancamentos = new List<ConciliacaoFinanceiroIRPFDTO.Lancamento>();
            }

            /// <summary>
            /// Must be the first row added, since the later steps all read the opening row through
            /// First().
            /// </summary>
            public void CarregaSaldoFinanceiroInicial(decimal saldo)
            {
                ConciliacaoFinanceiroIRPFDTO.Lancamento lancamento = new ConciliacaoFinanceiroIRPFDTO.Lancamento();
                lancamento.Historico = "SALDO INICIAL";
                lancamento.ValorSaldoFinanceiro = saldo;

                Conciliacao.Lancamentos.Add(lancamento);
            }

            /// <summary>
            /// Stores the accounting opening balance on the same row as the cash one.
            /// </summary>
            public void CarregaSaldoContabilInicial(decimal saldo)
            {
                ConciliacaoFinanceiroIRPFDTO.Lancamento lancamentoSaldoAnterior = Conciliacao.Lancamentos.First();
                lancamentoSaldoAnterior.ValorSaldoContabil = saldo;
            }

            /// <summary>
            /// Each movement becomes one row holding either an inflow or an outflow value; the
            /// other value stays null.
            /// </summary>
            public void CarregaMovimentacaoFinanceira(IQueryable<Movimentacao> queryMovimentacaoFinanceira)
            {
                foreach (var movimentacao in queryMovimentacaoFinanceira)
                {
                    ConciliacaoFinanceiroIRPFDTO.Lancamento lancamento = new ConciliacaoFinanceiroIRPFDTO.Lancamento();
                    lancamento.Data = movimentacao.Data;
                    lancamento.Historico = movimentacao.Descricao;
                    lancamento.IdAdiantamento = movimentacao.IdAdiantamento;
                    lancamento.IdMovimentacao = movimentacao.Id;
                    lancamento.ValorEntrada = movimentacao.Natureza == Natureza.Movimentacao.ENTRADA ? movimentacao.Valor : (decimal?)null;
                    lancamento.ValorSaida = movimentacao.Natureza == Natureza.Movimentacao.SAIDA ? movimentacao.Valor : (decimal?)null;

                    Conciliacao.Lancamentos.Add(lancamento);
                }
            }

            /// <summary>
            /// Groups both sides by exact DateTime, so a time-of-day difference keeps entries from
            /// pairing. Rows without a date, such as the opening row, are excluded.
            /// </summary>
            public void CarregaLancamentosContabeis(IEnumerable<Lancamento> queryLancamentosContabeis)
            {
                var queryLookupLancamentosContabeis = queryLancamentosContabeis.ToLookup(l => l.Data);
                var queryLookupLancamentosPorData = Conciliacao.Lancamentos.Where(l => l.Data.HasValue).ToLookup(l => l.Data.Value);

                foreach (var lancamentosContabeisDaData in queryLookupLancamentosContabeis)
                {
                    //procura os lançamentos financeiros realizados na data corrente
                    List<ConciliacaoFinanceiroIRPFDTO.Lancamento> lancamentosFinanceirosDaData =
                        (queryLookupLancamentosPorData.Contains(lancamentosContabeisDaData.Key) ?
                        queryLookupLancamentosPorData[lancamentosContabeisDaData.Key].ToList() :
                        new List<ConciliacaoFinanceiroIRPFDTO.Lancamento>());

                    // A paired cash row is removed from the candidates, so each cash row receives
                    // at most one accounting entry.
                    foreach (Lancamento lancamentoContabil in lancamentosContabeisDaData)
                    {
                        ConciliacaoFinanceiroIRPFDTO.Lancamento lancamentoFinanceiroAgrupado = LocalizaLancamentoFinanceiroAgrupado(lancamentosFinanceirosDaData, lancamentoContabil);

                        if (lancamentoFinanceiroAgrupado != null)
                            lancamentosFinanceirosDaData.Remove(lancamentoFinanceiroAgrupado);
                        else//o lançamento existe apenas na saída da conciliação contábil
                        {
                            lancamentoFinanceiroAgrupado = new ConciliacaoFinanceiroIRPFDTO.Lancamento();
                            lancamentoFinanceiroAgrupado.Data = lancamentoContabil.Data;
                            lancamentoFinanceiroAgrupado.Historico = lancamentoContabil.Historico;
                            Conciliacao.Lancamentos.Add(lancamentoFinanceiroAgrupado);
                        }

                        // Copies the accounting side onto the row, whether it is a paired cash row
                        // or a new row. Only the debit or the credit gets a value, depending on
                        // Natureza.
                        lancamentoFinanceiroAgrupado.DataEHoraAtualizacao = lancamentoContabil.DataEHoraAtualizacao;
                        lancamentoFinanceiroAgrupado.DataEHoraAtualizacaoOrigem = lancamentoContabil.DataEHoraAtualizacaoOrigem;
                        lancamentoFinanceiroAgrupado.IdLancamento = lancamentoContabil.IdLancamento;
                        lancamentoFinanceiroAgrupado.IdLancamento = lancamentoContabil.IdLancamento;
                        lancamentoFinanceiroAgrupado.IdOrigem = lancamentoContabil.IdOrigem;
                        lancamentoFinanceiroAgrupado.ValorCredito = lancamentoContabil.Natureza == NaturezaIRPF.CREDITO ? lancamentoContabil.Valor : (decimal?)null;
                        lancamentoFinanceiroAgrupado.ValorDebito = lancamentoContabil.Natureza == NaturezaIRPF.DEBITO ? lancamentoContabil.Valor : (decimal?)null;
                    }
                }

            }

            /// <summary>
            /// Finds the cash row to pair with. A debit pairs with an inflow of equal value and a
            /// credit with an outflow of equal value. When the entry carries IdMovimentacao the row
            /// must also share that id, and with no match there is no fallback. Otherwise
            /// IdAdiantamento is required when present, and with neither id the value alone
            /// decides. The first candidate in list order wins.
            /// </summary>
            static ConciliacaoFinanceiroIRPFDTO.Lancamento LocalizaLancamentoFinanceiroAgrupado(List<ConciliacaoFinanceiroIRPFDTO.Lancamento> lancamentosFinanceirosDaData, Lancamento lancamentoContabil)
            {

                ConciliacaoFinanceiroIRPFDTO.Lancamento lancamentoFinanceiroAgrupado;

                if (lancamentoContabil.IdMovimentacao.HasValue)
                {
                    var lcLancamentosAgrupados = (from l in lancamentosFinanceirosDaData
                                                 where l.IdMovimentacao == lancamentoContabil.IdMovimentacao &&
                                                 ((lancamentoContabil.IsDebito && l.ValorEntrada == lancamentoContabil.Valor) ||
                                                 (lancamentoContabil.IsCredito && l.ValorSaida == lancamentoContabil.Valor))
                                                 select l);

                    lancamentoFinanceiroAgrupado = lcLancamentosAgrupados.FirstOrDefault();
                }
                else if (lancamentoContabil.IdAdiantamento.HasValue)
                {
                    var lcLancamentosAgrupados = (from l in lancamentosFinanceirosDaData
                                                 where l.IdAdiantamento == lancamentoContabil.IdAdiantamento &&
                                                 ((lancamentoContabil.IsDebito && l.ValorEntrada == lancamentoContabil.Valor) ||
                                                 (lancamentoContabil.IsCredito && l.ValorSaida == lancamentoContabil.Valor))
                                                 select l);

                    lancamentoFinanceiroAgrupado = lcLancamentosAgrupados.FirstOrDefault();


                }
                else
                {
                    var lcLancamentosAgrupados = (from l in lancamentosFinanceirosDaData
                                                 where ((lancamentoContabil.IsDebito && l.ValorEntrada == lancamentoContabil.Valor) ||
                                                 (lancamentoContabil.IsCredito && l.ValorSaida == lancamentoContabil.Valor))
                                                 select l);

                    lancamentoFinanceiroAgrupado = lcLancamentosAgrupados.FirstOrDefault();
                }


                return lancamentoFinanceiroAgrupado;
            }

            /// <summary>
            /// Pulls the undated opening row aside so it stays on top after sorting.
            /// </summary>
            public void ReordenaLancamentos()
            {
                ConciliacaoFinanceiroIRPFDTO.Lancamento lancamentoSaldoInicial = Conciliacao.Lancamentos.First();
                Conciliacao.Lancamentos.Remove(lancamentoSaldoInicial);

                // Sorts by date and then IdMovimentacao. Null ids sort first, so accounting-only
                // rows of a date precede cash rows; the sort is stable, so remaining ties keep
                // insertion order.
                Conciliacao.Lancamentos =
                    Conciliacao.Lancamentos.OrderBy(l => l.Data).ThenBy(l => l.IdMovimentacao)
                    .ToList();

                Conciliacao.Lancamentos.Insert(0, lancamentoSaldoInicial);
            }

            /// <summary>
            /// Carries both running balances forward row by row, starting from the opening row. For
            /// example, starting from 70, an inflow of 50 gives 120 and a later outflow of 20 gives
            /// 100. The accounting balance adds debits and subtracts credits the same way.
            /// </summary>
            public void CalculaSaldos()
            {
                ConciliacaoFinanceiroIRPFDTO.Lancamento lancamentoSaldoAnterior = Conciliacao.Lancamentos.First();

                decimal saldoFinanceiroAnterior = lancamentoSaldoAnterior.ValorSaldoFinanceiro;
                decimal saldoContabilAnterior = lancamentoSaldoAnterior.ValorSaldoContabil;

                // Removed temporarily so the loop does not add the opening row onto itself.
                Conciliacao.Lancamentos.Remove(lancamentoSaldoAnterior);

                foreach (ConciliacaoFinanceiroIRPFDTO.Lancamento lancamento in Conciliacao.Lancamentos)
                {
                    lancamento.ValorSaldoFinanceiro = saldoFinanceiroAnterior + lancamento.ValorEntrada.GetValueOrDefault() - lancamento.ValorSaida.GetValueOrDefault();
                    lancamento.ValorSaldoContabil = saldoContabilAnterior + lancamento.ValorDebito.GetValueOrDefault() - lancamento.ValorCredito.GetValueOrDefault();

                    saldoFinanceiroAnterior = lancamento.ValorSaldoFinanceiro;
                    saldoContabilAnterior = lancamento.ValorSaldoContabil;
                }

                // Restores the opening row to the top, with its values unchanged.
                Conciliacao.Lancamentos.Insert(0, lancamentoSaldoAnterior);
            }
        }
    }
}
