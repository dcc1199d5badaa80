using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Repository;
using Domain.PlanejamentoAgricola;
using Domain.Servicos;
using Xunit;

namespace Tests.RepositoriesFZ
{
    /// <summary>ISS services, varieties and farming operations.</summary>
    [Collection("Database")]
    public class CadastrosTests
    {
        private readonly DatabaseFixture fixture;

        public CadastrosTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void ServicoISSComCodigoMunicipalEPool()
        {
            using (var w = new Work(fixture))
            {
                var servico = w.Seed(new ServicoISSEntity { Codigo = "14.01", CodigoCnae = "3314", Descricao = "Manutenção ZZ" });
                Assert.Equal("14.01", new ServicoISSRepository().Consulta(servico.Id).CodigoMunicipal);
                var repositorio = new ServicoISSRepository();
                repositorio.CriaPool();
                Assert.Equal("Manutenção ZZ", repositorio.Consulta(servico.Id).Descricao);
                Assert.Null(repositorio.Consulta(-1));
            }
        }

        [Fact]
        public void VariedadeDaCultura()
        {
            using (var w = new Work(fixture))
            {
                var variedade = w.Seed(new VariedadeEntity { Nome = "ZZ 5909", IdCultura = 2, Ativo = true, Ciclo = 120 });
                var lida = new VariedadeRepository().ConsultaVariedade(variedade.Id);
                Assert.Equal(120, lida.Ciclo);
                Assert.Equal(2, lida.IdCultura);
            }
        }

        [Fact]
        public void OperacoesAgricolas()
        {
            using (var w = new Work(fixture))
            {
                var operacao = w.Seed(new OperacaoAgricolaEntity { Nome = "Plantio ZZ", IdUnidadeDeMedida = 3, Ativa = true });
                Assert.Equal(3, new OperacaoAgricolaRepository().Consulta(operacao.Id).IdUnidadeDeMedida);
                Assert.Contains(new OperacaoAgricolaRepository().Lista(), o => o.Nome == "Plantio ZZ");
            }
        }

        [Fact]
        public void VersaoDeOrcamentoPorSafra()
        {
            using (var w = new Work(fixture))
            {
                new VersaoDeOrcamentoAgricolaRepository().SalvaVersao(new VersaoDeOrcamentoAgricolaBO { IdAnoAgricola = 901, Safra = "Verão" });
                new VersaoDeOrcamentoAgricolaRepository().SalvaVersao(new VersaoDeOrcamentoAgricolaBO { IdAnoAgricola = 901, Safra = "Inverno" });
                w.Db.SubmitChanges();
                var versao = new VersaoDeOrcamentoAgricolaRepository().ConsultaVersao(901, "Inverno");
                Assert.Equal("Inverno", new VersaoDeOrcamentoAgricolaRepository().ConsultaVersao(versao.Id).Safra);

                new VersaoDeOrcamentoAgricolaRepository().ExcluiVersao(versao.Id);
                w.Db.SubmitChanges();
                Assert.Throws<Exception>(() => new VersaoDeOrcamentoAgricolaRepository().ExcluiVersao(versao.Id));
            }
        }

        [Fact]
        public void LotesDeRPSNumeradosEmSequencia()
        {
            using (var w = new Work(fixture))
            {
                var ultimo = new LoteDeRPSRepository().ConsultaUltimoId();
                var primeiro = new LoteDeRPSBO { IdEmpresa = 1, NumeroDoLote = 10 };
                var segundo = new LoteDeRPSBO { IdEmpresa = 1, NumeroDoLote = 11 };
                new LoteDeRPSRepository().SalvaLote(primeiro);
                w.Db.SubmitChanges();
                new LoteDeRPSRepository().SalvaLote(segundo);
                w.Db.SubmitChanges();

                Assert.Equal(new[] { ultimo + 1, ultimo + 2 }, new[] { primeiro.Id, segundo.Id });
                Assert.Equal(11, new LoteDeRPSRepository().ConsultaLote(ultimo + 2).NumeroDoLote);
            }
        }
    }
}
