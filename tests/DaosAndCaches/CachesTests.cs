/*
 * Checks how cache versions follow row versions and how CacheProvider hands out and drops cache
 * contexts. A UnidadeDeMedidaCache is built from the rows as read, changed and rebuilt; a
 * repository's Cache is reused until the database's context is removed; and a TagCache is updated
 * in place and shrinks when an item is excluded.
 */
using System.Linq;
using DataAccess.Cache;
using DataAccess.Context;
using DataAccess.Entity;
using DataAccess.Repository;
using Domain.Estoques;
using Infra.TypeExtension;
using Xunit;

namespace Tests.DaosAndCaches
{
    /// <summary>The caches: a cache's version is the newest row version of what it holds; when a row changes the cache is rebuilt with a newer version.</summary>
    [Collection("Database")]
    public class CachesTests
    {
        private readonly DatabaseFixture fixture;

        public CachesTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Rows are read through WorkingUnit's context and materialized with ToList before being
        /// mapped to business objects in memory.
        /// </summary>
        private static UnidadeDeMedidaBO[] unidades() =>
            WorkingUnit.GetDb().GetTable<UnidadeDeMedidaEntity>().ToList()
                .Select(u => new UnidadeDeMedidaBO { Id = u.Id, Abreviatura = u.Abreviatura, Multiplo = u.Multiplo, TimeStamp = u.TimeStamp }).ToArray();

        [Fact]
        public void UnidadeDeMedidaCache_MudancaNosDadosMudaAVersao()
        {
            using (var w = new Work(fixture))
            {
                var unidade = w.Seed(new UnidadeDeMedidaEntity { Abreviatura = "SC", Multiplo = 60m });
                var antes = new UnidadeDeMedidaCache(unidades());
                // The seeded row is the newest, so the cache's version equals its stamp converted
                // to a number.
                Assert.Equal(unidade.TimeStamp.ConvertToInt(), antes.CacheInfo.Versao);

                unidade.Abreviatura = "SC60";
                WorkingUnit.GetDb().SubmitChanges();
                var depois = new UnidadeDeMedidaCache(unidades());

                Assert.True(depois.CacheInfo.Versao > antes.CacheInfo.Versao);
                Assert.Equal("SC60", depois.UnidadesPorId[unidade.Id].Abreviatura);
            }
        }

        [Fact]
        public void CacheProvider_RecuperaOMesmoContextoPorBancoERemoveParaRecarregar()
        {
            using (var w = new Work(fixture))
            {
                var nome = WorkingUnit.GetDb().Connection.Database;
                var contexto = CacheProvider.RecuperaCache(nome);
                // The database name is trimmed and compared without case, so padded lower-case
                // text finds the same context.
                Assert.Same(contexto, CacheProvider.RecuperaCache(" " + nome.ToLower() + " "));

                var repositorio = new UnidadeDeMedidaRepository();
                var cache = repositorio.Cache;
                // The repository's Cache returns the same object until the context is removed.
                Assert.Same(cache, repositorio.Cache);
                w.Seed(new UnidadeDeMedidaEntity { Abreviatura = "BAG", Multiplo = 1000m });

                CacheProvider.RemoveCache(nome);
                var recarregado = (UnidadeDeMedidaCache)repositorio.Cache;

                Assert.NotSame(cache, recarregado);
                Assert.Contains(recarregado.Unidades, u => u.Abreviatura == "BAG");
                // Names with no cache, such as Inexistente, are skipped, so a single info comes
                // back.
                var info = CacheProvider.RecuperaCache(nome).ListaCacheInfos(new[] { "UnidadeDeMedidaCache", "Inexistente" }).Single();
                Assert.Equal(recarregado.CacheInfo.Versao, info.Versao);
            }
        }

        [Fact]
        public void TagCache_ExclusaoForcaARecarga()
        {
            var cache = new TagCache(new[] { new DataTransfer.DTO.TagDTO { Id = 1, Nome = "A", TimeStamp = new byte[] { 0, 0, 0, 0, 0, 0, 0, 5 } } });
            cache.Atualiza(new DataTransfer.DTO.TagDTO { Id = 2, Nome = "B", TimeStamp = new byte[] { 0, 0, 0, 0, 0, 0, 0, 9 } });
            Assert.Equal(new byte[] { 0, 0, 0, 0, 0, 0, 0, 9 }.ConvertToInt(), cache.CacheInfo.Versao);
            cache.Exclui(1);

            Assert.Equal(new[] { 2 }, cache.TagsPorId.Keys.ToArray());
            // After the exclusion the version is long.MaxValue, above any version taken from a row
            // stamp.
            Assert.Equal(long.MaxValue, cache.CacheInfo.Versao);
        }
    }
}
