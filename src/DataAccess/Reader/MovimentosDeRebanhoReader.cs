/*
 * Builds a report of herd movements for one location and date range, restricted to companies the
 * user may see. A base query groups view rows into one movement per key and sums their animal
 * counts, weights and values. ListaMovimentos composes four deferred queries from that base and
 * from the two linked-note sources: the opening balance, the period's movements, supplier notes
 * and exit notes. A private builder then runs them in a fixed order into one DTO. It places the
 * opening row first, appends the period rows, attaches notes to each movement by IdMovimento, and
 * finally calls CalculaSaldos.
 */
using DataAccess.DBView;
using DataAccess.Repository;
using DataTransfer.DTO;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Reader
{
    public partial class MovimentosDeRebanhoReader : BasicReader
    {
        /// <summary>
        /// A new EmpresaRepository is created and queried on every read, with no caching, so each
        /// use inside a query lambda asks the repository again.
        /// </summary>
        private List<int> IdsEmpresasPermitidas
        {
            get
            {
                return new EmpresaRepository().ListaIdsDasEmpresasPermitidas();
            }
        }

        /// <summary>
        /// Each read builds a fresh, unexecuted query. Rows from companies outside the allowed list
        /// are dropped before grouping, so the totals never include them.
        /// </summary>
        public IQueryable<MovimentosDeRebanhoDTO.Movimento> QueryMovimentosDeRebanhoDTO
        {
            get
            {
                var query =
                    Db.GetTable<MovimentoDeAnimalDBView>()
                        .Where(movimento => IdsEmpresasPermitidas.Contains(movimento.IdEmpresa));

                var groups =
                    from movimento in query
                    group movimento by new
                    {
                        // View rows that share every key column collapse into one movement. For
                        // example, two rows of the same movement with entry counts 4 and 6 yield
                        // one row with NumeroDeAnimaisEntrada 10.
                        movimento.Data,
                        movimento.IdMovimentoDeRebanho,
                        movimento.IdLocal,
                        movimento.NomeDoLocal,
                        movimento.IdTipoDeMovimento,
                        movimento.Natureza,
                        movimento.NumeroDaGTA,
                        movimento.IdEmpresaGTA,
                        movimento.NomeDaEmpresaGTA,
                        movimento.NumeroDocumento,
                        movimento.IdTransferencia,
                        movimento.IdPesagemVacinacao
                    } into grupo
                    select new MovimentosDeRebanhoDTO.Movimento
                    {
                        Data = grupo.Key.Data,
                        IdEmpresaGTA = grupo.Key.IdEmpresaGTA,
                        IdMovimento = grupo.Key.IdMovimentoDeRebanho,
                        IdLocal = grupo.Key.IdLocal,
                        NomeDoLocal = grupo.Key.NomeDoLocal,
                        IdTipoDeMovimento = grupo.Key.IdTipoDeMovimento,
                        Natureza = grupo.Key.Natureza,
                        IdTransferencia = grupo.Key.IdTransferencia,
                        IdPesagemVacinacao = grupo.Key.IdPesagemVacinacao,

                        NumeroDaGTA = grupo.Key.NumeroDaGTA,
                        NomeDaEmpresaGTA = grupo.Key.NomeDaEmpresaGTA,
                        NumeroDocumento = grupo.Key.NumeroDocumento,

                        // 
                        // sum dos numeros de animais da entrada e da saida
                        //

                        NumeroDeAnimaisEntrada = grupo.Sum(m => m.NumeroDeAnimaisEntrada),
                        NumeroDeAnimaisSaida = grupo.Sum(m => m.NumeroDeAnimaisSaida),

                        // 
                        // sum dos pesos de animais da entrada e da saida
                        //

                        PesoEntrada = grupo.Sum(m => m.PesoEntrada),
                        PesoSaida = grupo.Sum(m => m.PesoSaida),

                        // 
                        // sum dos valores monetarios da entrada e da saida
                        //

                        ValorEntrada = grupo.Sum(m => m.ValorEntrada),
                        ValorSaida = grupo.Sum(m => m.ValorSaida)
                    };

                // The query is returned unexecuted, so callers can add location, date and company
                // filters that run as part of the same query.
                return groups;
            }
        }

        /// <summary>
        /// Same lookup as IdsEmpresasPermitidas, exposed publicly, and used by the two linked-note
        /// queries.
        /// </summary>
        public List<int> IdsDasEmpresasPermitidas
        {
            get
            {
                return new EmpresaRepository().ListaIdsDasEmpresasPermitidas();
            }
        }

        /// <summary>
        /// None of the four queries runs here; each executes only when the builder reads it.
        /// </summary>
        public MovimentosDeRebanhoDTO ListaMovimentos(int idLocal, int? idEmpresaGTA, DateTime dataInicial, DateTime dataFinal)
        {
            var querySaldoInicial = recuperaSaldoInicial(idLocal, idEmpresaGTA, dataInicial);
            var queryMovimentosDoPeriodo = recuperaMovimentosDoPeriodo(idLocal, idEmpresaGTA, dataInicial, dataFinal);
            var queryNotasDeFornecedores = recuperaNotasDeFornecedoresVinculadas(idLocal, idEmpresaGTA, dataInicial, dataFinal);
            var queryNotasDeSaida = recuperaNotasDeSaidaVinculadas(idLocal, idEmpresaGTA, dataInicial, dataFinal);

            var builder = new MovimentosDeRebanhoBuilder();

            // The opening balance must be loaded first so it sits at index 0, ahead of the
            // date-ordered period rows.
            builder.CarregaSaldoInicial(querySaldoInicial, dataInicial);
            builder.CarregaMovimentosDoPeriodo(queryMovimentosDoPeriodo);

            // Notes are attached only after every movement is in the list, because each pass walks
            // the whole list once.
            builder.CarregaNotasDeFornecedores(queryNotasDeFornecedores);
            builder.CarregaNotasDeSaida(queryNotasDeSaida);

            // Called on the finished list, which holds the opening row first and then the period
            // rows in date order.
            builder.Movimentos.CalculaSaldos();

            return builder.Movimentos;
        }

        /// <summary>
        /// Sums every earlier movement at the location into one opening row. For example, earlier
        /// movements with entries 10 and 5 and exits 3 and 0 give NumeroDeAnimaisEntrada 15 and
        /// NumeroDeAnimaisSaida 3.
        /// </summary>
        private IQueryable<MovimentosDeRebanhoDTO.Movimento> recuperaSaldoInicial(int idLocal, int? idEmpresaGTA, DateTime dataInicial)
        {
            // recupera o saldo anterior (saldo inicial do primeiro movimento)
            // movimentos anteriores disponíveis no sistema

            var cte =
                from m in QueryMovimentosDeRebanhoDTO
                where m.IdLocal == idLocal && m.Data < dataInicial && (idEmpresaGTA == null || m.IdEmpresaGTA == idEmpresaGTA)
                group m by m.IdLocal into grupo
                select grupo;

            // The IdLocal filter leaves at most one group. When no movement precedes dataInicial,
            // there is none and the query returns nothing. Null counts or weights add as zero.
            // ValorEntrada and ValorSaida are not summed, so the opening row carries no monetary
            // totals.
            var queryMovimentosDeRebanhoDTO =
                from grupo in cte // teoricamente só existe um item no grupo
                select new MovimentosDeRebanhoDTO.Movimento
                {
                    Data = dataInicial, // marco zero

                    NumeroDeAnimaisEntrada = grupo.Sum(m => m.NumeroDeAnimaisEntrada ?? 0),
                    NumeroDeAnimaisSaida = grupo.Sum(m => m.NumeroDeAnimaisSaida ?? 0),
                    PesoEntrada = grupo.Sum(m => m.PesoEntrada ?? 0),
                    PesoSaida = grupo.Sum(m => m.PesoSaida ?? 0)
                };

            return queryMovimentosDeRebanhoDTO;
        }

        /// <summary>
        /// The lower bound here is inclusive, while recuperaSaldoInicial uses a strict less-than. A
        /// movement dated exactly at dataInicial therefore counts in the period and not in the
        /// opening balance.
        /// </summary>
        private IQueryable<MovimentosDeRebanhoDTO.Movimento> recuperaMovimentosDoPeriodo(int idLocal, int? idEmpresaGTA, DateTime dataInicial, DateTime dataFinal)
        {
            var queryMovimentosDeRebanhoDTO = QueryMovimentosDeRebanhoDTO;

            queryMovimentosDeRebanhoDTO = queryMovimentosDeRebanhoDTO.Where(m => m.IdLocal == idLocal);
            queryMovimentosDeRebanhoDTO = queryMovimentosDeRebanhoDTO.Where(m => m.Data >= dataInicial); // >= igual porque o datetime tem que ser exatamente igual (hora, min, seg e ms)
            queryMovimentosDeRebanhoDTO = queryMovimentosDeRebanhoDTO.Where(m => m.Data <= dataFinal); // <= igual porque o datetime tem que ser exatamente igual (hora, min, seg e ms)
            // A null idEmpresaGTA means no GTA company filter, matching the null check in
            // recuperaSaldoInicial.
            if (idEmpresaGTA != null)
                queryMovimentosDeRebanhoDTO = queryMovimentosDeRebanhoDTO.Where(m => m.IdEmpresaGTA == idEmpresaGTA);
            // Only the date is ordered, so movements with the same Data have no defined order
            // among themselves.
            queryMovimentosDeRebanhoDTO = queryMovimentosDeRebanhoDTO.OrderBy(m => m.Data);

            return queryMovimentosDeRebanhoDTO;
        }

        /// <summary>
        /// This source does not pass through QueryMovimentosDeRebanhoDTO, so the allowed-company
        /// filter is applied directly to each note's IdEmpresa. The location, date and GTA filters
        /// mirror recuperaMovimentosDoPeriodo.
        /// </summary>
        private IQueryable<MovimentosDeRebanhoDTO.NotaFiscalVinculada> recuperaNotasDeFornecedoresVinculadas(int idLocal, int? idEmpresaGTA, DateTime dataInicial, DateTime dataFinal)
        {
            var queryNotasDeFornecedoresVinculadas = QueryNotasDeFornecedoresVinculadas;

            queryNotasDeFornecedoresVinculadas = queryNotasDeFornecedoresVinculadas.Where(m => IdsDasEmpresasPermitidas.Contains(m.IdEmpresa));
            queryNotasDeFornecedoresVinculadas = queryNotasDeFornecedoresVinculadas.Where(m => m.IdLocal == idLocal);
            queryNotasDeFornecedoresVinculadas = queryNotasDeFornecedoresVinculadas.Where(m => m.Data >= dataInicial); // >= igual porque o datetime tem que ser exatamente igual (hora, min, seg e ms)
            queryNotasDeFornecedoresVinculadas = queryNotasDeFornecedoresVinculadas.Where(m => m.Data <= dataFinal); // <= igual porque o datetime tem que ser exatamente igual (hora, min, seg e ms)
            if (idEmpresaGTA != null)
                queryNotasDeFornecedoresVinculadas = queryNotasDeFornecedoresVinculadas.Where(m => m.IdEmpresaGTA == idEmpresaGTA);
            queryNotasDeFornecedoresVinculadas = queryNotasDeFornecedoresVinculadas.OrderBy(m => m.Data);

            return queryNotasDeFornecedoresVinculadas;
        }
        
        /// <summary>
        /// Same filtering as recuperaNotasDeFornecedoresVinculadas, applied to exit notes.
        /// </summary>
        private IQueryable<MovimentosDeRebanhoDTO.NotaFiscalVinculada> recuperaNotasDeSaidaVinculadas(int idLocal, int? idEmpresaGTA, DateTime dataInicial, DateTime dataFinal)
        {
            var queryNotasDeSaidaVinculadas = QueryNotasDeSaidaVinculadas;

            queryNotasDeSaidaVinculadas = queryNotasDeSaidaVinculadas.Where(m => IdsDasEmpresasPermitidas.Contains(m.IdEmpresa));
            queryNotasDeSaidaVinculadas = queryNotasDeSaidaVinculadas.Where(m => m.IdLocal == idLocal);
            queryNotasDeSaidaVinculadas = queryNotasDeSaidaVinculadas.Where(m => m.Data >= dataInicial); // >= igual porque o datetime tem que ser exatamente igual (hora, min, seg e ms)
            queryNotasDeSaidaVinculadas = queryNotasDeSaidaVinculadas.Where(m => m.Data <= dataFinal); // <= igual porque o datetime tem que ser exatamente igual (hora, min, seg e ms)
            if (idEmpresaGTA != null)
                queryNotasDeSaidaVinculadas = queryNotasDeSaidaVinculadas.Where(m => m.IdEmpresaGTA == idEmpresaGTA);
            queryNotasDeSaidaVinculadas = queryNotasDeSaidaVinculadas.OrderBy(m => m.Data);

            return queryNotasDeSaidaVinculadas;
        }

        /// <summary>
        /// Collects results into a single DTO. Its methods are meant to be called in the order
        /// ListaMovimentos uses, since the note methods only reach movements already loaded.
        /// </summary>
        private class MovimentosDeRebanhoBuilder
        {
            /// <summary>
            /// The list is created up front, so the Carrega methods can add to it without a null
            /// check.
            /// </summary>
            private readonly MovimentosDeRebanhoDTO movimentos = new MovimentosDeRebanhoDTO { Movimentos = new List<MovimentosDeRebanhoDTO.Movimento>() };

            public MovimentosDeRebanhoDTO Movimentos
            {
                get
                {
                    return movimentos;
                }
            }

            /// <summary>
            /// FirstOrDefault runs the query and takes at most one row, which is all the grouping
            /// can produce.
            /// </summary>
            public void CarregaSaldoInicial(IQueryable<MovimentosDeRebanhoDTO.Movimento> querySaldoInicial, DateTime dataInicial)
            {
                // recupera o saldo anterior (saldo inicial do primeiro movimento)
                // movimentos anteriores disponíveis no sistema

                MovimentosDeRebanhoDTO.Movimento m = querySaldoInicial.FirstOrDefault();

                // saldo inicial será da data do 'marco zero'
                if (m == null)
                {
                    // With no earlier movements, the opening row is a blank Movimento whose only
                    // set field is Data.
                    m = new MovimentosDeRebanhoDTO.Movimento();
                    m.Data = dataInicial;
                }

                // Added in both cases, so the list always starts with exactly one opening row.
                movimentos.Movimentos.Add(m);
            }

            public void CarregaMovimentosDoPeriodo(IQueryable<MovimentosDeRebanhoDTO.Movimento> queryMovimentosDoPeriodo)
            {
                // AddRange enumerates the query, which executes it at this point and appends rows
                // in the date order set by recuperaMovimentosDoPeriodo.
                movimentos.Movimentos.AddRange(queryMovimentosDoPeriodo);
            }

            public void CarregaNotasDeFornecedores(IQueryable<MovimentosDeRebanhoDTO.NotaFiscalVinculada> queryNotasDeFornecedores)
            {
                // ToLookup runs the note query once and groups the notes by IdMovimento, so each
                // movement finds its notes without another query.
                var lookup = queryNotasDeFornecedores.ToLookup(n => n.IdMovimento);

                foreach (var movimento in movimentos.Movimentos)
                {
                    // A movement with no matching notes gets null rather than an empty list, so
                    // readers must check for null.
                    movimento.NotasDeFornecedores = lookup.Contains(movimento.IdMovimento) ? lookup[movimento.IdMovimento].ToList() : null;
                }
            }

            public void CarregaNotasDeSaida(IQueryable<MovimentosDeRebanhoDTO.NotaFiscalVinculada> queryNotasDeSaida)
            {
                var lookup = queryNotasDeSaida.ToLookup(n => n.IdMovimento);

                foreach (var movimento in movimentos.Movimentos)
                {
                    // As with supplier notes, movements without exit notes get null.
                    movimento.NotasDeSaida = lookup.Contains(movimento.IdMovimento) ? lookup[movimento.IdMovimento].ToList() : null;
                }
            }
        }
    }
}
