/*
 * Checks readers that group by balance year or by open balance. Stock movements and harvest
 * tickets are summed per balance year of one culture. Purchase orders are listed with only the
 * items still to be received, for one supplier or for every supplier sharing its CNPJ root. Reads
 * go through SemCaches, imported from VendasEAdiantamentosTests, and orders are seeded through its
 * Compras helpers.
 */
using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using Domain.entity;
using Xunit;
using static Tests.ReadersOZ.VendasEAdiantamentosTests;

namespace Tests.ReadersOZ
{
    /// <summary>Readers O to Z by balance year and pending balance: stock balance and production per balance year (the year
    /// closing the month before the crop year's first month) and purchase orders still to be received.</summary>
    [Collection("Database")]
    public class BalancosEOrdensComSaldoTests
    {
        private readonly DatabaseFixture fixture;

        public BalancosEOrdensComSaldoTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void SaldoEmEstoqueEProducaoPorAnoDeBalancoDaCultura()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("Usuario", 0);
                // With the crop year starting in July, a date up to the end of June falls in that
                // calendar year's balance year, and a date from July on falls in the next.
                w.Parametro("MES_INICIAL_DO_ANO_AGRICOLA", "7");
                var empresa = w.Seed(new EmpresaEntity { Nome = "OZ Balanço" });
                var local = w.Seed(new LocalDeArmazenagemEntity { Nome = "OZ Silo", IdEmpresa = empresa.Id });
                var soja = w.Seed(new ItemDeEstoqueEntity { Nome = "OZ Soja Balanço", IdCultura = 987861, Ativo = true });
                var adubo = w.Seed(new ItemDeEstoqueEntity { Nome = "OZ Adubo", Ativo = true });
                void movimento(ItemDeEstoqueEntity item, string natureza, decimal quantidade, int mes) => w.Seed(new MovimentoDeEstoque { IdItem = item.Id, IdLocal = local.Id, Natureza = natureza, Quantidade = quantidade, DataEHora = new DateTime(2024, mes, 15) });
                movimento(soja, "ENTRADA", 100m, 3);
                movimento(soja, "SAIDA", 30m, 6);
                movimento(soja, "ENTRADA", 50m, 8);
                movimento(soja, "SAIDA", 10m, 9);
                // The fertilizer has no culture, so its 999 must not show in the soja balances.
                movimento(adubo, "ENTRADA", 999m, 3);
                void romaneio(int mes, int dia, int peso, int? lavoura = 1) => w.Seed(new Romaneio { IdAnoAgricola = 987862, IdLavoura = lavoura, IdItemDeEstoque = soja.Id, PesoLiquidoFinalDestino = peso, TipoDeOrigem = "LAVOURA", IdProdutor = empresa.Id, IdLocalDestino = local.Id, DataDaEntrada = new DateTime(2024, mes, dia, 10, 0, 0) });
                romaneio(5, 2, 1000);
                romaneio(6, 30, 500);
                romaneio(7, 2, 200);
                // A ticket without lavoura, whose 999 must be left out.
                romaneio(7, 3, 999, null);

                var saldos = SemCaches(w, () => new SaldoEmEstoquePorAnoDeBalancoReader().ListaSaldos(empresa.Id, 987861));
                // 2024 gets March's 100 in and June's 30 out, a balance of 70; 2025 gets 50 in and
                // 10 out, and its balance of 110 carries the earlier 70.
                Assert.Equal(new[] { (2024, 100m, 30m, 70m), (2025, 50m, 10m, 110m) }, saldos.Select(s => (s.AnoDeBalanco, s.Entradas, s.Saidas, s.Saldo)));
                var producao = SemCaches(w, () => new SumarioDeProducaoPorAnoDeBalancoReader().ListaSumarios(empresa.Id, 987862, 987861));
                // 2024 sums 1000 + 500, with the 30 June ticket still counting; 2025 has only the
                // 200 from 2 July.
                Assert.Equal(new[] { (2024, 1500m), (2025, 200m) }, producao.Select(p => (p.AnoDeBalanco, p.Quantidade)));
            }
        }

        [Fact]
        public void OrdensDeCompraComSaldoAReceberDoFornecedorEDaRaizDoCnpj()
        {
            using (var w = new Work(fixture))
            {
                var empresa = w.Seed(new EmpresaEntity { Nome = "OZ Compradora" });
                ClienteFornecedorEntity fornecedor(string nome, string cnpj) => w.Seed(new ClienteFornecedorEntity { Nome = nome, Juridica = true, Cnpj = cnpj, IsFornecedor = true, Ativo = true });
                var matriz = fornecedor("OZ Matriz", "87654321000110");
                // Both CNPJs share the root 87654321, which links the branch to the head office.
                var filial = fornecedor("OZ Filial", "87654321000290");
                var daMatriz = Compras.Ordem(w, empresa.Id, matriz.Id, new DateTime(2024, 9, 1));
                // Per the assertion below, 10 is the ordered quantity and 4 the received one; the
                // 5-of-5 item is fully received, and the last item has nothing received.
                var aReceber = Compras.ItemDeOrdem(w, daMatriz, 1, 10m, 2m, 4m);
                Compras.ItemDeOrdem(w, daMatriz, 1, 5m, 2m, 5m);
                var naoRecebido = Compras.ItemDeOrdem(w, daMatriz, 1, 8m, 2m);
                var daFilial = Compras.Ordem(w, empresa.Id, filial.Id, new DateTime(2024, 9, 1));
                Compras.ItemDeOrdem(w, daFilial, 1, 7m, 2m, 1m);

                var ordens = SemCaches(w, () => new OrdemDeCompraComSaldoAReceberReader().ListaOrdens(matriz.Id, empresa.Id));
                Assert.Equal(daMatriz, ordens.Single().Id);
                // The fully received item drops out, and the untouched one stays with 0 received.
                Assert.Equal(new[] { (aReceber, 10m, 4m), (naoRecebido, 8m, 0m) }, ordens[0].Itens.Select(i => (i.Id, i.Quantidade, i.QuantidadeRecebida)).OrderBy(i => i.Item1));

                // With root matching on and no company given, the branch's order is expected too.
                w.Parametro("PERMITIR_VINCULACAO_DE_OC_PELA_RAIZ_DO_CNPJ", "S");
                var pelaRaiz = SemCaches(w, () => new OrdemDeCompraComSaldoAReceberReader().ListaOrdens(matriz.Id, null));
                Assert.Equal(new[] { daMatriz, daFilial }, pelaRaiz.Select(o => o.Id).OrderBy(i => i));
            }
        }
    }
}
