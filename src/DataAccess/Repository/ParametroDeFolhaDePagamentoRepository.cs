/*
 * Reads and writes ParametroDeFolhaDePagamento records and exposes them as business objects
 * through a projected query. Lookups by IdContaContabil go through a dictionary that is filled on
 * first use and then reused. Saves and deletes only queue changes on Db, so a later SubmitChanges
 * must write them.
 */
using DataAccess.Entity;
using Domain.Financeiro;
using Domain.interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Repository
{

    public class ParametroDeFolhaDePagamentoRepository : RepositoryBase, IParametroDeFolhaDePagamentoRepository
    {

        /// <summary>
        /// Filled once by ConsultaParametroDeContaContabil and never refreshed here, so parameters
        /// saved later are not seen through it.
        /// </summary>
        private Dictionary<int, ParametroDeFolhaDePagamentoBO> poolPorContaContabil;

        public IQueryable<ParametroDeFolhaDePagamentoBO> QueryParametros
        {
            get
            {
                // The projection is deferred: each access builds a new query that runs only when
                // it is enumerated.
                var query = from parametro in Db.GetTable<ParametroDeFolhaDePagamentoEntity>()
                            select new ParametroDeFolhaDePagamentoBO
                            {
                                Id = parametro.Id,
                                IdContaContabil = parametro.IdContaContabil,
                                IdFornecedor = parametro.IdFornecedor,
                                IsAgruparPorCEI = parametro.IsAgruparPorCEI,
                                TimeStamp = parametro.TimeStamp
                            };

                return query;
            }
        }

        public ParametroDeFolhaDePagamentoBO ConsultaParametro(int id)
        {
            var query = from parametro in QueryParametros
                        where parametro.Id == id
                        select parametro;

            return query.FirstOrDefault();
        }

        public ParametroDeFolhaDePagamentoBO ConsultaParametroDeContaContabil(int idContaContabil)
        {
            if (poolPorContaContabil == null)
                poolPorContaContabil = QueryParametros.ToDictionary(p => p.IdContaContabil);

            // An account with no parameter returns null.
            return poolPorContaContabil.ContainsKey(idContaContabil)
                ? poolPorContaContabil[idContaContabil]
                : null;
        }

        public void SalvaParametro(ParametroDeFolhaDePagamentoBO parametro)
        {
            if (parametro.Id == 0)
            {
                var entity = new ParametroDeFolhaDePagamentoEntity();
                // Here pop runs before PropertyChanged is subscribed, so the values it sets do not
                // reach the BO's EntityChanged handler; only later changes do.
                pop(parametro, entity);
                entity.PropertyChanged += parametro.EntityChanged;
                Db.GetTable<ParametroDeFolhaDePagamentoEntity>().InsertOnSubmit(entity);
            }
            else
            {
                var entity = Db.GetTable<ParametroDeFolhaDePagamentoEntity>().Cast<ParametroDeFolhaDePagamentoEntity>()
                    .Where(p => p.Id == parametro.Id)
                    .FirstOrDefault();
                // A non-zero Id that matches no row throws instead of inserting.
                if (entity == null) throw new Exception("Parâmetro não encontrado!");
                pop(parametro, entity);
                entity.PropertyChanged += parametro.EntityChanged;
            }
        }

        public void ExcluiParametro(int id)
        {
            var query = Db.GetTable<ParametroDeFolhaDePagamentoEntity>().Cast<ParametroDeFolhaDePagamentoEntity>()
                            .Where(p => p.Id == id);

            var parametro = query.FirstOrDefault();

            if (parametro == null) throw new Exception("Parâmetro não encontrado!");

            Db.GetTable<ParametroDeFolhaDePagamentoEntity>().DeleteOnSubmit(parametro);
        }

        void pop(ParametroDeFolhaDePagamentoBO bo, ParametroDeFolhaDePagamentoEntity entity)
        {
            // Id is not set here, so an inserted entity keeps its default Id.
            Copia(bo.TimeStamp, entity.TimeStamp);
            entity.IdContaContabil = bo.IdContaContabil;
            entity.IdFornecedor = bo.IdFornecedor;
            entity.IsAgruparPorCEI = bo.IsAgruparPorCEI;
        }
    }
}
