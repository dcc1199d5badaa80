/*
 * Loads and saves the discount lines of a standard invoice group, filling each loaded line with
 * the code, classification and name of its ledger account. Salva walks an edited BindingList and
 * turns each line's State and Id into a delete, an insert or an update.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DataAccess.Context;
using DataAccess.Entity;
using Domain.entity;
using Infra.Type;

namespace DataAccess.DAO
{
    public class DescontoEmFaturaPadraoDAO : DAO<DescontoEmFaturaPadrao>
    {
        public List<DescontoEmFaturaPadrao> Lista(int idGrupo)
        {
            var itensDescontos = from desconto in db.GetTable<DescontoEmFaturaPadrao>()
                where desconto.IdFaturaPadrao == idGrupo
                select desconto;

            return join(itensDescontos.ToList());
        }

        public void Salva(BindingList<DescontoEmFaturaPadrao> descontos, int idGrupo)
        {
            // Lines are visited in descending State order, which fixes the order in which deletes,
            // inserts and updates are queued. A line marked deleted but never stored (Id 0) needs
            // nothing.
            foreach (var desconto in from desconto in descontos
                orderby desconto.State descending
                select desconto)
                if (desconto.State == State.DELETED && desconto.Id == 0)
                {
                }
                else if (desconto.State == State.DELETED)
                {
                    db.GetTable<DescontoEmFaturaPadrao>().Attach(desconto);
                    db.GetTable<DescontoEmFaturaPadrao>().DeleteOnSubmit(desconto);
                    // Each deletion is committed at once, separately from the final SubmitChanges
                    // that sends the queued inserts and updates.
                    db.SubmitChanges();
                }
                else if (desconto.Id == 0)
                {
                    desconto.IdFaturaPadrao = idGrupo;
                    db.GetTable<DescontoEmFaturaPadrao>().InsertOnSubmit(desconto);
                }
                else
                {
                    db.GetTable<DescontoEmFaturaPadrao>().Attach(desconto, true);
                }

            db.SubmitChanges();
        }

        private List<DescontoEmFaturaPadrao> join(List<DescontoEmFaturaPadrao> descontos)
        {
            // Because this is an inner join, discounts whose IdContaContabil matches no account
            // are left out of the result.
            var data = from desconto in descontos
                join contaContabil in db.GetTable<ContaContabilEntity>() on desconto.IdContaContabil equals
                    contaContabil.Id
                select new {desconto, contaContabil};

            foreach (var row in data)
            {
                row.desconto.CodigoReduzidoDaContaContabil = row.contaContabil.CodigoReduzido;
                row.desconto.ClassificacaoDaContaContabil = row.contaContabil.Classificacao;
                row.desconto.NomeDaContaContabil = row.contaContabil.Nome;
            }

            // Enumerating data again reruns the join, but it yields the same discount objects the
            // loop just filled.
            var select = from row in data
                select row.desconto;
            return select.ToList();
        }
    }
}
