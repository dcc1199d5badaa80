/*
 * Round-trip tests for repositories of breeding records, crop variable costs, feed mill costs,
 * feed consumption, soil and corn analyses, animals, labour records and agricultural years. Most
 * tests save business objects, call SubmitChanges on the Work's data context, read the rows back
 * and then exclude them. Several tests expect a plain Exception when a save or delete names an id
 * that is not there. The cost tests check that saving a set for a version, or for a granja and
 * year, replaces the earlier set while keeping the ids of rows saved again.
 */
using System;
using System.Linq;
using DataAccess.Cache;
using DataAccess.Entity;
using DataAccess.Repository;
using DataTransfer.DTO;
using Domain;
using Domain.ContabilidadeGerencial;
using Domain.ControleAgricola;
using Domain.Graos;
using Domain.Pecuaria;
using Domain.Racoes;
using Domain.PlanejamentoAgricola;
using Xunit;

namespace Tests.RepositoriesAE
{
    /// <summary>Farming, cattle and feed: breeding records, variable costs, feed mill costs, feed consumption, soil analyses and animals.</summary>
    [Collection("Database")]
    public class AgropecuariaTests
    {
        /// <summary>
        /// Shared fixture of the "Database" collection, passed to each Work.
        /// </summary>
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
                // Both breeding records hang on pesagem 901 and differ only in the animal.
                CoberturaBO cobertura(int idAnimal) => new CoberturaBO { IdAnimal = idAnimal, IdPesagemVacinacao = 901, DataDaCobertura = new DateTime(2024, 10, 2), NomeDoTouro = "Touro ZZ" };
                new CoberturaRepository().SalvaCoberturas(new[] { cobertura(1), cobertura(2) });
                w.Db.SubmitChanges();
                Assert.Equal(new[] { 1, 2 }, new CoberturaRepository().ListaCoberturasDaPesagemVacinacao(901).Select(c => c.IdAnimal).OrderBy(i => i));

                // Assert.Throws matches the exact type, so saving a record with the absent Id
                // 999999 must fail with a plain Exception, not a subclass.
                Assert.Throws<Exception>(() => new CoberturaRepository().SalvaCoberturas(new[] { new CoberturaBO { Id = 999999 } }));
                // Deleting by pesagem removes both records in one call.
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
                w.Pais("VersaoDeOrcamentoAgricola", 901);
                // Every cost is in version 901 and account 3; only the crop and the total vary.
                CustoVariavelDeLavouraBO custo(int idLavoura, decimal total) => new CustoVariavelDeLavouraBO { IdVersao = 901, IdLavoura = idLavoura, IdContaContabil = 3, CustoVariavelTotal = total };
                new CustoVariavelDeLavouraRepository().SalvaCustos(901, new[] { custo(1, 100), custo(2, 200) });
                w.Db.SubmitChanges();
                var mantido = new CustoVariavelDeLavouraRepository().ListaCustos(901).Single(c => c.IdLavoura == 1);
                mantido.CustoVariavelTotal = 150;

