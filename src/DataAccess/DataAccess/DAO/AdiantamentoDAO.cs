/*
 * Reads and deletes Adiantamento rows through the context from WorkingUnit.GetDb(). The lookup by
 * financial movement goes through join, which fills IdEmpresa from the linked advance account. The
 * lookup by origin returns rows as loaded. Exclui commits at once.
 */
using System.Collections.Generic;
using System.Linq;
using Domain.entity;
using DataAccess.Context;

namespace DataAccess.DAO
{
    public class AdiantamentoDAO : BasicDAO<Adiantamento>
    {
        /// <summary>
        /// Both origin fields must match, and the result is null when none do. IdEmpresa is not
        /// filled here.
        /// </summary>
        public Adiantamento ConsultaBaixa(string origem, int idOrigem)
        {
            AppDataContext db = WorkingUnit.GetDb();
            var lastMonthY = from adiantamento in db.GetTable<Adiantamento>()
                                where adiantamento.OrigemDaBaixa == origem && adiantamento.IdOrigemDaBaixa == idOrigem
                                select adiantamento;

            return lastMonthY.FirstOrDefault();
        }

        public Adiantamento ConsultaAdiantamentoVinculadoAMovimentacaoFinanceira(int idMovimentacaoFinanceira)
        {
            AppDataContext db = WorkingUnit.GetDb();

            var lastMonthY = from adiantamento in db.GetTable<Adiantamento>()
                             where adiantamento.IdMovimentacaoFinanceira == idMovimentacaoFinanceira
                             select adiantamento;

            // join loads every match into a list first, and the result is null if no match has an
            // account.
            return join(lastMonthY).FirstOrDefault();
        }
        
        public void Exclui(Adiantamento adiantamento)
        {
            AppDataContext db = WorkingUnit.GetDb();
            db.GetTable<Adiantamento>().DeleteOnSubmit(adiantamento);
            // SubmitChanges sends this delete together with any other pending changes on the same
            // context.
            db.SubmitChanges();
        }

        private List<Adiantamento> join(IQueryable<Adiantamento> adiantamentos)
        {
            AppDataContext db = WorkingUnit.GetDb();
            var joinQuery = from adiantamento in adiantamentos
                            join conta in db.ContasDeAdiantamento on adiantamento.IdContaDeAdiantamento equals conta.Id
                            select new { adiantamento, conta };

            List<Adiantamento> result = new List<Adiantamento>();
            foreach (var obj in joinQuery)
            {
                // IdEmpresa is set in memory only, copied from the joined account.
                obj.adiantamento.IdEmpresa = obj.conta.IdEmpresa;
                result.Add(obj.adiantamento);
            }

            return result;
        }
    }
}
