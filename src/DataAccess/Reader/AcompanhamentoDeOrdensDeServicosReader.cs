/*
 * Builds the service-order follow-up report. It filters the orders from QueryOrdens by the
 * filter's crop year, harvest, farms, operations and crops, leaving out cancelled orders. It then
 * labels each order with a condition taken from its status and final execution date and sorts the
 * orders by that label. Finally it puts a group summary row before each run of equal labels and
 * adds a grand total row at the end. Consulta runs these steps in a fixed order: grouping needs
 * the sort to have put equal conditions next to each other, and the total needs the group rows to
 * exist already.
 */
using DataAccess.Repository;
using DataTransfer.DTO;
using Domain.dto;
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;

namespace DataAccess.Reader
{
    public partial class AcompanhamentoDeOrdensDeServicosReader : BasicReader
    {
        public AcompanhamentoDeOrdensDeServicosDTO Consulta(FiltroDeAcompanhamentoDeOrdensDeServicosDTO filtro)
        {
            AcompanhamentoDeOrdensDeServicosDTO relatorio = new AcompanhamentoDeOrdensDeServicosDTO();
            relatorio.UnidadeDeArea = new ParametroDeSistemaRepository().ValorDeParametro("UNIDADE_DE_AREA");
            // ToList runs the query, so the later steps work on objects in memory and change them
            // there.
            relatorio.Ordens = recuperaOrdens(filtro).ToList();
            atribuiCondicao(relatorio.Ordens);
            // Days are written as three digits in the label, so the text order of overdue labels
            // matches their numeric order up to 999 days.
            relatorio.Ordens = relatorio.Ordens.OrderBy(o => o.Condicao).ToList();
            montaSumariosDeGrupo(relatorio);
            montaSumarioGeral(relatorio);
            relatorio.Normaliza();
            return relatorio;
        }

        private IQueryable<AcompanhamentoDeOrdensDeServicosDTO.Ordem> recuperaOrdens(FiltroDeAcompanhamentoDeOrdensDeServicosDTO filtro)
        {
            IQueryable<AcompanhamentoDeOrdensDeServicosDTO.Ordem> ordens = QueryOrdens;
            ordens = ordens.Where(o => o.IdAnoAgricola == filtro.IdAnoAgricola);
            ordens = ordens.Where(o => o.Safra == filtro.Safra);
            ordens = ordens.Where(o => o.Situacao != "Cancelada");
            // An order is kept only if its farm, its operation and its crop are each among the ids
            // selected in the filter.
            ordens = ordens.Where(o => filtro.Fazendas.SelectedIds().Contains(o.IdFazenda));
            ordens = ordens.Where(o => filtro.Operacoes.SelectedIds().Contains(o.IdOperacaoAgricola));
            ordens = ordens.Where(o => filtro.Culturas.SelectedIds().Contains(o.IdCultura));
            return ordens;
        }

        private void atribuiCondicao(IEnumerable<AcompanhamentoDeOrdensDeServicosDTO.Ordem> ordens)
        {
            foreach (AcompanhamentoDeOrdensDeServicosDTO.Ordem ordem in ordens)
            {
                if (ordem.Situacao == "Encerrada")
                {
                    ordem.Condicao = "ENCERRADAS";
                    continue;
                }
            
                // Orders that are not closed must have DataExecucaoFinal set, because Value throws
                // on a null date.
                TimeSpan diferenca = DateTime.Today.Subtract(ordem.DataExecucaoFinal.Value);
                int dias = diferenca.Days;
                // Example: a final date three days before today gives dias = 3 and the label
                // "VENCIDAS A 003 DIAS". A date of tomorrow gives -1, which counts as a future due
                // date.
                if (dias < 0)
                    ordem.Condicao = "VENCIMENTO FUTURO";
                else if (dias == 0)
                    ordem.Condicao = "VENCIMENTO HOJE";
                else
                    ordem.Condicao = String.Format("VENCIDAS A {0:000} DIAS",dias);
            }
        }

        private void montaSumariosDeGrupo(AcompanhamentoDeOrdensDeServicosDTO relatorio)
        {
            var ordens = relatorio.Ordens;
            relatorio.Ordens = new List<AcompanhamentoDeOrdensDeServicosDTO.Ordem>();
            // A blank Ordem acts as the starting sentinel, so the first order opens a new group.
            AcompanhamentoDeOrdensDeServicosDTO.Ordem sumario = new AcompanhamentoDeOrdensDeServicosDTO.Ordem();
            foreach (AcompanhamentoDeOrdensDeServicosDTO.Ordem ordem in ordens)
            {
                // Every order has a non-null Condicao at this point, because atribuiCondicao sets
                // one for each order.
                if (!ordem.Condicao.Equals(sumario.Condicao))
                {
                    sumario = new AcompanhamentoDeOrdensDeServicosDTO.Ordem();
                    sumario.IsGroupSummary = true;
                    sumario.IsCollapsed = true;
                    sumario.DescricaoDaSituacao = ordem.Condicao;
                    sumario.Condicao = ordem.Condicao;
                    sumario.AreaTotal = 0.0M;
                    sumario.QuantidadeDeLavouras = 0;
                    relatorio.Ordens.Add(sumario);
                }
                // The totals add into the group row that is already in the list, so that row shows
                // its final sums once its run ends.
                sumario.AreaTotal += ordem.AreaTotal;
                sumario.QuantidadeDeLavouras += ordem.QuantidadeDeLavouras;
                relatorio.Ordens.Add(ordem);
            }
        }

        private void montaSumarioGeral(AcompanhamentoDeOrdensDeServicosDTO relatorio)
        {
            AcompanhamentoDeOrdensDeServicosDTO.Ordem sumario = new AcompanhamentoDeOrdensDeServicosDTO.Ordem()
            {
                DescricaoDaSituacao = "TOTAL",
                IsSummary = true,
                AreaTotal = 0.0M,
                QuantidadeDeLavouras = 0
            };
            // The total is added before the sums are taken. Filtering on IsGroupSummary leaves out
            // detail rows and this total row, so no amount is counted twice.
            relatorio.Ordens.Add(sumario);
            sumario.AreaTotal = relatorio.Ordens.Where(o => o.IsGroupSummary).Sum(o => o.AreaTotal);
            sumario.QuantidadeDeLavouras = relatorio.Ordens.Where(o => o.IsGroupSummary).Sum(o => o.QuantidadeDeLavouras);

        }
    }
}
