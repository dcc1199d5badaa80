/*
 * Deferred query mapping each title payment row field by field to its DTO, for callers to filter
 * by id or title.
 */
using System.Linq;
using DataTransfer.DTO;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class PagamentoDeTituloReader
    {
        private IQueryable<PagamentoDeTituloDTO> QueryPagamentos =>
            from p in Db.GetTable<PagamentoDeTitulo>()
            select new PagamentoDeTituloDTO
            {
                // Straight copy with no joins. ValorPago is read as stored and is not recomputed
                // from principal, interest, fine, other additions, discounts and exchange
                // variation.
                Id = p.Id, TimeStamp = p.TimeStamp, IdContaAPagar = p.IdContaAPagar, DataPagamento = p.DataPagamento, FormaPagamento = p.FormaPagamento,
                IdContaCorrente = p.IdContaCorrente, IdMovimentacaoFinanceira = p.IdMovimentacaoFinanceira, NumeroCheque = p.NumeroCheque, NumeroComprovante = p.NumeroComprovante,
                ValorPrincipal = p.ValorPrincipal, ValorDosJuros = p.ValorDosJuros, ValorDaMulta = p.ValorDaMulta, ValorDeOutrosAcrescimos = p.ValorDeOutrosAcrescimos,
                ValorDosDescontos = p.ValorDosDescontos, ValorDaVariacaoCambial = p.ValorDaVariacaoCambial, ValorPago = p.ValorPago
            };
    }
}
