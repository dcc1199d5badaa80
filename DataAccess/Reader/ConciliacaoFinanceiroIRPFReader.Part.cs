/*
 * Builds two deferred queries for reconciling bank movements against IRPF bookkeeping. The first
 * gives the movements of the given current accounts, each paired with the advance tied to it. The
 * second gives the IRPF entry lines posted to those accounts' IRPF accounts, each pointing at the
 * movement that originated it. A null start or end date leaves that side of the period open. The
 * DefaultIfEmpty left joins keep rows with no match, and the (int?) casts turn a missing advance
 * or movement into null instead of zero. A movement tied to several advances appears once per
 * advance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using Domain.entity;
using Domain.Financeiro;

namespace DataAccess.Reader
{
    public partial class ConciliacaoFinanceiroIRPFReader
    {
        /// <summary>The movements of the bank accounts in the period, with the advance each one paid or received, if any.</summary>
        private IQueryable<Movimentacao> recuperaMovimentacaoFinanceira(IEnumerable<int> idsContasCorrentes, DateTime? dataInicial, DateTime? dataFinal) =>
            from m in Db.GetTable<MovimentacaoFinanceiraEntity>()
            where idsContasCorrentes.Contains(m.IdContaCorrente) && (dataInicial == null || m.Data >= dataInicial) && (dataFinal == null || m.Data <= dataFinal)
            from a in Db.GetTable<Adiantamento>().Where(a => a.IdMovimentacaoFinanceira == m.Id).DefaultIfEmpty()
            select new Movimentacao { Id = m.Id, Data = m.Data, IdAdiantamento = (int?)a.Id, Descricao = m.Descricao, Natureza = m.Natureza, Valor = m.Valor };

        /// <summary>The IRPF entries of the bank accounts' IRPF accounts in the period; an entry whose origin is one of their movements points at it.</summary>
        private IQueryable<Lancamento> recuperaLancamentosContabeis(IEnumerable<ContaCorrenteBO> contasCorrentes, DateTime? dataInicial, DateTime? dataFinal)
        {
            // Accounts with no ledger account, or whose ledger account has no IRPF account, are
            // skipped. Distinct keeps the list short when several current accounts share an IRPF
            // account. Turning it into a list hands the query a plain id list.
            var idsContasIrpf = contasCorrentes.Where(c => c.ContaContabil?.IdContaIRPF != null).Select(c => c.ContaContabil.IdContaIRPF.Value).Distinct().ToList();
            // This restricts the origin match to these accounts' movements. An entry whose
            // IdOrigem equals a movement of some other account still appears, but with
            // IdMovimentacao null.
            var idsContasCorrentes = contasCorrentes.Select(c => c.Id).ToList();
            return from p in Db.GetTable<PartidaIRPFEntity>()
                   join l in Db.GetTable<LancamentoIRPFEntity>() on p.IdLancamento equals l.Id
                   where idsContasIrpf.Contains(p.IdContaIRPF) && (dataInicial == null || l.DataReferencia >= dataInicial) && (dataFinal == null || l.DataReferencia <= dataFinal)
                   from m in Db.GetTable<MovimentacaoFinanceiraEntity>().Where(m => m.Id == l.IdOrigem && idsContasCorrentes.Contains(m.IdContaCorrente)).DefaultIfEmpty()
                   select new Lancamento
                   {
                       // The row carries one posting line, not the whole entry. Nature and value
                       // come from the line, and its own history wins over the entry's. An entry
                       // with several lines on these IRPF accounts therefore yields several rows.
                       IdLancamento = l.Id, IdOrigem = l.IdOrigem, IdMovimentacao = (int?)m.Id, Data = l.DataReferencia,
                       DataEHoraAtualizacao = l.DataEHoraAtualizacao, Historico = p.Historico ?? l.Historico, Natureza = p.Natureza, Valor = p.Valor
                   };
        }
    }
}
