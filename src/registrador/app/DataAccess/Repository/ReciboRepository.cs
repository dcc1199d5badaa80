/*
 * Reads and writes general receipts against a single receipt table, finding them by an origin name
 * plus an origin id. A projection turns rows into business objects for queries. Three write paths
 * fill entities from either the business object or the transfer object through matching adapta
 * overloads. An Id of 0 means insert, and a nonzero Id must match an existing row or the write
 * throws. Writes and deletions are only queued on the context.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Domain.interfaces;
using DataAccess.Context;
using Domain.entity;
using DataAccess.Entity;
using Domain.Financeiro;
using DataTransfer.DTO;

namespace DataAccess.Repository
{
    public class ReciboRepository : RepositoryBase, IReciboRepository
    {
        /// <summary>
        /// Projects each row into a business object, and the query stays composable until it is
        /// enumerated.
        /// </summary>
        public IQueryable<ReciboBO> QueryRecibos
        {
            get
            {
                return Db.GetTable<ReciboEntity>().Select(recibo => new ReciboBO
                {
                    DataDeEmissao = recibo.DataDeEmissao,
                    Id = recibo.Id,
                    IdOrigem = recibo.IdOrigem,
                    Origem = recibo.Origem,
                    Texto = recibo.Texto,
                    TimeStamp = recibo.TimeStamp,
                    Valor = recibo.Valor
                });
            }
        }

        public ReciboBO ConsultaRecibo(string origem, int idOrigem)
        {
            var recibos = QueryRecibos.Where(recibo => recibo.Origem == origem && recibo.IdOrigem == idOrigem);
            // Returns the first receipt that matches both the origin and the origin id, or null
            // when none does.
            return recibos.FirstOrDefault();
        }

        /// <summary>
        /// This is the transfer-object version of Salva, and the handler it subscribes to the
        /// entity is Entity_PropertyChanged.
        /// </summary>
        public void SalvaRecibo(ReciboDTO recibo)
        {
            if (recibo.Id == 0)
            {
                var entity = new ReciboEntity();
                adapta(recibo, entity);
                entity.PropertyChanged += recibo.Entity_PropertyChanged;
                Db.GetTable<ReciboEntity>().InsertOnSubmit(entity);
            }
            else
            {
                var entity = Db.GetTable<ReciboEntity>().Cast<ReciboEntity>().Where(r => r.Id == recibo.Id).FirstOrDefault();
                if (entity == null)
                    throw new Exception($"Recibo {recibo.Id} não encontrado!");
                adapta(recibo, entity);
                entity.PropertyChanged += recibo.Entity_PropertyChanged;
            }
        }

        /// <summary>
        /// Every receipt is inserted whatever its Id, because no lookup is made, and adapta copies
        /// the Id as given.
        /// </summary>
        public void IncluiRecibos(IEnumerable<ReciboBO> recibos)
        {
            var dbRecibos = Db.GetTable<ReciboEntity>();
            foreach (var recibo in recibos)
            {
                var entity = new ReciboEntity();
                adapta(recibo, entity);
                entity.PropertyChanged += recibo.EntityChanged;
                dbRecibos.InsertOnSubmit(entity);
            }
        }

        public void Salva(ReciboBO recibo)
        {
            var dbRecibos = Db.GetTable<ReciboEntity>();
            // An Id of 0 queues a new entity; any other Id is looked up and overwritten, or an
            // exception is thrown.
            if (recibo.Id == 0)
            {
                var entity = new ReciboEntity();
                adapta(recibo, entity);
                entity.PropertyChanged += recibo.EntityChanged;
                dbRecibos.InsertOnSubmit(entity);
            }
            else
            {
                var entity = dbRecibos.Cast<ReciboEntity>().Where(r => r.Id == recibo.Id).FirstOrDefault();
                if (entity == null)
                    throw new Exception("Recibo não encontrado!");
                adapta(recibo, entity);
                entity.PropertyChanged += recibo.EntityChanged;
            }
        }

        public void ExcluiRecibo(int id)
        {
            var dbRecibo = Db.GetTable<ReciboEntity>().Cast<ReciboEntity>().Where(r => r.Id == id).FirstOrDefault();
            // Throws with the id when no row matches; otherwise the row is only marked for
            // deletion.
            if (dbRecibo == null)
                throw new Exception($"Recibo {id} não encontrado!");
            Db.GetTable<ReciboEntity>().DeleteOnSubmit(dbRecibo);
        }

        private void adapta(ReciboDTO recibo, ReciboEntity entity)
        {
            entity.Id = recibo.Id;
            entity.DataDeEmissao = recibo.DataDeEmissao;
            entity.Valor = recibo.Valor;
            entity.Origem = recibo.Origem;
            entity.IdOrigem = recibo.IdOrigem;
            entity.Texto = recibo.Texto;
            Copia(recibo.TimeStamp, entity.TimeStamp);
        }

        /// <summary>
        /// Maps the same six fields and timestamp as the transfer-object overload, so a field added
        /// to one mapping must also be added to the other.
        /// </summary>
        private void adapta(ReciboBO recibo, ReciboEntity entity)
        {
            entity.Id = recibo.Id;
            entity.DataDeEmissao = recibo.DataDeEmissao;
            entity.Valor = recibo.Valor;
            entity.Origem = recibo.Origem;
            entity.IdOrigem = recibo.IdOrigem;
            entity.Texto = recibo.Texto;
            Copia(recibo.TimeStamp, entity.TimeStamp);
        }
    }
}
