/*
 * Reads, saves, deletes and re-dates transfers between accounts, where each transfer row is paired
 * with two financial movement rows: one of nature SAIDA for the origin account and one of nature
 * ENTRADA for the destination. Reads go through one query that joins the transfer to both
 * movements, while saves and deletes touch only the transfer table through the Db context.
 * SalvaTransferencia submits its own changes, ExcluiTransferencia only queues its delete for a
 * later submit, and AlteraData writes both tables directly with SQL inside the context's current
 * transaction.
 */
using System.Linq;
using System;
using DataAccess.Context;
using System.Data;
using Domain.interfaces;
using Domain.Financeiro;
using DataAccess.Entity;
using Domain.entity;

namespace DataAccess.Repository
{
    public class TransferenciaEntreContasRepository : RepositoryBase, ITransferenciaEntreContasRepository
    {
        public TransferenciaEntreContasRepository()
        {

        }

        /// <summary>
        /// Inner joins mean a transfer appears only when it has both a SAIDA and an ENTRADA
        /// movement. For transfer 7 with a SAIDA on account 1 and an ENTRADA on account 2, the
        /// result has origin 1 and destination 2. More than one movement of the same nature for a
        /// transfer yields more than one row.
        /// </summary>
        private IQueryable<TransferenciaEntreContasBO> QueryTransferencias
        {
            get
            {
                var transferenciaTable = Db.GetTable<TransferenciaEntreContasEntity>();
                var movimentacaoTable = Db.GetTable<MovimentacaoFinanceiraEntity>();

                // The ?? 0 turns a null IdTransferencia into 0 so both anonymous keys have
                // matching int members; movements not linked to any transfer can then match only
                // Id 0.
                var query =   from transferencia in transferenciaTable
                    join origem in movimentacaoTable
                        on new {IdTransferencia = transferencia.Id, Natureza = "SAIDA"}
                        equals new {IdTransferencia = origem.IdTransferencia ?? 0, origem.Natureza}
                    join destino in movimentacaoTable
                        on new {IdTransferencia = transferencia.Id, Natureza = "ENTRADA"} equals new {IdTransferencia = destino.IdTransferencia ?? 0, destino.Natureza}
                    select new TransferenciaEntreContasBO
                    {
                        Data = transferencia.Data,
                        Descricao = transferencia.Descricao,
                        Id = transferencia.Id,
                        IdContaDeOrigem = origem.IdContaCorrente,
                        IdContaDeDestino = destino.IdContaCorrente,
                        IdTipoDeTransferencia = transferencia.IdTipoDeTransferencia,
                        NumeroDoDocumento = transferencia.NumeroDoDocumento,
                        TimeStamp = transferencia.TimeStamp,
                        Valor = transferencia.Valor
                    };

                return query;
            }
        }




        public TransferenciaEntreContasBO Consulta(int idTransferencia)
        {
            // Returns null when the id is missing or when the transfer lacks either of its two
            // movements.
            return QueryTransferencias.FirstOrDefault(t => t.Id == idTransferencia);
        }

        public void SalvaTransferencia(TransferenciaEntreContasBO transferencia)
        {
            TransferenciaEntreContasEntity entity;

            // Id 0 marks a new transfer; any other Id must already exist in the table, or an
            // exception is thrown.
            if (transferencia.Id == 0)
            {
                entity = new TransferenciaEntreContasEntity();
                adapta(transferencia, entity);

                Db.GetTable<TransferenciaEntreContasEntity>().InsertOnSubmit(entity);
            }
            else
            {
                entity = Db.GetTable<TransferenciaEntreContasEntity>().Cast<TransferenciaEntreContasEntity>().Where(t => t.Id == transferencia.Id).FirstOrDefault();

                if (entity == null) throw new Exception("Transferência não encontrada!");

                adapta(transferencia, entity);
            }

            // Commits every change pending in the context, not only this transfer.
            Db.SubmitChanges();

            // Copies the stored Id and TimeStamp back after the submit so the caller's object
            // matches the saved row and can be saved again.
            transferencia.Id = entity.Id;
            transferencia.TimeStamp = entity.TimeStamp;
        }

        public void ExcluiTransferencia(int idTransferencia)
        {
            var table = Db.GetTable<TransferenciaEntreContasEntity>();

            var entity = table.Cast<TransferenciaEntreContasEntity>().Where(t => t.Id == idTransferencia).FirstOrDefault();

            if (entity == null) throw new Exception("Transferência não encontrada!");

            // Only queues the delete; the row is removed when the context is next submitted by a
            // caller.
            table.DeleteOnSubmit(entity);
        }

        public void AlteraData(int idTransferencia, DateTime data)
        {
            // Both tables are updated with raw commands enlisted in the context's transaction, so
            // the transfer and every movement linked to it get the same date.
            var command = Db.Connection.CreateCommand();
            command.Transaction = Db.Transaction;
            command.CommandText = "update TransferenciaEntreContas set data = @data where id = @idTransferencia;";

            command.AddParameter("@idTransferencia", idTransferencia);
            command.AddParameter("@data", data);

            command.ExecuteNonQuery();

            var command2 = Db.Connection.CreateCommand();
            command2.Transaction = Db.Transaction;
            command2.CommandText = "update MovimentacaoFinanceira set data = @data where idTransferencia = @idTransferencia;";

            command2.AddParameter("@idTransferencia", idTransferencia);
            command2.AddParameter("@data", data);

            command2.ExecuteNonQuery();
        }

        /// <summary>
        /// Origin and destination accounts are not copied here, because they are held in the
        /// movement rows, which this method does not write.
        /// </summary>
        private void adapta(TransferenciaEntreContasBO bo, TransferenciaEntreContasEntity entity)
        {
            entity.Data = bo.Data;
            entity.Descricao = bo.Descricao;
            entity.Id = bo.Id;
            entity.IdTipoDeTransferencia = bo.IdTipoDeTransferencia;
            entity.NumeroDoDocumento = bo.NumeroDoDocumento;
            entity.Valor = bo.Valor;

            Copia(bo.TimeStamp, entity.TimeStamp);
        }
    }
}
