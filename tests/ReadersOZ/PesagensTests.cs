/*
 * Checks that the weighings reader lists the weighings of one cattle location and period, ordered
 * by date, each with its count, total weight and mean weight. It keeps only weighings with no
 * storage location or with a storage location the current user is permitted. The test seeds a
 * permission for one of the two storage locations only, then seeds four weighings through a local
 * helper.
 */
using System;
using System.Linq;
using DataAccess.Cache;
using DataAccess.Entity;
using DataAccess.Reader;
using DataTransfer.DTO;
using Xunit;

namespace Tests.ReadersOZ
{
    /// <summary>Readers O to Z over cattle weighings.</summary>
    [Collection("Database")]
    public class PesagensTests
    {
        private readonly DatabaseFixture fixture;

        public PesagensTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void PesagensDoPeriodoComPesoMedioSoDeLocaisPermitidos()
        {
            using (var w = new Work(fixture))
            {
                var empresa = w.Seed(new EmpresaEntity { Nome = "OZ Pecuaria", RazaoSocial = "OZ Pecuaria", Ativa = true });
                var curral = w.Seed(new LocalDePecuariaEntity { Nome = "OZ Curral", IdEmpresa = empresa.Id, Ativo = true });
                var permitido = w.Seed(new LocalDeArmazenagemEntity { Nome = "OZ Farmacia", IdEmpresa = empresa.Id });
                var vedado = w.Seed(new LocalDeArmazenagemEntity { Nome = "OZ Deposito", IdEmpresa = empresa.Id });
                w.Seed(new PermissaoDeLocalDeArmazenagemEntity { IdLocalDeArmazenagem = permitido.Id, IdUsuario = w.Db.IdUsuario });
                // Seeds a weighing at 09:00 on the given August day, then one item per weight.
                // Every item uses animal 1, so the expected counts of 2 and 3 are item rows, not
                // distinct animals.
                PesagemVacinacaoEntity pesagem(int dia, int? local, params decimal[] pesos)
                {
                    var p = w.Seed(new PesagemVacinacaoEntity { DataRealizacao = new DateTime(2024, 8, dia, 9, 0, 0), IdLocalDePecuaria = curral.Id, IdLocalDeArmazenagem = local });
                    foreach (var peso in pesos)
                        w.Seed(new ItemDePesagemVacinacaoEntity { IdPesagemVacinacao = p.Id, IdAnimal = 1, Peso = peso, CodigoAnimal = "A" });
                    return p;
                }
                // The 20th is permitted: 300 + 310 + 335 = 945, mean 315, and it is kept although
                // it is weighed at 09:00 on the final day. The 5th has no storage location: 501,
                // mean 250.5. The 12th uses the location without permission and is dropped. The
                // 31st falls after the period.
                var segunda = pesagem(20, permitido.Id, 300m, 310m, 335m);
                var primeira = pesagem(5, null, 250m, 251m);
                pesagem(12, vedado.Id, 400m);
                pesagem(31, null, 500m);

                var caches = CacheProvider.RecuperaCache(w.Db.Connection.Database);
                caches.Empresas = null; // the company cache reloads with the seeded company
                var itens = new PesagensVacinacoesReader().Lista(new FiltroDePesagensVacinacoesDTO { DataInicial = new DateTime(2024, 8, 1), DataFinal = new DateTime(2024, 8, 20), IdLocalDePecuaria = curral.Id }).Itens;

                Assert.Equal(new[] { primeira.Id, segunda.Id }, itens.Select(i => i.Id));
                Assert.Equal(new[] { 2, 3 }, itens.Select(i => i.NumeroDeAnimais));
                Assert.Equal(new[] { 501m, 945m }, itens.Select(i => i.PesoTotal));
                Assert.Equal(new[] { 250.5m, 315m }, itens.Select(i => i.PesoMedio));
                Assert.Equal("OZ Curral", itens[0].NomeDoLocalDePecuaria);
                // Cleared again before the work ends, so the next read reloads the companies
                // rather than keeping this one.
                caches.Empresas = null;
            }
        }
    }
}
