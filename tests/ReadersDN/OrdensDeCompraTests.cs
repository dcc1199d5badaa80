/*
 * Checks the readers of purchase-order items: open items in a period with or without a balance
 * left to receive, and the items of one supplier in one company that a note can be tied to. The
 * Item helper seeds one order per item on a May 2031 day and returns the item's id, so each case
 * differs only in company, supplier, day and ordered and received quantities. Each expected
 * balance is ordered less received.
 */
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

        /// <summary>
        /// The day sets the order's date in May 2031; the 7 passed here is the same value given to
        /// Lista below.
        /// </summary>
        private static int Item(Work w, int empresa, int fornecedor, int dia, decimal pedida, decimal recebida) =>
            Compras.ItemDeOrdem(w, Compras.Ordem(w, empresa, fornecedor, new DateTime(2031, 5, dia)), 7, pedida, 2m, recebida);

        [Fact]
        public void ItensDeOrdensAbertasDoPeriodoComESemSaldo()
        {
            using (var w = new Work(fixture))
            {
                var empresa = AtivosELavourasTests.Empresa(w);
                // Balances traced: 10 ordered less 4 received leaves 6; 8 less 8 leaves 0; 6 less
                // 0 leaves 6. The item on the 28th falls after the 25th.
                var aReceber = Item(w, empresa, 1, 20, 10m, 4m);
                var recebido = Item(w, empresa, 1, 5, 8m, 8m);
                var naoRecebido = Item(w, empresa, 1, 10, 6m, 0m);
                Item(w, empresa, 1, 28, 6m, 0m);

                var reader = new ItensDeOrdensDeCompraReader();
                var comSaldo = AtivosELavourasTests.SemCaches(w, () => reader.ListaItens(true, new DateTime(2031, 5, 1), true, new DateTime(2031, 5, 25), true, false)).Itens;
                // With these arguments only items with a balance and dated May 1–25 come back, the
                // 10th before the 20th.
                Assert.Equal(new int?[] { naoRecebido, aReceber }, comSaldo.Select(i => i.IdItemDeOrdem));
                Assert.Equal(new[] { 6m, 6m }, comSaldo.Select(i => i.SaldoAReceber));
                // With these arguments the fully received item is the only one of this company
                // listed.
                var semSaldo = AtivosELavourasTests.SemCaches(w, () => new ItensDeOrdensDeCompraReader().ListaItens(false, DateTime.MinValue, false, DateTime.MaxValue, false, true)).Itens;
                Assert.Equal(new int?[] { recebido }, semSaldo.Where(i => i.IdEmpresa == empresa).Select(i => i.IdItemDeOrdem));
            }
        }

        [Fact]
        public void ItensAVincularDoFornecedorComSaldoNaEmpresaInformada()
        {
            using (var w = new Work(fixture))
            {
                var empresa = AtivosELavourasTests.Empresa(w);
                var fornecedor = w.Seed(new ClienteFornecedorEntity { Nome = "DN Revenda", IsFornecedor = true, Ativo = true }).Id;
                // Traced: 5 less 0 leaves 5 and 10 less 3 leaves 7, both kept.
                var semRecebimento = Item(w, empresa, fornecedor, 9, 5m, 0m);
                var comSaldo = Item(w, empresa, fornecedor, 9, 10m, 3m);
                // Controls: a fully received item, one of another supplier and one of another
                // company, none of which may be listed.
                Item(w, empresa, fornecedor, 2, 5m, 5m);
                Item(w, empresa, fornecedor + 1, 1, 5m, 0m);
                Item(w, empresa + 1000, fornecedor, 1, 5m, 0m);

                var itens = AtivosELavourasTests.SemCaches(w, () => new ItensDeOrdensDeCompraAVincularReader().Lista(fornecedor, 7, empresa)).Itens;
                Assert.Equal(new int?[] { semRecebimento, comSaldo }, itens.Select(i => i.IdItemDeOrdem));
                Assert.Equal(new[] { 5m, 7m }, itens.Select(i => i.SaldoAReceber));
            }
        }
    }
}
