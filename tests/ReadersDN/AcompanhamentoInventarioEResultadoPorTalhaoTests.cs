/*
 * Checks three readers against data seeded through Work: the default filter of the service-order
 * follow-up, a farm's feed inventory for one month, and the ledger detail of one account on one
 * field's cost centre. The inventory test derives each column from stock movements dated before,
 * within and after March 2098. The detail tests post entries through w.Lanca out of date order and
 * expect them back in date order, with a running balance between an opening row and a closing row.
 * The last test clears the database's cache around its query.
 */
using System;
using System.Linq;
using DataAccess.Entity;
using Constants.VO;
using DataAccess.Reader;
using DataTransfer.DTO;
using Domain.entity;
using Xunit;

namespace Tests.ReadersDN
{
    /// <summary>Readers D to N: the filter of the follow-up of service orders, the feed inventory of the farms and the details of the result per plot.</summary>
    [Collection("Database")]
    public class AcompanhamentoInventarioEResultadoPorTalhaoTests
    {
        private readonly DatabaseFixture fixture;

        public AcompanhamentoInventarioEResultadoPorTalhaoTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Default filter: the newest agricultural year, the VERÃO safra, and every choice selected
        /// except the years.
        /// </summary>
        [Fact]
        public void FiltroDeAcompanhamentoComFazendasDasEmpresasPermitidasEUltimoAno()
        {
            using (var w = new Work(fixture))
            {
                var empresa = w.Seed(new EmpresaEntity { Nome = "S3 Empresa", Ativa = true });
                w.Seed(new AnoAgricolaEntity { AnoInicial = 2097, AnoFinal = 2098, AnoFormatado = "ZZZ 97/98", DataInicial = new DateTime(2097, 7, 1), DataFinal = new DateTime(2098, 6, 30), Ativo = true });
                // The later of the two seeded years, expected as the default.
                var ultimo = w.Seed(new AnoAgricolaEntity { AnoInicial = 2098, AnoFinal = 2099, AnoFormatado = "ZZZ 98/99", DataInicial = new DateTime(2098, 7, 1), DataFinal = new DateTime(2099, 6, 30), Ativo = true });
                var b = w.Seed(new Fazenda { Nome = "S3 Fazenda B", Ativa = 1, IdEmpresa = empresa.Id });
                // Seeded after farm B but expected before it, so farms are listed by name.
                var a = w.Seed(new Fazenda { Nome = "S3 Fazenda A", Ativa = 1, IdEmpresa = empresa.Id });
                // A farm of another company, expected to be missing from the S3 farms.
                w.Seed(new Fazenda { Nome = "S3 Fazenda de fora", Ativa = 1, IdEmpresa = 987999 });
                var soja = w.Seed(new CulturaEntity { Nome = "S3 Soja", Ativo = true });
                var plantio = w.Seed(new OperacaoAgricolaEntity { Nome = "S3 Plantio", Ativa = true });

                var filtro = new FiltroDeAcompanhamentoDeOrdensDeServicosReader().Consulta();

                Assert.Equal(ultimo.Id, filtro.IdAnoAgricola);
                Assert.Equal("VERÃO", filtro.Safra);
                Assert.Equal(new[] { "VERÃO", "INVERNO", "SAFRINHA" }, filtro.Safras.Select(s => s.Nome));
                Assert.Equal(new[] { a.Id, b.Id }, filtro.Fazendas.Where(f => f.Nome.StartsWith("S3")).Select(f => f.Id));
                Assert.All(filtro.Fazendas, f => Assert.True(f.Selected));
                Assert.Contains(soja.Id, filtro.Culturas.SelectedIds());
                Assert.Contains(plantio.Id, filtro.Operacoes.SelectedIds());
                // Years are offered unselected and sorted by name.
                Assert.DoesNotContain(filtro.AnosAgricolas, x => x.Selected);
                Assert.Equal(filtro.AnosAgricolas.Select(x => x.Nome).OrderBy(n => n), filtro.AnosAgricolas.Select(x => x.Nome));
            }
        }
    

