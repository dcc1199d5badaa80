/*
 * Builds the supplier-invoice report for one client in two steps that share the relatorio field.
 * carregasNotas reads invoice item rows of the period, groups them into one entry per invoice and
 * stores them in relatorio.Itens. carregaPagamentos then reads those invoice ids back and attaches
 * each invoice's payables and payment dates. The second step must therefore run after the first.
 */
using System.Linq;
using DataAccess.DBView;
using DataTransfer.DTO;

namespace DataAccess.IntegracaoFrotasReader
{
    public partial class NotasFiscaisDeEntradaReader
    {
        /// <summary>The supplier invoices entered in the period with items bought for the client's service orders: number, dates,
        /// the order numbers and the value of those items, parts and services apart.</summary>
        void carregasNotas(int idCliente, PeriodoDTO periodo)
        {
            // The rows are item-level, with both date bounds inclusive. The sort matters because
            // GroupBy keeps the order in which keys first appear, so invoices come out by entry
            // date, number and id.
            var itens = (from item in Db.GetTable<ItemDeNotaFiscalDeFornecedorDBView>()
                         where item.ItemIdClienteDaOS == idCliente && item.NotaDataDeEntrada >= periodo.DataInicial && item.NotaDataDeEntrada <= periodo.DataFinal
                         orderby item.NotaDataDeEntrada, item.NotaNumeroNotaFiscal, item.NotaId
                         select item).ToList();
            // The header fields come from the invoice's first row. Only items whose ItemIdItem
            // equals the parts or services stock item feed ValorPecas or ValorServicos, while
            // ValorTotal sums every item. For example, items of 100 (parts), 50 (services) and 30
            // (other) give 100, 50 and 180.
            relatorio.Itens = itens.GroupBy(i => i.NotaId).Select(nota => new NotasFiscaisDeEntradaDTO.Item
            {
                NF = new NotasFiscaisDeEntradaDTO.NotaFiscal
                {
                    Id = nota.Key, Numero = nota.First().NotaNumeroNotaFiscal, Serie = nota.First().NotaSerieNotaFiscal, ChaveDeAcesso = nota.First().NotaChaveDeAcesso,
                    DataDeEmissao = nota.First().NotaDataDeEmissao, DataDeEntrada = nota.First().NotaDataDeEntrada,
                    NumerosDasOS = nota.Where(i => i.ItemNumeroDoPedido != null).Select(i => i.ItemNumeroDoPedido).Distinct().ToList(),
                    ValorPecas = nota.Where(i => i.ItemIdItem == IdItemDeEstoquePecas).Sum(i => i.ItemValorLiquido),
                    ValorServicos = nota.Where(i => i.ItemIdItem == IdItemDeEstoqueServicos).Sum(i => i.ItemValorLiquido),
                    ValorTotal = nota.Sum(i => i.ItemValorLiquido)
                },
                Fornecedor = new NotasFiscaisDeEntradaDTO.Fornecedor { Id = nota.First().NotaIdFornecedor }
            }).ToList();
        }

        /// <summary>The payables each invoice was carried into, with what was paid of each; the invoices are those loaded for the
        /// client and period.</summary>
        void carregaPagamentos(int idCliente, PeriodoDTO periodo)
        {
            // Relies on relatorio.Itens being filled by carregasNotas; with no invoices loaded, no
            // payables are read.
            var idsNotas = relatorio.Itens.Select(i => i.NF.Id).ToList();
            // Ordered by due date then payable id, and the lookup below keeps that order within
            // each invoice.
            var integracoes = Db.GetTable<IntegracaoDeNotaFiscalDeFornecedorDBView>().Where(i => idsNotas.Contains(i.IdNotaFiscal))
                .OrderBy(i => i.DataVencimento).ThenBy(i => i.IdObjeto).ToList();
            var idsContas = integracoes.Select(i => i.IdObjeto).Distinct().ToList();
            // Payment rows are grouped by payable. Indexing a lookup with a key it lacks returns
            // an empty sequence, not an error.
            var pagamentos = Db.GetTable<PagamentoDeTituloDBView>().Where(p => idsContas.Contains(p.IdContaAPagar)).ToLookup(p => p.IdContaAPagar);
            var porNota = integracoes.ToLookup(i => i.IdNotaFiscal);
            foreach (var nf in relatorio.Itens)
                nf.Pagamentos = porNota[nf.NF.Id].Select(i => new NotasFiscaisDeEntradaDTO.Pagamento
                {
                    IdContaAPagar = i.IdObjeto, DataDeVencimento = i.DataVencimento, Valor = i.Valor, ValorPago = i.ValorPago,
                    DataDoPagamento = pagamentos[i.IdObjeto].Select(p => (System.DateTime?)p.DataDoUltimoPagamento).Max()
                }).ToList();
        }
    }
}
