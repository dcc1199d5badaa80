/*
 * Projects every payable with its net surcharges and its payment totals, computed per payable by
 * subqueries, as a deferred query.
 */
using System.Linq;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class ContaAPagarReader
    {
        /// <summary>
        /// The net surcharge adds fine, interest paid, other surcharges and exchange variation,
        /// then subtracts discounts. For example, 10 + 5 + 0 + 0 − 3 = 12, so the total is
        /// principal + 12.
        /// </summary>
        IQueryable<ContaAPagarDTO> QueryContasAPagar =>
            from c in Db.GetTable<Domain.entity.ContaAPagar>()
            let acrescimos = c.ValorDaMulta + c.ValorDosJurosPagos + c.ValorDeOutrosAcrescimos + c.ValorDaVariacaoCambial - c.ValorDosDescontos
            let pagamentos = Db.GetTable<Domain.entity.PagamentoDeTitulo>().Where(p => p.IdContaAPagar == c.Id)
            select new ContaAPagarDTO
            {
                // Id and IdContaAPagar both hold the payable's id, and a missing contract becomes
                // 0. With no payments, the nullable sums give 0 and the last payment date is null.
                Id = c.Id, IdContaAPagar = c.Id, IdContrato = c.IdContratoDeFinanciamento ?? 0, Origem = c.Origem, IdOrigem = c.IdOrigem,
                NumeroDocumento = c.NumeroDocumento, DataVencimento = c.DataVencimento, ValorPrincipal = c.ValorPrincipal,
                ValorAcrescimosEDescontos = acrescimos, ValorTotal = c.ValorPrincipal + acrescimos,
                ValorPrincipalPago = pagamentos.Sum(p => (decimal?)p.ValorPrincipal) ?? 0, ValorTotalPago = pagamentos.Sum(p => (decimal?)p.ValorPago) ?? 0,
                DataDoUltimoPagamento = pagamentos.Max(p => (System.DateTime?)p.DataPagamento)
            };
    }
}
