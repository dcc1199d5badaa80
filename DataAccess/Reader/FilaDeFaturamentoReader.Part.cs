using System.Linq;
using Constants.VO;
using DataAccess.DBView;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class FilaDeFaturamentoReader
    {
        /// <summary>The supplier invoices bought for the service orders of the queue's billables: an item's order number is the
        /// order's number (the billable's IdOrigem) and its client the billable's.</summary>
        IQueryable<NotaDeFaturavel> recuperaNotasDeFaturaveis(FiltroDeFaturaveisDTO filtro) =>
            from faturavel in recuperaFaturaveis(filtro)
            where faturavel.Origem == "Ordem de serviço"
            join item in Db.GetTable<ItemDeNotaFiscalDeFornecedorDBView>()
                on new { Numero = faturavel.IdOrigem.ToString(), IdCliente = (int?)faturavel.IdCliente } equals new { Numero = item.ItemNumeroDoPedido, IdCliente = item.ItemIdClienteDaOS }
            select new NotaDeFaturavel { IdFaturavel = faturavel.Id, Item = item };

        /// <summary>The items of those invoices, each with its invoice's withholdings, files (PDF, XML, RSE) and the count of the
        /// justifications for a missing one (the service authorisation is known only by its justifications: no mapped view holds its file).</summary>
        IQueryable<ItemDeNota> recuperaItensDeNotasFiscaisDeFornecedores(FiltroDeFaturaveisDTO filtro)
        {
            var itens = recuperaNotasDeFaturaveis(filtro).Select(n => new ItemDeNota
            {
                IdFaturavel = n.IdFaturavel, IdNota = n.Item.NotaId, IdItemDeEstoque = n.Item.ItemIdItem ?? 0, NumeroDaNota = n.Item.NotaNumeroNotaFiscal.ToString(),
                Valor = n.Item.ItemValorLiquido, ValorRetencoes = n.Item.NotaValorTotalDasRetencoes
            }).ToList();
            var arquivos = ArquivosDeNotaDeFornecedor.Carrega(Db, itens.Select(i => i.IdNota));
            foreach (var item in itens)
            {
                var a = arquivos[item.IdNota];
                item.IdArquivoPdf = a.IdArquivoPdf; item.IdArquivoXml = a.IdArquivoXml; item.IdArquivoRse = a.IdArquivoRse;
                item.JustificativasPdf = a.JustificativasPdf; item.JustificativasXml = a.JustificativasXml; item.JustificativasRse = a.JustificativasRse;
                item.JustificativasAutorizacao = a.JustificativasAutorizacao;
            }
            return itens.AsQueryable();
        }

        /// <summary>The justifications (annotations on an invoice) for a missing PDF, XML or RSE of the billables' supplier invoices.</summary>
        IQueryable<Justificativa> recuperaJustificativas(FiltroDeFaturaveisDTO filtro)
        {
            var motivos = new int?[] { MotivoDeAnotacaoVO.JustificativaAusenciaNFPdf.Id, MotivoDeAnotacaoVO.JustificativaAusenciaNFXml.Id, MotivoDeAnotacaoVO.JustificativaAusenciaRSE.Id };
            var notas = recuperaNotasDeFaturaveis(filtro).Select(n => new { n.IdFaturavel, n.Item.NotaId, n.Item.NotaNumeroNotaFiscal }).Distinct();
            return from nota in notas
                   join anotacao in Db.GetTable<AnotacaoEntity>() on nota.NotaId equals anotacao.IdObjeto
                   where motivos.Contains(anotacao.IdMotivo)
                   orderby anotacao.DataDeCriacao, anotacao.Id
                   select new Justificativa { IdFaturavel = nota.IdFaturavel, IdMotivo = anotacao.IdMotivo.Value, NumeroDaNota = nota.NotaNumeroNotaFiscal.ToString(), Texto = anotacao.Texto };
        }

        class NotaDeFaturavel
        {
            public int IdFaturavel { get; set; }
            public ItemDeNotaFiscalDeFornecedorDBView Item { get; set; }
        }
    }
}
