/*
 * Reads, caches and writes PagamentoDeTitulo records for this partial repository. Most reads go
 * through the QueryPagamentosBO query of business objects. The per-movement and per-advance
 * listings switch to in-memory lookups once the matching Carrega method has loaded them. Saves and
 * deletes only queue changes on the Db tables, so a later SubmitChanges on Db must write them.
 * AlteraDataDePagamento instead runs its SQL at once on Db's connection and transaction.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Domain.entity;
using Domain.Financeiro;
using Domain.interfaces;
using DataAccess.Context;

namespace DataAccess.Repository
{
    public partial class PagamentoDeTituloRepository : RepositoryBase, IPagamentoDeTituloRepository
    {
        /// <summary>
        /// Payments grouped by IdMovimentacaoFinanceira; null until
        /// CarregaPoolPorMovimentacaoFinanceira runs, and while null ListaPagamentosDaMovimentacao
        /// queries the database instead.
        /// </summary>
        private ILookup<int, PagamentoDeTituloBO> PoolPorMovimentacaoFinanceira
        {
            get;
            set;
        }

        /// <summary>
        /// Payments grouped by IdAdiantamento; null until CarregaPoolPorAdiantamentoCompensado
        /// runs, and while null ListaCompensacoesDoAdiantamento queries the database instead.
        /// </summary>
        private ILookup<int, PagamentoDeTituloBO> PoolPorAdiantamentoCompensado
        {
            get;
            set;
        }

        public void CarregaPoolPorMovimentacaoFinanceira(DateTime dataInicial)
        {
            var query = QueryPagamentosBO;
            // Only payments dated on or after dataInicial enter the pool, so later lookups never
            // return older payments of a movement, even though they exist.
            query = from p in query where p.DataPagamento >= dataInicial select p;
            // Rows without a movement are dropped first so the key selector's .Value below never
            // meets null.
            query = from p in query where p.IdMovimentacaoFinanceira != null select p;

            // ToLookup runs the query now and keeps the result; saves made afterwards are not seen
            // through the pool until this method is called again.
            PoolPorMovimentacaoFinanceira = query.ToLookup(p => p.IdMovimentacaoFinanceira.Value);
        }

        public void CarregaPoolPorAdiantamentoCompensado(DateTime dataInicial)
        {
            var query = QueryPagamentosBO;
            query = from p in query where p.DataPagamento >= dataInicial select p;
            query = from p in query where p.IdAdiantamento != null select p;

            PoolPorAdiantamentoCompensado = query.ToLookup(p => p.IdAdiantamento.Value);
        }

        public PagamentoDeTituloBO ConsultaPagamento(int idPagamento)
        {
            return QueryPagamentosBO.FirstOrDefault(p => p.Id == idPagamento);
        }

        public List<PagamentoDeTituloBO> ListaPagamentosDoTitulo(int idContaAPagar)
        {
            return QueryPagamentosBO.Where(p => p.IdContaAPagar == idContaAPagar).ToList();
        }

        public List<PagamentoDeTituloBO> ListaPagamentosDosTitulos(IEnumerable<int> idsContasAPagar)
        {
            // An empty id list yields an empty result.
            return QueryPagamentosBO.Where(p => idsContasAPagar.Contains(p.IdContaAPagar)).ToList();
        }

        public List<PagamentoDeTituloBO> ListaPagamentosDaMovimentacao(int idMovimentacaoFinanceira)
        {
            // An ILookup returns an empty sequence for an unknown key, so a movement absent from
            // the pool gives an empty list rather than an exception.
            return PoolPorMovimentacaoFinanceira != null
                ? PoolPorMovimentacaoFinanceira[idMovimentacaoFinanceira].ToList()
                : QueryPagamentosBO.Where(p => p.IdMovimentacaoFinanceira == idMovimentacaoFinanceira).ToList();
        }

        public List<PagamentoDeTituloBO> ListaPagamentosDasMovimentacoes(
            IEnumerable<int> idsMovimentacoesFinanceiras)
        {
            var query = QueryPagamentosBO;
            // Null ids are filtered out before the Contains test so .Value is read only on rows
            // that have one.
            query = from p in query where p.IdMovimentacaoFinanceira != null select p;
            query = from p in query
                where idsMovimentacoesFinanceiras.Contains(p.IdMovimentacaoFinanceira.Value)
                select p;

            return query.ToList();
        }

        public List<PagamentoDeTituloBO> ListaCompensacoesDoAdiantamento(int idAdiantamento)
        {
            return PoolPorAdiantamentoCompensado != null
                ? PoolPorAdiantamentoCompensado[idAdiantamento].ToList()
                : QueryPagamentosBO.Where(p => p.IdAdiantamento == idAdiantamento).ToList();
        }

        public void SalvaPagamento(PagamentoDeTituloBO pagamento)
        {
            PagamentoDeTitulo entity;
            // Id 0 marks a payment not yet stored, and a new entity is queued for insert; any
            // other Id must match an existing row or the method throws.
            if (pagamento.Id == 0)
            {
                entity = new PagamentoDeTitulo();
                // EntityChanged is subscribed before adapta, so every property set there already
                // raises PropertyChanged to the BO's handler.
                entity.PropertyChanged += pagamento.EntityChanged;
                adapta(pagamento, entity);
                Db.GetTable<PagamentoDeTitulo>().InsertOnSubmit(entity);
            }
            else
            {
                entity = Db.GetTable<PagamentoDeTitulo>().Cast<PagamentoDeTitulo>().Where(p=> p.Id == pagamento.Id).FirstOrDefault();
                if (entity == null) throw new Exception("Pagamento não encontrado!");
                entity.PropertyChanged += pagamento.EntityChanged;
                adapta(pagamento, entity);
            }
        }

        public void SalvaPagamentos(IEnumerable<PagamentoDeTituloBO> pagamentos)
        {
            // Payments are handled in order; if one throws, those before it stay queued.
            foreach (var pagamentoDeTituloBO in pagamentos)
            {
                SalvaPagamento(pagamentoDeTituloBO);
            }
        }

        public void ExcluiPagamento(int idPagamento)
        {
            var entity = Db.GetTable<PagamentoDeTitulo>().Cast<PagamentoDeTitulo>()
                .Where(p=> p.Id == idPagamento).FirstOrDefault();
            if (entity == null) throw new Exception("Pagamento não encontrado!");

            Db.GetTable<PagamentoDeTitulo>().DeleteOnSubmit(entity);
        }

        public void ExcluiPagamentos(IEnumerable<int> idsPagamentos)
        {
            var entities = (from p in Db.GetTable<PagamentoDeTitulo>().Cast<PagamentoDeTitulo>() where idsPagamentos.Contains(p.Id) select p).ToList();
            // A count mismatch means some id was not found. Duplicate ids also trigger it: ids 5
            // and 5 load one entity against a count of 2, so the method throws.
            if (entities.Count != idsPagamentos.Count()) throw new Exception("Pagamentos não encontrados!");

            Db.GetTable<PagamentoDeTitulo>().DeleteAllOnSubmit(entities);
        }

        public void AlteraDataDePagamento(int idMovimentacaoFinanceira, DateTime dataPagamento)
        {
            // The SQL bypasses the queued changes and runs immediately on Db's connection inside
            // Db.Transaction, so every payment of that movement gets the new date.
            var command = Db.Connection.CreateCommand();
            command.Transaction = Db.Transaction;

            command.CommandText = @"update PagamentoDeTitulo set dataPagamento = @dataPagamento where idMovimentacaoFinanceira = @idMovimentacaoFinanceira;";
            command.AddParameter("@idMovimentacaoFinanceira", idMovimentacaoFinanceira);
            command.AddParameter("@dataPagamento", dataPagamento);

            command.ExecuteNonQuery();
        }

        private void adapta(PagamentoDeTituloBO bo, PagamentoDeTitulo entity)
        {
            // Every stored field is copied from the BO onto the entity, including Id.
            entity.Id = bo.Id;
            entity.IdContaAPagar = bo.IdContaAPagar;
            entity.DataPagamento = bo.DataPagamento;
            entity.IdContaCorrente = bo.IdContaCorrente;

            entity.FormaPagamento = bo.FormaPagamento;
            entity.NumeroCheque = bo.NumeroCheque;
            entity.NumeroComprovante = bo.NumeroComprovante;

            entity.IdMovimentacaoFinanceira = bo.IdMovimentacaoFinanceira;
            entity.IdAdiantamento = bo.IdAdiantamento;

            entity.ValorPrincipal = bo.ValorPrincipal;
            entity.ValorDosJuros = bo.ValorDosJuros;
            entity.ValorDaMulta = bo.ValorDaMulta;
            entity.ValorDeOutrosAcrescimos = bo.ValorDeOutrosAcrescimos;
            entity.ValorDaVariacaoCambial = bo.ValorDaVariacaoCambial;
            entity.ValorDosDescontos = bo.ValorDosDescontos;
            entity.ValorPago = bo.ValorPago;
            entity.ValorBaixaProvisaoJuros = bo.ValorBaixaProvisaoJuros;

            entity.IdNotificacao = bo.IdNotificacao;

            Copia(bo.TimeStamp, entity.TimeStamp);
        }
    }
}
