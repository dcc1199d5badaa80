/*
 * Reads and saves cheques through the shared data context. Every read starts from one projection
 * that joins each cheque to its sequence, so that the cheque's current account can be filtered on.
 * Saving decides between insert and update by whether the cheque carries a TimeStamp. adapta
 * copies the fields and wires PropertyChanged handlers both ways between entity and business
 * object.
 */
using DataAccess.Entity;
using Domain;
using Domain.entity;
using Domain.interfaces;
using Domain.Financeiro;
using Domain.specification;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace DataAccess.Repository
{
    public class ChequeRepository : RepositoryBase, IChequeRepository
    {
        /// <summary>
        /// This is an inner join, so a cheque whose IdSequencia has no matching sequence never
        /// appears. The query stays an IQueryable, which lets callers add filters and ordering
        /// before it runs.
        /// </summary>
        private IQueryable<ChequeBO> QueryChequesBO
        {
            get
            {
                return from cheque in Db.GetTable<ChequeEntity>()
                       join sequencia in Db.GetTable<SequenciaDeChequesEntity>()
                       on cheque.IdSequencia equals sequencia.Id
                       select new ChequeBO
                                  {
                                      DataDeEmissao = cheque.DataDeEmissao,
                                      Id = cheque.Id,
                                      IdClienteFornecedor = cheque.IdClienteFornecedor,
                                      IdContaCorrente = sequencia.IdContaCorrente,
                                      IdSequencia = cheque.IdSequencia,
                                      NomeDoFavorecido = cheque.NomeDoFavorecido,
                                      Numero = cheque.Numero,
                                      Situacao = cheque.Situacao,
                                      TimeStamp = cheque.TimeStamp,
                                      Valor = cheque.Valor
                                  };
            }
        }

        public List<int> ListaNumeros(int idContaCorrente)
        {
            try
            {
                var query = from cheque in QueryChequesBO
                            where cheque.IdContaCorrente == idContaCorrente
                            orderby cheque.Numero
                            select cheque.Numero;

                // Returns numbers in ascending order. Any exception yields an empty list instead
                // of propagating.
                return query.ToList();
            }
            catch (Exception)
            {
                return new List<int>();
            }
            
        }

        /// <summary>
        /// Returns up to quantidade cheques of the account, starting at numeroInicial and ordered
        /// by number. For example, numbers 10, 11 and 15 with numeroInicial 11 and quantidade 2
        /// give 11 and 15.
        /// </summary>
        public List<ChequeBO> Lista(int idContaCorrente, int numeroInicial, int quantidade)
        {
            var query = QueryChequesBO;

            query = query.Where(c => c.IdContaCorrente == idContaCorrente);
            query = query.Where(c => c.Numero >= numeroInicial);
            query = query.OrderBy(c => c.Numero);

            return query.Take(quantidade).ToList();
        }

        public ChequeBO Consulta(int idCheque)
        {
            // Returns null when no cheque has this Id or its sequence is missing.
            return QueryChequesBO.FirstOrDefault(c => c.Id == idCheque);
        }

        public void Salva(ChequeBO cheque)
        {
            // A null TimeStamp marks a cheque that has not been stored, so it is inserted. Any
            // other cheque must already exist by Id, or an exception is thrown.
            if (cheque.TimeStamp == null)
            {
                ChequeEntity entity = new ChequeEntity();
                adapta(cheque, entity);
                Db.GetTable<ChequeEntity>().InsertOnSubmit(entity);
            }
            else
            {
                ChequeEntity entity = Db.GetTable<ChequeEntity>().Cast<ChequeEntity>().Where(c => c.Id == cheque.Id).FirstOrDefault();
                if (entity == null) throw new Exception("Cheque não encontrado!");
                adapta(cheque, entity);
            }
        }

        public void Salva(IEnumerable<ChequeBO> cheques)
        {
            // Cheques are saved one by one. If one fails, the ones before it stay queued.
            foreach (ChequeBO cheque in cheques)
            {
                Salva(cheque);
            }
        }

        private void adapta(ChequeBO cheque, ChequeEntity entity)
        {
            entity.DataDeEmissao = cheque.DataDeEmissao;
            entity.Id = cheque.Id;
            entity.IdClienteFornecedor = cheque.IdClienteFornecedor;
            entity.IdSequencia = cheque.IdSequencia;
            entity.NomeDoFavorecido = cheque.NomeDoFavorecido;
            entity.Numero = cheque.Numero;
            entity.Situacao = cheque.Situacao;
            entity.Valor = cheque.Valor;

            // The timestamp is passed to Copia after the plain fields are set.
            Copia(cheque.TimeStamp, entity.TimeStamp);

            entity.PropertyChanged += new PropertyChangedEventHandler(cheque.EntityChanged);
            cheque.PropertyChanged += new PropertyChangedEventHandler(entity.BOChanged);
        }
    }

}
