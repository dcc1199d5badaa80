/*
 * Seeds crops, farms, storage stock and herd movements, then checks what the crop and livestock
 * readers return from them. Each test opens a Work on the shared database fixture, seeds rows
 * through local helper functions, and asserts totals that can be traced from those rows. Every
 * seeded row uses its own names or ids, so the assertions can pick them out of whatever else the
 * database holds.
 */
using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using DataTransfer.DTO;
using Domain.entity;
using Xunit;

namespace Tests.ReadersDN
{
    /// <summary>Readers D to N over crops and herds: input demand of the budget, farms of a season, farm stock, herd movements.</summary>
    [Collection("Database")]
    public class AgricolaEPecuariaTests
    {
        /// <summary>
        /// Given by xUnit to every test of the "Database" collection; each test passes it to the
        /// Work that seeds its rows.
        /// </summary>
        private readonly DatabaseFixture fixture;

        public AgricolaEPecuariaTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void DemandaDeInsumosDaUltimaVersaoDoOrcamento()
        {
            using (var w = new Work(fixture))
            {
                var empresa = w.Seed(new EmpresaEntity { Nome = "DN Demanda" });
                var antiga = w.Seed(new VersaoDeOrcamentoAgricolaEntity { IdAnoAgricola = 987401 });
                var atual = w.Seed(new VersaoDeOrcamentoAgricolaEntity { IdAnoAgricola = 987401 });
                int fazenda(string nome) => w.Seed(new Fazenda { Nome = nome, IdEmpresa = empresa.Id, Ativa = 1 }).Id;
                int f1 = fazenda("DN Demanda 1"), f2 = fazenda("DN Demanda 2");
                var centro = w.Seed(new CentroDeCusto { Nome = "DN Demanda", Ativo = true });
                // the budget's costs of input 500 per crop field: quantity = use coefficient x the field's area
                int demanda(int versao, int fazenda, int cultura, decimal area, decimal coeficiente, decimal custo, int lavoura = 0)
                {
                    // A new field is seeded unless one is passed in, so that a second budget
                    // version can cost the same field.
                    lavoura = lavoura > 0 ? lavoura : w.Seed(new Lavoura { IdAnoAgricola = 987401, Safra = "VERAO", IdFazenda = fazenda, IdCultura = cultura, IdCentroDeCusto = centro.Id, Area = area }).Id;
                    w.Seed(new CustoVariavelDeLavouraEntity { IdVersao = versao, IdLavoura = lavoura, IdContaContabil = 1, IdItemDeEstoque = 500, CoeficienteDeUso = coeficiente, CustoVariavelTotal = custo });
                    return lavoura;
                }
                // Current version, farm 1, crop 10: 0.2 x 100 = 20 units costing 200.
                var l1 = demanda(atual.Id, f1, 10, 100m, 0.2m, 200m);
                // Farm 1 gets a second field of crop 10: 0.2 x 50 = 10, so farm 1's quantity is 30
                // and its area 150.
                demanda(atual.Id, f1, 10, 50m, 0.2m, 100m);
                // Farm 2, crop 10: 0.2 x 30 = 6.
                demanda(atual.Id, f2, 10, 30m, 0.2m, 60m);
                // Crop 11 is not in the filter passed to the readers below, so these 9.9 units and
                // cost 9 never count.
                demanda(atual.Id, f2, 11, 99m, 0.1m, 9m);
                // The older version on farm 1's first field. Were it read, farm 1 would gain 9.99
                // x 100 = 999 units and cost 999, so the asserted totals only hold when the
                // current version alone is used.
                demanda(antiga.Id, f1, 10, 100m, 9.99m, 999m, l1);

                // Filters on the year, the "VERAO" season, this company and crop 10, and yields
                // one row per farm.
                var porFazenda = new DemandaDeInsumosReader().MontaRelatorio(987401, "VERAO", new[] { empresa.Id }, new[] { 10 });
                Assert.Equal(new[] { 30m, 6m }, porFazenda.OrderBy(d => d.IdFazenda).Select(d => d.Quantidade));
                Assert.Equal(150m, porFazenda.Single(d => d.IdFazenda == f1).Area);
                // The consolidated reader folds both farms into one row.
                var consolidada = Assert.Single(new DemandaConsolidadaDeInsumosReader().MontaRelatorio(987401, "VERAO", new[] { empresa.Id }, new[] { 10 }));
                // Cost is 200 + 100 + 60 = 360, with neither crop 11's 9 nor the old version's
                // 999.
                Assert.Equal(360m, consolidada.CustoTotal);
                // No fields were seeded for year 987402, so the report comes back empty.
                Assert.Empty(new DemandaDeInsumosReader().MontaRelatorio(987402, "VERAO", new[] { empresa.Id }, new[] { 10 }));
            }
        }

