/*
 * Projects every row of the supplier-invoice item view onto a proxy, with no filter or order. It
 * carries the note, company, supplier, item id, quantity and values.
 */
using System.Linq;
using DataAccess.DBView;
using DataTransfer.Proxy;

namespace DataAccess.Reader
{
    public partial class ItensDeNotasFiscaisDeFornecedoresReader
    {
        private IQueryable<ItemDeNotaFiscalDeFornecedorProxy> QueryItensProxy =>
            Db.GetTable<ItemDeNotaFiscalDeFornecedorDBView>().Select(i => new ItemDeNotaFiscalDeFornecedorProxy
            {
                IdNota = i.NotaId,
                IdItem = i.ItemId,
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
