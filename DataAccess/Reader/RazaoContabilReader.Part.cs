/*
 * Loads the ledger lines of one account into the report object razao, using the class's filtro
 * field. Partidas are joined to their lançamento, filtered, ordered and mapped to detail rows,
 * which are then slotted into razao.Detalhes ahead of its last entry.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class RazaoContabilReader
    {
        /// <summary>Uma linha por partida da conta no período, empresas, centros, unidades e anos agrícolas do filtro, em ordem de data,
        /// entre o saldo inicial e o saldo final.</summary>
        private void carregaDetalhes()
        {
            var f = filtro;
            // A null list of cost centers, business units or years is treated like an empty one,
            // and an empty list means no filter on that dimension.
            var cdcs = f.IdsCentrosDeCustos ?? new System.Collections.Generic.List<int>();
            var udns = f.IdsUnidadesDeNegocios ?? new System.Collections.Generic.List<int>();
            var anos = f.IdsAnosAgricolas ?? new System.Collections.Generic.List<int>();
            // When a cost-center or unit list is given, partidas with no cost center or unit are
            // excluded. The year filter applies to the lançamento, not to the partida. Previsions
            // are kept only when IncluirPrevisoes is set. Ordering by date, then lançamento, then
            // partida id keeps the order stable within a day.
            var detalhes = (from p in Db.GetTable<PartidaContabil>()
                            join l in Db.GetTable<LancamentoContabilEntity>() on p.IdLancamento equals l.Id
                            where f.IdsEmpresas.Contains(p.IdEmpresa) && p.IdContaContabil == f.IdContaContabil
                                  && (!f.ConsiderarDataInicial || p.DataReferencia >= f.DataInicial)
                                  && (!f.ConsiderarDataFinal || p.DataReferencia <= f.DataFinal)
                                  && (cdcs.Count == 0 || (p.IdCentroDeCusto != null && cdcs.Contains(p.IdCentroDeCusto.Value)))
                                  && (udns.Count == 0 || (p.IdUnidadeDeNegocio != null && udns.Contains(p.IdUnidadeDeNegocio.Value)))
                                  && (anos.Count == 0 || anos.Contains(l.IdAnoAgricola))
                                  && (f.IncluirPrevisoes || !p.IsPrevisao)
                            orderby p.DataReferencia, p.IdLancamento, p.Id
                            select new RazaoContabilDTO.Detail
                            {
                                // The partida's own Historico takes precedence over the
                                // lançamento's. Natureza is compared to literal strings, so a
                                // partida whose Natureza is neither value shows 0 on both sides.
                                DataReferencia = p.DataReferencia, IdLancamento = p.IdLancamento, NumeroDocumento = l.NumeroDocumento,
                                Descricao = p.Historico ?? l.Historico,
                                ValorDebito = p.Natureza == "DEBITO" ? p.Valor : 0m, ValorCredito = p.Natureza == "CREDITO" ? p.Valor : 0m
                            }).ToList();
            // Inserting at Count - 1 needs Detalhes to hold at least one entry: with Count 0 the
            // index would be -1 and InsertRange throws. With two entries present, the new lines
            // start at index 1.
            razao.Detalhes.InsertRange(razao.Detalhes.Count - 1, detalhes);
        }
    }
}
