/*
 * Summarizes one bank account for balance reconciliation. The most recent reconciliation record
 * supplies the starting balance and date. The account's movements with Situacao "C" are loaded
 * into memory once, and every count and total is computed from that list, split by Natureza
 * "ENTRADA" and "SAIDA".
 */
using System;
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public class ResumoParaConciliacaoDeSaldosReader : BasicReader
    {
        public ResumoParaConciliacaoDeSaldoDTO ConsultaResumo(int idContaCorrente)
        {
            // Sorting by date descending and then taking FirstOrDefault picks the latest
            // reconciliation. The result is null when the account has none, which later yields a
            // null date and a starting balance of 0.00.
            var conciliacoes = (from c in Db.GetTable<ConciliacaoDeSaldoEntity>()
                                where c.IdContaCorrente == idContaCorrente
                                orderby c.Data descending
                                select new { c.Data, c.Saldo }).FirstOrDefault();

            var movimentacoes = (from m in Db.GetTable<MovimentacaoFinanceiraEntity>()
                                 where m.IdContaCorrente == idContaCorrente
                                    && m.Situacao == "C"
                                 select new { m.DataVencimento, m.Natureza, m.Valor }).ToList();

            return new ResumoParaConciliacaoDeSaldoDTO
            {
                DataDaUltimaConciliacao = conciliacoes == null ? null : conciliacoes.Data,
                MaiorDataDeMovimentacao = movimentacoes.Any() ? movimentacoes.Max(m => m.DataVencimento) : DateTime.Today,
                NumeroDeEntradas = movimentacoes.Count(m => m.Natureza == "ENTRADA"),
                NumeroDeSaidas = movimentacoes.Count(m => m.Natureza == "SAIDA"),
                SaldoInicial = conciliacoes == null ? 0.00M : conciliacoes.Saldo,
                ValorDasEntradas = movimentacoes.Where(m => m.Natureza == "ENTRADA").Sum(m => m.Valor),
                ValorDasSaidas = movimentacoes.Where(m => m.Natureza == "SAIDA").Sum(m => m.Valor)
            };
        }
    }
}
