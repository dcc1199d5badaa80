/*
 * Builds a deferred query of IRPF daily-ledger rows, one row per posting entry. It keeps only the
 * filter's companies and dates, and attaches each entry's IRPF account.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class LivroDiarioIRPFReader
    {
        /// <summary>The entries (debits and credits) of the companies' IRPF postings in the period, with their IRPF accounts.</summary>
        private IQueryable<LivroDiarioIRPFDTO.Partida> recuperaPartidas(FiltroDoLivroDiarioIRPFDTO filtro)
        {
            // The joins are inner joins, so an entry whose account is missing is dropped. Both
            // date bounds are inclusive. Sorting Natureza in descending order puts "DEBITO" ahead
            // of "CREDITO" (D sorts after C), so each posting lists its debits first, and
            // partida.Id orders entries of the same nature.
            return from lancamento in Db.GetTable<LancamentoIRPFEntity>()
                   join partida in Db.GetTable<PartidaIRPFEntity>() on lancamento.Id equals partida.IdLancamento
                   join conta in Db.GetTable<ContaIRPFEntity>() on partida.IdContaIRPF equals conta.Id
                   where filtro.IdsEmpresas.Contains(lancamento.IdEmpresa)
                         && lancamento.DataReferencia >= filtro.DataInicial && lancamento.DataReferencia <= filtro.DataFinal
                   orderby lancamento.DataReferencia, lancamento.Id, partida.Natureza descending, partida.Id
                   select new LivroDiarioIRPFDTO.Partida
                   {
                       // Historico is built as the posting text, a space, then the entry text.
                       // When the entry text is null a single space takes its place, so "Venda"
                       // becomes "Venda  ". Only the column that matches the nature receives the
                       // value. A nature other than "DEBITO" or "CREDITO" leaves both columns
                       // null.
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
