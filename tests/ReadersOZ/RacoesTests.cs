/*
 * Four tests of feed readers; each seeds its own rows and checks one reader. They cover a loading
 * order and a list of orders, feed produced per stock item in a period, feed consumed per
 * cost-center lot with one column per feed, and the ingredient demand of feed orders.
 */
using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using Domain.entity;
using Xunit;

namespace Tests.ReadersOZ
{
    /// <summary>Readers O to Z over animal feed: loading orders, feed production, feed consumption by lot, ingredient demand.</summary>
    [Collection("Database")]
    public class RacoesTests
    {
        private readonly DatabaseFixture fixture;

        public RacoesTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void OrdemDeCarregamentoContaCadaItemDePedidoUmaVez()
        {
            using (var w = new Work(fixture))
            {
                var racao = w.Seed(new ItemDeEstoqueEntity { Nome = "OZ Ração inicial" });
                var p1 = w.Seed(new ItemDePedidoDeRacao { IdItemDeEstoque = racao.Id, IdPedidoDeRacao = 1, Quantidade = 100m });
                var p2 = w.Seed(new ItemDePedidoDeRacao { IdItemDeEstoque = racao.Id, IdPedidoDeRacao = 1, Quantidade = 50m });
                var ordem = w.Seed(new OrdemDeCarregamentoDeRacaoEntity { IdGranja = 1, DataDeEmissao = new DateTime(2024, 5, 2) });
                var anterior = w.Seed(new OrdemDeCarregamentoDeRacaoEntity { IdGranja = 1, DataDeEmissao = new DateTime(2024, 5, 1) });
                // Order item p1 is loaded in two parts (60 and 40) and p2 once. The expected
                // QuantidadePedida of 150 is 100 + 50, so each ordered item counts once however
                // many loading lines point at it, not 100 + 100 + 50 = 250.
                foreach (var (pedido, quantidade) in new[] { (p1.Id, 60m), (p1.Id, 40m), (p2.Id, 50m) })
                    w.Seed(new ItemDeOrdemDeCarregamentoDeRacaoEntity { IdOrdem = ordem.Id, IdItemDePedido = pedido, Quantidade = quantidade });

                var reader = new OrdemDeCarregamentoDeRacaoReader();
                var consultada = reader.ConsultaOrdem(ordem.Id);
                Assert.Equal(150m, consultada.QuantidadePedida);
                Assert.Equal(new[] { 60m, 40m, 50m }, consultada.Itens.Select(i => i.Quantidade));
                // The later order is passed first and "anterior" is seeded after it. The list is
                // still expected to start with anterior, the order with the earlier emission date.
                // Anterior has no items.
                var ordens = reader.ListaOrdens(new[] { ordem.Id, anterior.Id });
                Assert.Equal(new[] { anterior.Id, ordem.Id }, ordens.Select(o => o.Id));
                Assert.Empty(ordens[0].Itens);
                Assert.Equal(150m, ordens[1].QuantidadePedida);
            }
        }

        [Fact]
        public void ProducaoDeRacoesPorItemNoPeriodo()
        {
            using (var w = new Work(fixture))
            {
                void batelada(int item, int dia, decimal quantidade) => w.Seed(new BateladaDeRacaoEntity { IdItemDeEstoque = item, DataDeProducao = new DateTime(2024, 7, dia), QuantidadeProduzida = quantidade });
                batelada(987701, 1, 1000m);
                batelada(987701, 2, 1500m);
                batelada(987702, 2, 700m);
                // For item 987701, the batches on the 1st and 2nd fall in the period: 1000 + 1500
                // = 2500 in 2 batches. The batch on the 20th is after the period. 987702 forms its
                // own row, so Single finds exactly one row for 987701.
                batelada(987701, 20, 999m);

                var producao = new ProducaoDeRacoesReader().ListaProducao(new DateTime(2024, 7, 1), new DateTime(2024, 7, 10));
                var inicial = producao.Single(p => p.IdItemDeEstoque == 987701);
                Assert.Equal(2500m, inicial.QuantidadeProduzida);
                Assert.Equal(2, inicial.NumeroDeBateladas);
            }
        }

