using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using Xunit;

namespace Tests.ReadersOZ
{
    /// <summary>ProjecoesDeEstoquesAgricolasReader: stock + harvest to come - sale contracts - sale options, per crop, unit and company.</summary>
    [Collection("Database")]
    public class ProjecoesDeEstoquesAgricolasTests
    {
        private readonly DatabaseFixture fixture;

        public ProjecoesDeEstoquesAgricolasTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void ProjecaoSomaEstoqueEColheitaMenosVendasEExcluiAsZeradas()
        {
            using (var w = new Work(fixture))
            {
                var e = w.Seed(new EmpresaEntity { Nome = "OZ Proj", Ativa = true }).Id;
                void view(string tabela, string coluna, int cultura, string nome, int quantidade, string extra = "", params object[] extras) =>
                    w.Db.ExecuteCommand("INSERT INTO " + tabela + " (IdCultura, NomeDaCultura, IdUnidadeDeNegocio, NomeDaUnidadeDeNegocio, IdEmpresa, NomeDaEmpresa, " + coluna + extra + ") VALUES ({0}, {1}, 7, 'OZ Sede', {2}, 'OZ Proj', {3}" + string.Concat(extras.Select((x, i) => ", {" + (4 + i) + "}")) + ")",
                        new object[] { cultura, nome, e, quantidade }.Concat(extras).ToArray());
                int soja = w.Seed(new CulturaEntity { Nome = "OZ Soja" }).Id, milho = w.Seed(new CulturaEntity { Nome = "OZ Milho" }).Id;
                var fazenda = w.Seed(new Domain.entity.Fazenda { Nome = "OZ Proj", IdEmpresa = e, Ativa = 1 }).Id;
                void lavoura(int cultura, string safra, decimal area) => w.Seed(new Domain.entity.Lavoura { IdAnoAgricola = 98700, Safra = safra, IdCultura = cultura, IdFazenda = fazenda, IdUnidadeDeNegocio = 7, Area = area, Produtividade = 10 });
                lavoura(soja, "Verao", 50); lavoura(soja, "Inverno", 999); lavoura(milho, "Verao", 30);
                var grao = w.Seed(new ItemDeEstoqueEntity { Nome = "OZ Soja em grão", IdCultura = soja }).Id;
                Estoques.Movimento(w, "Romaneio", 1, Estoques.Local(w, e, 7), grao, "ENTRADA", 1000, 0);
                view("view_saldoAEntregarVendaDeGraos", "VolumeNegociado", soja, "OZ Soja", 800, ", VolumeEntregue, VolumeEmTransito", 100, 50);
                view("view_opcoesDeVendaAExercer", "Quantidade", soja, "OZ Soja", 200);
                view("view_saldoAEntregarVendaDeGraos", "VolumeNegociado", milho, "OZ Milho", 300, ", VolumeEntregue, VolumeEmTransito", 0, 0);
                view("view_opcoesDeVendaAExercer", "Quantidade", 98763, "OZ Trigo", 100);
                DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database);

                var projecoes = new ProjecoesDeEstoquesAgricolasReader().MontaProjecao(98700, "Verao").Where(p => p.IdEmpresa == e).ToList();

                Assert.Equal(new[] { "OZ Soja", "OZ Trigo" }, projecoes.Select(p => p.NomeDaCultura));
                Assert.Equal(500, projecoes[0].QuantidadeAColher);
                Assert.Equal(650, projecoes[0].QuantidadeEmContratosDeVenda);
                Assert.Equal(650, projecoes[0].QuantidadeFinalProjetada);
                Assert.Equal(-100, projecoes[1].QuantidadeFinalProjetada);
            }
        }
    }
}
