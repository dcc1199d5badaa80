/*
 * Reads and writes animal transfer records through a LINQ to SQL table obtained from Db, mapping
 * each row to a TransferenciaDeAnimaisBO. Reads go through the QueryTransferencias projection.
 * Saves go through salva, which inserts when Id is 0 and otherwise loads and updates the existing
 * row, with adapta copying BO values into the entity. Inserts, updates and deletes are only queued
 * on the data context and reach the database when its changes are submitted, so every method here
 * works against the same Db instance.
 */
using DataAccess.Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using Domain.Pecuaria;
using System.Data.Linq;
using Domain.interfaces;

namespace DataAccess.Repository
{
    public class TransferenciaDeAnimaisRepository : RepositoryBase, ITransferenciaDeAnimaisRepository
    {
        /// <summary>
        /// Each access builds a new deferred query that runs only when enumerated, so callers can
        /// add filters that become part of the same SQL.
        /// </summary>
        public IQueryable<TransferenciaDeAnimaisBO> QueryTransferencias
        {
            get
            {
                Table<TransferenciaDeAnimaisEntity> tabela = Db.GetTable<TransferenciaDeAnimaisEntity>();

                IQueryable<TransferenciaDeAnimaisBO> result = from transferencia in tabela
                                                              select new TransferenciaDeAnimaisBO()
                                                              {
                                                                  Id = transferencia.Id,
                                                                  IdMovimentoDeOrigem = transferencia.IdMovimentoDeOrigem,
                                                                  IdMovimentoDeDestino = transferencia.IdMovimentoDeDestino,
                                                                  IdPesagemVacinacao = transferencia.IdPesagemVacinacao,
                                                                  TimeStamp = transferencia.TimeStamp
                                                              };

                return result;
            }
        }

        public TransferenciaDeAnimaisBO ConsultaTransferencia(int idTransferencia)
        {
            // The Id filter is composed onto the projected query, so one lookup query runs; null
            // comes back when no row matches.
            return QueryTransferencias.FirstOrDefault(t => t.Id == idTransferencia);
        }

        public void SalvaTransferencia(TransferenciaDeAnimaisBO transferencia)
        {
            salva(transferencia);
        }

        public void SalvaTransferencias(IEnumerable<TransferenciaDeAnimaisBO> transferencias)
        {
            // Each element goes through salva in order. A non-zero Id with no row throws and stops
            // the loop, and earlier items stay queued.
            foreach (TransferenciaDeAnimaisBO transferencia in transferencias)
            {
                salva(transferencia);
            }
        }

        public void ExcluiTransferencias(IEnumerable<Int32> idsTransferencias)
        {
            // An empty id list returns at once without querying the table.
            if (!idsTransferencias.Any())
                return;

            Table<TransferenciaDeAnimaisEntity> tabela = Db.GetTable<TransferenciaDeAnimaisEntity>();

            // Contains on the id list is translated into an IN filter, so all matching rows are
            // fetched in one query.
            List<TransferenciaDeAnimaisEntity> transferencias = (from m in tabela.Cast<TransferenciaDeAnimaisEntity>()
                                                                 where idsTransferencias.Contains(m.Id)
                                                                 select m).ToList();

            // Duplicate ids count separately: ids {5, 5} matching one row give restantes = 2 - 1 =
            // 1 and throw. The throw comes before any delete is queued, so one missing id leaves
            // every row untouched.
            Int32 restantes = idsTransferencias.Count() - transferencias.Count;

            if (restantes > 0)
            {
                throw new Exception(string.Format("{0} transferencias(s) não encontrada(s)!", restantes));
            }

            tabela.DeleteAllOnSubmit(transferencias);
        }

        public void ExcluiTransferenciasRelacionadasAPesagemVacinacao(Int32 idPesagemVacinacao)
        {
            Table<TransferenciaDeAnimaisEntity> tabela = Db.GetTable<TransferenciaDeAnimaisEntity>();

            List<TransferenciaDeAnimaisEntity> transferencias = (from t in tabela
                                                                 where t.IdPesagemVacinacao == idPesagemVacinacao
                                                                 select t).ToList();

            // Finding no rows for the weighing id is not an error; the method just returns.
            if (!transferencias.Any())
                return;

            tabela.DeleteAllOnSubmit(transferencias);
        }

        private void salva(TransferenciaDeAnimaisBO transferencia)
        {
            // Id 0 marks a new record. Any other value must match an existing row, or the else
            // branch throws.
            if (transferencia.Id == 0)
            {
                TransferenciaDeAnimaisEntity entity = new TransferenciaDeAnimaisEntity();

                // The entity is queued for insert before adapta fills it. The context tracks the
                // same object, so the values copied afterwards are the ones inserted.
                Db.GetTable<TransferenciaDeAnimaisEntity>().InsertOnSubmit(entity);
                adapta(transferencia, entity);
                // The BO's EntityChanged handler is attached only after adapta, so the copy itself
                // is not reported and only later property changes on the entity reach the BO.
                entity.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(transferencia.EntityChanged);
            }
            else
            {
                Table<TransferenciaDeAnimaisEntity> tabela = Db.GetTable<TransferenciaDeAnimaisEntity>();

                TransferenciaDeAnimaisEntity entity = (from m in tabela.Cast<TransferenciaDeAnimaisEntity>()
                                                       where m.Id == transferencia.Id
                                                       select m).FirstOrDefault();

                if (entity == null)
                {
                    throw new Exception("Registro da transferência não encontrado!");
                }

                adapta(transferencia, entity);
                entity.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(transferencia.EntityChanged);
            }
        }

        private void adapta(TransferenciaDeAnimaisBO bo, TransferenciaDeAnimaisEntity entity)
        {
            entity.Id = bo.Id;
            // Origin and destination ids come from the MovimentoDeOrigem and MovimentoDeDestino
            // objects, not from the plain id properties. Both objects must be non-null, or this
            // throws NullReferenceException.
            entity.IdMovimentoDeOrigem = bo.MovimentoDeOrigem.Id;
            entity.IdMovimentoDeDestino = bo.MovimentoDeDestino.Id;
            entity.IdPesagemVacinacao = bo.IdPesagemVacinacao;

            // TimeStamp is passed to Copia together with the entity's current value instead of
            // being assigned directly.
            Copia(bo.TimeStamp, entity.TimeStamp);
        }
    }
}
