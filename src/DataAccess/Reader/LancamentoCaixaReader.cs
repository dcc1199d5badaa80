/*
 * Lists cash entries for a set of companies between two dates, both inclusive. Entries posted to
 * the given transitory ledger account are left out. Results are ordered by date, movement and
 * ledger entry. An empty company list matches nothing and returns an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Context;
using DataAccess.DBView;

namespace DataAccess.Reader
{
    public class LancamentoCaixaReader
    {
        public List<LancamentoCaixaDBView> Lista(List<int> idsEmpresas, DateTime dataInicial, DateTime dataFinal, int idContaTransitoria)
        {
            var db = WorkingUnit.GetDb();

            var query = from lancamento in db.GetTable<LancamentoCaixaDBView>()
                where idsEmpresas.Contains(lancamento.IdEmpresa) &&
                      lancamento.DataReferencia >= dataInicial && lancamento.DataReferencia <= dataFinal &&
                      lancamento.IdContaContabil != idContaTransitoria
                orderby lancamento.DataReferencia, lancamento.IdMovimentacao, lancamento.IdLancamentoContabil
                select lancamento;

            // ToList runs the query at once, so the returned list no longer depends on the
            // database context.
            return query.ToList();
        }
    }
}