        [Fact]
        public void FazendasComLavourasDoAnoECulturaEAtivas()
        {
            using (var w = new Work(fixture))
            {
                var norte = w.Seed(new Fazenda { Nome = "DN Norte", Ativa = 1 });
                var sul = w.Seed(new Fazenda { Nome = "DN Sul", Ativa = 0 });
                var centro = w.Seed(new CentroDeCusto { Nome = "DN Fazendas", Ativo = true });
                void lavoura(int fazenda, int ano, int cultura) => w.Seed(new Lavoura { IdFazenda = fazenda, IdAnoAgricola = ano, IdCultura = cultura, IdCentroDeCusto = centro.Id, Safra = "VERAO" });
                // Two fields of the same farm, year and crop; the asserted list still names the
                // farm once.
                lavoura(norte.Id, 987411, 1);
                lavoura(norte.Id, 987411, 1);
                // The inactive farm has crop 2 in the year and crop 1 only in another year, so it
                // matches neither filter.
                lavoura(sul.Id, 987411, 2);
                lavoura(sul.Id, 987412, 1);

                Assert.Equal(new[] { "DN Norte" }, new FazendasReader().ListaFazendasDoAnoAgricolaECultura(987411, 1).Select(f => f.Nome));
                // Only the inactive flag separates the two farms here, so this checks that Ativa =
                // 0 keeps a farm out.
                var ativas = new FazendasMDTOReader().ListaFazendasAtivas().Fazendas.Select(f => f.Id).ToList();
                Assert.Contains(norte.Id, ativas);
                Assert.DoesNotContain(sul.Id, ativas);
            }
        }

        [Fact]
        public void EstoqueAgricolaPorCulturaEUnidade()
        {
            using (var w = new Work(fixture))
            {
                var empresa = w.Seed(new EmpresaEntity { Nome = "DN Estoque Agricola" });
                int soja = w.Seed(new CulturaEntity { Nome = "Soja" }).Id, milho = w.Seed(new CulturaEntity { Nome = "Milho" }).Id;
                int a = w.Seed(new UnidadeDeNegocioEntity { Nome = "A" }).Id, b = w.Seed(new UnidadeDeNegocioEntity { Nome = "B" }).Id;
                // the stock of the crops' items in the storage places of each business unit: entries less exits
                void estoque(int cultura, int unidade, int entrada, int saida, int empresaDoLocal = 0)
                {
                    var item = w.Seed(new ItemDeEstoqueEntity { Nome = "DN Grão", IdCultura = cultura }).Id;
                    // Storage place of the given company and business unit; passing a company id
                    // makes the place belong to that company instead of the test's own.
                    var local = Estoques.Local(w, empresaDoLocal == 0 ? empresa.Id : empresaDoLocal, unidade);
                    Estoques.Movimento(w, "Romaneio", 1, local, item, "ENTRADA", entrada, 0);
                    Estoques.Movimento(w, "NotaFiscalDeSaida", 1, local, item, "SAIDA", saida, 0);
                }
                // Unit B, soja: 40 in, 10 out, stock 30.
                estoque(soja, b, 40, 10);
                estoque(milho, a, 10, 0);
                estoque(soja, a, 20, 0);
                // Unit A soja again, but in a place of company -5. The filter below keeps company
                // -5 and still expects three rows, so these 99 units must not come back.
                estoque(soja, a, 99, 0, -5);

                var lista = new EstoqueAgricolaReader().Lista().Where(e => e.IdEmpresa == empresa.Id || e.IdEmpresa == -5).ToList();
                // Unit A rows come before unit B, with Milho (10) before Soja (20), then B's Soja
                // (30).
                Assert.Equal(new[] { 10, 20, 30 }, lista.Select(e => e.Quantidade));
            }
        }

