/*
 * Projects a checking-account balance forward to a reference date. ConsultaProjecao stores the
 * date and the account in fields that the three query methods read, so they must be set before
 * those methods run. The current balance is the signed sum of movements due up to today. The
 * future movement is the signed sum of movements due after today up to the reference date, minus
 * the authorized payment items in that same window.
 */
using System;
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;
namespace DataAccess.Reader
{
    public class ProjecaoDeSaldoEmContaCorrenteReader : BasicReader
    {
        private DateTime dataDeReferencia;
        private int idContaCorrente;
        public ProjecaoDeSaldoEmContaCorrenteDTO ConsultaProjecao(DateTime dataDeReferencia, int idContaCorrente)
        {
            this.dataDeReferencia = dataDeReferencia;
            this.idContaCorrente = idContaCorrente;
            var projecao = new ProjecaoDeSaldoEmContaCorrenteDTO
                           {
                                   DataDeReferencia = dataDeReferencia,
                                   IdContaCorrente = idContaCorrente,
                                   ValorDoSaldoAtual= recuperaSaldoAtual(),
                                   ValorDaMovimentacaoFutura=recuperaMovimentacaoFutura() - recuperaValoresAutorizados()
                           };
            return projecao;
        }
        private decimal recuperaSaldoAtual()
        {
            var movimentacoes = from movimentacao in Db.GetTable<MovimentacaoFinanceiraEntity>()
                                where movimentacao.IdContaCorrente == idContaCorrente && movimentacao.DataVencimento <= DateTime.Today
                                select movimentacao.Natureza == "ENTRADA"
                                               ? movimentacao.Valor
                                               : -movimentacao.Valor;
            // Any exception from the sum, for example one thrown on an empty result, yields 0, so
            // an account with no movements shows a zero balance.
            try
            {
                return movimentacoes.Sum();
            }
            catch
            {
                return 0;
            }
        }
        private decimal recuperaMovimentacaoFutura()
        {
            var movimentacoes = from movimentacao in Db.GetTable<MovimentacaoFinanceiraEntity>()
                                where movimentacao.IdContaCorrente == idContaCorrente && movimentacao.DataVencimento > DateTime.Today
                                                                                 && movimentacao.DataVencimento <= dataDeReferencia
                                select movimentacao.Natureza == "ENTRADA"
                                               ? movimentacao.Valor
                                               : -movimentacao.Valor;
            try
            {
                return movimentacoes.Sum();
            }
            catch
            {
                return 0;
            }
        }
        private decimal recuperaValoresAutorizados()
        {
            // The date filter uses each authorization's reference date. Every joined item adds its
            // ValorAutorizado, so an authorization with several items counts each one.
            var autorizacoes = from autorizacao in Db.GetTable<AutorizacaoDePagamentoEntity>()
                               join item in Db.GetTable<ItemDeAutorizacaoDePagamentoEntity>()
                               on autorizacao.Id equals item.IdAutorizacao
                               where autorizacao.DataDeReferencia > DateTime.Today
                                     && autorizacao.DataDeReferencia <= dataDeReferencia
                                     && autorizacao.IdContaCorrente == idContaCorrente
                               select item.ValorAutorizado;

            try
            {
                return autorizacoes.Sum();
            }
            catch
            {
                return 0;
            }
        }
    }
}
