/*
 * Builds a combined payables-and-receivables report for the given companies. It loads both kinds
 * of entries and merges them into one list sorted by due date. It then appends a final balance row
 * holding the column totals. Foreign-currency totals are filled only when the entries use at most
 * two distinct currency names.
 */
using Constants.Enum;
using DataAccess.Connection;
using DataTransfer.DTO;
using DataTransfer.Filtro;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace DataAccess.Reader
{
    public partial class RelatorioDeContasAPagarEReceberReader : BasicReader
    {
        public RelatorioDeContasAPagareReceberDTO MontaRelatorio(List<int> idsEmpresas)
        {
            RelatorioDeContasAPagareReceberDTO relatorio = new RelatorioDeContasAPagareReceberDTO();
            List<RelatorioDeContasAPagareReceberDTO.Item> contasAPagar = carregaContasAPagar(idsEmpresas);
            List<RelatorioDeContasAPagareReceberDTO.Item> contasAReceber = carregaContasAReceber(idsEmpresas);
            // The merge must run before calculaTotais, which reads relatorio.Itens and appends the
            // totals row to it.
            juntaContasAPagarEReceber(relatorio, contasAPagar, contasAReceber);
            calculaTotais(relatorio);
            return relatorio;
        }

        private void juntaContasAPagarEReceber(RelatorioDeContasAPagareReceberDTO relatorio, List<RelatorioDeContasAPagareReceberDTO.Item> contasAPagar, List<RelatorioDeContasAPagareReceberDTO.Item> contasAReceber)
        {
            // Union, unlike Concat, drops entries that compare equal under the Item type's
            // equality.
            List<RelatorioDeContasAPagareReceberDTO.Item> todas = contasAPagar.Union(contasAReceber).ToList();
            // Sorts by due date, then by supplier name within the same date.
            todas = todas.OrderBy(i => i.DataVencimento).ThenBy(i => i.NomeFornecedor).ToList();
            relatorio.Itens = new BindingList<RelatorioDeContasAPagareReceberDTO.Item>(todas);
        }

        private void calculaTotais(RelatorioDeContasAPagareReceberDTO relatorio)
        {
            RelatorioDeContasAPagareReceberDTO.Item totaisDoReal = new RelatorioDeContasAPagareReceberDTO.Item();
            totaisDoReal.IsSaldo = true;
            totaisDoReal.ValorPagar = relatorio.Itens.Sum(c => c.ValorPagar);
            totaisDoReal.ValorReceber = relatorio.Itens.Sum(c => c.ValorReceber);

            // Distinct currency names are counted over the sorted entries; a null name counts as
            // one value.
            int quantidadeDeMoedas = relatorio.Itens.Select(i => i.NomeDaMoeda).Distinct().Count();
            
            // With names A and B the count is 2 and foreign totals are summed; adding C makes it 3
            // and leaves them at their default.
            if (quantidadeDeMoedas <= 2)
            {
                totaisDoReal.ValorPagarEmMoedaEstrangeira = relatorio.Itens.Sum(c => c.ValorPagarEmMoedaEstrangeira);
                totaisDoReal.ValorReceberEmMoedaEstrangeira = relatorio.Itens.Sum(c => c.ValorReceberEmMoedaEstrangeira);
            }

            // Appended after sorting so the IsSaldo row stays last.
            relatorio.Itens.Add(totaisDoReal);
        }
    }
}
