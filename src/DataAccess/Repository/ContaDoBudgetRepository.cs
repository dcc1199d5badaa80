/*
 * Maps budget accounts between rows of a LINQ to SQL table of ContaDoBudgetEntity and
 * ContaDoBudgetBO objects. Reads project rows into business objects. Writes copy the object's
 * fields onto a new or tracked entity through adapta and queue inserts or deletes, which reach the
 * database only when the data context's changes are submitted.
 */
using DataAccess.Context;
using DataAccess.Entity;
using Domain;
using Domain.ContabilidadeGerencial;
using Domain.interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Repository
{
    public class ContaDoBudgetRepository : RepositoryBase, IContaDoBudgetRepository
    {
        /// <summary>
        /// Bound once per repository instance to the context WorkingUnit.GetDb() returns at
        /// construction, so every query and queued change here belongs to that one context.
        /// </summary>
        readonly System.Data.Linq.Table<ContaDoBudgetEntity> table = WorkingUnit.GetDb().GetTable<ContaDoBudgetEntity>();

        private IQueryable<ContaDoBudgetBO> QueryContasBO
        {
            get
            {
                // The projection stays an unexecuted query, so callers' Where filters are
                // translated into the SQL instead of running over all rows in memory.
                return table.Select(conta => new ContaDoBudgetBO
                {
                    Grau = conta.Grau,
                    Id = conta.Id,
                    Nome = conta.Nome,
                    IdContaMae = conta.IdContaMae,
                    Ordem = conta.Ordem,
                    Natureza = conta.Natureza,
                    TimeStamp = conta.TimeStamp
                });
            }
        }
        public List<ContaDoBudgetBO> ListaContas()
        {
            return QueryContasBO.ToList();
        }

        public ContaDoBudgetBO ConsultaConta(int idConta)
        {
            // Returns null when no account has the id.
            return QueryContasBO.Where(c => c.Id == idConta).FirstOrDefault();
        }

        public void SalvaConta(ContaDoBudgetBO conta)
        {
            // An Id of 0 marks an account not yet stored; any other Id must match an existing row
            // or the method throws.
            if (conta.Id == 0)
            {
                var entity = new ContaDoBudgetEntity();
                adapta(conta, entity);
                table.InsertOnSubmit(entity);
            }
            else
            {
                // The fetched entity is tracked by the context, so the assignments made in adapta
                // are saved on the next submit without further calls.
                var entity = table.Cast<ContaDoBudgetEntity>().Where(c => c.Id == conta.Id).FirstOrDefault();
                if (entity == null)
                    throw new Exception(String.Format("Conta {0} não encontrada!", conta.Id));
                adapta(conta, entity);
            }
        }

        public void ExcluiConta(int idConta)
        {
            var entity = table.Cast<ContaDoBudgetEntity>().Where(c => c.Id == idConta).FirstOrDefault();
            if (entity == null)
                throw new Exception(String.Format("Conta {0} não encontrada!", idConta));
            table.DeleteOnSubmit(entity);
        }

        public void ExcluiContas(IEnumerable<int> idsContas)
        {
            // Contains becomes a SQL IN list; ids with no row are skipped without error, and an
            // empty list deletes nothing.
            var lista = table.Cast<ContaDoBudgetEntity>().Where(c => idsContas.Contains(c.Id)).ToList();
            table.DeleteAllOnSubmit(lista);
        }

        private void adapta(ContaDoBudgetBO conta, ContaDoBudgetEntity entity)
        {
            Copia(conta.TimeStamp, entity.TimeStamp);
            entity.Id = conta.Id;
            entity.Nome = conta.Nome;
            entity.IdContaMae = conta.IdContaMae;
            entity.Grau = conta.Grau;
            entity.Ordem = conta.Ordem;
            entity.Natureza = conta.Natureza;
            // Hooks the business object to the entity's change notifications, for example values
            // the database assigns when the insert is submitted.
            entity.PropertyChanged += conta.EntityChanged;
        }
    }
}