        [Fact]
        public void InventarioDeRacoesComSaldoAnteriorMovimentosDoMesEFormulaVigente()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("Usuario", 0);
                // This group id marks wet-corn items; both items seeded in group 987301 below
                // belong to it.
                w.Parametro("RACOES_ID_GRUPO_DE_ESTOQUE_MILHO_UMIDO", "987301");
                var local = w.Seed(new LocalDeArmazenagemEntity { Nome = "S3 Silo", IdEmpresa = 1 });
                var granja = w.Seed(new Granja { Nome = "S3 Granja", IdLocalDeArmazenagem = local.Id, Situacao = true });
                var racao = w.Seed(new ItemDeEstoqueEntity { Nome = "S3 Ração", Ativo = true, IdGrupo = 1, IdUnidade = 1, IdTipo = TipoDeEstoqueVO.Racao.Id });
                var milho = w.Seed(new ItemDeEstoqueEntity { Nome = "S3 Milho úmido", Ativo = true, IdGrupo = 987301, IdUnidade = 1, IdTipo = TipoDeEstoqueVO.Insumo.Id });
                // Same group but no movements, and it is expected not to appear among the items.
                w.Seed(new ItemDeEstoqueEntity { Nome = "S3 Parado", Ativo = true, IdGrupo = 987301, IdUnidade = 1, IdTipo = TipoDeEstoqueVO.Insumo.Id });
                // Local helper: each movement is valued at its quantity and dated in 2098, with
                // the origin defaulting to "S3".
                void movimento(ItemDeEstoqueEntity item, string natureza, decimal quantidade, int mes, int dia, string origem = "S3") => w.Seed(new MovimentoDeEstoque
                    { IdItem = item.Id, IdLocal = local.Id, Natureza = natureza, Quantidade = quantidade, Valor = quantidade, DataReferencia = new DateTime(2098, mes, dia), DataEHora = DateTime.Now, Origem = origem, Multiplo = 1 });
                // Before March, so it becomes the SaldoAnterior of 100.
                movimento(racao, "ENTRADA", 100, 2, 10);
                movimento(racao, "ENTRADA", 50, 3, 5);
                // The ConsumoDeRacao origin puts this 30 under Consumo, while the 5 on 31 March,
                // with another origin, goes to OutrasSaidas.
                movimento(racao, "SAIDA", 30, 3, 20, "ConsumoDeRacao");
                movimento(racao, "SAIDA", 5, 3, 31);
                // April, outside the month.
                movimento(racao, "ENTRADA", 7, 4, 1);
                movimento(milho, "ENTRADA", 20, 3, 2);
                // Formula active since January 2098, so its 60% of dry corn is the one in force
                // for March.
                w.Seed(new FormulaDeRacao { IdProduto = racao.Id, IdUsuario = 1, Versao = 1, DataDaAtivacao = new DateTime(2098, 1, 1), PercentagemMilhoSeco = 60, PercentagemMilhoUmido = 15 });
                var inventario = w.Seed(new InventarioDeRacoesEmGranjaEntity { IdGranja = granja.Id, IdLocalDeArmazenagem = local.Id, IdAnoAgricola = 1, Ano = 2098, Mes = 3 });

                var consultado = new InventarioDeRacoesEmGranjaReader().ConsultaInventario(inventario.Id);

