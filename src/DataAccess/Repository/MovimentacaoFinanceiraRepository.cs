/*
 * Reads and writes financial movement records through a LINQ to SQL context. Every read starts
 * from QueryMovimentacoes, which projects table rows into new MovimentacaoFinanceiraBO objects
 * that the context does not track. The save methods therefore create or reload
 * MovimentacaoFinanceiraEntity rows and copy the BO onto them with adapta. Inserts and deletes are
 * only queued, and the context's next submit writes them, while AlteraVencimento runs its SQL at
 * once inside the context's transaction. An optional Pool, filled by CarregaPool, lets
 * ConsultaMovimentacao answer from memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DataAccess.Context;
using DataAccess.Entity;
using Domain.Financeiro;
using Domain.entity;
using Domain.interfaces;
using Infra.TypeExtension;

namespace DataAccess.Repository
{
    public class MovimentacaoFinanceiraRepository : RepositoryBase, IMovimentacaoFinanceiraRepository
    {
        /// <summary>
        /// Each access builds a new deferred query, so callers can add Where clauses that run in
        /// the database before anything is materialized.
        /// </summary>
        private IQueryable<MovimentacaoFinanceiraBO> QueryMovimentacoes
        {
            get
            {
                return
                    from movimentacao in Db.GetTable<MovimentacaoFinanceiraEntity>()
                    select new MovimentacaoFinanceiraBO()
                    {
                        CodigoDoTipoDeDocumento = movimentacao.CodigoDoTipoDeDocumento,
                        Data = movimentacao.Data,
                        DataVencimento = movimentacao.DataVencimento,
                        Descricao = movimentacao.Descricao,
                        Id = movimentacao.Id,
                        IdAnoAgricola = movimentacao.IdAnoAgricola,
                        IdClienteFornecedor = movimentacao.IdClienteFornecedor,
                        IdConciliacaoDeSaldo = movimentacao.IdConciliacaoDeSaldo,
                        IdContaCorrente = movimentacao.IdContaCorrente,
                        IdContratoDeFinanciamento = movimentacao.IdContratoDeFinanciamento,
                        IdOperacao = movimentacao.IdOperacao,
                        IdTransferencia = movimentacao.IdTransferencia,
                        Natureza = movimentacao.Natureza,
                        NomeFavorecido = movimentacao.NomeFavorecido,
                        NumeroDoDocumento = movimentacao.NumeroDoDocumento,
                        NumeroDoDocumentoBancario = movimentacao.NumeroDoDocumentoBancario,
                        Origem = movimentacao.Origem,
                        Situacao = movimentacao.Situacao,
                        TimeStamp = movimentacao.TimeStamp,
                        Valor = movimentacao.Valor
                    };
            }
        }

        /// <summary>
        /// Stays null until CarregaPool runs, and ConsultaMovimentacao checks for that.
        /// </summary>
        private Dictionary<int,MovimentacaoFinanceiraBO> Pool { get; set; }
        
        public void CarregaPool(DateTime dataInicial)
        {
            // Loads every row dated on or after dataInicial at once and keys it by Id; a later
            // call replaces the whole pool.
            Pool = QueryMovimentacoes.Where(m => m.Data >= dataInicial).ToDictionary(m => m.Id);
        }

        public MovimentacaoFinanceiraBO ConsultaMovimentacao(int idMovimentacao)
        {
            // A pooled record is returned as the in-memory object. An id dated before dataInicial,
            // or any id when no pool was loaded, falls through to a database query that returns
            // null if nothing matches.
            if (Pool != null && Pool.ContainsKey(idMovimentacao))
                return Pool[idMovimentacao];
            else
                return QueryMovimentacoes.FirstOrDefault(m => m.Id == idMovimentacao);
        }

        public MovimentacaoFinanceiraBO ConsultaOrigemDeTransferencia(int idTransferencia)
        {
            var query = QueryMovimentacoes;

            // A transfer is looked up by its SAIDA row here and by its ENTRADA row in
            // ConsultaDestinoDeTransferencia; either method returns null when that row is absent.
            query = query.Where(m => m.IdTransferencia == idTransferencia);
            query = query.Where(m => m.Natureza == "SAIDA");
            return query.FirstOrDefault();
        }

        public MovimentacaoFinanceiraBO ConsultaDestinoDeTransferencia(int idTransferencia)
        {
            var query = QueryMovimentacoes;

            query = query.Where(m => m.IdTransferencia == idTransferencia);
            query = query.Where(m => m.Natureza == "ENTRADA");
            return query.FirstOrDefault();
        }

        public List<MovimentacaoFinanceiraBO> ListaMovimentacoesIdentificadas(IEnumerable<int> idsMovimentacoes)
        {
            // Contains is translated into an IN list, and an empty idsMovimentacoes yields an
            // empty list.
            return QueryMovimentacoes.Where(m => idsMovimentacoes.Contains(m.Id)).ToList();
        }

        public List<MovimentacaoFinanceiraBO> ListaLiberacoesDoFinanciamento(int idContratoDeFinanciamento)
        {
            return QueryMovimentacoes.Where(m => m.IdContratoDeFinanciamento == idContratoDeFinanciamento).ToList();
        }

        public IQueryable<MovimentacaoFinanceiraBO> ListaMovimentacoesDaTransferencia(int idTransferencia)
        {
            // Returned unexecuted, so the caller decides when and how the query runs.
            return QueryMovimentacoes.Where(m => m.IdTransferencia == idTransferencia);
        }

        public List<MovimentacaoFinanceiraBO> ListaMovimentacoesDaConciliacao(int idConciliacao)
        {
            return QueryMovimentacoes.Where(m => m.IdConciliacaoDeSaldo == idConciliacao).ToList();
        }

        public List<MovimentacaoFinanceiraBO> ListaMovimentacoesConciliadas(int idContaCorrente)
        {
            // Only rows of this account whose Situacao equals "C" are returned.
            var query = QueryMovimentacoes.Where(m => m.IdContaCorrente == idContaCorrente && m.Situacao == "C");
            return query.ToList();
        }

        public List<MovimentacaoFinanceiraBO> ListaMovimentacoesDosAdiantamentosAFornecedores(IEnumerable<int> idsAdiantamentos)
        {
            // Inner join: an advance with no matching movement is dropped, and two advances that
            // point to the same movement return it twice.
            var query =
                from a in Db.GetTable<Domain.entity.Adiantamento>()
                join m in QueryMovimentacoes
                on a.IdMovimentacaoFinanceira equals m.Id
                where idsAdiantamentos.Contains(a.Id)
                select m;

            return query.ToList();
        }

        public IQueryable<MovimentacaoFinanceiraBO> ListaPagamentosDaContaEVencimento(int idContaCorrente, DateTime dataDeVencimento)
        {
            var query = QueryMovimentacoes;

            query = query.Where(m => m.IdContaCorrente == idContaCorrente);
            query = query.Where(m => m.DataVencimento == dataDeVencimento);
            // Only SAIDA rows whose DataVencimento equals dataDeVencimento exactly are returned,
            // so any time part must match as well.
            query = query.Where(m => m.Natureza == "SAIDA");

            return query;
        }

        public void SalvaMovimentacao(MovimentacaoFinanceiraBO movimentacao)
        {
            // Id 0 marks a new record; any other id must already exist in the table.
            if (movimentacao.Id == 0)
            {
                var entity = new MovimentacaoFinanceiraEntity();
                adapta(movimentacao, entity);
                
                // The handler is attached after adapta here but before adapta in the update
                // branch, so only updates pass adapta's PropertyChanged events to the BO.
                entity.PropertyChanged += movimentacao.EntityChanged;

                // This only queues the insert; the row is written when the context submits.
                Db.GetTable<MovimentacaoFinanceiraEntity>().InsertOnSubmit(entity);

            }
            else
            {
                // Reloads the tracked entity, because the BO from QueryMovimentacoes is not
                // attached to the context.
                var entity = Db.GetTable<MovimentacaoFinanceiraEntity>().Cast<MovimentacaoFinanceiraEntity>().Where(m => m.Id == movimentacao.Id).FirstOrDefault();
                if (entity == null)
                    throw new Exception("Movimentação financeira não encontrada!");

                entity.PropertyChanged += movimentacao.EntityChanged;

                adapta(movimentacao, entity);
                
            }
        }

        public void SalvaMovimentacoes(IEnumerable<MovimentacaoFinanceiraBO> movimentacoes)
        {
            // Collects the existing ids so that a single query can load all their entities instead
            // of one query per item.
            var ids = movimentacoes.Where(m => m.Id > 0).Select(m => m.Id).ToList();

            // Skips the query when every item is new. For ids 0, 5 and 7 the list is [5, 7], one
            // query loads both, and the 0 item is inserted.
            var dict = ids.Any() ?
                Db.GetTable<MovimentacaoFinanceiraEntity>().Cast<MovimentacaoFinanceiraEntity>().Where(m => ids.Contains(m.Id)).ToDictionary(m => m.Id) : new Dictionary<int,MovimentacaoFinanceiraEntity>();

            foreach (var movimentacao in movimentacoes)
            {
                if (movimentacao.Id == 0)
                {
                    var entity = new MovimentacaoFinanceiraEntity();
                    adapta(movimentacao, entity);

                    Db.GetTable<MovimentacaoFinanceiraEntity>().InsertOnSubmit(entity);
                    entity.PropertyChanged += movimentacao.EntityChanged;
                }
                else
                {
                    // A negative id is excluded from ids above and is not 0, so it reaches this
                    // branch without an entry and throws.
                    var entity = dict.ContainsKey(movimentacao.Id) ? dict[movimentacao.Id] : null;
                    if (entity == null)
                        throw new Exception("Movimentação financeira não encontrada!");

                    adapta(movimentacao, entity);
                    entity.PropertyChanged += movimentacao.EntityChanged;
                }
            }
        }

        public void ExcluiMovimentacao(int idMovimentacao)
        {
            var entity = Db.GetTable<MovimentacaoFinanceiraEntity>().Cast<MovimentacaoFinanceiraEntity>().Where(m => m.Id == idMovimentacao).FirstOrDefault();
            if (entity == null)
                throw new Exception("Movimentação financeira não encontrada!");

            // Queues the delete; the row is removed only on the context's next submit.
            Db.GetTable<MovimentacaoFinanceiraEntity>().DeleteOnSubmit(entity);
            
        }

        public void AlteraVencimento(int idMovimentacao, DateTime dataVencimento)
        {
            var cmd = Db.Connection.CreateCommand();
            // The command must join the context's open transaction, or it runs outside the pending
            // changes and can fail on a connection that has one.
            cmd.Transaction = Db.Transaction;
            cmd.CommandText = "update MovimentacaoFinanceira set dataVencimento = @dataVencimento where id = @id;";
            cmd.AddParameter("@id", idMovimentacao);
            cmd.AddParameter("@dataVencimento", dataVencimento);
            // Runs immediately and bypasses change tracking, so BOs already read, including any in
            // Pool, keep the old DataVencimento.
            cmd.ExecuteNonQuery();
        }

        public MovimentacaoFinanceiraBO ConsultaMovimentacaoDeSaldoInicial(int idContaCorrente)
        {
            var query = QueryMovimentacoes;
            query = query.Where(m => m.IdContaCorrente == idContaCorrente);
            // Finds the account's row whose Origem is "Saldo inicial"; null if the account has
            // none.
            query = query.Where(m => m.Origem == "Saldo inicial");

            return query.FirstOrDefault();
        }

        /// <summary>
        /// Copies every mapped field from the BO onto the entity and is used for both new and
        /// reloaded entities.
        /// </summary>
        private void adapta(MovimentacaoFinanceiraBO bo, MovimentacaoFinanceiraEntity entity)
        {
            // TimeStamp goes through Copia instead of a plain assignment.
            Copia(bo.TimeStamp, entity.TimeStamp);
            entity.CodigoDoTipoDeDocumento = bo.CodigoDoTipoDeDocumento;
            entity.Data = bo.Data;
            entity.DataVencimento = bo.DataVencimento;
            // Descricao alone passes through Truncate(150) before it is stored.
            entity.Descricao = bo.Descricao.Truncate(150);
            entity.Id = bo.Id;
            entity.IdAnoAgricola = bo.IdAnoAgricola;
            entity.IdClienteFornecedor = bo.IdClienteFornecedor;
            entity.IdConciliacaoDeSaldo = bo.IdConciliacaoDeSaldo;
            entity.IdContaCorrente = bo.IdContaCorrente;
            entity.IdContratoDeFinanciamento = bo.IdContratoDeFinanciamento;
            entity.IdOperacao = bo.IdOperacao;
            entity.IdTransferencia = bo.IdTransferencia;
            entity.Natureza = bo.Natureza;
            entity.NomeFavorecido = bo.NomeFavorecido;
            entity.NumeroDoDocumento = bo.NumeroDoDocumento;
            entity.NumeroDoDocumentoBancario = bo.NumeroDoDocumentoBancario;
            entity.Origem = bo.Origem;
            entity.Situacao = bo.Situacao;
            entity.Valor = bo.Valor;
        }
    }
}
