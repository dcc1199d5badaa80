/*
 * Maps advance-account rows to ContaDeAdiantamentoBO objects and computes an account's balance up
 * to a date from its advance entries. It also stages inserts, updates and deletes on the shared Db
 * context. QueryContas is the base projection for the account reads. Salva and Exclui only queue
 * changes through InsertOnSubmit, change tracking or DeleteOnSubmit, so nothing is written until
 * the context submits them.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using DataAccess.Entity;
using Domain.Financeiro;
using Domain.interfaces;

namespace DataAccess.Repository
{
    public class ContaDeAdiantamentoRepository : RepositoryBase, IContaDeAdiantamentoRepository
    {
        public IQueryable<ContaDeAdiantamentoBO> QueryContas =>
            from conta in Db.GetTable<ContaDeAdiantamentoEntity>()
            select new ContaDeAdiantamentoBO
            {
                Ativa = conta.Ativa,
                Id = conta.Id,
                IdContaContabil = conta.IdContaContabil,
                IdEmpresa = conta.IdEmpresa,
                IdTitular = conta.IdTitular,
                Nome = conta.Nome,
                TimeStamp = conta.TimeStamp,
            };

        public List<ContaDeAdiantamentoBO> Lista() =>
            QueryContas.ToList();

        public ContaDeAdiantamentoBO Consulta(int idConta) =>
            QueryContas.FirstOrDefault(c => c.Id == idConta);

        /// <summary>
        /// Matches on company and holder, comparing the idFornecedor argument to IdTitular, and
        /// yields null when nothing matches.
        /// </summary>
        public ContaDeAdiantamentoBO Consulta(int idEmpresa, int idFornecedor) =>
            (from c in QueryContas
             where c.IdEmpresa == idEmpresa && c.IdTitular == idFornecedor
             select c).FirstOrDefault();

        /// <summary>
        /// Entries dated on or before data are summed, with credits as +Valor and any other
        /// Natureza as -Valor, and the total is then negated. For example, a 100 credit and a 30
        /// debit sum to 70, so the method returns -70. Any exception thrown while the query runs
        /// makes it return 0.
        /// </summary>
        public decimal ConsultaSaldo(int idConta, DateTime data)
        {
            try
            {
                var query = from adiantamento in Db.GetTable<Domain.entity.Adiantamento>()
                            where adiantamento.IdContaDeAdiantamento == idConta && adiantamento.Data <= data
                            select (adiantamento.Natureza == "CREDITO" ? adiantamento.Valor : -adiantamento.Valor);

                return -query.Sum();
            }
            catch (Exception)
            {
            }
            return 0;
        }

        public void Salva(ContaDeAdiantamentoBO conta)
        {
            // An Id of 0 marks a new account. Otherwise the tracked entity is loaded and
            // overwritten, and an exception is thrown if it no longer exists.
            if (conta.Id == 0)
            {
                var entity = new ContaDeAdiantamentoEntity();
                adapta(conta, entity);
                // The handler is subscribed after adapta, so the copies just made don't raise
                // EntityChanged and only later changes to the entity reach the BO.
                entity.PropertyChanged += conta.EntityChanged;
                Db.GetTable<ContaDeAdiantamentoEntity>().InsertOnSubmit(entity);
            }
            else
            {
                var entity = Db.GetTable<ContaDeAdiantamentoEntity>()
                    .Cast<ContaDeAdiantamentoEntity>()
                    .Where(c => c.Id == conta.Id)
                    .FirstOrDefault();
                if (entity == null)
                    throw new Exception("Conta de adiantamento não encontrada!");

                adapta(conta, entity);
                entity.PropertyChanged += conta.EntityChanged;
            }
        }

        public void Exclui(int idConta)
        {
            var entity = Db.GetTable<ContaDeAdiantamentoEntity>()
                    .Cast<ContaDeAdiantamentoEntity>()
                    .Where(c => c.Id == idConta)
                    .FirstOrDefault();
            if (entity == null)
                throw new Exception("Conta de adiantamento não encontrada!");

            Db.GetTable<ContaDeAdiantamentoEntity>().DeleteOnSubmit(entity);
        }

        /// <summary>
        /// Copies every field but Id, so an existing entity keeps its key.
        /// </summary>
        private void adapta(ContaDeAdiantamentoBO bo, ContaDeAdiantamentoEntity entity)
        {
            Copia(bo.TimeStamp, entity.TimeStamp);

            entity.Ativa = bo.Ativa;
            entity.IdContaContabil = bo.IdContaContabil;
            entity.IdEmpresa = bo.IdEmpresa;
            entity.IdTitular = bo.IdTitular;
            entity.Nome = bo.Nome;
        }
    }
}
