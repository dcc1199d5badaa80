/*
 * Seeds feed, corn, farms, fields and ledger entries inside a Work, runs three cost readers on
 * them and checks the figures traced from the seeded numbers. Each test sets the reader's
 * parameters with w.Parametro and seeds rows with w.Seed before the single reader call, which goes
 * through AtivosELavourasTests.SemCaches. The first test compares a farm's feed and corn
 * consumption with a formula and adds the factory's indirect costs. The second prices input usage
 * per plot and area. The third sets monthly crop costs against the activations recorded for them.
 */
using System;
using System.Linq;
using Constants.VO;
using DataAccess.Entity;
using DataAccess.Reader;
using DataTransfer.DTO;
using Domain.entity;
using Tests.ReadersDN;
using Xunit;

namespace Tests.ReadersCustos
{
    /// <summary>Readers of costs: feeds at the farms, variable costs of the crop fields and the activation of crop costs.</summary>
    [Collection("Database")]
    public class CustosTests
    {
        /// <summary>
        /// Database fixture that xUnit hands in for the "Database" collection; each test opens its
        /// own Work on it.
        /// </summary>
        private readonly DatabaseFixture fixture;

        public CustosTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Seeds an active stock item of the feed type from TipoDeEstoqueVO, using the name as its
        /// code; group and unit 1 are used as they stand.
        /// </summary>
        private static ItemDeEstoqueEntity item(Work w, string nome) =>
            w.Seed(new ItemDeEstoqueEntity { Nome = nome, Codigo = nome, Ativo = true, IdGrupo = 1, IdUnidade = 1, IdTipo = TipoDeEstoqueVO.Racao.Id });

        /// <summary>
        /// Seeds an outbound stock movement; the first test uses the origin to tell feed consumed
        /// at the farm apart from the factory's loading orders.
        /// </summary>
        private static void saida(Work w, string origem, int idItem, int idLocal, decimal quantidade, decimal valor, DateTime data) =>
            w.Seed(new MovimentoDeEstoque { IdItem = idItem, IdLocal = idLocal, Origem = origem, Natureza = "SAIDA", Quantidade = quantidade, Valor = valor, DataReferencia = data, DataEHora = DateTime.Now });

        /// <summary>
        /// Traces one farm's feed cost for May 2024: 1000 of feed worth 2000, 700 of wet and 400 of
        /// dry corn consumed, and the factory's indirect costs.
        /// </summary>
        [Fact]
        public void CustosComRacoesDaGranjaComOMilhoDaFormulaEOsCustosIndiretosDaFabrica()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("LocalDeArmazenagem", 1, "Usuario", 0);
                var racao = item(w, "CU Racao");
                var umido = item(w, "CU Milho umido");
                var seco = item(w, "CU Milho seco");
                var galpao = w.Seed(new LocalDeArmazenagemEntity { Nome = "CU Galpao", IdEmpresa = 1 });
                w.Seed(new PermissaoDeLocalDeArmazenagemEntity { IdLocalDeArmazenagem = galpao.Id, IdUsuario = w.Db.IdUsuario });
                w.Seed(new Granja { Nome = "CU Granja", IdLocalDeArmazenagem = galpao.Id, IdUnidadeDeNegocio = 1, Situacao = true });
                // Account 99301 is the one named below as the rateio account, which keeps its
                // entries apart from the energy costs.
                var rateio = w.Seed(new ContaContabilEntity { CodigoReduzido = 99301, Nome = "CU Rateio", Grau = 1, Natureza = "D", Ativa = true, Classificacao = "CU.1", SequenciaClassificacao = "CU.1", GrupoDoDRE = "CUSTOS" });
                var energia = w.Seed(new ContaContabilEntity { CodigoReduzido = 99302, Nome = "CU Energia", Grau = 1, Natureza = "D", Ativa = true, Classificacao = "CU.2", SequenciaClassificacao = "CU.2", GrupoDoDRE = "CUSTOS" });
                // The parameters tell the reader which items are wet and dry corn, which business
                // unit is the factory (7801, the unit every ledger line below carries) and which
                // account holds the rateio; values are stored as strings.
                foreach (var (nome, valor) in new[] { ("RACOES_ID_ITEM_DE_ESTOQUE_MILHO_UMIDO", umido.Id), ("RACOES_ID_ITEM_DE_ESTOQUE_MILHO_SECO", seco.Id), ("RACOES_ID_UNIDADE_DE_NEGOCIO_FABRICA", 7801), ("CONTA_CONTABIL_RATEIO_CUSTOS_RACOES", 99301) })
                    w.Parametro(nome, valor.ToString());
                // Formula active since January with 30% wet and 20% dry corn; the expected
                // theoretical corn, 600 and 400, is twice each share of the 1000 of feed consumed.
                w.Seed(new FormulaDeRacao { IdProduto = racao.Id, IdUsuario = w.Db.IdUsuario, Versao = 1, DataDaAtivacao = new DateTime(2024, 1, 1), PercentagemMilhoUmido = 30m, PercentagemMilhoSeco = 20m });
                var data = new DateTime(2024, 5, 10);
                saida(w, "ConsumoDeRacao", racao.Id, galpao.Id, 1000m, 2000m, data);
                saida(w, "ConsumoDeRacao", umido.Id, galpao.Id, 700m, 350m, data);
                saida(w, "ConsumoDeRacao", seco.Id, galpao.Id, 400m, 400m, data);
                // Its 1000 equals the farm's consumption of the same feed, so the whole of the
                // factory's indirect cost is expected to fall on this farm.
                saida(w, "OrdemDeCarregamentoDeRacao", racao.Id, 1, 1000m, 0m, data); // the factory's whole output
                var lancamento = w.Seed(new LancamentoContabilEntity { IdEmpresa = 1, DataReferencia = data, DataEHoraAtualizacao = data });
                // Local helper that adds a ledger line to the one lancamento, always in unit 7801
                // and dated like the consumption; previsao marks a forecast.
                void partida(ContaContabilEntity conta, string natureza, decimal valor, bool previsao = false) =>
                    w.Seed(new PartidaContabil { IdLancamento = lancamento.Id, IdEmpresa = 1, IdContaContabil = conta.Id, IdUnidadeDeNegocio = 7801, DataReferencia = data, Natureza = natureza, Valor = valor, IsPrevisao = previsao });
                // Energy nets to 600 − 100 = 500, the expected CustosIndiretos, so the reader must
                // pass over both the 70 forecast and the 300 credit on the rateio account.
                partida(energia, "DEBITO", 600m);
                partida(energia, "CREDITO", 100m);
                partida(energia, "DEBITO", 70m, previsao: true);
                partida(rateio, "CREDITO", 300m);

