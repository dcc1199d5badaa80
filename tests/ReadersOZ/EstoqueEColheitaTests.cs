/*
 * Checks the stock report and the harvest evolution report against small seeded sets. The stock
 * test builds one group, one unit and three items, then posts movements for one item around a
 * reference date and an order line for another. It reads the report with and without purchases
 * still to be received, and clears the database's cache around the reads. The harvest test seeds
 * two crops under one agricultural-year id and season and checks the culture-level totals,
 * percentages, yields and mean date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Cache;
using DataAccess.Entity;
using DataAccess.Reader;
using DataTransfer.DTO;
using Domain.entity;
using Xunit;

namespace Tests.ReadersOZ
{
    /// <summary>Relatório de estoque (saldo, custo médio e compras a receber) e evolução da colheita (agregações da árvore).</summary>
    [Collection("Database")]
    public class EstoqueEColheitaTests
    {
        private readonly DatabaseFixture fixture;

        public EstoqueEColheitaTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void RelatorioDeEstoqueSomaOsMovimentosAteADataEAsComprasAReceber()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("Usuario", 0);
                var grupo = w.Seed(new GrupoDeEstoqueEntity { Nome = "ZZ Defensivos", Ativo = true, IdContaContabil = 1 });
                var unidade = w.Seed(new UnidadeDeMedidaEntity { Abreviatura = "ZZL", Multiplo = 1 });
                ItemDeEstoqueEntity Item(string nome, bool ativo) => w.Seed(new ItemDeEstoqueEntity { Nome = nome, Ativo = ativo, IdGrupo = grupo.Id, IdUnidade = unidade.Id, IdTipo = 1 });
                var herbicida = Item("ZZ Herbicida", true);
                var fungicida = Item("ZZ Fungicida", true);
                // The inactive item has no movements and no order, and it never shows up.
                Item("ZZ Inseticida", false);
                var local = w.Seed(new LocalDeArmazenagemEntity { Nome = "ZZ Almoxarifado", IdEmpresa = 1, ArmazenaInsumos = true });
                void Movimento(string natureza, decimal quantidade, decimal valor, int mes, int dia) => w.Seed(new MovimentoDeEstoque
                    { IdItem = herbicida.Id, IdLocal = local.Id, Natureza = natureza, Quantidade = quantidade, Valor = valor, DataReferencia = new DateTime(2031, mes, dia), DataEHora = DateTime.Now, Origem = "ZZ", Multiplo = 1 });
                // Up to 31 Jan the herbicide has 10 in and 4 out: quantity 6, value 100 − 40 = 60,
                // and average cost 60 / 6 = 10. The February entry is past the reference date and
                // is left out.
                Movimento("ENTRADA", 10, 100, 1, 5);
                Movimento("SAIDA", 4, 40, 1, 10);
                Movimento("ENTRADA", 5, 60, 2, 10); // depois da data de referência
                var dobro = w.Seed(new UnidadeDeMedidaEntity { Abreviatura = "ZZ2L", Multiplo = 2 });
                // The fungicide has no movements, only an order line in a unit whose multiple is
                // 2. It appears only when purchases to be received are included, with 10 expected
                // to receive.
                Compras.ItemDeOrdem(w, Compras.Ordem(w, 1, 1, new DateTime(2031, 1, 2)), fungicida.Id, 8m, 1m, 3m, unidade: dobro.Id);
                // Clears the cache kept for this connection's database before reading. The finally
                // block clears it again even when an assertion fails.
                CacheProvider.RemoveCache(w.Db.Connection.Database);
                try
                {
                    var filtro = new FiltroDoRelatorioDeEstoqueDTO { DataReferencia = new DateTime(2031, 1, 31), IdsLocaisDeArmazenagem = new List<int> { local.Id }, IdsGruposDeEstoque = new List<int> { grupo.Id }, IsIncluirComprasAReceber = true };
                    var detalhes = new RelatorioDeEstoqueReader().Consulta(filtro).Detalhes;
                    Assert.Equal(new[] { "ZZ Fungicida", "ZZ Herbicida" }, detalhes.Select(d => d.NomeDoItemDeEstoque).OrderBy(n => n));
                    var h = detalhes.Single(d => d.IdItemDeEstoque == herbicida.Id);
                    Assert.Equal((6m, 60m, 10m), (h.Quantidade, h.Valor, h.CustoMedio));
                    Assert.Equal(("ZZ Defensivos", "ZZL"), (h.NomeDoGrupoDeEstoque, h.Unidade));
                    Assert.Equal(10m, detalhes.Single(d => d.IdItemDeEstoque == fungicida.Id).QuantidadeAReceber);
                    filtro.IsIncluirComprasAReceber = false;
                    // Without purchases to be received, the fungicide drops out and the herbicide
                    // is the single row.
                    Assert.Equal(herbicida.Id, new RelatorioDeEstoqueReader().Consulta(filtro).Detalhes.Single().IdItemDeEstoque);
                }
                finally
                {
                    CacheProvider.RemoveCache(w.Db.Connection.Database);
                }
            }
        }

        [Fact]
        public void EvolucaoDeColheitaAgregaAreasProducaoEDataMedia()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("Fazenda", 1);
                var centro = w.Seed(new CentroDeCusto { Nome = "ZZ Talhões", Ativo = true }).Id;
                void Lavoura(decimal area, decimal colhida, decimal producao, decimal produtividade, int dia) => w.Seed(new Lavoura
                    { IdAnoAgricola = 987654, Safra = "ZZ", IdCultura = 1, IdUnidadeDeNegocio = 1, IdFazenda = 1, IdCentroDeCusto = centro, Area = area, PercentagemColhida = colhida,
                      Producao = producao, Produtividade = produtividade, DataMedia = new DateTime(2031, 3, dia), Situacao = true });
                // Areas 100 and 50, harvested at 50% and 100%, give 50 + 50 = 100 harvested of
                // 150, or 66.67%. Estimated production is 100 × 60 + 50 × 50 = 8500, which is
                // 56.67 per unit of area. Effective production is 3000 + 3000 = 6000, and 6000
                // over 100 harvested is 60.
                Lavoura(100, 50, 3000, 60, 1);
                Lavoura(50, 100, 3000, 50, 11);

                var evolucao = new RelatorioDeEvolucaoDeColheitaReader().MontaRelatorio(987654, "ZZ");
                var cultura = evolucao.Evolucoes.Values.Single();
                Assert.Equal(1, cultura.Nivel);
                Assert.Equal((150m, 100m, 66.67m), (cultura.AreaPlantada, cultura.AreaColhida, cultura.PercentagemColhida));
                Assert.Equal((8500m, 56.67m), (cultura.ProducaoEstimada, cultura.ProdutividadeEstimada));
                Assert.Equal((6000m, 60m), (cultura.ProducaoEfetiva, cultura.ProdutividadeEfetiva));
                // 1 Mar and 11 Mar average to 6 Mar; each crop has 50 harvested, so weighting by
                // harvested area gives the same day.
                Assert.Equal(new DateTime(2031, 3, 6), cultura.DataMedia);
                Assert.Equal(150m, evolucao.AreaPlantada);
                // A season with no crops yields an empty set, not null.
                Assert.Empty(new RelatorioDeEvolucaoDeColheitaReader().MontaRelatorio(987654, "OUTRA").Evolucoes);
            }
        }
    }
}
