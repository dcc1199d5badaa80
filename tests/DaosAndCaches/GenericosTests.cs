/*
 * Checks the key look-ups inherited from DAO and GenericDAO, and the export DAO that joins in the
 * company name. Exports are seeded for two companies so that Lista can be seen to filter by
 * company.
 */
using System.Linq;
using DataAccess.DAO;
using DataAccess.Entity;
using DataTransfer.Proxy;
using Domain.entity;
using Xunit;

namespace Tests.DaosAndCaches
{
    /// <summary>The generic DAOs' look-up by key (T : BasicEntity), which the other DAOs inherit.</summary>
    [Collection("Database")]
    public class GenericosTests
    {
        private readonly DatabaseFixture fixture;

        public GenericosTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void DaoEGenericDaoConsultamPelaChave()
        {
            using (var w = new Work(fixture))
            {
                var granja = w.Seed(new Granja { Nome = "Granja Norte", Situacao = true });
                w.Seed(new Granja { Nome = "Granja Sul", Situacao = true });
                var fazenda = w.Seed(new Fazenda { Nome = "Fazenda Boa Vista", Ativa = 1, IdEmpresa = 1 });

                Assert.Equal("Granja Norte", DAO<Granja>.Get(granja.Id).Nome);
                // A missing key yields an entity with Id 0, not null, unlike dao.Consulta(-1)
                // below.
                Assert.Equal(0, DAO<Granja>.Get(-1).Id);
                Assert.Equal("Fazenda Boa Vista", GenericDAO<Fazenda>.Get(fazenda.Id).Nome);
                // MaxId equals the Id of the farm just seeded, so that row holds the highest key.
                Assert.Equal(fazenda.Id, GenericDAO<Fazenda>.MaxId());
            }
        }
    
        [Fact]
        public void ExportacoesDeNotasDeServicosComONomeDaEmpresa()
        {
            using (var w = new Work(fixture))
            {
                var norte = w.Seed(new EmpresaEntity { Nome = "Exporta Norte", Ativa = true });
                var sul = w.Seed(new EmpresaEntity { Nome = "Exporta Sul", Ativa = true });
                var primeira = w.Seed(new ExportacaoDeNotasFiscaisDeServicos { IdEmpresa = norte.Id });
                w.Seed(new ExportacaoDeNotasFiscaisDeServicos { IdEmpresa = norte.Id });
                w.Seed(new ExportacaoDeNotasFiscaisDeServicos { IdEmpresa = sul.Id });
                var dao = new ExportacaoDeNotasFiscaisDeServicosDAO();

                var doNorte = dao.Lista(norte.Id);
                // Two of the three exports belong to the northern company, and each carries that
                // company's name.
                Assert.Equal(2, doNorte.Count);
                Assert.All(doNorte, e => Assert.Equal("Exporta Norte", e.NomeDaEmpresa));
                Assert.Equal("Exporta Norte", dao.Consulta(primeira.Id).NomeDaEmpresa);
                Assert.Null(dao.Consulta(-1));
            }
        }
    }
}
