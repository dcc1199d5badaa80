/*
 * Four tests over different readers. The discount-per-load report is checked by crop and
 * agricultural year, and the scale ids are checked against the session user's permissions. The
 * sales reference month is checked as it follows the MES_INICIAL_DO_ANO_AGRICOLA parameter, and a
 * bill's payments are checked in date order. Empresa and SemCaches come from AtivosELavourasTests.
 */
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
                var fazenda = w.Seed(new Fazenda { Nome = "OZ Fazenda", Ativa = 1, IdEmpresa = empresa });
                // This farm belongs to a company id 1000 above the test's company, and its load is
                // expected to be absent from the report.
                var alheia = w.Seed(new Fazenda { Nome = "OZ Alheia", Ativa = 1, IdEmpresa = empresa + 1000 });
                var soja = w.Seed(new CulturaEntity { Nome = "OZ Soja", Ativo = true }).Id;
                var milho = w.Seed(new CulturaEntity { Nome = "OZ Milho", Ativo = true }).Id;
                var centro = w.Seed(new CentroDeCusto { Nome = "OZ Talhão", Ativo = true }).Id;
                // Each load gets its own plot in agricultural year 7. Its net destination weight
                // is 980, with two DESTINO discounts (15 and 5) and one ORIGEM discount (7).
                int carga(Fazenda f, int cultura, int dia)
                {
                    var lavoura = w.Seed(new Lavoura { IdAnoAgricola = 7, IdCultura = cultura, IdFazenda = f.Id, IdCentroDeCusto = centro, Safra = "VERAO" });
                    var romaneio = w.Seed(new Romaneio { IdAnoAgricola = 7, IdLavoura = lavoura.Id, IdFazenda = f.Id, PesoLiquidoFinalDestino = 980, TipoDeOrigem = "LAVOURA", DataDaEntrada = new DateTime(2031, 3, dia) });
                    foreach (var (tipo, peso) in new[] { ("DESTINO", 15m), ("DESTINO", 5m), ("ORIGEM", 7m) })
                        w.Seed(new DescontoEmRomaneio { IdRomaneio = romaneio.Id, Tipo = tipo, PesoDesconto = peso });
                    return romaneio.Id;
                }
                // The load of the 20th is seeded before the load of the 10th. The milho load and
                // the other company's load must not appear.
                var segunda = carga(fazenda, soja, 20);
                var primeira = carga(fazenda, soja, 10);
                carga(fazenda, milho, 15);
                carga(alheia, soja, 12);

                var descontos = AtivosELavourasTests.SemCaches(w, () => new RelatorioDescontoPorCargaReader().ConsultaRelatorio(soja, 7));
                // The report lists loads by entry date and shows each load's id as text in its
                // number.
                Assert.Equal(new[] { primeira.ToString(), segunda.ToString() }, descontos.Select(d => d.NumeroDoRomaneio));
                // The weight is 980+15+5=1000 and the discounts are 15+5=20; the ORIGEM discount
                // of 7 counts in neither value.
                Assert.Equal((1000m, 20m), (descontos[0].PesoLiquido, descontos[0].PesoDosDescontos));
            }
        }

        [Fact]
        public void BalancasAutorizadasAoUsuarioDaSessao()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("Empresa", 0, "Usuario", w.Db.IdUsuario + 1000);
                var balancas = new[] { "OZ 1", "OZ 2" }.Select(nome => w.Seed(new BalancaEntity { Nome = nome, Prefixo = nome }).Id).ToList();
                // Scale 1 is granted to the session user and scale 2 to a different user id, so
                // only scale 1 is expected.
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
                // Starting month 7 gives reference month 6, the month before the start.
                var parametro = w.Parametro("MES_INICIAL_DO_ANO_AGRICOLA", "7");
                Assert.Equal(6, AtivosELavourasTests.SemCaches(w, () => new SumarioDeVendasPorAnoDeBalancoReader().MesDeReferencia));
                // The change is submitted before the second read. Starting month 1 wraps to
                // reference month 12.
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
                // The May payment is seeded before the February one. The expected ValorPago order
                // is 200 (February) then 310 (May), where 310 exceeds its principal of 300.
                w.Seed(new PagamentoDeTitulo { IdContaAPagar = titulo.Id, DataPagamento = new DateTime(2024, 5, 1), ValorPrincipal = 300, ValorPago = 310 });
                w.Seed(new PagamentoDeTitulo { IdContaAPagar = titulo.Id, DataPagamento = new DateTime(2024, 2, 1), ValorPrincipal = 200, ValorPago = 200 });
                Assert.Equal(new[] { 200m, 310m }, new PagamentoDeTituloReader().ListaPagamentos(titulo.Id).Select(p => p.ValorPago));
            }
        }
    }
}
