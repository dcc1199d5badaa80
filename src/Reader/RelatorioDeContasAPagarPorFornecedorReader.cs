/*
 * Builds a payables-by-supplier report as one flat list of rows. montaDetalhes fills the detail
 * rows first. montaSumariosDosGrupos then rebuilds the list with a subtotal row before each run of
 * same-supplier details. montaSumarioGeral appends a TOTAL row summed from those subtotals, so the
 * three steps must run in this order.
 */
using Constants.Enum;
using DataTransfer.DTO;
using DataTransfer.Filtro;
using System;
using System.ComponentModel;
using System.Linq;

namespace DataAccess.Reader
{
    public partial class RelatorioDeContasAPagarPorFornecedorReader
    {
        public ContasAPagarPorFornecedorDTO MontaRelatorio(bool previsao, bool titulo)
        {
            ContasAPagarPorFornecedorDTO relatorio = new ContasAPagarPorFornecedorDTO();
            relatorio.Details = new BindingList<ContasAPagarPorFornecedorDetailDTO>();
            montaDetalhes(relatorio, previsao, titulo);
            montaSumariosDosGrupos(relatorio);
            montaSumarioGeral(relatorio);
            return relatorio;
        }

        private void montaSumariosDosGrupos(ContasAPagarPorFornecedorDTO relatorio)
        {
            // Keeps the filled details and replaces the list, so summaries and details are
            // re-added in display order.
            BindingList<ContasAPagarPorFornecedorDetailDTO> details = relatorio.Details;
            relatorio.Details = new BindingList<ContasAPagarPorFornecedorDetailDTO>();
            // This placeholder is never added to the list; it only serves as the previous group
            // for the first comparison.
            ContasAPagarPorFornecedorDetailDTO groupSummary = new ContasAPagarPorFornecedorDetailDTO();
            foreach (ContasAPagarPorFornecedorDetailDTO detail in details)
            {
                // Groups by adjacency, so details must arrive ordered by supplier. A null
                // NomeDoFornecedor throws here, since Equals is called on it.
                if (!detail.NomeDoFornecedor.Equals(groupSummary.NomeDoFornecedor))
                {
                    groupSummary = new ContasAPagarPorFornecedorDetailDTO();
                    groupSummary.IsGroupSummary = true;
                    groupSummary.IsCollapsed = true;
                    groupSummary.Caption = detail.NomeDoFornecedor;
                    groupSummary.IdFornecedor = detail.IdFornecedor;
                    groupSummary.NomeDoFornecedor = detail.NomeDoFornecedor;
                    groupSummary.Valor = Decimal.Zero;
                    relatorio.Details.Add(groupSummary);
                }
                // The summary is already in the list and is updated through its reference; details
                // of 100 and 50 give a subtotal of 150.
                groupSummary.Valor += detail.Valor;
                relatorio.Details.Add(detail);
            }
        }

        private void montaSumarioGeral(ContasAPagarPorFornecedorDTO relatorio)
        {
            ContasAPagarPorFornecedorDetailDTO summary = new ContasAPagarPorFornecedorDetailDTO { Caption = "TOTAL", IsSummary = true, Valor = Decimal.Zero };
            relatorio.Details.Add(summary);
            // Only group summaries are summed, so each detail counts once through its supplier
            // subtotal; subtotals of 150 and 80 give a TOTAL of 230.
            summary.Valor = relatorio.Details.Where(detail => detail.IsGroupSummary).Select(detail => detail.Valor).Sum();
        }
    }
}
