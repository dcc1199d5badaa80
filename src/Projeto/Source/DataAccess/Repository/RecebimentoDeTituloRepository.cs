/*
 * Reads and saves payments received against receivables, working as one part of a repository whose
 * other members supply QueryRecebimentos and the Db context. The list and lookup methods filter
 * that shared query by receivable, by financial movement or by payment id. SalvaRecebimento and
 * SalvaRecebimentos only queue inserts and updates on the context and never call SubmitChanges.
 * AlteraDataDeRecebimento instead runs SQL at once inside the context's current transaction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

using DataAccess.Context;
using DataAccess.Entity;

using Domain;
using Domain.BLL;
using Domain.entity;
using Domain.interfaces;
using Domain.Financeiro;
using DataTransfer.DTO;

namespace DataAccess.Repository
{
    public partial class RecebimentoDeTituloRepository : RepositoryBase, IRecebimentoDeTituloRepository
    {
        public int ConsultaIdDoUltimoRecebimento()
        {
            int ret;
            try
            {
                // Max over an empty table fails rather than giving a value, so the catch turns
                // that case into 0, as it does for any other failure.
                ret = Db.GetTable<RecebimentoDeTitulo>().Max(r => r.Id);
            }
            catch (Exception)
            {
                ret = 0;
            }
            return ret;
        }

        public List<RecebimentoDeTituloBO> ListaRecebimentosDoTitulo(int idContaAReceber)
        {
            return QueryRecebimentos
                .Where(p => p.IdContaAReceber == idContaAReceber).ToList();
        }

        /// <summary>
        /// Contains on the id sequence lets one query cover every given receivable; an empty
        /// sequence yields an empty list.
        /// </summary>
        public List<RecebimentoDeTituloBO> ListaRecebimentosDosTitulos(IEnumerable<int> idsContasAReceber)
        {
            return QueryRecebimentos
                .Where(p => idsContasAReceber.Contains(p.IdContaAReceber)).ToList();
        }

        public List<RecebimentoDeTituloBO> ListaRecebimentosDaMovimentacao(int idMovimentacaoFinanceira)
        {
            return QueryRecebimentos
                .Where(p => p.IdMovimentacaoFinanceira == idMovimentacaoFinanceira).ToList();
        }

        public RecebimentoDeTituloBO ConsultaRecebimento(int idRecebimento)
        {
            return QueryRecebimentos
                .FirstOrDefault(r => r.Id == idRecebimento);
        }

        /// <summary>
        /// Sets the date on every payment that shares the movement, not on a single payment; it
        /// runs immediately rather than waiting for a submit.
        /// </summary>
        public void AlteraDataDeRecebimento(int idMovimentacaoFinanceira, DateTime dataRecebimento)
        {
            DbCommand command = this.Db.Connection.CreateCommand();
            // Enlisting the command in Db.Transaction keeps the raw update in the same unit of
            // work as pending context operations.
            command.Transaction = Db.Transaction;
            command.CommandText = "update RecebimentoDeTitulo set dataRecebimento = @dataRecebimento where idMovimentacaoFinanceira = @idMovimentacaoFinanceira;";
            command.AddParameter("@idMovimentacaoFinanceira", idMovimentacaoFinanceira);
            command.AddParameter("@dataRecebimento", dataRecebimento);
            command.ExecuteNonQuery();
        }

        public void SalvaRecebimento(RecebimentoDeTituloBO recebimento)
        {
            // A BO with Id 0 becomes a new entity; any other Id must match a stored row or an
            // exception is thrown.
            RecebimentoDeTitulo entity;
            if (recebimento.Id == 0)
            {
                entity = new RecebimentoDeTitulo();
                // The handler is attached before adapta runs, so the assignments adapta makes are
                // already reported to the BO.
                entity.PropertyChanged += recebimento.EntityChanged;
                adapta(recebimento, entity);
                Db.GetTable<RecebimentoDeTitulo>().InsertOnSubmit(entity);
            }
            else
            {
                entity = Db.GetTable<RecebimentoDeTitulo>().Cast<RecebimentoDeTitulo>().Where(p => p.Id == recebimento.Id).FirstOrDefault();
                if (entity == null) throw new Exception("Recebimento não encontrado!");
                entity.PropertyChanged += recebimento.EntityChanged;
                adapta(recebimento, entity);
            }
        }
        /// <summary>
        /// Each item is handled in turn, and the first one that is not found stops the loop; those
        /// already handled stay queued.
        /// </summary>
        public void SalvaRecebimentos(IEnumerable<RecebimentoDeTituloBO> recebimentos)
        {
            foreach (RecebimentoDeTituloBO rec in recebimentos)
            {
                SalvaRecebimento(rec);
            }
        }
        /// <summary>
        /// Copies the BO fields onto the entity but never the Id, so an update keeps the loaded
        /// row's key.
        /// </summary>
        private void adapta(RecebimentoDeTituloBO bo, RecebimentoDeTitulo entity)
        {
            this.Copia(bo.TimeStamp, entity.TimeStamp);
            entity.IdContaAReceber = bo.IdContaAReceber;
            entity.DataRecebimento = bo.DataRecebimento;
            entity.IdContaCorrente = bo.IdContaCorrente;
            entity.IdMovimentacaoFinanceira = bo.IdMovimentacaoFinanceira;
            entity.ValorPrincipal = bo.ValorPrincipal;
            entity.ValorDosJuros = bo.ValorDosJuros;
            entity.ValorDaMulta = bo.ValorDaMulta;
            entity.ValorDeOutrosAcrescimos = bo.ValorDeOutrosAcrescimos;
            entity.ValorDaVariacaoCambial = bo.ValorDaVariacaoCambial;
            entity.ValorDosDescontos = bo.ValorDosDescontos;
            entity.ValorRecebido = bo.ValorRecebido;
            entity.NumeroDoCheque = bo.NumeroDoCheque;
        }
    }
}
