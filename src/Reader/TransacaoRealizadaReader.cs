/*
 * Reads recorded transactions for one screen name and origin id as DTOs. The private
 * QueryTransacoes projects each column of the transaction table; Lista filters it and returns all
 * matches oldest first, and ConsultaUltimaTransacao returns the single match with the highest Id.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Context;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public class TransacaoRealizadaReader : BasicReader
    {
        private IQueryable<TransacaoRealizadaDTO> QueryTransacoes
        {
            get
            {
                var q = from transacao in Db.GetTable<Domain.entity.TransacaoRealizada>()
                    select new TransacaoRealizadaDTO
                    {
                        DataEHora = transacao.DataEHora,
                        Descricao = transacao.Descricao,
                        Duracao = transacao.Duracao,
                        Id = transacao.Id,
                        IdOrigem = transacao.IdOrigem,
                        Ip = transacao.Ip,
                        NomeDoComputador = transacao.NomeDoComputador,
                        NomeDoUsuario = transacao.NomeDoUsuario,
                        Tela = transacao.Tela,
                        Transacao = transacao.Transacao
                    };
                return q;
            }
        }

        public List<TransacaoRealizadaDTO> Lista(string nomeDaTela, int idOrigem)
        {
            var q = QueryTransacoes;
            q = q.Where(t => t.Tela == nomeDaTela);
            q = q.Where(t => t.IdOrigem == idOrigem);
            // Sorting by DataEHora gives a chronological list for the screen and origin pair.
            q = q.OrderBy(t => t.DataEHora);
            return q.ToList();
        }

        public TransacaoRealizadaDTO ConsultaUltimaTransacao(string nomeDaTela, int idOrigem)
        {
            // Latest is judged by highest Id, not by DataEHora, so it can differ from the last
            // item of Lista when ids and times disagree.
            var q = QueryTransacoes
                .Where(transacao => transacao.Tela == nomeDaTela && transacao.IdOrigem == idOrigem)
                .OrderByDescending(transacao => transacao.Id);
            // Returns null when the screen and origin pair has no transactions.
            return q.FirstOrDefault();
        }
    }
}
