/*
 * Builds a public, deferred query of financial movements that flags whether each movement pays an
 * advance to a supplier or receives one from a client.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class MovimentacaoFinanceiraReader
    {
        /// <summary>The financial movements; one tied to an advance (adiantamento) is an advance to a supplier when it leaves
        /// the account, from a client when it comes in.</summary>
        public IQueryable<MovimentacaoFinanceiraDTO> QueryMovimentacoes =>
            from movimentacao in Db.GetTable<MovimentacaoFinanceiraEntity>()
            join adiantamento in Db.GetTable<Adiantamento>() on (int?)movimentacao.Id equals adiantamento.IdMovimentacaoFinanceira into adiantamentos
            from adiantamento in adiantamentos.DefaultIfEmpty()
            select new MovimentacaoFinanceiraDTO
            {
                // The movement id is cast to int? in the join so it matches the nullable
                // IdMovimentacaoFinanceira. With no advance, the id is null and both flags are
                // false. A "SAIDA" movement tied to advance 7 gets IdAdiantamentoAFornecedor 7 and
                // IsAdiantamentoAFornecedor true. An "ENTRADA" movement sets only
                // IsAdiantamentoDeCliente and exposes no advance id. A movement matched by several
                // advances appears once per match.
                Id = movimentacao.Id,
                IdContaCorrente = movimentacao.IdContaCorrente,
                Data = movimentacao.Data,
                DataVencimento = movimentacao.DataVencimento,
                Descricao = movimentacao.Descricao,
                Natureza = movimentacao.Natureza,
                Situacao = movimentacao.Situacao,
                Origem = movimentacao.Origem,
                Valor = movimentacao.Valor,
                NomeFavorecido = movimentacao.NomeFavorecido,
                NumeroDoDocumento = movimentacao.NumeroDoDocumento,
                IdConciliacaoDeSaldo = movimentacao.IdConciliacaoDeSaldo,
                IdAdiantamentoAFornecedor = adiantamento != null && movimentacao.Natureza == "SAIDA" ? (int?)adiantamento.Id : null,
                IsAdiantamentoAFornecedor = adiantamento != null && movimentacao.Natureza == "SAIDA",
                IsAdiantamentoDeCliente = adiantamento != null && movimentacao.Natureza == "ENTRADA"
            };
    }
}
