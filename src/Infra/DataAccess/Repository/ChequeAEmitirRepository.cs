/*
 * Maps cheque-to-issue rows between the ChequeAEmitirEntity table and ChequeAEmitirBO objects.
 * Reads go through one shared projection. Writes only queue inserts, updates or deletes on the
 * data context from RepositoryBase, so nothing reaches the database until the caller submits the
 * context's changes. Both write paths copy fields through Adapta, which also attaches the entity's
 * change notifications to the business object.
 */
using DataAccess.Entity;
using Domain.entity;
using Domain.Financeiro;
using Domain.interfaces;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Repository
{    
    public class ChequeAEmitirRepository : RepositoryBase, IChequeAEmitirRepository
    {
        /// <summary>
        /// This is a deferred projection that builds a new query on each use, so a caller's filter,
        /// such as the one in Consulta, runs in SQL before any row is loaded.
        /// </summary>
        IQueryable<ChequeAEmitirBO> QueryChequesBO
        {
            get
            {
                return Db.GetTable<ChequeAEmitirEntity>()
                    .Select(cheque => new ChequeAEmitirBO
                      {
                          Data = cheque.Data,
                          Id = cheque.Id,
                          IdClienteFornecedor = cheque.IdClienteFornecedor,
                          IdContaCorrente = cheque.IdContaCorrente,
                          NomeDoFavorecido = cheque.NomeDoFavorecido,
                          TimeStamp = cheque.TimeStamp,
                          Valor = cheque.Valor,
                      });                   
            }
        }

        public ChequeAEmitirBO Consulta(int idChequeAEmitir)
        {
            // Returns null when no row has this Id.
            return QueryChequesBO.FirstOrDefault(c => c.Id == idChequeAEmitir);
        }

        public void Salva(ChequeAEmitirBO chequeAEmitir)
        {
            // A null TimeStamp marks an object that has never been stored, so it is queued for
            // insert with the Id it carries. Any other value means an existing row, which is
            // looked up by Id and updated.
            if (chequeAEmitir.TimeStamp == null)
            {
                var entity = new ChequeAEmitirEntity();
                Adapta(chequeAEmitir, entity);

                Db.GetTable<ChequeAEmitirEntity>().InsertOnSubmit(entity);
            }
            else
            {
                var entity = Db.GetTable<ChequeAEmitirEntity>()
                    .Cast<ChequeAEmitirEntity>()
                    .Where(c => c.Id == chequeAEmitir.Id)
                    .FirstOrDefault();

                // An object that has a TimeStamp but whose Id matches no row throws here, and
                // nothing is queued.
                if (entity == null)
                    throw new System.Exception("Cheque a emitir não encontrado!");

                Adapta(chequeAEmitir, entity);
            }
        }

        public void Exclui(IEnumerable<int> idsChequesAEmitir)
        {
            // The Contains call is translated into an IN filter. An empty list selects no rows, so
            // nothing is deleted.
            var cheques = Db.GetTable<ChequeAEmitirEntity>()
                .Where(c => idsChequesAEmitir.Contains(c.Id));

            Db.GetTable<ChequeAEmitirEntity>().DeleteAllOnSubmit<ChequeAEmitirEntity>(cheques);
        }

        void Adapta(ChequeAEmitirBO cheque, ChequeAEmitirEntity entity) 
        {
            Copia(cheque.TimeStamp, entity.TimeStamp);
            entity.Data = cheque.Data;
            entity.Id = cheque.Id;
            entity.IdClienteFornecedor = cheque.IdClienteFornecedor;
            entity.IdContaCorrente = cheque.IdContaCorrente;
            entity.NomeDoFavorecido = cheque.NomeDoFavorecido;
            entity.Valor = cheque.Valor;

            // The handler is attached after the fields are copied, so the assignments above reach
            // EntityChanged only if it was already attached. Each call adds one more handler to
            // the same entity.
            entity.PropertyChanged += cheque.EntityChanged;
        }
    }
}
