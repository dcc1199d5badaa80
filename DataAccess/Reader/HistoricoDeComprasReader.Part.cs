/*
 * Reads the permitted companies' supplier-invoice items that match the optional filters: item,
 * supplier, and an inclusive range of entry days.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.DBView;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class HistoricoDeComprasReader
    {
        /// <summary>The supplier-invoice items of the permitted companies that the filter selects, newest purchase first.</summary>
        private IQueryable<HistoricoDeComprasDTO.Item> recuperaItens(FiltroDoHistoricoDeComprasDTO filtro, List<int> idsEmpresasPermitidas)
        {
            // Items whose note has no company are dropped first, because Contains reads
            // NotaIdEmpresa.Value.
            var query = Db.GetTable<ItemDeNotaFiscalDeFornecedorDBView>()
                .Where(i => i.NotaIdEmpresa != null && idsEmpresasPermitidas.Contains(i.NotaIdEmpresa.Value));
            // Each filter is optional: when a value is null, that condition is not added at all.
            if (filtro.IdItemDeEstoque != null) query = query.Where(i => i.ItemIdItem == filtro.IdItemDeEstoque);
            if (filtro.IdFornecedor != null) query = query.Where(i => i.NotaIdFornecedor == filtro.IdFornecedor);
            // Only the date part of DataInicial counts, so an item entered at any hour of the
            // first day qualifies.
            if (filtro.DataInicial != null) query = query.Where(i => i.NotaDataDeEntrada >= filtro.DataInicial.Value.Date);
            // The end is exclusive at the next midnight. For example, a DataFinal of 10 March at
            // 15:00 becomes "before 11 March 00:00", which keeps the whole of 10 March.
            if (filtro.DataFinal != null) query = query.Where(i => i.NotaDataDeEntrada < filtro.DataFinal.Value.Date.AddDays(1));

            // Newest entry date first; within a date, the higher note id comes first; within a
            // note, items are in id order.
            return query.OrderByDescending(i => i.NotaDataDeEntrada).ThenByDescending(i => i.NotaId).ThenBy(i => i.ItemId)
                .Select(i => new HistoricoDeComprasDTO.Item
                {
                    IdNota = i.NotaId,
                    DataDeEntrada = i.NotaDataDeEntrada,
                    NumeroNotaFiscal = i.NotaNumeroNotaFiscal,
                    SerieNotaFiscal = i.NotaSerieNotaFiscal,
                    IdEmpresa = i.NotaIdEmpresa,
                    NomeDaEmpresa = i.NotaNomeDaEmpresa,
                    IdFornecedor = i.NotaIdFornecedor,
                    NomeDoFornecedor = i.NotaNomeDoFornecedor,
                    IdItemDeEstoque = i.ItemIdItem,
                    Quantidade = i.ItemQuantidade,
                    ValorUnitario = i.ItemValorUnitario,
                    ValorLiquido = i.ItemValorLiquido
                });
        }
    }
}
