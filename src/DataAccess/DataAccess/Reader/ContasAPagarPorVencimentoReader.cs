/*
 * Produces the payables-by-due-date report. MontaFiltroDefault prepares a filter listing the
 * allowed companies and the parent business units. MontaRelatorio runs the report on a new reader
 * instance that keeps the filter and the report in fields. The steps must run in order: detail
 * rows first, then group subtotals that rebuild Details, then a grand total that reads those
 * subtotals.
 */
using System;
using System.ComponentModel;
using System.Data.Linq.SqlClient;
using System.Linq;
using Constants;
using DataTransfer.DTO;
using static DataTransfer.DTO.ContasAPagarPorVencimentoDTO;
using Domain.dto;
using DataTransfer;
using Domain.selectable;
using Domain.interfaces;
using Domain.ContabilidadeGerencial;
using Domain;
using DataAccess.Context;

namespace DataAccess.Reader
{
    public partial class ContasAPagarPorVencimentoReader
    {
        private FiltroDeContasAPagarPorVencimentoDTO filtro;
        private ContasAPagarPorVencimentoDTO relatorio;
        private readonly IRepositorio repositorio = new Repositorio();

        public FiltroDeContasAPagarPorVencimentoDTO MontaFiltroDefault()
        {
            // Companies are sorted by name, so the selectable list shows them alphabetically.
            var empresas = repositorio.Empresas.ListaEmpresasPermitidas().OrderBy(e => e.Nome);
            repositorio.Associa(empresas);
            var selectablesEmpre = empresas.Select(e => e.AsEmpresaDTO);
            // The dates are preset to the first day of the current year and today, while
            // HasDataInicial and HasDataFinal start as false.
            return new FiltroDeContasAPagarPorVencimentoDTO
            {
                DataInicial = new DateTime(DateTime.Today.Year, 1, 1),
                DataFinal = DateTime.Today,
                HasDataInicial = false,
                HasDataFinal = false,
                WithPrevisoes = true,
                AnyUnidadeDeNegocio = true,
                Empresas = new SelectableListFactory().Cria(selectablesEmpre),
                UnidadesDeNegocio = new SelectableListFactory().Cria(new UnidadeDeNegocioReader().ListaUnidadesMae())
            };
        }

        public ContasAPagarPorVencimentoDTO MontaRelatorio(FiltroDeContasAPagarPorVencimentoDTO pFiltro)
        {
            // A separate instance carries filtro and relatorio, so this call leaves the fields of
            // the instance it was called on untouched.
            var relatorio = new ContasAPagarPorVencimentoReader
            {
                filtro = pFiltro,
                relatorio = new ContasAPagarPorVencimentoDTO
                {
                    Details = new BindingList<Item>()
                }
            };

            relatorio.montaDetalhes();

            relatorio.montaSumariosDosGrupos();
            relatorio.montaSumarioGeral();

            return relatorio.relatorio;
        }
        /// <summary>
        /// Rebuilds Details by putting a subtotal row before each run of rows that share a due
        /// date. Only adjacent rows are grouped, so the rows must already be ordered by due date.
        /// Example: due dates A, A, B with values 10, 20, 5 become [A subtotal 30, 10, 20, B
        /// subtotal 5, 5].
        /// </summary>
        void montaSumariosDosGrupos()
        {
            var detalhes = relatorio.Details;

            relatorio.Details = new BindingList<Item>();

            Item itemConsolidador = new Item();
            foreach (Item detail in detalhes)
            {
                if (!detail.DataVencimento.Equals(itemConsolidador.DataVencimento))
                {
                    itemConsolidador = new Item();

                    itemConsolidador.IsGroupSummary = true;
                    itemConsolidador.IsCollapsed = true;
                    // A detail with no due date gives its subtotal an empty caption.
                    itemConsolidador.Caption = detail.DataVencimento == null ? string.Empty : detail.DataVencimento.Value.ToString("dd/MM/yyyy");
                    itemConsolidador.DataVencimento = detail.DataVencimento;
                    itemConsolidador.Valor = decimal.Zero;

                    relatorio.Details.Add(itemConsolidador);
                }

                itemConsolidador.Valor += detail.Valor;

                relatorio.Details.Add(detail);
            }
        }

        void montaSumarioGeral()
        {
            var consolidadorGeral = new Item
            {
                Caption = "TOTAL",
                IsSummary = true,
                Valor = decimal.Zero,
            };

            relatorio.Details.Add(consolidadorGeral);

            // Only IsGroupSummary rows are summed, so detail values are not counted twice and the
            // TOTAL row, flagged IsSummary, is left out. Subtotals of 30 and 5 give 35.
            consolidadorGeral.Valor = relatorio.Details.Where(detail => detail.IsGroupSummary).Select(detail => detail.Valor).Sum();
        }
    }
}
