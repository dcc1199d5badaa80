/*
 * Checks the stock card of one item in one store over a period. One soy item is seeded with moves
 * in two stores across several months. The card must open with the balance built from earlier
 * moves in that store, list the period's moves in date order, and close with a totals line. A
 * store that does not exist must be refused.
 */
using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using Domain.entity;
using Xunit;

namespace Tests.ReadersDN
{
    /// <summary>Readers D to N over the stock records: the stock card (ficha de estoque) of an item in a store.</summary>
    [Collection("Database")]
    public class FichasDeEstoqueTests
    {
        private readonly DatabaseFixture fixture;

        public FichasDeEstoqueTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void FichaPartedoSaldoAnteriorDoItemNoLocal()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("Usuario", 0);
                // The cache is cleared both after seeding and in finally, so the reader sees the
                // new store and item and no cached data outlives the test.
                try
                {
                    var saca = w.Seed(new UnidadeDeMedidaEntity { Abreviatura = "sc", Multiplo = 1 });
                    var soja = w.Seed(new ItemDeEstoqueEntity { Nome = "Soja FE", Ativo = true, IdGrupo = 1, IdUnidade = saca.Id, IdTipo = 1 });
                    var silo = w.Seed(new LocalDeArmazenagemEntity { Nome = "Silo FE", IdEmpresa = 1 });
                    var outro = w.Seed(new LocalDeArmazenagemEntity { Nome = "Armazém FE", IdEmpresa = 1 });
                    void movimento(int idLocal, string natureza, decimal quantidade, decimal valor, int dia, int mes = 2) => w.Seed(new MovimentoDeEstoque { IdLocal = idLocal, IdItem = soja.Id, Origem = "Manual", Natureza = natureza, Quantidade = quantidade, Valor = valor, DataReferencia = new DateTime(2024, mes, dia), DataEHora = new DateTime(2024, mes, dia) });
                    movimento(silo.Id, "ENTRADA", 10m, 100m, 1);
                    movimento(silo.Id, "ENTRADA", 5m, 80m, 3);
                    movimento(silo.Id, "SAIDA", 3m, 36m, 5);
                    movimento(outro.Id, "ENTRADA", 50m, 900m, 2);
                    movimento(silo.Id, "SAIDA", 2m, 0m, 12, 3);
                    // The period's entry is seeded after its exit but carries an earlier day, so
                    // the card must sort by date, not by insertion.
                    movimento(silo.Id, "ENTRADA", 4m, 60m, 10, 3);
                    movimento(outro.Id, "SAIDA", 1m, 0m, 11, 3);
                    movimento(silo.Id, "ENTRADA", 9m, 90m, 1, 4);
                    DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database);

                    var ficha = new FichasDeEstoqueReader().ConsultaFicha(new DateTime(2024, 3, 1), new DateTime(2024, 3, 31), silo.Id, soja.Id, null, false);

                    Assert.Equal("Silo FE", ficha.LocalDeArmazenagem.Nome);
                    // The item name carries the unit abbreviation in parentheses.
                    Assert.Equal("Soja FE (sc)", ficha.ItemDeEstoque.Nome);
                    var inicial = ficha.Detalhes.First();
                    Assert.True(inicial.IsSaldoInicial);
                    // Earlier moves in the silo only: quantity 10 + 5 − 3 = 12, value 100 + 80 −
                    // 36 = 144, average cost 144 / 12 = 12. The other store's move is ignored.
                    Assert.Equal(12m, inicial.QuantidadeSaldo);
                    Assert.Equal(144m, inicial.ValorSaldo);
                    Assert.Equal(12m, inicial.CustoMedio);
                    // the period's movements of the item in the store, in date order, each exit at the average cost before it
                    Assert.Equal(new decimal?[] { 4m, 0m }, ficha.Detalhes.Skip(1).Take(2).Select(d => d.QuantidadeEntrada));
                    Assert.Equal(new decimal?[] { 16m, 14m }, ficha.Detalhes.Skip(1).Take(2).Select(d => d.QuantidadeSaldo));
                    // After the entry of 4 worth 60 the balance is 16 worth 204, an average of
                    // 12.75. The exit of 2 is therefore valued 2 × 12.75 = 25.50, leaving 14 worth
                    // 178.50.
                    Assert.Equal(25.50m, ficha.Detalhes[2].ValorSaida);
                    var total = ficha.Detalhes.Last();
                    Assert.True(total.IsSaldoFinal);
                    // There are four lines: opening balance, the two moves in the period and the
                    // total. The move after the period is excluded.
                    Assert.Equal(4, ficha.Detalhes.Count);
                    Assert.Equal(new decimal?[] { 4m, 2m, 14m, 178.50m }, new[] { total.QuantidadeEntrada, total.QuantidadeSaida, total.QuantidadeSaldo, total.ValorSaldo });
                    Assert.Equal(12.75m, total.CustoMedio);

                    // With no dates and a store id of −5, the reader throws before building
                    // anything.
                    var erro = Assert.Throws<Exception>(() => new FichasDeEstoqueReader().ConsultaFicha(null, null, -5, soja.Id, null, false));
                    Assert.Equal("Local não encontrado!", erro.Message);
                }
                finally { DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database); }
            }
        }
    }
}
