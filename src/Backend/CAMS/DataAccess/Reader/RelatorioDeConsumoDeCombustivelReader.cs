/*
 * Builds a fuel consumption report for fixed-asset items over a date range. ConsultaRelatorio gets
 * the asset rows from QueryItensDoImobilizado and three per-asset totals from internal fuelings,
 * external fuelings and service-order entries. MontarListaDeItensDoImobilizado then merges the
 * totals into the asset rows by IdItemDeImobilizado. It sums quantity and value and widens the
 * odometer or hour-meter range so it runs from the lowest positive start reading to the highest
 * end reading.
 */
using DataAccess.Entity;
using DataAccess.Repository;
using DataTransfer.DTO;
using Domain.entity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Reader
{
    public partial class RelatorioDeConsumoDeCombustivelReader : BasicReader
    {
        /// <summary>
        /// Both dates are passed unchanged to each source query, and each query treats its range as
        /// inclusive at both ends.
        /// </summary>
        public List<ConsumoDeCombustivelDTO> ConsultaRelatorio(DateTime dataInicial, DateTime dataFinal)
        {
            var queryItensDoImobilizado = QueryItensDoImobilizado();
            var queryAbastecimentosInternos = QueryAbastecimentosInternos(dataInicial, dataFinal);
            var queryAbastecimentosExternos = QueryAbastecimentosExternos(dataInicial, dataFinal);
            var queryAbastecimentosDeOrdensDeServicos = QueryAbastecimentosDeOrdensDeServicos(dataInicial, dataFinal);

            return MontarListaDeItensDoImobilizado(queryItensDoImobilizado, queryAbastecimentosInternos, queryAbastecimentosExternos, queryAbastecimentosDeOrdensDeServicos);
        }

        /// <summary>
        /// Returns only the assets that have at least one source entry, in the order
        /// QueryItensDoImobilizado gave them. The DTOs from that query are changed in place and
        /// returned; they are not copied.
        /// </summary>
        private List<ConsumoDeCombustivelDTO> MontarListaDeItensDoImobilizado(IQueryable<ConsumoDeCombustivelDTO> queryItensDoImobilizado, IEnumerable<Acumulado> queryAbastecimentosInternos, IEnumerable<Acumulado> queryAbastecimentosExternos, IEnumerable<Acumulado> queryAbastecimentosDeOrdensDeServicos)
        {
            var itensDoImobilizado = queryItensDoImobilizado.ToList();

            // ToDictionary throws on a duplicate key. The two sources shown here group by asset
            // id, so each of their keys appears once.
            var dicionarioInternos = queryAbastecimentosInternos.ToDictionary(a => a.IdItemDeImobilizado);
            var dicionarioExternos = queryAbastecimentosExternos.ToDictionary(a => a.IdItemDeImobilizado);
            var dicionarioOS = queryAbastecimentosDeOrdensDeServicos.ToDictionary(a => a.IdItemDeImobilizado);

            List<ConsumoDeCombustivelDTO> retorno = new List<ConsumoDeCombustivelDTO>();
            foreach (var item in itensDoImobilizado)
            {
                var internos = dicionarioInternos.ContainsKey(item.IdItemDeImobilizado) ? dicionarioInternos[item.IdItemDeImobilizado] : null;
                var externos = dicionarioExternos.ContainsKey(item.IdItemDeImobilizado) ? dicionarioExternos[item.IdItemDeImobilizado] : null;
                var os = dicionarioOS.ContainsKey(item.IdItemDeImobilizado) ? dicionarioOS[item.IdItemDeImobilizado] : null;

                if (internos == null && externos == null && os == null)
                    continue;

                retorno.Add(item);

                // Internal fuelings are applied first and overwrite the readings, with null
                // becoming 0. The external and service-order blocks after it only narrow or widen
                // that range.
                if (internos != null)
                {
                    // The += adds to whatever Consumo and ValorTotalConsumo the asset row already
                    // carried from its own query.
                    item.Consumo += internos.Consumo;
                    item.ValorTotalConsumo += internos.ValorTotalConsumo;
                    item.HorimetroOdometroInicial = internos.HorimetroOdometroInicial ?? 0;
                    item.HorimetroOdometroFinal = internos.HorimetroOdometroFinal ?? 0;
                }

                if (externos != null)
                {
                    item.Consumo += externos.Consumo;
                    item.ValorTotalConsumo += externos.ValorTotalConsumo;
                    // A lifted comparison on a null reading is false, so a null or zero external
                    // start never replaces the current one. It is taken when the current start is
                    // null or 0, or when it is lower. Example: internal range 1200–1500 and
                    // external range 1100–1450 give 1100–1500.
                    if (externos.HorimetroOdometroInicial > 0 && (!(item.HorimetroOdometroInicial > 0) || externos.HorimetroOdometroInicial < item.HorimetroOdometroInicial))
                        item.HorimetroOdometroInicial = externos.HorimetroOdometroInicial ?? 0;
                    // The end reading only moves upward. A null external end leaves the current
                    // value as it is.
                    if (externos.HorimetroOdometroFinal > (item.HorimetroOdometroFinal ?? 0))
                        item.HorimetroOdometroFinal = externos.HorimetroOdometroFinal ?? 0;
                }

                if (os != null)
                {
                    item.Consumo += os.Consumo;
                    item.ValorTotalConsumo += os.ValorTotalConsumo;
                    // Uses the same merge rule as the external block. Service-order readings can
                    // therefore lower the start or raise the end set by the other two sources.
                    if (os.HorimetroOdometroInicial > 0 && (!(item.HorimetroOdometroInicial > 0) || os.HorimetroOdometroInicial < item.HorimetroOdometroInicial))
                        item.HorimetroOdometroInicial = os.HorimetroOdometroInicial ?? 0;
                    if (os.HorimetroOdometroFinal > (item.HorimetroOdometroFinal ?? 0))
                        item.HorimetroOdometroFinal = os.HorimetroOdometroFinal ?? 0;
                }
            }

            return retorno;
        }

        private IEnumerable<Acumulado> QueryAbastecimentosInternos(DateTime dataInicial, DateTime dataFinal)
        {
            // Inner-joins each fueling to the stock movements tagged with its origin name and id.
            // A fueling with no matching movement drops out of the report, and the movement
            // supplies the monetary value.
            var abastecimentoEntity = Db.GetTable<AbastecimentoDeCombustivelEntity>();
            var movimentoDeEstoqueEntity = Db.GetTable<MovimentoDeEstoque>();

            var queryAbastecimentosInternos = abastecimentoEntity
                .Join(
                movimentoDeEstoqueEntity,
                abastecimento => new { Origem = "AbastecimentoDeCombustivel", IdOrigem = abastecimento.Id },
                movimento => new { movimento.Origem, movimento.IdOrigem },
                (abastecimento, movimento) => new { abastecimento, movimento }
                )
                .Where(h => h.abastecimento.DataReferencia >= dataInicial && h.abastecimento.DataReferencia <= dataFinal)
                .GroupBy(h => h.abastecimento.IdItemDeImobilizado, h => new
                {
                    h.abastecimento.IdItemDeImobilizado,
                    h.abastecimento.HorimetroOdometro,
                    h.abastecimento.Quantidade,
                    h.movimento.Valor
                })
                .Select(grupo =>  new Acumulado
                {
                    IdItemDeImobilizado = grupo.Key.Value,
                    Consumo = grupo.Sum(a => a.Quantidade),
                    ValorTotalConsumo = grupo.Sum(a => a.Valor),
                    HorimetroOdometroInicial = (int?)grupo.Where(a => a.HorimetroOdometro > 0).Min(a => a.HorimetroOdometro),
                    HorimetroOdometroFinal = (int?)grupo.Where(a => a.HorimetroOdometro > 0).Max(a => a.HorimetroOdometro)
                });

            // Materialised here so that the merge step works on in-memory results.
            return queryAbastecimentosInternos.ToList();
        }

        private IEnumerable<Acumulado> QueryAbastecimentosDeOrdensDeServicos(DateTime dataInicial, DateTime dataFinal)
        {
            var apontamentoDeOrdemDeServicoEntity = Db.GetTable<ApontamentoDeOrdemDeServicoEntity>();
            var movimentoDeEstoqueEntity = Db.GetTable<MovimentoDeEstoque>();

            // Joins the same way as the internal query, but uses the service-order origin tag.
            var queryAbastecimentosInternos = apontamentoDeOrdemDeServicoEntity
                .Join(
                movimentoDeEstoqueEntity,
                apontamento => new { Origem = "Apontamento de OS", IdOrigem = apontamento.Id },
                movimento => new { movimento.Origem, movimento.IdOrigem },
                (apontamento, movimento) => new { apontamento, movimento }
                )
                .Where(h => h.apontamento.DataEHoraTermino != null &&
                h.apontamento.QuantidadeDeCombustivel != null &&
                h.apontamento.QuantidadeDeCombustivel.Value > 0 &&
                h.apontamento.HorimetroFinal != null &&
                h.apontamento.DataEHoraTermino.Value.Date >= dataInicial &&
                h.apontamento.DataEHoraTermino.Value.Date <= dataFinal)
                .GroupBy(h => h.apontamento.IdMaquina, h => new
                {
                    h.apontamento.IdMaquina,
                    h.apontamento.HorimetroFinal,
                    h.apontamento.QuantidadeDeCombustivel,
                    h.movimento.Valor
                })
                .Select(grupo => new Acumulado
                {
                    IdItemDeImobilizado = grupo.Key.Value,
                    Consumo = grupo.Sum(a => a.QuantidadeDeCombustivel.Value),
                    ValorTotalConsumo = grupo.Sum(a => a.Valor),
                    HorimetroOdometroInicial = (int?)grupo.Where(a => a.HorimetroFinal > 0).Min(a => (int)a.HorimetroFinal.Value),
                    HorimetroOdometroFinal = (int?)grupo.Where(a => a.HorimetroFinal > 0).Max(a => (int)a.HorimetroFinal.Value)
                });

            return queryAbastecimentosInternos.ToList();
        }

        /// <summary>
        /// Holds one source's totals for a single asset. Null readings mean the source had no
        /// positive reading for that asset.
        /// </summary>
        private class Acumulado
        {
            public int IdItemDeImobilizado { get; set; }
            public decimal Consumo { get; set; }
            public decimal ValorTotalConsumo { get; set; }
            public int? HorimetroOdometroInicial { get; set; }
            public int? HorimetroOdometroFinal { get; set; }
        }
    }
}
