/*
 * Checks two readers against the shared database. The first covers fuel supplies, listed by
 * storage place with an optional date window or fetched by id. The second covers freight bills,
 * fetched by origin and origin id or by their own id, with an accounting classification attached.
 * Each test seeds its rows through Work and reads them back with new reader instances.
 */
using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using Xunit;

namespace Tests.ReadersAC
{
    /// <summary>Readers A to C of fuel supplies and freight bills.</summary>
    [Collection("Database")]
    public class FrotaEFretesTests
    {
        private readonly DatabaseFixture fixture;

        /// <summary>
        /// xUnit supplies the fixture of the "Database" collection, so the tests in that collection
        /// share it and don't run in parallel with each other.
        /// </summary>
        public FrotaEFretesTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void AbastecimentosDoTanqueNoPeriodo()
        {
            using (var w = new Work(fixture))
            {
                var tanque = w.Seed(new LocalDeArmazenagemEntity { Nome = "Tanque", IdEmpresa = 1, ArmazenaCombustivel = true });
                Func<DateTime, decimal, AbastecimentoDeCombustivelEntity> abastecimento = (data, litros) => w.Seed(new AbastecimentoDeCombustivelEntity
                {
                    IdAnoAgricola = 1, IdLocalDeArmazenagem = tanque.Id, IdItemDeEstoque = 1, DataReferencia = data, Quantidade = litros, HorimetroOdometro = 1000, IdUsuario = 1, DataEHora = data
                });
                // The March window takes the supplies of the 1st and 10th, 100 + 80 = 180, and
                // leaves out the April one, so a supply dated on the start day counts.
                abastecimento(new DateTime(2024, 3, 1), 100); var b = abastecimento(new DateTime(2024, 3, 10), 80); abastecimento(new DateTime(2024, 4, 1), 50);
                var lista = new AbastecimentoDeCombustivelReader().ListaAbastecimentos(tanque.Id, new DateTime(2024, 3, 1), new DateTime(2024, 3, 31));
                Assert.Equal(180, lista.Sum(a => a.Quantidade));
                // With both bounds null there is no date filter, so all three of this tank's
                // supplies come back.
                Assert.Equal(3, new AbastecimentoDeCombustivelReader().ListaAbastecimentos(tanque.Id, null, null).Count);
                Assert.Equal(80, new AbastecimentoDeCombustivelReader().ConsultaAbastecimento(b.Id).Quantidade);
            }
        }

        [Fact]
        public void ConhecimentoDeTransporteComClassificacaoDaEmpresa()
        {
            using (var w = new Work(fixture))
            {
                // Net weight is gross minus tare, and 50 per tonne is 0.05 per kilo: 32000 × 0.05
                // = 1600 for the second bill.
                Func<int, int, ConhecimentoDeTransporteEntity> ct = (idOrigem, peso) => w.Seed(new ConhecimentoDeTransporteEntity
                {
                    IdEmpresa = 900001, IdAnoAgricola = 1, DataDeEmissao = new DateTime(2024, 3, 1), DataDeEntrada = new DateTime(2024, 3, 2), Origem = "Venda", IdOrigem = idOrigem,
                    PesoBruto = peso + 15000, Tara = 15000, PesoLiquido = peso, ValorPorTonelada = 50, ValorTotalBruto = peso * 0.05m, ValorTotalLiquido = peso * 0.05m
                });
                ct(900001, 30000); var b = ct(900002, 32000);
                // The pair of origin "Venda" and origin id picks the second bill, not the first
                // one with the same origin.
                var dto = new ConhecimentoDeTransporteReader().ConsultaConhecimento("Venda", 900002);
                Assert.Equal(b.Id, dto.Id);
                Assert.Equal(1600, dto.ValorTotalLiquido);
                Assert.Equal(900001, dto.ClassificacaoContabil.IdEmpresa);
                Assert.Equal(32000, new ConhecimentoDeTransporteReader().ConsultaConhecimento(b.Id).PesoLiquido);
                // An id that doesn't exist is expected to give null rather than an exception.
                Assert.Null(new ConhecimentoDeTransporteReader().ConsultaConhecimento(-1));
            }
        }
    }
}