                Assert.Equal("S3 Granja", consultado.NomeDaGranja);
                // OrderBy on i != milho.Id puts the corn first, since false sorts before true, so
                // the check does not rely on the reader's order.
                Assert.Equal(new[] { milho.Id, racao.Id }, consultado.Itens.Select(i => i.IdItemDeEstoque).OrderBy(i => i != milho.Id));
                var item = consultado.Itens.Single(i => i.IdItemDeEstoque == racao.Id);
                // SaldoAtual is 100 + 50 − 5 − 30 = 115.
                Assert.Equal(new[] { 100m, 50m, 5m, 30m, 115m, 60m }, new[] { item.SaldoAnterior, item.Entradas, item.OutrasSaidas, item.Consumo, item.SaldoAtual, item.PercentagemMilhoSeco });
                // The corn's 20 entered on 2 March with nothing before it, leaving 20.
                Assert.Equal(20m, consultado.Itens.Single(i => i.IdItemDeEstoque == milho.Id).SaldoAtual);
            }
        }

        [Fact]
        public void DetalhesDoResultadoPorTalhaoComSaldoCorrenteEFinal()
        {
            using (var w = new Work(fixture))
            {
                var ano = w.Seed(new AnoAgricolaEntity { AnoInicial = 2096, AnoFinal = 2097, AnoFormatado = "S3 96/97", DataInicial = new DateTime(2096, 7, 1), DataFinal = new DateTime(2097, 6, 30), Ativo = true });
                var conta = w.Seed(new ContaContabilEntity { CodigoReduzido = 987401, Classificacao = "S3.1", SequenciaClassificacao = "S3.1", Nome = "S3 Conta", Grau = 1, Natureza = "DEVEDORA", Ativa = true });
                var talhao = w.Seed(new CentroDeCusto { Nome = "S3 Talhão 1", Ativo = true, Origem = "LAVOURA" });
                var outro = w.Seed(new CentroDeCusto { Nome = "S3 Talhão 2", Ativo = true, Origem = "LAVOURA" });
                // Posts one entry on the account for the given cost centre on day dia of October
                // 2096 and returns the id that the test compares with IdMovimentacao.
                int razao(int idCentro, int dia, string natureza, decimal valor, bool previsao = false)
                {
                    var p = Lancamentos.Partida(conta.Id, natureza, valor);
                    p.IdCentroDeCustos = idCentro;
                    return w.Lanca(new Domain.ContabilidadeGerencial.LancamentoContabilBO { IdEmpresa = 1, IdAnoAgricola = ano.Id, DataReferencia = new DateTime(2096, 10, dia), IsPrevisao = previsao, Origem = "S3", Historico = "S3" }, p).Id;
                }
                // Posted out of date order: day 3 first, then day 1, then day 2.
                var terceiro = razao(talhao.Id, 3, "DEBITO", 20);
                var primeiro = razao(talhao.Id, 1, "DEBITO", 100);
                var segundo = razao(talhao.Id, 2, "CREDITO", 30);
                // A forecast, left out of the detail.
                razao(talhao.Id, 4, "DEBITO", 500, true);
                // Another cost centre, left out.
                razao(outro.Id, 4, "DEBITO", 700);

                var r = new DetalhesResultadoPorTalhaoReader().Consulta(new PreferenciasDeResultadoPorTalhaoDTO { Metrica = "Valor total" }, new FiltroDetalhesResultadoPorTalhaoDTO { IdContaContabil = conta.Id, IdCentroDeCustos = talhao.Id });

                Assert.Equal("S3 Conta (987401)", r.DescricaoDaContaContabil);
                Assert.Equal("S3 Talhão 1", r.NomeDoCentroDeCustos);
                // An opening row with id 0, the three entries by date, then a closing row with id
                // 0.
                Assert.Equal(new int[] { 0, primeiro, segundo, terceiro, 0 }, r.Detalhes.Select(d => d.IdMovimentacao));
                // Running balance of a debit account: 100, then 100 − 30 = 70, then 70 + 20 = 90;
                // the closing row repeats 90.
                Assert.Equal(new decimal?[] { 0, 100, 70, 90, 90 }, r.Detalhes.Select(d => d.ValorSaldo));
                // Closing-row totals: debits 100 + 20 = 120 and a credit of 30.
                Assert.Equal(new decimal?[] { 120, 30 }, new[] { r.Detalhes.Last().ValorDebito, r.Detalhes.Last().ValorCredito });
            }
        }

        [Fact]
        public void DetalhesDoResultadoPorTalhaoDeContaCredoraComSaldoFinalDoMesmoSinal()
        {
            using (var w = new Work(fixture))
            {
                var ano = w.Seed(new AnoAgricolaEntity { AnoInicial = 2096, AnoFinal = 2097, AnoFormatado = "S3 96/97 C", DataInicial = new DateTime(2096, 7, 1), DataFinal = new DateTime(2097, 6, 30), Ativo = true });
                // CREDORA account: a credit raises the balance and a debit lowers it.
                var conta = w.Seed(new ContaContabilEntity { CodigoReduzido = 987402, Classificacao = "S3.2", SequenciaClassificacao = "S3.2", Nome = "S3 Receita", Grau = 1, Natureza = "CREDORA", Ativa = true });
                var talhao = w.Seed(new CentroDeCusto { Nome = "S3 Talhão 3", Ativo = true, Origem = "LAVOURA" });
                void razao(int dia, string natureza, decimal valor)
                {
                    var p = Lancamentos.Partida(conta.Id, natureza, valor);
                    p.IdCentroDeCustos = talhao.Id;
                    w.Lanca(new Domain.ContabilidadeGerencial.LancamentoContabilBO { IdEmpresa = 1, IdAnoAgricola = ano.Id, DataReferencia = new DateTime(2096, 10, dia), Origem = "S3", Historico = "S3" }, p);
                }
                razao(1, "CREDITO", 100);
                razao(2, "DEBITO", 30);

                try
                {
                    // Clears the cache kept under the database name before the query, and again in
                    // finally so this test's data does not stay cached even when an assertion
                    // fails.
                    DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database);
                    var r = new DetalhesResultadoPorTalhaoReader().Consulta(new PreferenciasDeResultadoPorTalhaoDTO { Metrica = "Valor total" }, new FiltroDetalhesResultadoPorTalhaoDTO { IdContaContabil = conta.Id, IdCentroDeCustos = talhao.Id });
                    // Opening 0, then 100 after the credit, 70 after the 30 debit, and a closing
                    // 70 of the same sign.
                    Assert.Equal(new decimal?[] { 0, 100, 70, 70 }, r.Detalhes.Select(d => d.ValorSaldo));
                }
                finally { DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database); }
            }
        }
    }
}
