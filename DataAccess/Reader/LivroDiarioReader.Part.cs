/*
 * Builds a deferred query of accounting daily-ledger rows, one row per posting entry. It keeps the
 * filter's companies and dates, leaves out forecast postings, and attaches each entry's account.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class LivroDiarioReader
    {
        /// <summary>The entries (debits and credits) of the companies' accounting postings in the period, with their accounts.</summary>
        private IQueryable<LivroDiarioDTO.Partida> recuperaPartidas(FiltroDoLivroDiarioDTO filtro)
        {
            // Postings marked IsPrevisao are left out. Inner joins drop any entry without an
            // account. The date range includes both ends. Within a date, rows are grouped by
            // posting id, and debits come before credits because "DEBITO" sorts after "CREDITO"
            // and the order is descending.
            return from lancamento in Db.GetTable<LancamentoContabilEntity>()
                   join partida in Db.GetTable<PartidaContabil>() on lancamento.Id equals partida.IdLancamento
                   join conta in Db.GetTable<ContaContabilEntity>() on partida.IdContaContabil equals conta.Id
                   where filtro.IdsEmpresas.Contains(lancamento.IdEmpresa) && !lancamento.IsPrevisao
                         && lancamento.DataReferencia >= filtro.DataInicial && lancamento.DataReferencia <= filtro.DataFinal
                   orderby lancamento.DataReferencia, lancamento.Id, partida.Natureza descending, partida.Id
                   select new LivroDiarioDTO.Partida
                   {
                       // Historico joins the posting text and the entry text with a space, and a
                       // null entry text adds a trailing " " instead. ValorDebito and ValorCredito
                       // are mutually exclusive. A row holds a value in neither column when
                       // Natureza is neither of the two literals.
                       Data = lancamento.DataReferencia,
                       IdLancamento = lancamento.Id,
                       IdLancamentoBaixa = lancamento.IdOrigem,
                       IdPartida = partida.Id,
                       CodigoReduzido = conta.CodigoReduzido,
                       Classificacao = conta.Classificacao,
                       NomeDaConta = conta.Nome,
                       NumeroDocumento = lancamento.NumeroDocumento,
                       Historico = lancamento.Historico + " " + (partida.Historico ?? " "),
                       ValorDebito = partida.Natureza == "DEBITO" ? partida.Valor : (decimal?)null,
                       ValorCredito = partida.Natureza == "CREDITO" ? partida.Valor : (decimal?)null
                   };
        }
    }
}
