/*
 * Gives the partial PagamentoDeTituloRepository a base query mapping
 * Domain.entity.PagamentoDeTitulo rows to PagamentoDeTituloBO, field by field, with no filter or
 * ordering.
 */
using System.Linq;
using Domain.entity;
using Domain.Financeiro;

namespace DataAccess.Repository
{
    public partial class PagamentoDeTituloRepository
    {
        /// <summary>
        /// A new query is built on each get and runs only when enumerated, so callers can still
        /// compose Where and OrderBy on the BO properties, such as IdContaAPagar, first.
        /// </summary>
        private IQueryable<PagamentoDeTituloBO> QueryPagamentosBO
        {
            get
            {
                return from pagamento in Db.GetTable<PagamentoDeTitulo>()
                       select new PagamentoDeTituloBO
                       {
                           // The amount parts (principal, juros, multa, outros acréscimos,
                           // variação cambial, descontos, baixa de provisão) and ValorPago are
                           // copied as stored; nothing here recomputes ValorPago or checks it
                           // against them.
                           Id = pagamento.Id,
                           TimeStamp = pagamento.TimeStamp,
                           IdContaAPagar = pagamento.IdContaAPagar,
                           DataPagamento = pagamento.DataPagamento,
                           IdContaCorrente = pagamento.IdContaCorrente,
                           FormaPagamento = pagamento.FormaPagamento,
                           NumeroCheque = pagamento.NumeroCheque,
                           NumeroComprovante = pagamento.NumeroComprovante,
                           IdMovimentacaoFinanceira = pagamento.IdMovimentacaoFinanceira,
                           IdAdiantamento = pagamento.IdAdiantamento,
                           ValorPrincipal = pagamento.ValorPrincipal,
                           ValorDosJuros = pagamento.ValorDosJuros,
                           ValorDaMulta = pagamento.ValorDaMulta,
                           ValorDeOutrosAcrescimos = pagamento.ValorDeOutrosAcrescimos,
                           ValorDaVariacaoCambial = pagamento.ValorDaVariacaoCambial,
                           ValorDosDescontos = pagamento.ValorDosDescontos,
                           ValorPago = pagamento.ValorPago,
                           ValorBaixaProvisaoJuros = pagamento.ValorBaixaProvisaoJuros,
                           IdNotificacao = pagamento.IdNotificacao
                       };
            }
        }
    }
}
