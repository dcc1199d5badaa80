/*
 * Computes a customer's advance balance for a company up to a date. It sums the accounting entries
 * posted to the configured customer-advance account for that customer.
 */
using DataAccess.Context;
using System;
using System.Linq;
using Domain.interfaces;
using Domain.ContabilidadeGerencial;
using Domain.entity;

namespace DataAccess.Reader
{
    public class SaldoDeAdiantamentoPorClienteReader : BasicReader
    {
        private readonly IRepositorio repositorio = new Repositorio();

        public decimal ConsultaSaldo(int idEmpresa, int idCliente, DateTime dataDeReferencia)
        {
            // The account comes from the parameter key; without it there is nothing to sum, so an
            // exception is raised.
            ContaContabilBO conta = repositorio.ContasContabeis.ConsultaContaParametrizada("CONTA_CONTABIL_ADIANTAMENTOS_DE_CLIENTES_PGTO_DESPESAS");
            if (conta == null)
                throw new Exception("Conta de adiantamento de despesas não encontrada!");

            // DataReferencia is compared inclusively, so entries dated on dataDeReferencia itself
            // count.
            IQueryable<PartidaContabil> q = Db.GetTable<PartidaContabil>().Where(
                partida => partida.IdEmpresa == idEmpresa &&
                partida.IdClienteFornecedor == idCliente &&
                partida.IdContaContabil == conta.Id &&
                partida.DataReferencia <= dataDeReferencia
                );
            
            try
            {
                // Credits add and debits subtract. Credits of 500 and a debit of 200 give 300. Any
                // exception while summing, for instance when no entry matches and the provider
                // cannot convert a null total, results in 0.
                return q.Select(partida => (partida.Natureza == "CREDITO" ? partida.Valor : -partida.Valor)).Sum();
            }
            catch
            {
                return 0M;
            }
        }
    }
}
