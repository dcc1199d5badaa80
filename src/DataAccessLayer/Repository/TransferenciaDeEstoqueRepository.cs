/*
 * Reads, saves and deletes stock transfer records through a LINQ to SQL table obtained from Db,
 * mapping rows to TransferenciaDeEstoqueBO through a private projection used only by Consulta.
 * Salva inserts a new entity when Id is 0 and otherwise loads the existing row and overwrites it
 * through adapta. Exclui loads the row by id before deleting it. All changes are only queued on
 * the data context and are written when its changes are submitted.
 */
using System;
using System.Linq;
using Domain.Estoques;
using DataAccess.Entity;
using Domain.interfaces;

namespace DataAccess.Repository
{
    public class TransferenciaDeEstoqueRepository : RepositoryBase, ITransferenciaDeEstoqueRepository
    {
        /// <summary>
        /// This query is private and deferred: each access builds a fresh query, and Consulta adds
        /// its Id filter before it runs.
        /// </summary>
        private IQueryable<TransferenciaDeEstoqueBO> QueryTransferencias
        {
            get
            {
                IQueryable<TransferenciaDeEstoqueEntity> tabela = Db.GetTable<TransferenciaDeEstoqueEntity>().Cast<TransferenciaDeEstoqueEntity>();

                IQueryable<TransferenciaDeEstoqueBO> retorno = from transferencia in tabela
                                                               select new TransferenciaDeEstoqueBO()
                                                               {
                                                                   DataReferencia = transferencia.DataReferencia,
                                                                   Id = transferencia.Id,
                                                                   IdItemDeEstoque = transferencia.IdItemDeEstoque,
                                                                   IdLocalDeDestino = transferencia.IdLocalDeDestino,
                                                                   IdLocalDeOrigem = transferencia.IdLocalDeOrigem,
                                                                   NumeroDocumento = transferencia.NumeroDocumento,
                                                                   NumeroDoLote = transferencia.NumeroDoLote,
                                                                   Quantidade = transferencia.Quantidade,
                                                                   TimeStamp = transferencia.TimeStamp
                                                               };

                return retorno;
            }
        }

        public TransferenciaDeEstoqueBO Consulta(Int32 idTransferencia)
        {
            // Returns null when no row has the given id.
            return QueryTransferencias.FirstOrDefault(t => t.Id == idTransferencia);
        }

        public void Salva(TransferenciaDeEstoqueBO transferencia)
        {
            // An Id of 0 means a new record. Here adapta runs before InsertOnSubmit, so the entity
            // is fully populated when it is queued.
            if (transferencia.Id == 0)
            {
                TransferenciaDeEstoqueEntity entity = new TransferenciaDeEstoqueEntity();

                adapta(transferencia, entity);
                // Attaching the BO's EntityChanged handler after adapta means the copy is not
                // reported, and only later property changes on the entity reach the BO.
                entity.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(transferencia.EntityChanged);
                Db.GetTable<TransferenciaDeEstoqueEntity>().InsertOnSubmit(entity);
            }
            else
            {
                TransferenciaDeEstoqueEntity entity = (Db.GetTable<TransferenciaDeEstoqueEntity>().Cast<TransferenciaDeEstoqueEntity>()).Where(m => m.Id == transferencia.Id).FirstOrDefault();
                // A non-zero Id with no matching row throws instead of falling back to an insert.
                if (entity == null)
                {
                    throw new Exception("Transferência não encontrada!");
                }
                adapta(transferencia, entity);
                entity.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(transferencia.EntityChanged);
            }
        }

        public void Exclui(Int32 idTransferencia)
        {
            TransferenciaDeEstoqueEntity entity = (Db.GetTable<TransferenciaDeEstoqueEntity>().Cast<TransferenciaDeEstoqueEntity>()).Where(t => t.Id == idTransferencia).FirstOrDefault();

            // Unlike Consulta, a missing id here throws instead of returning quietly.
            if (entity == null)
            {
                throw new Exception("Transferência não encontrada!");
            }

            // The delete is only queued. The row is removed when the context's changes are
            // submitted.
            Db.GetTable<TransferenciaDeEstoqueEntity>().DeleteOnSubmit(entity);
        }

        private void adapta(TransferenciaDeEstoqueBO bo, TransferenciaDeEstoqueEntity entity)
        {
            entity.Id = bo.Id;
            entity.DataReferencia = bo.DataReferencia;
            entity.IdItemDeEstoque = bo.IdItemDeEstoque;
            entity.IdLocalDeDestino = bo.IdLocalDeDestino;
            entity.IdLocalDeOrigem = bo.IdLocalDeOrigem;
            entity.NumeroDocumento = bo.NumeroDocumento;
            entity.NumeroDoLote = bo.NumeroDoLote;
            entity.Quantidade = bo.Quantidade;

            // TimeStamp goes through Copia along with the entity's current value, not by direct
            // assignment, just as in the animal transfer repository.
            Copia(bo.TimeStamp, entity.TimeStamp);
        }
    }
}