        [Fact]
        public void MovimentosDeRebanhoComSaldoInicialSomasENotas()
        {
            using (var w = new Work(fixture))
            {
                var empresa = w.Seed(new EmpresaEntity { Nome = "DN Rebanho" });
                // Clears the cache kept under this database's name, so data the reader caches is
                // loaded again after the company above was seeded.
                DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database);
                var fornecedor = w.Seed(new ClienteFornecedorEntity { Nome = "DN Criador" });
                var local = w.Seed(new LocalDePecuariaEntity { Nome = "DN Rebanho", IdEmpresa = empresa.Id, Ativo = true });
                var animais = Enumerable.Range(0, 3).Select(i => w.Seed(new AnimalEntity { Codigo = "DN" + i, Categoria = "Boi" })).ToList();
                MovimentoDeRebanhoEntity movimento(DateTime data, TipoDeMovimentoDeRebanhoVO tipo, params decimal[] pesos)
                {
                    var m = w.Seed(new MovimentoDeRebanhoEntity { Data = data, IdLocal = local.Id, IdTipoDeMovimento = tipo.Id, NumeroDocumento = "", UnidadeDoPreco = "", NumeroDaGTA = "" });
                    // Weights go to the animals in order, so a movement with one weight involves
                    // only the first animal.
                    for (var i = 0; i < pesos.Length; i++) w.Seed(new MovimentoDeAnimalEntity { IdMovimento = m.Id, IdAnimal = animais[i].Id, Peso = pesos[i], FaixaEtaria = "", Observacoes = "" });
                    return m;
                }
                // Three births of 30 each in January give 3 animals and 90 of weight.
                movimento(new DateTime(2024, 1, 5), TipoDeMovimentoDeRebanhoVO.Nascimento, 30m, 30m, 30m);
                // One death in February leaves 2 animals and 60 of weight before March.
                movimento(new DateTime(2024, 2, 5), TipoDeMovimentoDeRebanhoVO.Morte, 30m);
                var compra = movimento(new DateTime(2024, 3, 10), TipoDeMovimentoDeRebanhoVO.Compra, 400m, 500m);
                // The April sale falls after the March period read below, so it never appears.
                movimento(new DateTime(2024, 4, 1), TipoDeMovimentoDeRebanhoVO.Venda, 600m);
                var nota = w.Seed(new NotaFiscalDeFornecedorEntity { DataDeEntrada = new DateTime(2024, 3, 10), DataDeEmissao = new DateTime(2024, 3, 9), NumeroNotaFiscal = 321, IdFornecedor = fornecedor.Id, IdEmpresa = empresa.Id, ValorLiquido = 5000m });
                // Links the purchase to the supplier's invoice; the reader reports that invoice
                // with the supplier as counterpart.
                w.Seed(new MovimentoDeRebanhoNotaFiscalDeFornecedorEntity { IdMovimento = compra.Id, IdNota = nota.Id });

                var movimentos = new MovimentosDeRebanhoReader().ListaMovimentos(local.Id, null, new DateTime(2024, 3, 1), new DateTime(2024, 3, 31)).Movimentos;
                Assert.Equal(2, movimentos.Count);
                // The first row carries the balance before March 1: 3 births less 1 death = 2.
                Assert.Equal(2, movimentos[0].SaldoDeAnimais);
                Assert.Equal(2, movimentos[1].NumeroDeAnimaisEntrada);
                Assert.Equal(4, movimentos[1].SaldoDeAnimais);
                // 60 left from the births plus the bought 400 + 500 gives 960.
                Assert.Equal(960m, movimentos[1].SaldoDePeso);
                Assert.Equal("DN Criador", Assert.Single(movimentos[1].NotasDeFornecedores).NomeDaContraparte);
            }
        }
    }
}
