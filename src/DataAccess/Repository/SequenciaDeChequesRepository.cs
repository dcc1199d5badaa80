/*
 * Stores check number ranges (sequences) per checking account and reports the lowest starting and
 * highest ending number across an account's ranges. Salva inserts a sequence when it has no
 * timestamp and otherwise updates the matching row, copying fields through adapta, which also
 * subscribes the business object to the entity's changes.
 */
using DataAccess.Entity;
using Domain.Financeiro;
using Domain.interfaces;
using System;
using System.Linq;

namespace DataAccess.Repository
{
    public class SequenciaDeChequesRepository : RepositoryBase, ISequenciaDeChequesRepository
    {
        public int MenorNumeroDeChequeDaConta(int idContaCorrente)
        {
            try
            {
                // With no rows for the account, Min has no int to return and throws; the catch
                // turns that into 0.
                return Db.GetTable<SequenciaDeChequesEntity>().Where(s => s.IdContaCorrente == idContaCorrente).Min(c => c.NumeroInicial);
            }
            catch (Exception)
            {
                // Any exception, not only the empty case, gives 0, so 0 can mean either no
                // sequences or a failed query.
                return 0;
            }
        }

        public int MaiorNumeroDeChequeDaConta(int idContaCorrente)
        {
            try
            {
                return Db.GetTable<SequenciaDeChequesEntity>().Where(s => s.IdContaCorrente == idContaCorrente).Max(c => c.NumeroFinal);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public void Salva(SequenciaDeChequesBO sequencia)
        {
            // A null TimeStamp, rather than Id 0, marks a sequence never stored; a present
            // timestamp requires a matching Id or the method throws.
            if (sequencia.TimeStamp == null)
            {
                var entity = new SequenciaDeChequesEntity();
                adapta(sequencia, entity);
                Db.GetTable<SequenciaDeChequesEntity>().InsertOnSubmit(entity);
            }
            else
            {
                var entity = Db.GetTable<SequenciaDeChequesEntity>().Cast<SequenciaDeChequesEntity>().Where(e => e.Id == sequencia.Id).FirstOrDefault();
                if (entity == null)
                    throw new Exception("Sequência não encontrada!");
                adapta(sequencia, entity);
            }
        }

        private void adapta(SequenciaDeChequesBO sequencia, SequenciaDeChequesEntity entity)
        {
            entity.DataDeRegistro = sequencia.DataDeRegistro;
            // Unlike the profile mapping, the Id is copied too, so an inserted entity carries
            // whatever Id the business object holds.
            entity.Id = sequencia.Id;
            entity.IdContaCorrente = sequencia.IdContaCorrente;
            entity.NumeroInicial = sequencia.NumeroInicial;
            entity.NumeroFinal = sequencia.NumeroFinal;
            Copia(sequencia.TimeStamp, entity.TimeStamp);
            entity.PropertyChanged += sequencia.EntityChanged;
        }
    }
}
