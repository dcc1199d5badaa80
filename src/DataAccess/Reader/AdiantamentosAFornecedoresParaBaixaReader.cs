/*
 * Looks up, on first use, the id of the accounting account that the system parameter key for
 * supplier advances points to, and keeps it for the rest of this reader's life.
 */
using DataAccess.Context;
using DataAccess.DBView;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.ContabilidadeGerencial;
using Domain.CPR;
using Domain.DAL;
using Domain.Infra.Constants;
using Domain.interfaces;
using System;


namespace DataAccess.Reader
{
    public class AdiantamentosAFornecedoresParaBaixaReader : BasicReader
    {
        private readonly Repositorio repositorio = new Repositorio();
        /// <summary>
        /// Stays null until the first successful read of IdContaContabilDeAdiantamentos, then holds
        /// the resolved id.
        /// </summary>
        private int? idContaContabilDeAdiantamentos = null;
        private int IdContaContabilDeAdiantamentos
        {
            get
            {
                if (this.idContaContabilDeAdiantamentos != null) return (int)this.idContaContabilDeAdiantamentos;

                // Only reached on the first read, or on a read after a failed lookup: the
                // exception below leaves the cache null, so the next access queries the account
                // again.
                var contaContabilDeAdiantamentos = repositorio.ContasContabeis.ConsultaContaParametrizada("CONTA_CONTABIL_ADIANTAMENTOS_A_FORNECEDORES");
                if(contaContabilDeAdiantamentos == null)
                    throw new Exception("Conta contábil de adiantamentos não encontrada!");
                this.idContaContabilDeAdiantamentos = contaContabilDeAdiantamentos.Id;

                return (int)this.idContaContabilDeAdiantamentos;
            }
        }


    }
}
