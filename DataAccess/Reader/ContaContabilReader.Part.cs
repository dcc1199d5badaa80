/*
 * Builds a deferred query of ledger accounts in classification order. It reuses that query to list
 * the active accounts posted to since a given day, split by whether the posting's entry came from
 * a financial movement.
 */
using System;
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class ContaContabilReader
    {
        /// <summary>
        /// Accounts are sorted by sequence first, then by classification text.
        /// </summary>
        IQueryable<ContaContabilDTO> QueryContas =>
            from c in Db.GetTable<ContaContabilEntity>()
            orderby c.SequenciaClassificacao, c.Classificacao
            select new ContaContabilDTO
            {
                Id = c.Id, CodigoReduzido = c.CodigoReduzido, Classificacao = c.Classificacao, Nome = c.Nome, Natureza = c.Natureza, Grau = c.Grau,
                IdContaMae = c.IdContaMae, GrupoDoDRE = c.GrupoDoDRE, Ativa = c.Ativa, TimeStamp = c.TimeStamp
            };

        /// <summary>The active accounts posted to by entries of financial movements since the day.</summary>
        IQueryable<ContaContabilDTO> QueryMovimentacoesFinanceiras(DateTime desde) => contasLancadas(desde, true);

        /// <summary>The active accounts posted to by the other entries since the day.</summary>
        IQueryable<ContaContabilDTO> QueryPartidasContabeis(DateTime desde) => contasLancadas(desde, false);

        /// <summary>
        /// Shared by the two public queries; the flag picks which side of the origin split to use.
        /// </summary>
        IQueryable<ContaContabilDTO> contasLancadas(DateTime desde, bool deMovimentacoes)
        {
            // The day is an inclusive lower bound on the entry's reference date.
            var lancamentos = Db.GetTable<LancamentoContabilEntity>().Where(l => l.DataReferencia >= desde);
            // An entry counts as a financial movement if its origin holds either the literal text
            // or the OrigemDoLancamento constant. The other branch excludes both values.
            lancamentos = deMovimentacoes
                ? lancamentos.Where(l => l.Origem == "Movimentação Financeira" || l.Origem == OrigemDoLancamento.MovimentacaoFinanceira)
                : lancamentos.Where(l => l.Origem != "Movimentação Financeira" && l.Origem != OrigemDoLancamento.MovimentacaoFinanceira);
            // Yields one row per posting line, so an account repeats once for each line posted to
            // it. Inactive accounts are dropped.
            return
                from partida in Db.GetTable<Domain.entity.PartidaContabil>()
                join lancamento in lancamentos on partida.IdLancamento equals lancamento.Id
                join conta in QueryContas on partida.IdContaContabil equals conta.Id
                where conta.Ativa
                select conta;
        }
    }
}
