/*
 * Reads the payable accounts, then fetches the payments of all of them in a single query. From
 * those payments it fills each account's paid total and last payment date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Context;
using Domain.entity;

namespace DataAccess.DAO
{
    public partial class ContaAPagarDAO
    {
        /// <summary>Loads the accounts and gives each what its payments (PagamentoDeTitulo) imply: the amount paid and the last payment's date.</summary>
        private List<ContaAPagar> montaContasAPagar(IQueryable<ContaAPagar> contasAPagar)
        {
            var contas = contasAPagar.ToList();
            var ids = contas.Select(conta => conta.Id).ToList();
            // With no accounts, the database is skipped and an empty lookup is used.
            var pagamentos = ids.Any()
                ? WorkingUnit.GetDb().GetTable<PagamentoDeTitulo>().Where(pagamento => ids.Contains(pagamento.IdContaAPagar)).ToLookup(pagamento => pagamento.IdContaAPagar)
                : Enumerable.Empty<PagamentoDeTitulo>().ToLookup(pagamento => pagamento.IdContaAPagar);
            foreach (var conta in contas)
            {
                // A lookup returns an empty sequence for an id with no payments, so ValorPago
                // becomes 0 and the date null. For example, payments of 100 and 50 give 150 and
                // the later of the two dates.
                var doTitulo = pagamentos[conta.Id].ToList();
                conta.ValorPago = doTitulo.Sum(pagamento => pagamento.ValorPago);
                conta.DataDoUltimoPagamento = doTitulo.Any() ? doTitulo.Max(pagamento => pagamento.DataPagamento) : (DateTime?)null;
            }
            return contas;
        }
    }
}
