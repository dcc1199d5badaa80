/*
 * Reads recorded transactions as TransacaoDTO lists, either for one screen and origin id or for a
 * set of screen filters. Both public methods narrow the QueryTransacoes projection with a Where,
 * sort by DataEHora ascending and wrap the rows in a TransacoesRealizadasDTO.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using static DataTransfer.DTO.TransacoesRealizadasDTO;
using Domain.entity;

namespace DataAccess.Reader
{
    public class TransacoesRealizadasReader : BasicReader
    {
        #region Atributos & Propriedades

        /// <summary>
        /// Deferred projection of every TransacaoRealizada row into a TransacaoDTO. Nothing runs
        /// against the database until a caller enumerates it, so callers can keep adding Where and
        /// OrderBy to it.
        /// </summary>
        private IQueryable<TransacaoDTO> QueryTransacoes
        {
            get
            {
                IQueryable<TransacaoDTO> query =
                    from transacao in Db.GetTable<TransacaoRealizada>()
                    select new TransacaoDTO
                    {
                         DataEHora = transacao.DataEHora
                        , Id = transacao.Id
                        , IdOrigem = transacao.IdOrigem
                        , NomeDoUsuario = transacao.NomeDoUsuario
                        , Tela = transacao.Tela
                        , Transacao = transacao.Transacao
                    };

                return query;
            }
        }

        #endregion //Atributos & Propriedades

        #region Metodos Públicos

        public TransacoesRealizadasDTO ListaTransacoes(String tela, Int32 idOrigem)
        {
            // Screen and origin must both match exactly. The sort is part of the query, so rows
            // are already ordered when ToList materializes them.
            IOrderedQueryable<TransacaoDTO> queryTransacao =
                QueryTransacoes
                    .Where(t => t.Tela == tela && t.IdOrigem == idOrigem)
                    .OrderBy(t => t.DataEHora);

            return new TransacoesRealizadasDTO
            {
                Transacoes = queryTransacao.ToList()
            };
        }

        public TransacoesRealizadasDTO ListaTransacoes(List<FiltroDeOrigemDeTransacaoRealizadaDTO> filtros)
        {
            // Only lists of exactly two or three filters are queried. Any other count, including
            // zero, one or four, falls to the empty result, and a null list throws at Count.
            switch (filtros.Count)
            {
                case 2:
                    // Filters are ORed. With ("A", [1, 2]) and ("B", [5]), this returns rows of
                    // screen A with origin 1 or 2 plus rows of screen B with origin 5. Rows with a
                    // null IdOrigem are excluded before the cast to Int32, and the DataEHora sort
                    // runs in memory after the first ToList.
                    return new TransacoesRealizadasDTO
                    {
                        Transacoes = QueryTransacoes.Where(t =>
                                                        (t.IdOrigem != null && t.Tela == filtros[0].Tela && filtros[0].IdsOrigens.Contains((Int32)t.IdOrigem))
                                                        || (t.IdOrigem != null && t.Tela == filtros[1].Tela && filtros[1].IdsOrigens.Contains((Int32)t.IdOrigem)))
                                                    .ToList()
                                                    .OrderBy(t => t.DataEHora)
                                                    .ToList()

                    };
                    // Same pattern as the two-filter case, with a third ORed condition.
                    case 3:
                        return new TransacoesRealizadasDTO
                        {
                            Transacoes = QueryTransacoes.Where(t =>
                                                            (t.IdOrigem != null && t.Tela == filtros[0].Tela && filtros[0].IdsOrigens.Contains((Int32)t.IdOrigem))
                                                            || (t.IdOrigem != null && t.Tela == filtros[1].Tela && filtros[1].IdsOrigens.Contains((Int32)t.IdOrigem))
                                                            || (t.IdOrigem != null && t.Tela == filtros[2].Tela && filtros[2].IdsOrigens.Contains((Int32)t.IdOrigem)))
                                                        .ToList()
                                                        .OrderBy(t => t.DataEHora)
                                                        .ToList()
                        };
                default:
                    return new TransacoesRealizadasDTO
                    {
                        Transacoes = new List<TransacaoDTO>()
                    };
            }
        }

        #endregion //Metodos Públicos
    }
}