        [Fact]
        public void ConsumoDeRacoesPorLoteComColunasPeloPrimeiroConsumoEAcumulado()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("LocalDeArmazenagem", 0, "AnoAgricola", 0);
                var lote = w.Seed(new CentroDeCusto { Nome = "OZ Lote 1", Ativo = true });
                var crescimento = w.Seed(new ItemDeEstoqueEntity { Nome = "OZ Crescimento" });
                var inicial = w.Seed(new ItemDeEstoqueEntity { Nome = "OZ Inicial" });
                void consumo(int item, int dia, decimal quantidade) => w.Seed(new ConsumoDeRacaoEntity { IdCentroDeCusto = lote.Id, IdItemDeEstoque = item, DataDeReferencia = new DateTime(2024, 8, dia), Quantidade = quantidade });
                // "Inicial" is consumed first, on the 1st, so it is expected in the first column
                // although "Crescimento" was seeded before it. Rows are per date: the 1st reads 5
                // and 0, the 2nd reads 7 and 10. The accumulated row adds earlier days per column:
                // 5 + 7 = 12 and 0 + 10 = 10.
                consumo(inicial.Id, 1, 5m);
                consumo(crescimento.Id, 2, 10m);
                consumo(inicial.Id, 2, 7m);

                var relatorio = new RelatorioDeConsumoDeRacoesReader().MontaRelatorio(new DateTime(2024, 8, 1), new DateTime(2024, 8, 31));
                Assert.Equal(new[] { "OZ Inicial", "OZ Crescimento" }, relatorio.Colunas.Values.OrderBy(c => c.Posicao).Select(c => c.NomeDoItemDeEstoque));
                var itens = relatorio.Grupos.Single(g => g.IdCentroDeCusto == lote.Id).Itens;
                Assert.Equal(new[] { 5, 0 }, itens[0].Quantidade);
                Assert.Equal(new[] { 7, 10 }, itens[1].Quantidade);
                Assert.Equal(new[] { 12, 10 }, itens[1].QuantidadeAcumulada);
                Assert.Equal("OZ Lote 1", relatorio.CentrosDeCustos[lote.Id].Nome);
            }
        }

        [Fact]
        public void DemandaDeIngredientesDoPeriodoPorDataENome()
        {
            using (var w = new Work(fixture))
            {
                int item(string nome) => w.Seed(new ItemDeEstoqueEntity { Nome = nome, Ativo = true, IdGrupo = 1, IdUnidade = 1, IdTipo = 1 }).Id;
                // For one order, seeds a new feed item and a version 1 formula of the given
                // ingredients. It then seeds an order at 15:00 on the given day and one order item
                // of that feed, and returns the order id.
                int pedido(int dia, decimal quantidade, params (string Nome, decimal Quantidade)[] formula)
                {
                    var racao = item("OZ Ração " + dia);
                    var f = w.Seed(new FormulaDeRacao { IdProduto = racao, Versao = 1, DataDaAtivacao = new DateTime(2024, 1, 1) });
                    foreach (var i in formula) w.Seed(new ItemDeFormulaDeRacao { IdFormulaDeRacao = f.Id, IdProduto = item(i.Nome), Quantidade = i.Quantidade });
                    var p = w.Seed(new PedidoDeRacao { IdGranja = 1, DataDoPedido = new DateTime(2024, 9, dia, 15, 0, 0) });
                    w.Seed(new ItemDePedidoDeRacao { IdPedidoDeRacao = p.Id, IdItemDeEstoque = racao, Quantidade = quantidade });
                    return p.Id;
                }
                var primeiro = pedido(2, 10, ("OZ Soja", 300), ("OZ Milho", 700));
                pedido(1, 5, ("OZ Calcário", 20));
                pedido(3, 8, ("OZ Sal", 1));

                // Keeping ids from this test's first order on drops rows of other tests. The order
                // of the 3rd is after the period, while the 2nd at 15:00 is kept.
                var demanda = new RelatorioDeDemandaDeIngredientesReader().MontaRelatorio(new DateTime(2024, 9, 1), new DateTime(2024, 9, 2)).Where(i => i.IdPedido >= primeiro).ToList();
                Assert.Equal(new[] { "OZ Calcário", "OZ Milho", "OZ Soja" }, demanda.Select(i => i.NomeDoIngrediente));
                // Each ingredient gets the ordered quantity times its share of the formula.
                // Calcário: 5 × 20/20 = 5; milho: 10 × 700/1000 = 7; soja: 10 × 300/1000 = 3. Rows
                // go by order date, then ingredient name.
                Assert.Equal(new[] { 5m, 7m, 3m }, demanda.Select(i => i.Quantidade));
            }
        }
    }
}
