using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using Xunit;

namespace Tests.ReadersDN
{
    /// <summary>Readers D to N over purchase-order items: the open items by balance and the items a supplier's note can be tied to.</summary>
    [Collection("Database")]
    public class OrdensDeCompraTests
    {
        private readonly DatabaseFixture fixture;

        public OrdensDeCompraTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        private static void Item(Work w, int empresa, int idOrdem, int idItem, int fornecedor, int dia, decimal pedida, decimal recebida, int situacao = 1) =>
            w.Db.ExecuteCommand("INSERT INTO view_itemDeOrdemDeCompra (IdOrdem, IdItemDeOrdem, DataDeElaboracao, IdEmpresa, Situacao, IdFornecedor, IdItemDeEstoque, QuantidadePedida, QuantidadeRecebida, PrecoUnitario, ValorLiquido) VALUES ({0}, {1}, {2}, {3}, {4}, {5}, 7, {6}, {7}, 2, {8})",
                idOrdem, idItem, new DateTime(2031, 5, dia), empresa, situacao, fornecedor, pedida, recebida, 2 * pedida);

        [Fact]
        public void ItensDeOrdensAbertasDoPeriodoComESemSaldo()
        {
            using (var w = new Work(fixture))
            {
                var empresa = AtivosELavourasTests.Empresa(w);
                var ordem = w.Seed(new OrdemDeCompraEntity { IdEmpresa = empresa, IdMoeda = 1 }).Id;
                Item(w, empresa, ordem, 1, 1, 20, 10m, 4m);
                Item(w, empresa, ordem, 2, 1, 5, 8m, 8m);
                Item(w, empresa, ordem, 3, 1, 10, 6m, 0m);
                Item(w, empresa, ordem, 4, 1, 12, 6m, 0m, 2);
                Item(w, empresa, ordem, 5, 1, 28, 6m, 0m);

                var reader = new ItensDeOrdensDeCompraReader();
                var comSaldo = AtivosELavourasTests.SemCaches(w, () => reader.ListaItens(true, new DateTime(2031, 5, 1), true, new DateTime(2031, 5, 25), true, false)).Itens;
                Assert.Equal(new int?[] { 3, 1 }, comSaldo.Select(i => i.IdItemDeOrdem));
                Assert.Equal(new[] { 6m, 6m }, comSaldo.Select(i => i.SaldoAReceber));
                var semSaldo = AtivosELavourasTests.SemCaches(w, () => new ItensDeOrdensDeCompraReader().ListaItens(false, DateTime.MinValue, false, DateTime.MaxValue, false, true)).Itens;
                Assert.Equal(new int?[] { 2 }, semSaldo.Where(i => i.IdOrdem == ordem).Select(i => i.IdItemDeOrdem));
            }
        }

        [Fact]
        public void ItensAVincularDoFornecedorComSaldoNaEmpresaInformada()
        {
            using (var w = new Work(fixture))
            {
                var empresa = AtivosELavourasTests.Empresa(w);
                var fornecedor = w.Seed(new ClienteFornecedorEntity { Nome = "DN Revenda", IsFornecedor = true, Ativo = true }).Id;
                Item(w, empresa, 987601, 1, fornecedor, 9, 10m, 3m);
                Item(w, empresa, 987600, 2, fornecedor, 9, 5m, 0m);
                Item(w, empresa, 987602, 3, fornecedor, 2, 5m, 5m);
                Item(w, empresa, 987603, 4, fornecedor, 1, 5m, 0m, 3);
                Item(w, empresa, 987604, 5, fornecedor + 1, 1, 5m, 0m);
                Item(w, empresa + 1000, 987605, 6, fornecedor, 1, 5m, 0m);

                var itens = AtivosELavourasTests.SemCaches(w, () => new ItensDeOrdensDeCompraAVincularReader().Lista(fornecedor, 7, empresa)).Itens;
                Assert.Equal(new int?[] { 2, 1 }, itens.Select(i => i.IdItemDeOrdem));
                Assert.Equal(new[] { 5m, 7m }, itens.Select(i => i.SaldoAReceber));
            }
        }
    }
}
