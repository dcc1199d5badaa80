/*
 * Gives the partial RecebimentoDeTituloRepository a base query of RecebimentoDeTitulo rows mapped
 * to RecebimentoDeTituloBO.
 */
using System.Linq;
using Domain;
using Domain.entity;

namespace DataAccess.Repository
{
    public partial class RecebimentoDeTituloRepository
    {
        /// <summary>
        /// Built on each read and left unexecuted; Id after DataRecebimento gives same-day receipts
        /// a fixed order. Amounts, ValorRecebido included, are copied as stored with no
        /// recomputation.
        /// </summary>
        private IQueryable<RecebimentoDeTituloBO> QueryRecebimentos =>
            from r in Db.GetTable<RecebimentoDeTitulo>()
            orderby r.DataRecebimento, r.Id
            select new RecebimentoDeTituloBO
            {
                Id = r.Id,
                TimeStamp = r.TimeStamp,
                IdContaAReceber = r.IdContaAReceber,
                DataRecebimento = r.DataRecebimento,
                IdContaCorrente = r.IdContaCorrente,
                IdMovimentacaoFinanceira = r.IdMovimentacaoFinanceira,
                ValorPrincipal = r.ValorPrincipal,
                ValorDosJuros = r.ValorDosJuros,
                ValorDaMulta = r.ValorDaMulta,
                ValorDeOutrosAcrescimos = r.ValorDeOutrosAcrescimos,
                ValorDaVariacaoCambial = r.ValorDaVariacaoCambial,
                ValorDosDescontos = r.ValorDosDescontos,
                ValorRecebido = r.ValorRecebido,
                NumeroDoCheque = r.NumeroDoCheque,
            };
    }
}
