/*
 * Builds a depreciation report: it loads the report items for the permitted companies, then adds
 * to each item the sum of its depreciation movements up to a cut-off. The cut-off is either the
 * end date of an agricultural year or a reference date, chosen by the filter's frequency. Results
 * gather in one report object that this reader keeps as a field.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using Constants.VO;
using DataAccess.Context;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.interfaces;

namespace DataAccess.Reader {
    public partial class DepreciacoesReader : BasicReader {

        private readonly IRepositorio repositorio = new Repositorio();
        /// <summary>
        /// One instance per reader, so each call replaces Itens on the same object and returns it
        /// again.
        /// </summary>
        private readonly DepreciacoesDTO relatorio = new DepreciacoesDTO();

        public DepreciacoesDTO ListaDepreciacoes(FiltroDepreciacoesDTO filtro) {
            var idsEmpresa = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();
            var queryRelatorio = recuperaItens(idsEmpresa, filtro);
            // Annual frequency needs IdAnoAgricola and any other frequency needs DataDeReferencia,
            // since reading Value on an empty nullable throws.
            var queryDepreciacoesAcumuladas = filtro.IsFrequenciaAnual
                ? recuperaDepreciacoesAcumuladas(filtro.IdAnoAgricola.Value)
                : recuperaDepreciacoesAcumuladas(filtro.DataDeReferencia.Value);

            relatorio.Itens = queryRelatorio.ToList();
            // Must run after Itens is filled, because it writes into those items.
            carregaDepreciacoesAcumuladas(queryDepreciacoesAcumuladas);

            return relatorio;
        }

        private IQueryable<DepreciacaoAcumulada> recuperaDepreciacoesAcumuladas(int idAnoAgricola) {
            var idTipo = TipoDeMovimentoDeImobilizadoVO.Depreciacao.Id;
            var anoAgricola = repositorio.AnosAgricolas.ConsultaAno(idAnoAgricola);
            var queryMovimentacoes = Db.GetTable<MovimentoDeImobilizadoEntity>();
            var queryAnosAgricolas = Db.GetTable<AnoAgricolaEntity>();

            var queryResultado = queryMovimentacoes
                .Join(queryAnosAgricolas, movimento => movimento.IdAnoAgricola, ano => ano.Id, (movimento, ano) => new {movimento, ano})
                .Where(sql => sql.movimento.IdTipo == idTipo && sql.ano.DataFinal <= anoAgricola.DataFinal)
                .GroupBy(sql => sql.movimento.IdItem, sql => sql.movimento)
                .Select(grupo => new DepreciacaoAcumulada {IdItem = grupo.Key, Valor = grupo.Sum(m => m.Valor)});

            return queryResultado;
        }

        private IQueryable<DepreciacaoAcumulada> recuperaDepreciacoesAcumuladas(DateTime dataDeReferencia) {
            var idTipo = TipoDeMovimentoDeImobilizadoVO.Depreciacao.Id;
            var queryMovimentacoes = Db.GetTable<MovimentoDeImobilizadoEntity>()
                .Where(movimento => movimento.IdTipo == idTipo && movimento.DataDeReferencia <= dataDeReferencia);

            var queryResultado = queryMovimentacoes.GroupBy(movimento => movimento.IdItem)
                .Select(grupo => new DepreciacaoAcumulada {IdItem = grupo.Key, Valor = grupo.Sum(m => m.Valor)});

            return queryResultado;
        }

        private void carregaDepreciacoesAcumuladas(IEnumerable<DepreciacaoAcumulada> queryDepreciacoesAcumuladas) {
            // Grouping makes item ids unique, so building the dictionary has no duplicate keys.
            var dicionarioDepreciacoesAcumuladas = queryDepreciacoesAcumuladas.ToDictionary(d => d.IdItem);

            foreach (var depreciacao in relatorio.Itens) {
                // Items with no depreciation movement keep their current accumulated value.
                if (!dicionarioDepreciacoesAcumuladas.ContainsKey(depreciacao.IdItem)) continue;

                var depreciacaoAcumulada = dicionarioDepreciacoesAcumuladas[depreciacao.IdItem];
                depreciacao.ValorContabilizadoAcumulado = depreciacaoAcumulada.Valor;
            }
        }

        private class DepreciacaoAcumulada {
            public int IdItem { get; set; }
            public decimal Valor { get; set; }
        }
    }
}
