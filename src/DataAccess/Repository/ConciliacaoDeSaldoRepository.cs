/*
 * Stores balance reconciliations of current accounts. A projection query feeds lookup by Id and
 * lookup of an account's latest reconciliation, while SalvaConciliacao and ExcluiConciliacao stage
 * inserts, updates and deletes on the same table. In the save path, Id 0 means insert; otherwise
 * the existing row is loaded and overwritten through adapta, and an exception is thrown if the row
 * is absent. No changes are submitted here, so the caller must commit them.
 */
using DataAccess.Entity;
using Domain.entity;
using Domain.Financeiro;
using Domain.interfaces;
using System;
using System.Linq;

namespace DataAccess.Repository
{
    public class ConciliacaoDeSaldoRepository : RepositoryBase, IConciliacaoDeSaldoRepository
    {
        /// <summary>
        /// This is public, so callers can compose further filters on it before it runs against the
        /// database.
        /// </summary>
        public IQueryable<ConciliacaoDeSaldoBO> QueryConciliacoes
        {
            get
            {
                return Db.GetTable<ConciliacaoDeSaldoEntity>()
                    .Select(conciliacao => new ConciliacaoDeSaldoBO()
                    {
                        Data = conciliacao.Data,
                        Id = conciliacao.Id,
                        IdContaCorrente = conciliacao.IdContaCorrente,
                        IdUsuario = conciliacao.IdUsuario,
                        Saldo = conciliacao.Saldo,
                        TimeStamp = conciliacao.TimeStamp
                    });
            }
        }

        public ConciliacaoDeSaldoBO ConsultaConciliacao(Int32 idConciliacao)
        {
            return QueryConciliacoes.FirstOrDefault(c => c.Id == idConciliacao);
        }

        /// <summary>
        /// Sorting by Data descending makes the first row the most recent reconciliation. It
        /// returns null when the account has none, and ties on Data are not broken.
        /// </summary>
        public ConciliacaoDeSaldoBO ConsultaUltimaConciliacaoDaConta(Int32 idContaCorrente)
        {
            var query = QueryConciliacoes.Where(c => c.IdContaCorrente == idContaCorrente);
            query = query.OrderByDescending(c => c.Data);
            return query.FirstOrDefault();
        }

        public void SalvaConciliacao(ConciliacaoDeSaldoBO conciliacao)
        {
            var tb = Db.GetTable<ConciliacaoDeSaldoEntity>();

            if (conciliacao.Id == 0)
            {
                var entity = new ConciliacaoDeSaldoEntity();
                adapta(conciliacao, entity);
                // Hooking EntityChanged lets the BO follow the property changes the entity raises
                // after it is stored.
                entity.PropertyChanged += conciliacao.EntityChanged;
                tb.InsertOnSubmit(entity);
            }
            else
            {
                var entity = tb.Cast<ConciliacaoDeSaldoEntity>().Where(c => c.Id == conciliacao.Id).FirstOrDefault();

                if (entity == null) throw new Exception("Conciliação não encontrada!");

                adapta(conciliacao, entity);
                entity.PropertyChanged += conciliacao.EntityChanged;
            }

        }

        /// <summary>
        /// Id is left untouched, so updates never change the key.
        /// </summary>
        private void adapta(ConciliacaoDeSaldoBO bo, ConciliacaoDeSaldoEntity entity)
        {
            entity.Data = bo.Data;
            entity.IdContaCorrente = bo.IdContaCorrente;
            entity.IdUsuario = bo.IdUsuario;
            entity.Saldo = bo.Saldo;
            Copia(bo.TimeStamp, entity.TimeStamp);
        }

        /// <summary>
        /// Throws when no reconciliation has this Id. Otherwise it only queues the delete, which
        /// takes effect once the caller submits.
        /// </summary>
        public void ExcluiConciliacao(Int32 idConciliacao)
        {
            var entity = Db.GetTable<ConciliacaoDeSaldoEntity>().Cast<ConciliacaoDeSaldoEntity>().Where(c => c.Id == idConciliacao)
                .FirstOrDefault();

            if (entity == null) throw new Exception("Conciliação não encontrada!");

            Db.GetTable<ConciliacaoDeSaldoEntity>().DeleteOnSubmit(entity);
        }
    }
}
