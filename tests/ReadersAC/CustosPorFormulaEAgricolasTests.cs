/*
 * Tests two cost readers against rows seeded in the shared database: the feed-cost reader and the
 * crop-cost reader. The first test runs feed batches through to each farm's orders and checks each
 * ingredient's share and a factory-cost line. The second books debits and credits on cost centres
 * and checks totals per budget group, per unit of area and per unit produced. Each test seeds
 * through a Work instance that is disposed when the test ends. The second test clears the database
 * cache around the read so the reader sees the newly seeded accounts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Cache;
using DataAccess.Context;
using DataAccess.Entity;
using DataAccess.Reader;
using DataTransfer.DTO;
using Domain.entity;
using Xunit;

namespace Tests.ReadersAC
{
    /// <summary>Readers A to C: feed costs per formula and crop costs.</summary>
    [Collection("Database")]
    public class CustosPorFormulaEAgricolasTests
    {
        /// <summary>
        /// Shared database fixture that xUnit hands to every class in the "Database" collection.
        /// </summary>
        private readonly DatabaseFixture fixture;

        public CustosPorFormulaEAgricolasTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void CustosPorFormulaSomaIngredientesPorGranjaEAcrescentaOCustoFabrilVigente()
        {
            using (var w = new Work(fixture))
            {
                var dia = new DateTime(2024, 5, 10);
                // Every stock item here belongs to group, unit and type 1; only the name changes.
                Func<string, ItemDeEstoqueEntity> item = nome => w.Seed(new ItemDeEstoqueEntity { Nome = nome, Ativo = true, IdGrupo = 1, IdUnidade = 1, IdTipo = 1 });
                var racao = item("RACAO A"); var milho = item("MILHO"); var soja = item("SOJA");
                var granjas = new[] { "GRANJA A", "GRANJA B" }.Select(nome => w.Seed(new Granja { Nome = nome, Situacao = true })).ToList();
                // One feed order per farm, each for 100 of RACAO A, all dated the test day;
                // itens[0] belongs to GRANJA A and itens[1] to GRANJA B.
                var itens = granjas.Select(g => w.Seed(new ItemDePedidoDeRacao { IdPedidoDeRacao = w.Seed(new PedidoDeRacao { IdGranja = g.Id, DataDoPedido = dia }).Id, IdItemDeEstoque = racao.Id, Quantidade = 100 })).ToList();
                // Seeds one batch of 10 produced units of RACAO A. It sends parts of the batch to
                // order items and records the ingredients used with their average cost, so each
                // farm's share of the ingredients follows from its part of the 10 units.
                void batelada(int numero, DateTime data, (ItemDePedidoDeRacao Item, decimal Quantidade)[] destinos, params (ItemDeEstoqueEntity Produto, decimal Quantidade, decimal Custo)[] ingredientes)
                {
                    var bat = w.Seed(new BateladaDeRacaoEntity { DataDeProducao = data, NumeroDaBatelada = numero, IdItemDeEstoque = racao.Id, QuantidadeProduzida = 10 });
                    foreach (var d in destinos) w.Seed(new DestinoDeBateladaEntity { IdBatelada = bat.Id, IdItemDePedido = d.Item.Id, Quantidade = d.Quantidade });
                    foreach (var i in ingredientes) w.Seed(new IngredienteDeBateladaEntity { IdBatelada = bat.Id, IdProduto = i.Produto.Id, Quantidade = i.Quantidade, CustoMedio = i.Custo });
                }
                // All 10 units go to GRANJA A, so it takes the whole batch: MILHO 100 × 2 = 200
                // and SOJA 50 × 3 = 150.
                batelada(1, dia, new[] { (itens[0], 10m) }, (milho, 100m, 2m), (soja, 50m, 3m));
                // GRANJA A gets 2 of 10 units, so 20 MILHO at 2.5 = 50. GRANJA B gets 4 of 10, so
                // 40 MILHO at 2.5 = 100. The other 4 units go to no order.
                batelada(2, dia, new[] { (itens[0], 2m), (itens[1], 4m) }, (milho, 100m, 2.5m));
                // Produced two months later, outside the May period, so its large quantity and
                // cost must not appear in any total.
                batelada(3, dia.AddMonths(2), new[] { (itens[0], 10m) }, (milho, 999m, 7m));
                // For GRANJA A the April rate applies to May, not the later June rate of 9.
                // Applied to A's 120 + 50 = 170 units of ingredients, it gives the factory cost of
                // 17.
                w.Seed(new CustoFabrilRacoesEntity { IdGranja = granjas[0].Id, Ano = 2024, Mes = 4, Valor = 0.1m });
                w.Seed(new CustoFabrilRacoesEntity { IdGranja = granjas[0].Id, Ano = 2024, Mes = 6, Valor = 9m });

                // The report period covers May 2024 only.
                var r = new CustosPorFormulaReader().ListaCustos(new FiltroCustosPorFormulaDTO { Periodo = new PeriodoDTO(new DateTime(2024, 5, 1), new DateTime(2024, 5, 31)) });

                // One result row per farm, in the same order the farms were seeded.
                Assert.Equal(granjas.Select(g => g.Id), r.Itens.Select(i => i.IdGranja));
                var a = r.Itens[0];
                Assert.Equal(new[] { "MILHO", "SOJA", "CUSTO FABRIL" }, a.Subitens.Select(s => s.NomeDoItemDeEstoque));
                // MILHO: 100 from batch 1 plus 20 from batch 2 = 120. The factory-cost line
                // carries a quantity of 0.
                Assert.Equal(new decimal[] { 120, 50, 0 }, a.Subitens.Select(s => s.QuantidadeUtilizada));
                // MILHO 200 + 50 = 250, SOJA 150, and factory cost 0.1 × 170 = 17.
                Assert.Equal(new decimal[] { 250, 150, 17 }, a.Subitens.Select(s => s.CustoTotal));
                // Reports which month's factory-cost rate was used: April, the only entry not
                // after May.
                Assert.Equal(4, a.MesDoCustoFabril);
                // GRANJA B has no factory-cost row, so it has only its batch-2 MILHO line: 40 ×
                // 2.5 = 100, and no factory-cost line.
                Assert.Equal(new decimal[] { 100 }, r.Itens[1].Subitens.Select(s => s.CustoTotal));
                Assert.Equal(new[] { "GRANJA A", "GRANJA B" }, r.Granjas.Select(g => g.Nome));
                // The product list holds only the feed that was produced, and the ingredient list
                // holds MILHO and SOJA.
                Assert.Equal(new[] { racao.Id }, r.Produtos.Select(p => p.Id));
                Assert.Equal(new[] { milho.Id, soja.Id }, r.Ingredientes.Select(i => i.Id));
            }
        }

        [Fact]
        public void CustosAgricolasSomaPartidasDosCentrosPorGrupoECalculaCustosPorAreaEProducao()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("Fazenda", 0);
                try
                {
                    // The crop year runs from July 2023 to June 2024. Its formatted name, 23/24,
                    // is echoed back in the result.
                    var ano = w.Seed(new AnoAgricolaEntity { AnoInicial = 2023, AnoFinal = 2024, AnoFormatado = "23/24", Ativo = true, DataInicial = new DateTime(2023, 7, 1), DataFinal = new DateTime(2024, 6, 30) });
                    var soja = w.Seed(new CulturaEntity { Nome = "SOJA ZZ", Ativo = true });
                    Func<string, CentroDeCusto> centro = nome => w.Seed(new CentroDeCusto { Nome = nome, Ativo = true, Origem = "LAVOURA" });
                    var c1 = centro("CC1"); var c2 = centro("CC2"); var c3 = centro("CC3");
                    Action<int, int, decimal, decimal, decimal> lavoura = (cultura, cc, area, produtividade, producao) =>
                        w.Seed(new Lavoura { IdAnoAgricola = ano.Id, IdCultura = cultura, IdCentroDeCusto = cc, Area = area, Produtividade = produtividade, Producao = producao });
                    // The third field is for a different crop (soja.Id + 1), so its area and
                    // production of 99 must not be counted.
                    lavoura(soja.Id, c1.Id, 10, 60, 500); lavoura(soja.Id, c2.Id, 10, 50, 400); lavoura(soja.Id + 1, c1.Id, 99, 99, 99);

                    // Reads the deepest account level already in the table, so the accounts seeded
                    // below sit one and two levels beneath it; 0 if the table is empty.
                    var grau = w.Db.GetTable<ContaContabilEntity>().Select(c => (int?)c.Grau).Max() ?? 0;
                    Func<string, int, int?, string, ContaContabilEntity> conta = (nome, g, mae, grupo) => w.Seed(new ContaContabilEntity
                        { Nome = nome, Grau = g, IdContaMae = mae, GrupoDeOrcamentoAgricola = grupo, Natureza = "DEVEDORA", Ativa = true, Classificacao = nome, SequenciaClassificacao = nome });
                    // Two parent accounts with no budget group. Their children, seeded next, carry
                    // the group names that the report groups by.
                    var insumos = conta("INSUMOS", grau + 1, null, null); var estrutura = conta("ESTRUTURA", grau + 1, null, null);
                    var sementes = conta("SEMENTES", grau + 2, insumos.Id, "CUSTOS VARIAVEIS"); var adubos = conta("FERTILIZANTES", grau + 2, insumos.Id, "CUSTOS VARIAVEIS");
                    // DEFENSIVOS gets no entries, and the expected item list leaves it out.
                    conta("DEFENSIVOS", grau + 2, insumos.Id, "CUSTOS VARIAVEIS"); var depreciacao = conta("DEPRECIACAO", grau + 2, estrutura.Id, "CUSTOS FIXOS");
                    var lancamento = w.Seed(new LancamentoContabilEntity { DataReferencia = new DateTime(2024, 1, 10), DataEHoraAtualizacao = new DateTime(2024, 1, 10) });
                    Action<ContaContabilEntity, CentroDeCusto, string, decimal, bool> partida = (c, cc, natureza, valor, previsao) => w.Seed(new PartidaContabil
                        { IdLancamento = lancamento.Id, IdContaContabil = c.Id, IdCentroDeCusto = cc.Id, Natureza = natureza, Valor = valor, IsPrevisao = previsao, DataReferencia = new DateTime(2024, 1, 10) });
                    // SEMENTES on CC1 nets to 1000 debit − 100 credit = 900. FERTILIZANTES on CC2
                    // is 500.
                    partida(sementes, c1, "DEBITO", 1000, false); partida(sementes, c1, "CREDITO", 100, false); partida(adubos, c2, "DEBITO", 500, false);
                    // The 7777 entry is on CC3, which the filter leaves out. The 9999 entry is
                    // flagged as a forecast, and the expected totals leave it out as well.
                    partida(depreciacao, c1, "DEBITO", 300, false); partida(sementes, c3, "DEBITO", 7777, false); partida(adubos, c1, "DEBITO", 9999, true);
                    // Clears the cached data for this database so the reader loads the accounts
                    // seeded above.
                    CacheProvider.RemoveCache(WorkingUnit.DatabaseName);

                    // Asks for the soja costs on CC1 and CC2 only, using actual production.
                    var r = new CustosAgricolasReader().Consulta(new FiltroDeCustosAgricolasDTO
                    {
                        IdAnoAgricola = ano.Id, IdCultura = soja.Id, IdsCentrosDeCustos = new List<int> { c1.Id, c2.Id }, IdMoeda = 1,
                        CriterioDeCalculoDaProducao = "Produção efetiva", Ordem = "Alfabética", CriterioDeApuracao = "Todas"
                    });

                    Assert.Equal("23/24", r.AnoFormatado);
                    // The first centre's name followed by the count of the other selected centres.
                    Assert.Equal("CC1 + 1", r.CentrosDeCustos);
                    // Sums the area and production of the soja fields on CC1 and CC2: 10 + 10 = 20
                    // area and 500 + 400 = 900 produced.
                    Assert.Equal(20, r.Area);
                    Assert.Equal(900, r.Producao);
                    // Variable costs 900 + 500 = 1400, fixed costs 300 (depreciation), and the
                    // total 1700.
                    Assert.Equal(new decimal[] { 1400, 300, 1700 }, r.Grupos.Select(g => g.ValorTotal));
                    var variaveis = r.Grupos[0];
                    // 1400 / 20 area = 70.
                    Assert.Equal(70, variaveis.ValorPorUnidadeDeArea);
                    // 1400 / 900 = 1.55555… rounded to four decimals.
                    Assert.Equal(1.5556m, variaveis.ValorPorUnidadeProduzida);
                    // 1400 / 1700 = 82.35 %.
                    Assert.Equal(82.35m, variaveis.PercentagemDoCustoTotal);
                    // A single parent line (INSUMOS) lists its child accounts in alphabetical
                    // order.
                    Assert.Equal(new[] { "FERTILIZANTES", "SEMENTES" }, variaveis.Itens.Single().Itens.Select(i => i.NomeConta));
                    Assert.Equal(new decimal[] { 500, 900 }, variaveis.Itens.Single().Itens.Select(i => i.ValorTotal));
                }
                finally
                {
                    // Clears the cache again so the accounts seeded here are not cached for later
                    // tests.
                    CacheProvider.RemoveCache(WorkingUnit.DatabaseName);
                }
            }
        }
    }
}
