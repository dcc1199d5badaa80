/*
 * Maps e-mail account rows (ContaDeEmailEntity) to ContaDeEmailBO objects and back, using the Db
 * context and Copia helper inherited from RepositoryBase. Reads go through the QueryContas
 * projection. SalvaConta and ExcluiConta only queue an insert, update or delete on Db's table.
 * Nothing here submits those changes, so the caller must submit them on the shared context before
 * they reach the database.
 */
using System;
using System.Linq;
using Domain.interfaces;
using System.Linq.Expressions;
using DataAccess.Entity;
using Domain.Administracao;
using Domain.entity;

namespace DataAccess.Repository
{
    public class ContaDeEmailRepository : RepositoryBase , IContaDeEmailRepository
    {
        #region IContaDeEmailRepository Members

        /// <summary>
        /// Builds a query, not a list, so callers such as ConsultaConta can add filters before it
        /// runs. Each result is a new BO built from the row, not the entity object itself.
        /// </summary>
        public IQueryable<ContaDeEmailBO> QueryContas
        {
            get 
            {
                return from conta in Db.GetTable<ContaDeEmailEntity>()
                       select new ContaDeEmailBO
                       {
                           Descricao = conta.Descricao,
                           Dominio = conta.Dominio,
                           EmailParaResposta = conta.EmailParaResposta,
                           Id = conta.Id,
                           IsSslHabilitado = conta.IsSslHabilitado,
                           Porta = conta.Porta,
                           Senha = conta.Senha,
                           ServidorSMTP = conta.ServidorSMTP,
                           TimeStamp = conta.TimeStamp,
                           Token = conta.Token,
                           Usuario = conta.Usuario
                       };
            }
        }

        public ContaDeEmailBO ConsultaConta(int idConta)
        {
            // Returns null when no account has this Id.
            return this.QueryContas.FirstOrDefault(c => c.Id == idConta);
        }

        public void SalvaConta(ContaDeEmailBO conta)
        {
            // An Id of 0 marks an account that is not stored yet. Any other Id must match an
            // existing row, or the method throws.
            if (conta.Id == 0)
            {
                ContaDeEmailEntity newEntity = new ContaDeEmailEntity();
                adapta(conta, newEntity);
                // The handler is subscribed after adapta has run, so adapta's own assignments
                // don't reach it; only later changes to the entity do.
                newEntity.PropertyChanged += conta.EntityChanged;
                Db.GetTable<ContaDeEmailEntity>().InsertOnSubmit(newEntity);
            }
            else
            {
                ContaDeEmailEntity entity = Db.GetTable<ContaDeEmailEntity>().Cast<ContaDeEmailEntity>().Where(c => c.Id == conta.Id).FirstOrDefault();
                if (entity == null) throw new Exception("Conta não encontrada!");
                adapta(conta, entity);
                entity.PropertyChanged += conta.EntityChanged;
            }
        }

        public void ExcluiConta(int idConta)
        {
            ContaDeEmailEntity entity = Db.GetTable<ContaDeEmailEntity>().Cast<ContaDeEmailEntity>().Where(p => p.Id == idConta).FirstOrDefault();
            if (entity == null) throw new Exception("Conta não encontrada!");
            Db.GetTable<ContaDeEmailEntity>().DeleteOnSubmit(entity);
        }

        #endregion

        #region -- métodos privados --

        private void adapta(ContaDeEmailBO conta, ContaDeEmailEntity entity)
        {
            entity.Descricao = conta.Descricao;
            entity.Dominio = conta.Dominio;
            entity.EmailParaResposta = conta.EmailParaResposta;
            entity.IsSslHabilitado = conta.IsSslHabilitado;
            entity.Porta = conta.Porta;
            entity.Senha = conta.Senha;
            entity.ServidorSMTP = conta.ServidorSMTP;
            entity.Token = conta.Token;
            entity.Usuario = conta.Usuario;
            // Id is never copied here: a new entity keeps its default and an existing one keeps
            // its key. TimeStamp goes through the base Copia helper instead of a plain assignment.
            Copia(conta.TimeStamp, entity.TimeStamp);
        }

        #endregion
    }
}
