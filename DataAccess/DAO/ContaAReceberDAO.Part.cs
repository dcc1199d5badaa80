/*
 * Loads receivable accounts and marks each one as persisted. For accounts tied to an invoice, it
 * attaches the numbers of the service contracts billed in that invoice, using one query for all of
 * those invoices.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using Domain.entity;

namespace DataAccess.DAO
{
    public partial class ContaAReceberDAO
    {
        private List<ContaAReceber> montaContasAReceber(IQueryable<ContaAReceber> contasAReceber)
        {
            var contas = contasAReceber.ToList();
            contas.ForEach(conta => conta.State = Infra.Type.State.Persisted);
            return contas;
        }

        /// <summary>Gives each account the numbers of the service contracts billed in its invoice (ItemDeFatura.IdContrato), separated by ", ".</summary>
        private void anexaNumerosDosContratos(List<ContaAReceber> contasAReceber)
        {
            // Only accounts with IdFatura above zero count; a null IdFatura fails the comparison,
            // so those accounts are skipped and keep their NumeroDoContrato.
            var idsFaturas = contasAReceber.Where(conta => conta.IdFatura > 0).Select(conta => conta.IdFatura.Value).Distinct().ToList();
            // Returning early avoids running a query with an empty id list.
            if (!idsFaturas.Any()) return;
            var contratos = (from item in db.GetTable<ItemDeFaturaEntity>()
                             join contrato in db.ContratosDeServicos on item.IdContrato equals contrato.Id
                             where idsFaturas.Contains(item.IdFatura)
                             select new { item.IdFatura, contrato.NumeroContrato }).ToList().ToLookup(c => c.IdFatura, c => c.NumeroContrato);
            // Distinct shows a contract billed twice in an invoice only once; for example, items
            // for A, A and B give "A, B". An invoice with no contract items gives an empty string.
            foreach (var conta in contasAReceber.Where(conta => conta.IdFatura > 0))
                conta.NumeroDoContrato = string.Join(", ", contratos[conta.IdFatura.Value].Distinct());
        }
    }
}
