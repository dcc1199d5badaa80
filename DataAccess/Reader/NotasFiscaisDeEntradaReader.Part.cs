/*
 * Builds the item-level query for entry invoices from a database view. It inner-joins the supplier
 * and left-joins the note's freight bill and MDF-e. There is one row per invoice item. A note that
 * matches several freight bills or MDF-e rows repeats its items once per match. Rows come ordered
 * by note and then by item.
 */
using System.Linq;
using DataAccess.DBView;
using DataAccess.Entity;

namespace DataAccess.Reader
{
    public partial class NotasFiscaisDeEntradaReader
    {
        /// <summary>
        /// Limits freight bills to those whose origin is a supplier note, so a bill whose IdOrigem
        /// points to another kind of document with the same id is not matched.
        /// </summary>
        private const string OrigemNotaDeFornecedor = "Nota Fiscal de Fornecedor";

        /// <summary>The items of the supplier (entry) invoices, each with its invoice's data, the value already carried into payables,
        /// the supplier's municipality and the invoice's bill of lading (its freight) and MDF-e, where it has them.</summary>
        IQueryable<ItemDeNota> QueryItens =>
            from item in Db.GetTable<ItemDeNotaFiscalDeFornecedorDBView>()
            join fornecedor in Db.GetTable<ClienteFornecedorEntity>() on item.NotaIdFornecedor equals fornecedor.Id
            join c in Db.GetTable<ConhecimentoDeTransporteEntity>().Where(c => c.Origem == OrigemNotaDeFornecedor) on (int?)item.NotaId equals c.IdOrigem into cs
            from conhecimento in cs.DefaultIfEmpty()
            join m in Db.GetTable<NotaFiscalDeMDFeDBView>() on (int?)item.NotaId equals m.IdNotaFiscalDeEntrada into ms
            from mdfe in ms.DefaultIfEmpty()
            orderby item.NotaId, item.ItemId
            select new ItemDeNota
            {
                // Null company and purchase-order ids become 0. SaldoAIntegrarComFinanceiro is the
                // net value minus what was already integrated: 1000 net with 600 integrated leaves
                // 400. The freight and MDF-e fields are cast to nullable so they come back null
                // when nothing matched.
                IdNota = item.NotaId, IdEmpresa = item.NotaIdEmpresa ?? 0, IdFornecedor = item.NotaIdFornecedor, DataDeEmissao = item.NotaDataDeEmissao,
                DataDeEntrada = item.NotaDataDeEntrada, DataDeVencimento = item.NotaDataDeVencimento, NumeroNotaFiscal = item.NotaNumeroNotaFiscal,
                SerieNotaFiscal = item.NotaSerieNotaFiscal, ValorBruto = item.NotaValorTotalDosProdutos, ValorLiquido = item.NotaValorLiquido,
                IdLocalDeArmazenagem = item.ItemIdLocalDeArmazenagem, ValorContasAPagar = item.NotaValorIntegrado,
                SaldoAIntegrarComFinanceiro = item.NotaValorLiquido - item.NotaValorIntegrado, Tag1 = item.NotaTag1, IdOrdemDeCompra = item.ItemIdOrdem ?? 0,
                NumeroDoPedido = item.ItemNumeroDoPedido, IdTipoDeEntrada = item.IdTipoDeEntrada, IdCliente = item.ItemIdClienteDaOS,
                IdInscricaoEstadual = item.NotaIdInscricaoEstadual, CodigoDocumentoFiscalIcms = item.NotaCodigoDocumentoFiscalIcms,
                ModalidadeFrete = item.NotaModalidadeFrete, ValorTotalLiquidoFrete = (decimal?)conhecimento.ValorTotalLiquido,
                IdConhecimentoDeTransporte = (int?)conhecimento.Id, ChaveDeAcesso = item.NotaChaveDeAcesso, IdUnidadeDeNegocio = item.NotaIdUnidadeDeNegocio,
                IdMDFe = (int?)mdfe.IdMDFe, IdMunicipioDoFornecedor = fornecedor.IdMunicipio
            };
    }
}
