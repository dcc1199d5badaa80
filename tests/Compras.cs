using System;
using DataAccess.Entity;

namespace Tests
{
    /// <summary>Purchases seeded through the entities their save jobs write: orders and their items (with the requisition item each
    /// came from and what was delivered of it), supplier invoices and their items.</summary>
    public static class Compras
    {
        /// <summary>
        /// Seeds an order for the given company and supplier, dated when it was drawn up, with
        /// currency 1 unless another is given.
        /// </summary>
        public static int Ordem(Work w, int empresa, int fornecedor, DateTime data, int moeda = 1) =>
            w.Seed(new OrdemDeCompraEntity { IdEmpresa = empresa, IdFornecedor = fornecedor, DataDeElaboracao = data, IdMoeda = moeda }).Id;

        /// <summary>An item of the order; recebida, when not zero, is delivered on the invoice item given.</summary>
        public static int ItemDeOrdem(Work w, int ordem, int itemDeEstoque, decimal quantidade, decimal preco, decimal recebida = 0, int itemDeNota = 0,
            int? itemDeRequisicao = null, int? unidade = null)
        {
            var item = w.Seed(new ItemDeOrdemDeCompraEntity { IdOrdem = ordem, IdItemDeEstoque = itemDeEstoque, Quantidade = quantidade, PrecoUnitario = preco, IdUnidadeDeMedida = unidade });
            // The origin row exists only when a requisition item is given, and it always covers
            // the full ordered quantity.
            if (itemDeRequisicao != null)
                w.Seed(new OrigemDeItemDeOrdemDeCompraEntity { IdItemDeOrdem = item.Id, IdItemDeRequisicao = itemDeRequisicao.Value, Quantidade = quantidade });
            // A delivery is seeded only for a non-zero amount received, priced at the order's own
            // unit price.
            if (recebida != 0)
                w.Seed(new EntregaDeCompraEntity { IdItemDeOrdemDeCompra = item.Id, IdItemDeNotaFiscalDeFornecedor = itemDeNota, Quantidade = recebida, PrecoUnitario = preco });
            return item.Id;
        }

        /// <summary>
        /// The series is always "1" and the issue date equals the entry date.
        /// </summary>
        public static NotaFiscalDeFornecedorEntity Nota(Work w, int fornecedor, int numero, DateTime entrada, int? empresa = null, decimal valorLiquido = 0) =>
            w.Seed(new NotaFiscalDeFornecedorEntity { IdFornecedor = fornecedor, NumeroNotaFiscal = numero, SerieNotaFiscal = "1", DataDeEntrada = entrada, DataDeEmissao = entrada,
                IdEmpresa = empresa, ValorLiquido = valorLiquido });

        public static int ItemDeNota(Work w, int nota, decimal valorLiquido, int? itemDeEstoque = null, int? itemDeOrdem = null)
        {
            if (itemDeEstoque != null) w.Pais("ItemDeEstoque", itemDeEstoque.Value);
            // Quantity is 1, so the value, the unit value and both net values all equal
            // valorLiquido.
            return w.Seed(new ItemDeNotaFiscalDeFornecedorEntity { IdNota = nota, IdItem = itemDeEstoque, IdItemDeOrdemDeCompra = itemDeOrdem, Quantidade = 1, QuantidadeLiquida = 1,
                Valor = valorLiquido, ValorUnitario = valorLiquido, ValorLiquido = valorLiquido, ValorFinalLiquido = valorLiquido }).Id;
        }
    }
}