                // The second save for the same version holds crop 1 (edited, with its Id) and the
                // new crop 3, but not crop 2.
                new CustoVariavelDeLavouraRepository().SalvaCustos(901, new[] { mantido, custo(3, 300) });
                w.Db.SubmitChanges();
                var custos = new CustoVariavelDeLavouraRepository().ListaCustos(901).OrderBy(c => c.IdLavoura).ToList();
                // Crop 2 is gone, so a save replaces the version's whole set.
                Assert.Equal(new[] { 1, 3 }, custos.Select(c => c.IdLavoura));
                // The row with 150 keeps mantido's Id, so the edited cost is updated rather than
                // recreated.
                Assert.Equal(new[] { mantido.Id }, custos.Where(c => c.CustoVariavelTotal == 150).Select(c => c.Id));
            }
        }

        [Fact]
        public void CustosFabrisDaGranjaNoAnoSubstituidos()
        {
            using (var w = new Work(fixture))
            {
                CustoFabrilRacoesBO custo(int mes, decimal valor) => new CustoFabrilRacoesBO { IdGranja = 901, Ano = 2024, Mes = mes, Valor = valor };
                // Months are saved out of order, 3 before 1.
                new CustoFabrilRacoesRepository().SalvaCustosFabris(901, 2024, new[] { custo(3, 30), custo(1, 10) });
                w.Db.SubmitChanges();
                // Last returns March, so the list comes ordered by month. AnoEMes is 2024 × 100 +
                // 3 = 202403.
                var marco = new CustoFabrilRacoesRepository().ListaCustosFabrisDaGranjaEAno(901, 2024).Last();
                Assert.Equal(202403, marco.AnoEMes);

                marco.Valor = 33;
                new CustoFabrilRacoesRepository().SalvaCustosFabris(901, 2024, new[] { marco });
                w.Db.SubmitChanges();
                // January, absent from the second save, is removed, and March now holds 33.
                Assert.Equal(new[] { 33m }, new CustoFabrilRacoesRepository().ListaCustosFabrisDaGranjaEAno(901, 2024).Select(c => c.Valor));
                // The item carries Id 1 and no granja, an id this test never created for granja
                // 901 in 2024, so the save must throw.
                Assert.Throws<Exception>(() => new CustoFabrilRacoesRepository().SalvaCustosFabris(901, 2024, new[] { new CustoFabrilRacoesBO { Id = 1, Mes = 7, Ano = 2024 } }));
            }
        }

        [Fact]
        public void ConsumosDeRacaoDoCentroNaData()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("CentroDeCusto", 901, 902, "AnoAgricola", 1, "ItemDeEstoque", 2, "LocalDeArmazenagem", 3);
                var data = new DateTime(2024, 5, 31);
                // Every consumption shares year 1, item 2 and place 3; only the centre, day and
                // quantity vary.
                ConsumoDeRacaoDTO consumo(int idCentro, DateTime dia, decimal quantidade) => new ConsumoDeRacaoDTO { IdCentroDeCusto = idCentro, DataDeReferencia = dia, IdAnoAgricola = 1, IdItemDeEstoque = 2, IdLocalDeArmazenagem = 3, NumeroDeAnimais = 10, Quantidade = quantidade };
                var repositorio = new ConsumoDeRacaoRepository();
                repositorio.SalvaConsumo(consumo(901, data, 500));
                repositorio.SalvaConsumo(consumo(901, data.AddDays(-1), 400));
                repositorio.SalvaConsumo(consumo(902, data, 300));

                // Of the three saved rows, only centre 901 on 31 May matches; the previous day and
                // centre 902 are filtered out, leaving 500.
                var lido = repositorio.ListaConsumos(901, data).Single();
                Assert.Equal(500, lido.Quantidade);
                // ExcluiConsumos takes a List, so the single id is wrapped in one.
                repositorio.ExcluiConsumos(new[] { lido.Id }.ToList());
                // ConsultaConsumo answers null for the deleted id.
                Assert.Null(repositorio.ConsultaConsumo(lido.Id));
            }
        }

        [Fact]
        public void AnaliseDeSoloSalvaEExcluida()
        {
            using (var w = new Work(fixture))
            {
                var data = new DateTime(2024, 4, 1);
                new AnaliseDeSoloMacroRepository().SalvaAnalise(new AnaliseDeSoloMacroBO { IdTalhao = 901, DataDaAmostragem = data, DataDoLaudo = data.AddDays(15), NumeroDaAmostra = "A-7", PhCaCl2 = 5.2m, V = 61.5m, Profundidade = 20 });
                w.Db.SubmitChanges();
                // The id is read from the table by talhão 901, because the test keeps no id from
                // the save.
                var id = w.Db.GetTable<AnaliseDeSoloMacroEntity>().Where(a => a.IdTalhao == 901).Select(a => a.Id).Single();
                Assert.Equal(61.5m, new AnaliseDeSoloMacroRepository().ConsultaAnalise(id).V);

                new AnaliseDeSoloMacroRepository().ExcluiAnalise(id);
                w.Db.SubmitChanges();
                // A second delete of the same id must throw.
                Assert.Throws<Exception>(() => new AnaliseDeSoloMacroRepository().ExcluiAnalise(id));
            }
        }

        [Fact]
        public void AnimaisSemMovimentacaoExcluidos()
        {
            using (var w = new Work(fixture))
            {
                new AnimalRepository().SalvaAnimais(new[] { "ZZ-1", "ZZ-2" }.Select(c => new AnimalBO { Codigo = c, IdRaca = 1, Categoria = "Bezerro" }));
                w.Db.SubmitChanges();
                var movimentado = new AnimalRepository().Consulta("ZZ-1");
                var parado = new AnimalRepository().Consulta("ZZ-2");
                var movimento = w.Seed(new MovimentoDeRebanhoEntity { Data = new DateTime(2024, 1, 1), IdTipoDeMovimento = 1 });
                // Only ZZ-1 gets a herd movement.
                w.Seed(new MovimentoDeAnimalEntity { IdAnimal = movimentado.Id, IdMovimento = movimento.Id, Peso = 200 });

                new AnimalRepository().ExcluiAnimaisSemMovimentacao();
                // Of the two ids asked for, only the animal with a movement is still listed.
                Assert.Equal(new[] { movimentado.Id }, new AnimalRepository().ListaAnimais(new[] { movimentado.Id, parado.Id }).Select(a => a.Id));
            }
        }

        [Fact]
        public void AnalisesDeMilhoExcluidasSoSeTodasExistem()
        {
            using (var w = new Work(fixture))
            {
                new AnaliseDeMilhoRepository().SalvaAnalise(new AnaliseDeMilhoBO { IdEmpresa = 901, NumeroDaAmostra = "M-ZZ", DataEHora = new DateTime(2024, 3, 3, 9, 0, 0), PercentualUmidade = 14.5m });
                w.Db.SubmitChanges();
                var id = w.Db.GetTable<AnaliseDeMilhoEntity>().Where(a => a.NumeroDaAmostra == "M-ZZ").Select(a => a.Id).Single();
                Assert.Equal(14.5m, new AnaliseDeMilhoRepository().ConsultaAnalise(id).PercentualUmidade);

                // A list holding a missing id (-1) must throw. The single-id delete after it must
                // then still work, ending in a null read.
                Assert.Throws<Exception>(() => new AnaliseDeMilhoRepository().ExcluiAnalises(new[] { id, -1 }));
                new AnaliseDeMilhoRepository().ExcluiAnalises(new[] { id });
                w.Db.SubmitChanges();
                Assert.Null(new AnaliseDeMilhoRepository().ConsultaAnalise(id));
            }
        }

        [Fact]
        public void ApontamentoDeMaoDeObraComOsFuncionarios()
        {
            using (var w = new Work(fixture))
            {
                var apontamento = new ApontamentoDeMaoDeObraBO { IdOrdemDeServico = 901, DataDeReferencia = new DateTime(2024, 2, 5), Meta = 100 };
                // The item is added with no IdApontamento; the read-back expects it to carry the
                // parent's id after the save.
                apontamento.Itens.Add(new ApontamentoDeMaoDeObraBO.Item { IdFuncionario = 1, HorasTrabalhadas = 8, Producao = 120 });
                new ApontamentoDeMaoDeObraRepository().SalvaApontamento(apontamento);
                w.Db.SubmitChanges();

                // apontamento.Id is used after the save to read the record back and compare it
                // with the item's parent id.
                var lido = new ApontamentoDeMaoDeObraRepository().ConsultaApontamento(apontamento.Id);
                Assert.Equal(120, lido.Itens.Single().Producao);
                Assert.Equal(apontamento.Id, lido.Itens.Single().IdApontamento);
                new ApontamentoDeMaoDeObraRepository().ExcluiApontamentos(new[] { apontamento.Id });
                w.Db.SubmitChanges();
                // Deleting the record also removes its items.
                Assert.False(w.Db.GetTable<ItemDeApontamentoDeMaoDeObraEntity>().Any(i => i.IdApontamento == apontamento.Id));
            }
        }

        [Fact]
        public void AnoAgricolaDaDataOuCriado()
        {
            using (var w = new Work(fixture))
            {
                // Agricultural years start in July.
                w.Parametro("MES_INICIAL_DO_ANO_AGRICOLA", "7");
                // The cache is dropped so the next reads rebuild it from the database with this
                // parameter.
                CacheProvider.RemoveCache(w.Db.Connection.Database);
                try
                {
                    new AnoAgricolaRepository().SalvaAno(new AnoAgricolaBO { AnoInicial = 2090, AnoFinal = 2091, AnoFormatado = "2090/2091", Ativo = true, DataInicial = new DateTime(2090, 7, 1), DataFinal = new DateTime(2091, 6, 30) });
                    w.Db.SubmitChanges();
                    // The cache is dropped again so the year just saved is found.
                    CacheProvider.RemoveCache(w.Db.Connection.Database);

                    // 15 January 2091 lies in July 2090 to June 2091.
                    Assert.Equal("2090/2091", new AnoAgricolaRepository().ConsultaAno(new DateTime(2091, 1, 15)).AnoFormatado);
                    // No year covers March 2095, so an unsaved object with Id 0 is built. March
                    // comes before July, so that year runs from July 2094 to 30 June 2095.
                    var novo = new AnoAgricolaRepository().ConsultaOuCriaAno(new DateTime(2095, 3, 1));
                    Assert.Equal(0, novo.Id);
                    Assert.Equal(new DateTime(2095, 6, 30), novo.DataFinal);
                    Assert.Equal((2094, 2095), (novo.AnoInicial, novo.AnoFinal));
                }
                finally
                {
                    // Leaves no cache built from this test's parameter and year, even when an
                    // assertion fails.
                    CacheProvider.RemoveCache(w.Db.Connection.Database);
                }
            }
        }
    }
}
