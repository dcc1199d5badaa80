using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class ConciliacaoFinanceiroContabilReader
    {
        /// <summary>The movements of the bank accounts in the period, with the advance each one paid or received, if any.</summary>
        private IQueryable<Movimentacao> recuperaMovimentacaoFinanceira(IEnumerable<int> idsContasCorrentes, DateTime? dataInicial, DateTime? dataFinal) =>
            from m in Db.GetTable<MovimentacaoFinanceiraEntity>()
            where idsContasCorrentes.Contains(m.IdContaCorrente) && (dataInicial == null || m.Data >= dataInicial) && (dataFinal == null || m.Data <= dataFinal)
            from a in Db.GetTable<Adiantamento>().Where(a => a.IdMovimentacaoFinanceira == m.Id).DefaultIfEmpty()
            select new Movimentacao { Id = m.Id, Data = m.Data, IdAdiantamento = (int?)a.Id, Descricao = m.Descricao, Natureza = m.Natureza, Valor = m.Valor };
    }
}
