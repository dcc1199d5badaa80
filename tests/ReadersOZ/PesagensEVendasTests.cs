using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using Domain.entity;
using Tests.ReadersDN;
using Xunit;

namespace Tests.ReadersOZ
{
    /// <summary>Discounts per shipped load, the scales a user may read, the reference month of sales summaries and the payments of a bill.</summary>
    [Collection("Database")]
    public class PesagensEVendasTests
    {
        private readonly DatabaseFixture fixture;

        public PesagensEVendasTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void DescontosPorCargaDaCulturaEAnoDasEmpresasPermitidasPorDataDeSaida()
        {
            using (var w = new Work(fixture))
            {
                var empresa = AtivosELavourasTests.Empresa(w);
                void carga(int id, int? idEmpresa, int cultura, int dia) => w.Db.ExecuteCommand("INSERT INTO view_descontoPorCarga (IdRomaneio, NumeroDoRomaneio, DataDaSaida, IdEmpresa, IdAnoAgricola, IdCultura, PesoLiquido, PesoDosDescontos) VALUES ({0}, {1}, {2}, {3}, 7, {4}, 1000, 20)", id, "R" + id, new DateTime(2031, 3, dia), idEmpresa ?? -1, cultura);
                carga(9101, empresa, 5, 20);
                carga(9102, empresa, 5, 10);
                carga(9103, empresa, 6, 15);
                carga(9104, empresa + 1000, 5, 12);

                var descontos = AtivosELavourasTests.SemCaches(w, () => new RelatorioDescontoPorCargaReader().ConsultaRelatorio(5, 7));
                Assert.Equal(new[] { "R9102", "R9101" }, descontos.Select(d => d.NumeroDoRomaneio));
            }
        }

        [Fact]
        public void BalancasAutorizadasAoUsuarioDaSessao()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("Empresa", 0, "Usuario", w.Db.IdUsuario + 1000);
                var balancas = new[] { "OZ 1", "OZ 2" }.Select(nome => w.Seed(new BalancaEntity { Nome = nome, Prefixo = nome }).Id).ToList();
                w.Seed(new PermissaoDeAcessoABalancaEntity { IdBalanca = balancas[0], IdUsuario = w.Db.IdUsuario });
                w.Seed(new PermissaoDeAcessoABalancaEntity { IdBalanca = balancas[1], IdUsuario = w.Db.IdUsuario + 1000 });
                Assert.Equal(new[] { balancas[0] }, new SumariosDePesagensReader().IdsBalancasAutorizadas);
            }
        }

        [Fact]
        public void MesDeReferenciaDasVendasEOAnteriorAoInicioDoAnoAgricola()
        {
            using (var w = new Work(fixture))
            {
                var parametro = w.Parametro("MES_INICIAL_DO_ANO_AGRICOLA", "7");
                Assert.Equal(6, AtivosELavourasTests.SemCaches(w, () => new SumarioDeVendasPorAnoDeBalancoReader().MesDeReferencia));
                parametro.Valor = "1";
                w.Db.SubmitChanges();
                Assert.Equal(12, AtivosELavourasTests.SemCaches(w, () => new SumarioDeVendasPorAnoDeBalancoReader().MesDeReferencia));
            }
        }

        [Fact]
        public void PagamentosDoTituloEmOrdemDeData()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("AnoAgricola", 1, "ClienteFornecedor", 1, "Empresa", 1);
                var titulo = w.Seed(new ContaAPagar
                {
                    IdEmpresa = 1, IdFornecedor = 1, IdMoeda = 1, IdAnoAgricola = 1, Tipo = "Titulo", NumeroDocumento = "OZ1", DataEmissao = new DateTime(2024, 1, 10),
                    DataVencimento = new DateTime(2024, 2, 10), DataFluxoDeCaixa = new DateTime(2024, 2, 10), Valor = 500, ValorPrincipal = 500
                });
                w.Seed(new PagamentoDeTitulo { IdContaAPagar = titulo.Id, DataPagamento = new DateTime(2024, 5, 1), ValorPrincipal = 300, ValorPago = 310 });
                w.Seed(new PagamentoDeTitulo { IdContaAPagar = titulo.Id, DataPagamento = new DateTime(2024, 2, 1), ValorPrincipal = 200, ValorPago = 200 });
                Assert.Equal(new[] { 200m, 310m }, new PagamentoDeTituloReader().ListaPagamentos(titulo.Id).Select(p => p.ValorPago));
            }
        }
    }
}