                var custos = AtivosELavourasTests.SemCaches(w, () => new CustosComRacoesReader().ListaCustos(w.Db.IdUsuario, new DateTime(2024, 5, 1), new DateTime(2024, 5, 31)));

                var custo = Assert.Single(custos); // the corn went wholly into the feed
                // Product consumption and cost come straight from the farm's output of the feed
                // item, 1000 worth 2000.
                Assert.Equal(("CU Racao", 1000m, 2000m), (custo.NomeDoItemDeEstoque, custo.ConsumoDeProduto, custo.CustoDoProduto));
                // The actual corn, 700 and 400, comes from the ConsumoDeRacao outputs of the two
                // corn items and sits beside the theoretical figures from the formula.
                Assert.Equal((600m, 400m, 700m, 400m), (custo.ConsumoTeoricoDeMilhoUmido, custo.ConsumoTeoricoDeMilhoSeco, custo.ConsumoDeMilhoUmido, custo.ConsumoDeMilhoSeco));
                Assert.Equal((350m, 400m, 500m), (custo.CustoDoMilhoUmido, custo.CustoDoMilhoSeco, custo.CustosIndiretos));
            }
        }

        /// <summary>
        /// Variable costs of one account for year 9001, safra "CU 24": each input's price, the cost
        /// per area of each plot, and a Total row weighted by area.
        /// </summary>
        [Fact]
        public void CustosVariaveisDaContaPorLavouraComOsPrecosDoAnoEOTotal()
        {
            using (var w = new Work(fixture))
            {
                // Local helper for a variable-cost account; tipo fills TipoDeCustoVariavel and is
                // null for the account that must be refused at the end.
                ContaContabilEntity conta(string nome, string tipo) => w.Seed(new ContaContabilEntity { Nome = nome, Grau = 1, Natureza = "D", Ativa = true, Classificacao = nome, SequenciaClassificacao = nome, GrupoDeOrcamentoAgricola = "CUSTOS VARIAVEIS", TipoDeCustoVariavel = tipo });
                var fertilizantes = conta("CU Fertilizantes", "INSUMO");
                // The stock group's budget account is fertilizantes, which links the inputs below
                // to that account.
                var grupo = w.Seed(new GrupoDeEstoqueEntity { Nome = "CU Adubos", Ativo = true, IdContaContabil = 1, IdContaOrcamento = fertilizantes.Id });
                ItemDeEstoqueEntity insumo(string nome, decimal preco)
                {
                    var i = w.Seed(new ItemDeEstoqueEntity { Nome = nome, Codigo = nome, Ativo = true, IdGrupo = grupo.Id, IdUnidade = 1, IdTipo = 1 });
                    // Each input gets a unit price for year 9001 and safra "CU 24", the pair the
                    // filter asks for.
                    w.Seed(new PrecoDeInsumoEntity { IdAnoAgricola = 9001, Safra = "CU 24", IdItemDeEstoque = i.Id, PrecoUnitario = preco });
                    return i;
                }
                var ureia = insumo("CU Ureia", 4m);
                var adubo = insumo("CU Adubo", 2.5m);
                // Budget version for the same year and safra; its id is expected back as
                // dto.IdVersao.
                var versao = w.Seed(new VersaoDeOrcamentoAgricolaEntity { IdAnoAgricola = 9001, Safra = "CU 24" });
                var soja = w.Seed(new CulturaEntity { Nome = "Soja", Ativo = true }).Id;
                w.Pais("Fazenda", 1);
                var centro = w.Seed(new CentroDeCusto { Nome = "CU Talhoes", Ativo = true });
                int lavoura(string talhao, decimal area, string safra) => w.Seed(new Lavoura { IdAnoAgricola = 9001, Safra = safra, IdCultura = soja, IdFazenda = 1, IdCentroDeCusto = centro.Id, Area = area, IdTalhao = w.Seed(new Talhao { Codigo = talhao, IdFazenda = 1 }).Id }).Id;
                // T2 is seeded before T1, yet the rows are expected as T1, T2, so they are not in
                // insertion order.
                int t2 = lavoura("T2", 100m, "CU 24"), t1 = lavoura("T1", 50m, "CU 24");
                // A plot of safra "CU 23", expected to be left out of the rows.
                lavoura("T0", 10m, "CU 23");
                void custo(int idLavoura, int idItem, decimal coeficiente) => w.Seed(new CustoVariavelDeLavouraEntity { IdVersao = versao.Id, IdLavoura = idLavoura, IdContaContabil = fertilizantes.Id, IdItemDeEstoque = idItem, CoeficienteDeUso = coeficiente });
                // T2 uses 200 of adubo at 2.5 and 50 of ureia at 4: 500 + 200 = 700 per area, and
                // 700 × 100 = 70000.
                custo(t2, adubo.Id, 200m);
                custo(t2, ureia.Id, 50m);
                // T1 uses only 100 of adubo at 2.5: 250 per area, and 250 × 50 = 12500.
                custo(t1, adubo.Id, 100m);

                var dto = AtivosELavourasTests.SemCaches(w, () => new CustosVariaveisReader().ListaCustosVariaveis(new FiltroOrcamentoAgricolaDTO { IdAnoAgricola = 9001, Safra = "CU 24", IdContaContabil = fertilizantes.Id }));

                Assert.Equal(versao.Id, dto.IdVersao);
                // The columns are expected in name order with their prices, although ureia was
                // seeded first.
                Assert.Equal(new[] { ("CU Adubo", 2.5m), ("CU Ureia", 4m) }, dto.Colunas.Select(c => (c.NomeDoItemDeEstoque, c.Preco)));
                Assert.Equal(new[] { "T1", "T2", "Total" }, dto.Itens.Select(i => i.NomeDoTalhao));
                // The Total row's 550 is 82500 over the 150 of area of both plots, not the 950 sum
                // of the per-area costs.
                Assert.Equal(new[] { 250m, 700m, 550m }, dto.Itens.Select(i => i.CustoDaLavoura));
                Assert.Equal(new[] { 12500m, 70000m, 82500m }, dto.Itens.Select(i => i.CustoTotal));
                // Same budget group, but with no variable-cost type and no stock group pointing at
                // it.
                var outra = conta("CU Depreciacao", null);
                // Asking for that account throws a plain Exception; only the start of its message
                // is checked.
                var erro = Assert.Throws<Exception>(() => AtivosELavourasTests.SemCaches(w, () => new CustosVariaveisReader().ListaCustosVariaveis(new FiltroOrcamentoAgricolaDTO { IdAnoAgricola = 9001, Safra = "CU 24", IdContaContabil = outra.Id })));
                Assert.StartsWith("Para esta operação", erro.Message);
            }
        }

        /// <summary>
        /// Monthly costs of one coffee field in year 2025, set against the activations recorded for
        /// it.
        /// </summary>
        [Fact]
        public void AtivacoesDeCustosDoExercicioComOsCustosDasLavourasMesAMes()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("Fazenda", 1);
                var empresa = AtivosELavourasTests.Empresa(w);
                w.Parametro("MES_INICIAL_DO_ANO_AGRICOLA", "7"); // the year closes in June
                var cafe = w.Seed(new CulturaEntity { Nome = "CU Cafe", Ativo = true, IdUnidadeDeMedida = 1 });
                // Agricultural year running from July 2024 to June 2025; every lancamento and
                // activation points at it.
                var safra = w.Seed(new AnoAgricolaEntity { AnoInicial = 2024, AnoFinal = 2025, AnoFormatado = "CU 24/25", DataInicial = new DateTime(2024, 7, 1), DataFinal = new DateTime(2025, 6, 30), Ativo = true });
                var centro = w.Seed(new CentroDeCusto { Nome = "CU Talhao cafe", Ativo = true, Origem = "LAVOURA" });
                w.Seed(new Lavoura { IdCentroDeCusto = centro.Id, IdCultura = cafe.Id, IdAnoAgricola = safra.Id, IdFazenda = 1, IdUnidadeDeNegocio = 1, Safra = "CU", Area = 10m, Situacao = true });
                var custeio = w.Seed(new ContaContabilEntity { Nome = "CU Custeio", Grau = 1, Natureza = "D", Ativa = true, Classificacao = "CU", SequenciaClassificacao = "CU", GrupoDeOrcamentoAgricola = "CUSTOS VARIAVEIS" });
                // Local helper for a lancamento of the company in that year; with origem
                // AtivacaoDeCustos, idOrigem ties it to an activation.
                LancamentoContabilEntity lancamento(string origem, int idOrigem, DateTime data, decimal valor) => w.Seed(new LancamentoContabilEntity
                { IdEmpresa = empresa, IdAnoAgricola = safra.Id, DataReferencia = data, Historico = "CU", Valor = valor, NumeroDocumento = "", Origem = origem, IdOrigem = idOrigem, DataEHoraAtualizacao = DateTime.Now });
                // Local helper for a ledger line on the custeio account and the field's cost
                // centre; its own date, not the lancamento's, sets its month.
                void partida(LancamentoContabilEntity l, DateTime data, string natureza, decimal valor, bool previsao = false) => w.Seed(new PartidaContabil
                { IdLancamento = l.Id, IdEmpresa = empresa, IdContaContabil = custeio.Id, IdCentroDeCusto = centro.Id, DataReferencia = data, Natureza = natureza, Valor = valor, IsPrevisao = previsao });
                var direto = lancamento("Direta", 0, new DateTime(2024, 8, 10), 1000m);
                partida(direto, new DateTime(2024, 8, 10), "DEBITO", 1000m);
                // August cost: 1000 − 100 = 900.
                partida(direto, new DateTime(2024, 8, 20), "CREDITO", 100m);
                // Dated September although its lancamento is dated August, so this 500 is
                // September's cost.
                partida(direto, new DateTime(2024, 9, 5), "DEBITO", 500m);
                // A forecast, left out of September's 500.
                partida(direto, new DateTime(2024, 9, 6), "DEBITO", 70m, previsao: true);
                partida(direto, new DateTime(2024, 6, 30), "DEBITO", 999m); // the year before
                var agosto = w.Seed(new AtivacaoDeCustosEntity { IdEmpresa = empresa, IdAnoAgricola = safra.Id, IdCultura = cafe.Id });
                // The August activation credits 900 on the same account, yet August's cost stays
                // at 900, so activation credits are expected not to be netted against costs.
                partida(lancamento("AtivacaoDeCustos", agosto.Id, new DateTime(2024, 8, 31), 900m), new DateTime(2024, 8, 31), "CREDITO", 900m);
                var outubro = w.Seed(new AtivacaoDeCustosEntity { IdEmpresa = empresa, IdAnoAgricola = safra.Id, IdCultura = cafe.Id });
                // This lancamento has no ledger line; October shows 0 cost and 50 activated, so
                // that 50 can only come from the lancamento's value.
                lancamento("AtivacaoDeCustos", outubro.Id, new DateTime(2024, 10, 31), 50m);

                var dto = AtivosELavourasTests.SemCaches(w, () => new AtivacoesDeCustosReader().ListaAtivacoes(new FiltroDeAtivacoesDeCustosDTO { Ano = 2025, IdsEmpresas = new[] { empresa }.ToList() }));

                // A row for each month with costs or activations, in order; October has only an
                // activation and still gets a row.
                Assert.Equal(new[] { 8, 9, 10 }, dto.Itens.Select(i => i.Mes));
                // September has no activation, so its Id is 0.
                Assert.Equal(new[] { (agosto.Id, 900m, 900m), (0, 500m, 0m), (outubro.Id, 0m, 50m) }, dto.Itens.Select(i => (i.Id, i.Custo, i.ValorAtivado)));
                Assert.Equal(("CU Cafe", "CU 24/25"), (dto.Itens[0].NomeDaCultura, dto.Itens[0].NomeDoAnoAgricola));
                // Totals: 900 + 500 = 1400 of costs, 900 + 50 = 950 activated, and 1400 − 950 =
                // 450 left to activate.
                Assert.Equal((1400m, 950m, 450m), (dto.TotalDeCustos, dto.TotalAtivado, dto.TotalAAtivar));
            }
        }
    }
}
