using System;
using System.Linq;
using DataAccess.Repository;
using Domain.Pecuaria;
using Domain.PlanejamentoAgricola;
using Xunit;

namespace Tests.RepositoriesAE
{
    /// <summary>Farming and cattle: breeding records and the variable costs of a budget version.</summary>
    [Collection("Database")]
    public class AgropecuariaTests
    {
        private readonly DatabaseFixture fixture;

        public AgropecuariaTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void CoberturasDaPesagemVacinacao()
        {
            using (var w = new Work(fixture))
            {
                CoberturaBO cobertura(int idAnimal) => new CoberturaBO { IdAnimal = idAnimal, IdPesagemVacinacao = 901, DataDaCobertura = new DateTime(2024, 10, 2), NomeDoTouro = "Touro ZZ" };
                new CoberturaRepository().SalvaCoberturas(new[] { cobertura(1), cobertura(2) });
                w.Db.SubmitChanges();
                Assert.Equal(new[] { 1, 2 }, new CoberturaRepository().ListaCoberturasDaPesagemVacinacao(901).Select(c => c.IdAnimal).OrderBy(i => i));

                Assert.Throws<Exception>(() => new CoberturaRepository().SalvaCoberturas(new[] { new CoberturaBO { Id = 999999 } }));
                new CoberturaRepository().ExcluiCoberturasDaPesagemVacinacao(901);
                w.Db.SubmitChanges();
                Assert.Empty(new CoberturaRepository().ListaCoberturasDaPesagemVacinacao(901));
            }
        }

        [Fact]
        public void CustosVariaveisDaVersaoSubstituidos()
        {
            using (var w = new Work(fixture))
            {
                CustoVariavelDeLavouraBO custo(int idLavoura, decimal total) => new CustoVariavelDeLavouraBO { IdVersao = 901, IdLavoura = idLavoura, IdContaContabil = 3, CustoVariavelTotal = total };
                new CustoVariavelDeLavouraRepository().SalvaCustos(901, new[] { custo(1, 100), custo(2, 200) });
                w.Db.SubmitChanges();
                var mantido = new CustoVariavelDeLavouraRepository().ListaCustos(901).Single(c => c.IdLavoura == 1);
                mantido.CustoVariavelTotal = 150;

                new CustoVariavelDeLavouraRepository().SalvaCustos(901, new[] { mantido, custo(3, 300) });
                w.Db.SubmitChanges();
                var custos = new CustoVariavelDeLavouraRepository().ListaCustos(901).OrderBy(c => c.IdLavoura).ToList();
                Assert.Equal(new[] { 1, 3 }, custos.Select(c => c.IdLavoura));
                Assert.Equal(new[] { mantido.Id }, custos.Where(c => c.CustoVariavelTotal == 150).Select(c => c.Id));
            }
        }
    }
}
