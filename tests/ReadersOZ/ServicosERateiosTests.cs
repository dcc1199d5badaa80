/*
 * Tests two readers over the shared database. PagamentosDeServicosReader lists service orders for
 * payment, either by situation or by order id, together with the names of each order's plots.
 * RateiosReader sums ledger entries per account and cost center for an agricultural year and
 * period. Each test seeds its rows through a Work built on the fixture and removes the cache for
 * the connection's database after seeding its company. It then keeps only reader rows of that
 * company, so rows other tests leave in the same database do not change the totals.
 */
using System;
using System.Linq;
using DataAccess.Cache;
using DataAccess.Entity;
using DataAccess.Reader;
using Domain.entity;
using Xunit;

namespace Tests.ReadersOZ
{
    /// <summary>Pagamentos de serviços agrícolas (com os talhões das ordens) e o relatório de rateios em regime de competência.</summary>
    [Collection("Database")]
    public class ServicosERateiosTests
    {
        /// <summary>
        /// Shared by every class in the "Database" collection; xUnit passes it to the constructor.
        /// </summary>
        private readonly DatabaseFixture fixture;

        public ServicosERateiosTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void PagamentosDeServicosPorSituacaoComOsTalhoesDaOrdem()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("Fazenda", 0);
                var empresa = w.Seed(new EmpresaEntity { Nome = "ZZ Empresa Servicos", Ativa = true });
                CacheProvider.RemoveCache(w.Db.Connection.Database);
                var prestador = w.Seed(new ClienteFornecedorEntity { Nome = "ZZ Prestador", IsFornecedor = true, Ativo = true });
                var contrato = w.Seed(new ContratoDeServicosEntity { IdEmpresa = empresa.Id, IdCliente = prestador.Id, IdUnidadeDeNegocio = 1, NumeroContrato = "ZZ-C", Ativo = true, DataContratacao = new DateTime(2024, 1, 1), DataInicio = new DateTime(2024, 1, 1), DataTermino = new DateTime(2024, 12, 31) });
                var fazenda = w.Seed(new Fazenda { Nome = "ZZ Fazenda", Ativa = 1, IdEmpresa = empresa.Id });
                // Seeds one order on the given day of May 2024, at 50 per hectare, on the seeded
                // contract and farm, and returns its id; a null liquidacao leaves the order
                // unliquidated.
                int Ordem(int dia, string situacao, decimal area, DateTime? liquidacao = null) => w.Seed(new OrdemDeServicoEntity
                {
                    Numero = "ZZ-" + dia, Situacao = situacao, DataDeEmissao = new DateTime(2024, 5, dia), DataExecucaoInicial = new DateTime(2024, 5, dia), DataExecucaoFinal = new DateTime(2024, 5, dia),
                    IdFazenda = fazenda.Id, AreaTotal = area, ValorPorHa = 50m, IdContratoDeServico = contrato.Id, DataLiquidacao = liquidacao
                }).Id;
                var realizada = Ordem(2, "Realizada", 10);
                var liquidada = Ordem(3, "Realizada", 20, new DateTime(2024, 6, 1));
                // The cancelled order's id is not kept because it only has to stay out of the "A
                // liquidar" and "Todas" results below.
                Ordem(4, "Cancelada", 40);
                var t1 = w.Seed(new Talhao { Codigo = "T1", Nome = "Talhão 1" });
                var t2 = w.Seed(new Talhao { Codigo = "T2", Nome = "Talhão 2" });
                var centro = w.Seed(new CentroDeCusto { Nome = "ZZ Talhões", Ativo = true });
                // The realized order gets three plot links, with T1 twice (sequences 1 and 3), so
                // the joined names must list each plot only once.
                foreach (var (talhao, seq) in new[] { (t1, 1), (t2, 2), (t1, 3) })
                {
                    var lavoura = w.Seed(new Lavoura { IdTalhao = talhao.Id, IdCentroDeCusto = centro.Id, Safra = "ZZ", Area = 5 });
                    w.Seed(new LavouraDeOrdemDeServicoEntity { IdOrdemDeServico = realizada, IdLavoura = lavoura.Id, Sequencia = seq, Area = 5 });
                }

