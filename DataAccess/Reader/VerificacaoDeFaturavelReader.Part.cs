using System.Collections.Generic;
using System.Linq;
using DataAccess.DBView;

namespace DataAccess.Reader
{
    public partial class VerificacaoDeFaturavelReader
    {
        /// <summary>The items of the supplier invoices bought for the billable's service order (the item's order number is the
        /// order's number and its client the billable's), each with the invoice's PDF, XML and RSE files and the count of the
        /// justifications for their absence.</summary>
        IEnumerable<ItemDeNota> recuperaItensDeNotasVinculadosAFaturavel(int idFaturavel)
        {
            var faturavel = Db.GetTable<FaturavelDBView>().Where(f => f.Id == idFaturavel && f.Origem == "Ordem de serviço")
                .Select(f => new { f.IdCliente, f.IdOrigem }).FirstOrDefault();
            if (faturavel == null) return new List<ItemDeNota>();
            var numeroDaOS = faturavel.IdOrigem.ToString();
            var itens = (from item in Db.GetTable<ItemDeNotaFiscalDeFornecedorDBView>()
                         where item.ItemNumeroDoPedido == numeroDaOS && item.ItemIdClienteDaOS == faturavel.IdCliente
                         orderby item.NotaDataDeEntrada, item.NotaId, item.ItemId
                         select new ItemDeNota
                         {
                             IdNota = item.NotaId, IdItemDeEstoque = item.ItemIdItem ?? 0, NumeroDaNota = item.NotaNumeroNotaFiscal, DataDeEntrada = item.NotaDataDeEntrada,
                             NomeDoFornecedor = item.NotaNomeDoFornecedor, CnpjDoFornecedor = item.NotaCnpjDoFornecedor ?? item.NotaCpfDoFornecedor, Valor = item.ItemValorLiquido
                         }).ToList();
            var arquivos = ArquivosDeNotaDeFornecedor.Carrega(Db, itens.Select(i => i.IdNota));
            foreach (var item in itens)
            {
                var a = arquivos[item.IdNota];
                item.IdArquivoPdf = a.IdArquivoPdf; item.IdArquivoXml = a.IdArquivoXml; item.IdArquivoRse = a.IdArquivoRse;
                item.JustificativasPdf = a.JustificativasPdf; item.JustificativasXml = a.JustificativasXml; item.JustificativasRse = a.JustificativasRse;
            }
            return itens;
        }
    }
}
