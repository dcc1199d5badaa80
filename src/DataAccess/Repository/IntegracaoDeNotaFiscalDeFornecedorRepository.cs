/*
 * Reads and writes the records that link a supplier invoice to another object, such as a payable
 * or an advance, using LINQ to SQL tables. Some reads project rows into BO objects through
 * QueryIntegracoes on Db. Others return entity rows from WorkingUnit.GetDb(), filtered by
 * integration type and object id, and pass them through join so that only rows whose invoice
 * exists come back. The write methods copy BO fields into new or tracked entities and queue
 * inserts or deletes. Nothing here calls SubmitChanges, so those changes persist only when the
 * context is submitted elsewhere.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using DataAccess.Context;
using DataAccess.Entity;
using Domain.Compras;
using Domain.entity;
using Domain.interfaces;

namespace DataAccess.Repository
{
    public class IntegracaoDeNotaFiscalDeFornecedorRepository : RepositoryBase, IIntegracaoDeNotaFiscalDeFornecedorRepository
    {

        /// <summary>
        /// Deferred projection from the entity table into BOs, which the public reads refine with
        /// where and orderby before it runs as one SQL query.
        /// </summary>
        private IQueryable<IntegracaoDeNotaFiscalDeFornecedorBO> QueryIntegracoes
        {
            get
            {
                return from integracao in Db.GetTable<IntegracaoDeNotaFiscalDeFornecedor>()
                       select new IntegracaoDeNotaFiscalDeFornecedorBO
                       {
                           Data = integracao.Data,
                           Id = integracao.Id,
                           IdNotaFiscal = integracao.IdNotaFiscal,
                           IdObjeto = integracao.IdObjeto,
                           TipoDeIntegracao = integracao.TipoDeIntegracao,
                           UidFatura = integracao.UidFatura,
                           Valor = integracao.Valor
                       };
            }
        }

        public List<IntegracaoDeNotaFiscalDeFornecedorBO> ListaIntegracoesDaNota(int idNota)
        {
            // Orders by Data and then Id, so integrations of the same invoice on the same date
            // keep a stable order.
            var sql = from integracao in QueryIntegracoes
                      where integracao.IdNotaFiscal == idNota
                      orderby integracao.Data, integracao.Id
                      select integracao;

            return sql.ToList();
        }

        public List<IntegracaoDeNotaFiscalDeFornecedor> ListaIntegracoesDaContaAPagarEntity(int idContaAPagar)
        {
            var db = WorkingUnit.GetDb();
            var sql = from integracao in db.GetTable<IntegracaoDeNotaFiscalDeFornecedor>()
                      where integracao.TipoDeIntegracao == "CONTA A PAGAR" && integracao.IdObjeto == idContaAPagar
                      orderby integracao.Id
                      select integracao;
            return join(sql);
        }

        public List<IntegracaoDeNotaFiscalDeFornecedorBO> ListaIntegracoesDaContaAPagar(int idContaAPagar)
        {
            var sql = from integracao in QueryIntegracoes
                      where integracao.TipoDeIntegracao == "CONTA A PAGAR" && integracao.IdObjeto == idContaAPagar
                      orderby integracao.Id
                      select integracao;

            return sql.ToList();
        }

        public List<IntegracaoDeNotaFiscalDeFornecedor> ListaIntegracoesDasContasAPagar(List<int> idsContasAPagar)
        {
            var db = WorkingUnit.GetDb();
            var sql = from integracao in db.GetTable<IntegracaoDeNotaFiscalDeFornecedor>()
                      where integracao.TipoDeIntegracao == "CONTA A PAGAR" && idsContasAPagar.Contains(integracao.IdObjeto)
                      orderby integracao.Id
                      select integracao;
            return join(sql);
        }

        public List<IntegracaoDeNotaFiscalDeFornecedor> ListaIntegracoesDoAdiantamento(int idAdiantamento)
        {
            var db = WorkingUnit.GetDb();
            var sql = from integracao in db.GetTable<IntegracaoDeNotaFiscalDeFornecedor>()
                      where integracao.TipoDeIntegracao == "BAIXA DE ADIANTAMENTO" && integracao.IdObjeto == idAdiantamento
                      orderby integracao.Id
                      select integracao;
            return join(sql);
        }

        /// <summary>
        /// The inner join drops any integration whose IdNotaFiscal has no matching invoice. The
        /// invoice itself is only used as a filter and is discarded.
        /// </summary>
        private List<IntegracaoDeNotaFiscalDeFornecedor> join(IQueryable<IntegracaoDeNotaFiscalDeFornecedor> integracoes)
        {
            var db = WorkingUnit.GetDb();
            var query = from integracao in integracoes
                        join nota in db.NotasFiscaisDeFornecedores on integracao.IdNotaFiscal equals nota.Id
                        select new
                        {
                            integracao, 
                            nota
                        };

            var list = new List<IntegracaoDeNotaFiscalDeFornecedor>();

            foreach(var item in query)
                list.Add(item.integracao);
            
            return list;

        }

        public IntegracaoDeNotaFiscalDeFornecedorBO ConsultaIntegracao(int idIntegracao)
        {
            var sql = from integracao in QueryIntegracoes
                      where integracao.Id == idIntegracao
                      select integracao;

            // Returns null when no integration has that id.
            return sql.FirstOrDefault();
        }

        public void SalvaIntegracao(IntegracaoDeNotaFiscalDeFornecedorBO integracao)
        {
            // An Id of 0 marks a record that does not exist yet and must be inserted. Any other Id
            // updates the stored row.
            if (integracao.Id == 0)
            {
                var integracaoCreate = new IntegracaoDeNotaFiscalDeFornecedor();
                adapta(integracao, integracaoCreate);
                // Attached after adapta, so the assignments made while copying do not notify the
                // BO, while later changes to the entity do.
                integracaoCreate.PropertyChanged += integracao.EntityChanged;
                Db.GetTable<IntegracaoDeNotaFiscalDeFornecedor>().InsertOnSubmit(integracaoCreate);
            }
            else
            {
                var integracaoUpdate = (from i in Db.GetTable<IntegracaoDeNotaFiscalDeFornecedor>().Cast<IntegracaoDeNotaFiscalDeFornecedor>()
                                        where i.Id == integracao.Id
                                        select i).FirstOrDefault();
                // Stops rather than inserting when the BO carries an id that has no row.
                if (integracaoUpdate == null) throw new Exception("Integração da nota não encontrada!");
                adapta(integracao, integracaoUpdate);
                integracaoUpdate.PropertyChanged += integracao.EntityChanged;
            }
        }


        public void SalvaIntegracoes(IEnumerable<IntegracaoDeNotaFiscalDeFornecedorBO> integracoes)
        {
            // Records are saved in order. If one fails, the ones before it stay queued in the
            // context.
            foreach (var integracao in integracoes)
            {
                SalvaIntegracao(integracao);
            }

        }

        public void ExcluiIntegracao(int idIntegracao)
        {
            var table = Db.GetTable<IntegracaoDeNotaFiscalDeFornecedor>();
            IntegracaoDeNotaFiscalDeFornecedor integracao = (from i in table.Cast<IntegracaoDeNotaFiscalDeFornecedor>()
                                                             where i.Id == idIntegracao
                                                             select i).FirstOrDefault();
            if (integracao == null) throw new Exception("Integração não encontrada!");
            table.DeleteOnSubmit(integracao);


        }

        public void ExcluiIntegracoes(IEnumerable<int> idsIntegracoes)
        {
            var table = Db.GetTable<IntegracaoDeNotaFiscalDeFornecedor>();
            var integracoes = (from i in table.Cast<IntegracaoDeNotaFiscalDeFornecedor>()
                                                             where idsIntegracoes.Contains(i.Id)
                               select i).ToList();
            // Compares the rows found with the ids requested, so an unknown id aborts the whole
            // delete. A repeated id also aborts it: for ids 5 and 5, one row is found, and the
            // count 1 differs from 2.
            if (integracoes.Count != idsIntegracoes.Count()) throw new Exception("Integração não encontrada!");
            table.DeleteAllOnSubmit(integracoes);


        }


        /// <summary>
        /// Copies the BO's fields onto the entity but not Id, so an updated entity keeps its own
        /// key and a new one gets its key from the insert.
        /// </summary>
        private void adapta(IntegracaoDeNotaFiscalDeFornecedorBO bo, IntegracaoDeNotaFiscalDeFornecedor entity)
        {
            Copia(bo.TimeStamp, entity.TimeStamp);
            entity.Data = bo.Data;
            entity.IdNotaFiscal = bo.IdNotaFiscal;
            entity.IdObjeto = bo.IdObjeto;
            entity.TipoDeIntegracao = bo.TipoDeIntegracao;
            entity.UidFatura = bo.UidFatura;
            entity.Valor = bo.Valor;
        }


    }
}
