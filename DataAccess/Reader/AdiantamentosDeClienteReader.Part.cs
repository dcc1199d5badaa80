/*
 * Appends one client's postings on the advances account to adiantamentos.Itens. It relies on
 * ContaDeAdiantamentos and on items already added before it.
 */
using System.Linq;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class AdiantamentosDeClienteReader
    {
        /// <summary>The postings of the client's advances account in the company (within the period, when filtered), after the opening balance.</summary>
        void carregaItens(FiltroDeAdiantamentosDeClienteDTO filtro)
        {
            var idConta = ContaDeAdiantamentos.Id;
            // Without period filtering, or with a null Periodo, a new PeriodoDTO stands in, so the
            // date checks below read a non-null object.
            var periodo = filtro.IsFiltrarPeriodo ? filtro.Periodo ?? new PeriodoDTO() : new PeriodoDTO();
            var query = Db.GetTable<Domain.entity.PartidaContabil>()
                .Where(p => p.IdContaContabil == idConta && p.IdEmpresa == filtro.IdEmpresa && p.IdClienteFornecedor == filtro.IdCliente);
            // Each bound is added only when its flag is set, and both are inclusive.
            if (periodo.ConsiderarDataInicial) query = query.Where(p => p.DataReferencia >= periodo.DataInicial);
            if (periodo.ConsiderarDataFinal) query = query.Where(p => p.DataReferencia <= periodo.DataFinal);
            // Sorted by date, entry and posting. Natureza "CREDITO" fills only the credit and
            // "DEBITO" only the debit; any other value leaves both at 0.
            adiantamentos.Itens.AddRange(query.OrderBy(p => p.DataReferencia).ThenBy(p => p.IdLancamento).ThenBy(p => p.Id).Select(p => new AdiantamentosDeClienteDTO.Item
            {
                IdLancamento = p.IdLancamento, Data = p.DataReferencia, Descricao = p.Historico,
                ValorCredito = p.Natureza == "CREDITO" ? p.Valor : 0, ValorDebito = p.Natureza == "DEBITO" ? p.Valor : 0
            }));
        }
    }
}
