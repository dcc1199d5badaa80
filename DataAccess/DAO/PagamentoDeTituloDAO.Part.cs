/*
 * Joins each payment to the payable it settles and copies that payable's document number and
 * installment number onto the payment.
 */
using System.Collections.Generic;
using System.Linq;
using Domain.entity;

namespace DataAccess.DAO
{
    public partial class PagamentoDeTituloDAO
    {
        /// <summary>Loads the payments with the number and installment of the account each one settles.</summary>
        private List<PagamentoDeTitulo> montaPagamentos(IQueryable<PagamentoDeTitulo> pagamentos)
        {
            // This inner join has no ordering. A payment whose payable is missing is dropped, and
            // rows come back in whatever order the query returns.
            var rows = (from pagamento in pagamentos
                        join conta in db.GetTable<ContaAPagar>() on pagamento.IdContaAPagar equals conta.Id
                        select new { pagamento, conta.NumeroDocumento, conta.NumeroParcela }).ToList();
            foreach (var row in rows)
            {
                row.pagamento.NumeroDocumento = row.NumeroDocumento;
                row.pagamento.NumeroParcela = row.NumeroParcela;
            }
            return rows.Select(row => row.pagamento).ToList();
        }
    }
}
