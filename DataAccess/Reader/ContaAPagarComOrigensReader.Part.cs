/*
 * Works from one payments query passed in by the caller. First it narrows payables to those whose
 * principal is not yet paid in full, then fetches the origins of those payables, then builds the
 * DTOs with the amount paid and the balance. The caller must hand the same payments query to both
 * recuperaContasAPagar and montaDTOs so that the open test and the balance agree.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.DBView;
using DataTransfer.DTO;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class ContaAPagarComOrigensReader
    {
        /// <summary>The open payables: principal not yet paid in full.</summary>
        IQueryable<ContaAPagar> recuperaContasAPagar(IQueryable<PagamentoDeTituloDBView> pagamentos) =>
            from contaAPagar in Db.GetTable<ContaAPagar>()
            where !pagamentos.Any(p => p.IdContaAPagar == contaAPagar.Id && p.ValorPrincipal >= contaAPagar.ValorPrincipal)
            select contaAPagar;

        /// <summary>The origins (invoices, service orders…) the view ties to the payables.</summary>
        List<ContaAPagarComOrigensDTO.Origem> recuperaOrigens(IQueryable<ContaAPagar> queryContasAPagar)
        {
            // The ids are materialized first, so the view query receives a plain list. This runs
            // the payables query once here, and montaDTOs runs it again.
            var ids = queryContasAPagar.Select(c => c.Id).ToList();
            // A payable with several origins yields several rows, all carrying its IdContaAPagar.
            return (from origem in Db.GetTable<OrigemDeContaAPagarDBView>()
                    where ids.Contains(origem.IdContaAPagar)
                    select new ContaAPagarComOrigensDTO.Origem
                    {
                        // A missing entry date falls back to the due date, and a missing client
                        // becomes 0.
                        DataEntrada = origem.DataEntrada ?? origem.DataVencimento, Descricao = origem.Descricao, IdCliente = origem.IdCliente ?? 0,
                        IdContaAPagar = origem.IdContaAPagar, ValorTotal = origem.ValorDaOrigem
                    }).ToList();
        }

        /// <summary>
        /// Pairs each payable with its payment row from the view to fill the paid amounts and the
        /// balance.
        /// </summary>
        IEnumerable<ContaAPagarComOrigensDTO> montaDTOs(IQueryable<ContaAPagar> contasAPagar, IQueryable<PagamentoDeTituloDBView> pagamentos)
        {
            // Loads every row of the payments query into memory. ToDictionary throws on a repeated
            // IdContaAPagar, so this needs at most one row per payable.
            var pagos = pagamentos.ToDictionary(p => p.IdContaAPagar);
            // AsEnumerable moves the sort and the dictionary lookup into memory. Payables are
            // ordered by due date, then id. A payable with no payment row gets null as pago.
            return from conta in contasAPagar.AsEnumerable()
                   orderby conta.DataVencimento, conta.Id
                   let pago = pagos.ContainsKey(conta.Id) ? pagos[conta.Id] : null
                   select new ContaAPagarComOrigensDTO
                   {
                       // The balance is principal minus principal paid: 1000 with 400 paid gives
                       // 600. With no payment row, the last payment date is null, ValorPago is 0
                       // and the balance is the full principal.
                       Id = conta.Id, IdEmpresa = conta.IdEmpresa, IdFornecedor = conta.IdFornecedor, NumeroDocumento = conta.NumeroDocumento, NumeroParcela = conta.NumeroParcela,
                       DataEmissao = conta.DataEmissao, DataVencimento = conta.DataVencimento, ValorPrincipal = conta.ValorPrincipal,
                       DataDoUltimoPagamento = pago?.DataDoUltimoPagamento, ValorPago = pago?.ValorPago ?? 0, Saldo = conta.ValorPrincipal - (pago?.ValorPrincipal ?? 0)
                   };
        }
    }
}
