/*
 * Checks that reading a transfer of animals returns the animals of its origin movement, not those
 * of its destination. Two animals are seeded on the origin movement and only one on the
 * destination, so the reader's codes, weight total and breed names show which side it reads. The
 * test also finds the transfer from its destination movement id, and reads an id that has no
 * transfer.
 */
using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using Xunit;

namespace Tests.ReadersOZ
{
    /// <summary>Transferências de animais entre locais: os animais do movimento de origem.</summary>
    [Collection("Database")]
    public class RebanhoTests
    {
        private readonly DatabaseFixture fixture;

        public RebanhoTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void TransferenciaDeAnimaisTrazOsAnimaisDoMovimentoDeOrigem()
        {
            using (var w = new Work(fixture))
            {
                var nelore = w.Seed(new RacaAnimalEntity { Nome = "ZZ Nelore" });
                var boi = w.Seed(new AnimalEntity { Codigo = "ZZ-1", IdRaca = nelore.Id, Categoria = "Boi" });
                var vaca = w.Seed(new AnimalEntity { Codigo = "ZZ-2", IdRaca = nelore.Id, Categoria = "Vaca" });
                // Both movements share the date and the empty document and unit fields; only the
                // movement type id differs.
                int movimento(int idTipo) => w.Seed(new MovimentoDeRebanhoEntity { Data = new DateTime(2024, 3, 1), IdTipoDeMovimento = idTipo, NumeroDocumento = "", UnidadeDoPreco = "" }).Id;
                int origem = movimento(7), destino = movimento(3);
                // The destination movement holds only ZZ-1, so an item list with both codes can
                // only come from the origin.
                w.Seed(new MovimentoDeAnimalEntity { IdMovimento = origem, IdAnimal = boi.Id, Peso = 480m, Valor = 3000m, Idade = 30 });
                w.Seed(new MovimentoDeAnimalEntity { IdMovimento = origem, IdAnimal = vaca.Id, Peso = 420m, Valor = 2500m, Idade = 40 });
                w.Seed(new MovimentoDeAnimalEntity { IdMovimento = destino, IdAnimal = boi.Id, Peso = 480m, Valor = 3000m, Idade = 30 });
                var transferencia = w.Seed(new TransferenciaDeAnimaisEntity { IdMovimentoDeOrigem = origem, IdMovimentoDeDestino = destino });

                var lida = new TransferenciaDeAnimaisReader().ConsultaTransferencia(transferencia.Id);
                Assert.Equal(new[] { "ZZ-1", "ZZ-2" }, lida.Itens.OrderBy(i => i.Codigo).Select(i => i.Codigo));
                // 480 + 420 = 900; reading the destination would give 480.
                Assert.Equal(900m, lida.Itens.Sum(i => i.Peso));
                Assert.All(lida.Itens, i => Assert.Equal("ZZ Nelore", i.NomeDaRaca));
                // Searching by the destination movement id finds exactly this one transfer.
                Assert.Equal(transferencia.Id, Assert.Single(new TransferenciaDeAnimaisReader().ListaTransferenciasRelacionadasAosMovimentos(new[] { destino })).Id);
                // An id that matches no transfer gives null rather than an exception.
                Assert.Null(new TransferenciaDeAnimaisReader().ConsultaTransferencia(-1));
            }
        }
    }
}
