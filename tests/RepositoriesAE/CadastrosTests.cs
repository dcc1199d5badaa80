using System;
using System.Linq;
using DataAccess.Cache;
using DataAccess.Entity;
using DataAccess.Repository;
using Domain.ContabilidadeGerencial;
using Domain.Servicos;
using Xunit;

namespace Tests.RepositoriesAE
{
    /// <summary>CFOPs, invoice numbering, commitments, company addresses and cost activations.</summary>
    [Collection("Database")]
    public class CadastrosTests
    {
        private readonly DatabaseFixture fixture;

        public CadastrosTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void CfopsUtilizaveisEmNFSeECTe()
        {
            using (var w = new Work(fixture))
            {
                w.Seed(new CfopEntity { Id = 95933, Nome = "Serviço ZZ", Natureza = "S", UtilizavelEmNFSe = true });
                w.Seed(new CfopEntity { Id = 95353, Nome = "Transporte ZZ", Natureza = "S", UtilizavelEmCTe = true });

                Assert.Contains(new CfopRepository().ListaCfopsUtilizaveisEmNFSe(), c => c.Id == 95933);
                Assert.DoesNotContain(new CfopRepository().ListaCfopsUtilizaveisEmNFSe(), c => c.Id == 95353);
                Assert.Equal(new[] { 95353 }, new CfopRepository().ListaCfopsUtilizaveisEmCTe().Where(c => c.Id > 95000).Select(c => c.Id));
            }
        }

        [Fact]
        public void ControleDeNotasPorEmpresaTipoESerie()
        {
            using (var w = new Work(fixture))
            {
                new ControleNotasFiscaisRepository().Salva(new ControleNotasFiscaisBO { IdEmpresa = 901, TipoDeNota = "NFSe", Serie = "1", NumeroDaUltimaNota = 41 });
                new ControleNotasFiscaisRepository().Salva(new ControleNotasFiscaisBO { IdEmpresa = 901, TipoDeNota = "NFSe", Serie = "2", NumeroDaUltimaNota = 7 });
                w.Db.SubmitChanges();

                Assert.Equal(41, new ControleNotasFiscaisRepository().Consulta(901, "NFSe", "1").NumeroDaUltimaNota);
                Assert.Null(new ControleNotasFiscaisRepository().Consulta(901, "NFe", "1"));
                Assert.Throws<Exception>(() => new ControleNotasFiscaisRepository().Salva(new ControleNotasFiscaisBO { Id = 999999 }));
            }
        }

        [Fact]
        public void EmpenhoSemComprasTemSumarioZerado()
        {
            using (var w = new Work(fixture))
            {
                var empenho = w.Seed(new EmpenhoEntity { IdEmpresa = 1, NumeroEmpenho = "E-ZZ", NumeroDotacao = "D-1", DataInicioVigencia = new DateTime(2024, 1, 1), DataTerminoVigencia = new DateTime(2024, 12, 31), ValorPecas = 300 });
                w.Db.ExecuteCommand("INSERT INTO view_SumarioDeComprasPorEmpenho (IdEmpenho, ValorOrdensPecas, ValorOrdensServicos, ValorNotasPecas, ValorNotasServicos) VALUES ({0}, 120, 0, 80, 0)", empenho.Id);

                Assert.Equal(300, new EmpenhoRepository().ConsultaEmpenho(empenho.Id).ValorPecas);
                Assert.Equal(120, new EmpenhoRepository().ConsultaSumarioDeCompras(empenho.Id).ValorOrdensPecas);
                var semCompras = new EmpenhoRepository().ConsultaSumarioDeCompras(empenho.Id + 1000);
                Assert.Equal(empenho.Id + 1000, semCompras.IdEmpenho);
                Assert.Equal(0, semCompras.ValorNotasPecas);
            }
        }

        [Fact]
        public void EnderecoDaEmpresa()
        {
            using (var w = new Work(fixture))
            {
                var endereco = w.Seed(new EnderecoDeEmpresaEntity { IdEmpresa = 1, Logradouro = "Rua ZZ", Numero = "10", IsSede = true, IdMunicipio = 4 });
                var lido = new EnderecoDeEmpresaRepository().ConsultaEndereco(endereco.Id);
                Assert.Equal("Rua ZZ", lido.Logradouro);
                Assert.True(lido.IsSede);
            }
        }

        [Fact]
        public void AtivacoesDeCustosDaSafraEDaCultura()
        {
            using (var w = new Work(fixture))
            {
                var empresa = w.Seed(new EmpresaEntity { Nome = "ZZ Ativadora" });
                CacheProvider.RemoveCache(w.Db.Connection.Database);
                try
                {
                    new AtivacaoDeCustosRepository().SalvaAtivacao(new AtivacaoDeCustosBO { IdEmpresa = empresa.Id, IdAnoAgricola = 901, IdCultura = 3 });
                    new AtivacaoDeCustosRepository().SalvaAtivacao(new AtivacaoDeCustosBO { IdEmpresa = empresa.Id, IdAnoAgricola = 901, IdCultura = 4 });
                    w.Db.SubmitChanges();

                    var ativacao = new AtivacaoDeCustosRepository().ListaAtivacoes(901, 3).Single();
                    Assert.Equal(empresa.Id, ativacao.IdEmpresa);
                    new AtivacaoDeCustosRepository().ExcluiAtivacoes(new[] { ativacao });
                    w.Db.SubmitChanges();
                    Assert.Empty(new AtivacaoDeCustosRepository().ListaAtivacoes(new[] { ativacao.Id }));
                }
                finally
                {
                    CacheProvider.RemoveCache(w.Db.Connection.Database);
                }
            }
        }
    }
}