                // Of the three orders, only the realized one without a liquidation date qualifies,
                // so Single holds for this company.
                var aLiquidar = new PagamentosDeServicosReader().Lista("A liquidar");
                var ordem = Assert.Single(aLiquidar.Itens, i => i.IdEmpresa == empresa.Id);
                Assert.Equal((realizada, "ZZ Prestador", "ZZ-C", "ZZ Fazenda"), (ordem.IdOrdemDeServico, ordem.NomeFornecedor, ordem.NumeroContrato, ordem.NomeDaFazenda));
                Assert.Equal("T1, T2", ordem.NomesDosTalhoes);
                // Todas sums the realized 10 and the liquidated 20 to 30; the cancelled 40 ha
                // order is still left out.
                Assert.Equal(30, new PagamentosDeServicosReader().Lista("Todas").Itens.Where(i => i.IdEmpresa == empresa.Id).Sum(i => i.Area));
                // Queried by id, the liquidated order has no plot links, and its plot names come
                // back as an empty string, not null.
                Assert.Equal("", Assert.Single(new PagamentosDeServicosReader().Lista(new[] { liquidada }).Itens).NomesDosTalhoes);
            }
        }

        [Fact]
        public void RateiosPorContaECentroNoPeriodo()
        {
            using (var w = new Work(fixture))
            {
                var empresa = w.Seed(new EmpresaEntity { Nome = "ZZ Empresa Rateio", Ativa = true });
                CacheProvider.RemoveCache(w.Db.Connection.Database);
                var conta = w.ContaContabil(770, "ZZ Combustíveis");
                var centros = Enumerable.Range(1, 3).Select(i => w.Seed(new CentroDeCusto { Nome = "ZZ Centro " + i, Ativo = true }).Id).ToList();
                // Sets the partida's cost center from a 1-based index into centros, then posts it
                // under agricultural year 7 with the given date and origin.
                void Lanca(string origem, int centro, DateTime data, Domain.ContabilidadeGerencial.LancamentoContabilBO.Partida partida)
                {
                    partida.IdCentroDeCustos = centros[centro - 1];
                    w.Lanca(new Domain.ContabilidadeGerencial.LancamentoContabilBO { IdEmpresa = empresa.Id, IdAnoAgricola = 7, DataReferencia = data, Origem = origem }, partida);
                }
                Lanca("ZZ", 1, new DateTime(2024, 3, 1), Lancamentos.Debito(conta, 100));
                Lanca("ZZ", 1, new DateTime(2024, 3, 20), Lancamentos.Debito(conta, 50));
                // Origin "Rateio" makes this 30 an allocation credit, while the 5 credit on the
                // 21st, with another origin, lands in OutrosCreditos.
                Lanca("Rateio", 1, new DateTime(2024, 3, 20), Lancamentos.Credito(conta, 30));
                Lanca("ZZ", 1, new DateTime(2024, 3, 21), Lancamentos.Credito(conta, 5));
                Lanca("ZZ", 2, new DateTime(2024, 3, 5), Lancamentos.Debito(conta, 80));
                // This April entry is outside the March period and only counts in the unfiltered
                // query.
                Lanca("ZZ", 2, new DateTime(2024, 4, 5), Lancamentos.Debito(conta, 999));

                var itens = new RateiosReader().ConsultaRelatorio(7, new DateTime(2024, 3, 1), new DateTime(2024, 3, 31)).Itens.Where(i => i.IdEmpresa == empresa.Id).OrderBy(i => i.IdCentroDeCusto).ToList();
                // Center 3 has no entries, so only centers 1 and 2 appear, with debits 100 + 50 =
                // 150 and 80.
                Assert.Equal(centros.Take(2), itens.Select(i => i.IdCentroDeCusto));
                Assert.Equal(new[] { 150m, 80m }, itens.Select(i => i.Debitos));
                Assert.Equal((30m, 5m, "ZZ Combustíveis", "ZZ Centro 1"), (itens[0].CreditosDeRateio, itens[0].OutrosCreditos, itens[0].NomeDaConta, itens[0].NomeDoCentroDeCusto));
                // Year 0 with null dates applies no year or period filter: 150 + 80 + 999 = 1229.
                Assert.Equal(1229, new RateiosReader().ConsultaRelatorio(0, null, null).Itens.Where(i => i.IdEmpresa == empresa.Id).Sum(i => i.Debitos));
            }
        }
    }
}
