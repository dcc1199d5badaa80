/*
 * Joins each receipt to the receivable it settles and copies that receivable's document number and
 * installment number onto the receipt.
 */
using System.Collections.Generic;
using System.Linq;
using Domain.entity;

namespace DataAccess.DAO
{
    public partial class RecebimentoDeTituloDAO
    {
        /// <summary>Loads the receipts with the number and installment of the account each one settles.</summary>
        private List<RecebimentoDeTitulo> montaRecebimentos(IQueryable<RecebimentoDeTitulo> recebimentos)
        {
            // This inner join has no ordering. A receipt whose receivable is missing is dropped,
            // and rows come back in whatever order the query gives.
            var rows = (from recebimento in recebimentos
                        join conta in db.GetTable<ContaAReceber>() on recebimento.IdContaAReceber equals conta.Id
                        select new { recebimento, conta.NumeroDocumento, conta.NumeroParcela }).ToList();
            foreach (var row in rows)
            {
                row.recebimento.NumeroDocumento = row.NumeroDocumento;
                row.recebimento.NumeroParcela = row.NumeroParcela;
            }
            return rows.Select(row => row.recebimento).ToList();
        }
    }
}
