/*
 * Checks two crop readers against seeded data. The first is the history of one field, which groups
 * input applications under service orders and sheets together with their costs. The second is the
 * cost-per-season report, which spreads ledger postings over the fields of one crop per unit of
 * area. Each test builds its own farm, seasons, fields, items and movements, then compares the
 * reader's lines and totals with sums worked out from the seeded values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Cache;
using DataAccess.Context;
using DataAccess.Entity;
using DataAccess.Reader;
using DataTransfer.DTO;
using Domain.entity;
using Xunit;
using static Tests.ReadersDN.AtivosELavourasTests;

namespace Tests.ReadersAgricola
{
    /// <summary>Agricultural readers over one crop field or season: its history of input applications, costs per season.</summary>
    [Collection("Database")]
    public class HistoricoECustosTests
    {
        private readonly DatabaseFixture fixture;

        public HistoricoECustosTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void HistoricoAgrupaAplicacoesPelaOrdemPelaFichaEPeloInsumoProximo()
        {
            using (var w = new Work(fixture))
            {
                var fazenda = w.Seed(new Fazenda { Nome = "H8 Fazenda", Ativa = 1, IdEmpresa = Empresa(w) });
                var cultura = w.Seed(new CulturaEntity { Nome = "H8 Soja", Ativo = true });
                var ano = w.Seed(new AnoAgricolaEntity { AnoInicial = 2024, AnoFinal = 2025, AnoFormatado = "H8 24/25", DataInicial = new DateTime(2024, 7, 1), DataFinal = new DateTime(2025, 6, 30), Ativo = true });
                var lavoura = w.Seed(new Lavoura { IdAnoAgricola = ano.Id, IdFazenda = fazenda.Id, IdCultura = cultura.Id, IdCentroDeCusto = w.Seed(new CentroDeCusto { Nome = "H8 T1", Ativo = true }).Id, Safra = "VERAO", Area = 10, Produtividade = 55, IdTalhao = w.Seed(new Talhao { Codigo = "H8", Nome = "T1", IdFazenda = fazenda.Id }).Id });
                // A net weight of 600 over the field's area of 10 gives the effective productivity
                // of 60 asserted below. The planned Produtividade of 55 is not used for it.
                w.Seed(new Romaneio { IdLavoura = lavoura.Id, IdAnoAgricola = ano.Id, DataDaEntrada = new DateTime(2025, 2, 1), PesoLiquidoFinalDestino = 600 });
                ItemDeEstoqueEntity item(string nome) => w.Seed(new ItemDeEstoqueEntity { Nome = nome, Ativo = true, IdGrupo = 1, IdUnidade = 1, IdTipo = 1 });
                var herbicida = item("H8 Herbicida");
                var adubo = item("H8 Adubo");
                var ordem = w.Seed(new OrdemDeServicoEntity { Numero = "H8", DataDeEmissao = new DateTime(2024, 10, 1), DataExecucaoInicial = new DateTime(2024, 10, 1), DataExecucaoFinal = new DateTime(2024, 10, 5), IdAnoAgricola = ano.Id, Safra = "VERAO", IdFazenda = fazenda.Id, IdCultura = cultura.Id, IdOperacaoAgricola = w.Seed(new OperacaoAgricolaEntity { Nome = "H8 Pulverização", Ativa = true }).Id, Situacao = "Encerrada", AreaTotal = 10 });
                w.Seed(new LavouraDeOrdemDeServicoEntity { IdOrdemDeServico = ordem.Id, IdLavoura = lavoura.Id, Area = 10 });
                w.Seed(new InsumoDeOrdemDeServicoEntity { IdOrdemDeServico = ordem.Id, IdItemDeEstoque = herbicida.Id, Dose = 1, QuantidadeTotal = 10 });
                var local = Estoques.Local(w, fazenda.IdEmpresa);
                // The requisition is linked to the service order on the next line, so its stock
                // movements count toward the order's herbicide cost.
                var requisicao = w.Seed(new RequisicaoDeMaterialEntity { IdLocalDeArmazenagem = local, IdAnoAgricola = ano.Id, DataDeEmissao = new DateTime(2024, 10, 1), Situacao = "Aprovada", Origem = "Ordem de Serviço" });
                w.Seed(new OrdemDeServicoDeRequisicaoDeMaterialEntity { IdRequisicaoDeMaterial = requisicao.Id, IdOrdemDeServico = ordem.Id });
                // Netting the two movements on this requisition gives 240 out less 40 returned,
                // which is 200. This is the first "H8 Herbicida" line under the order.
                Estoques.Movimento(w, "RequisicaoDeMateriais", requisicao.Id, local, herbicida.Id, "SAIDA", 12, 240);
                Estoques.Movimento(w, "RequisicaoDeMateriais", requisicao.Id, local, herbicida.Id, "ENTRADA", 2, 40);
                // Seeds one sheet with one application on the field and a stock exit of 10 at the
                // given value. It returns the sheet id, which is used in the expected
                // descriptions.
                int ficha(ItemDeEstoqueEntity i, DateTime data, decimal valor)
                {
                    var f = w.Seed(new FichaDeAplicacaoDeInsumosEntity { IdAnoAgricola = ano.Id, IdFazenda = fazenda.Id, IdLocalDeArmazenagem = local, DataDaAplicacao = data });
                    var a = w.Seed(new AplicacaoDeInsumoEntity { Uid = Guid.NewGuid(), IdFicha = f.Id, IdItemDeEstoque = i.Id, IdLavoura = lavoura.Id, Dose = 1, Area = 10, QuantidadeTotal = 10 });
                    Estoques.Movimento(w, "AplicacaoDeInsumos", a.Id, local, i.Id, "SAIDA", 10, valor);
                    return f.Id;
                }
                var f77 = ficha(adubo, new DateTime(2024, 9, 1), 300);
                // Dated 8 October, three days after the order's DataExecucaoFinal of 5 October,
                // yet the history still groups it with that order.
                var f78 = ficha(herbicida, new DateTime(2024, 10, 8), 100);

                var historico = SemCaches(w, () => new HistoricoDeLavouraReader().Cria(lavoura.Id));

                Assert.Equal(("H8 Fazenda - T1", "H8 24/25 - VERAO", 60m), (historico.FazendaTalhao, historico.AnoSafra, historico.ProdutividadeEfetiva));
                // The history groups by date. The September sheet stands alone with its adubo
                // line. Next comes the order, dated by its end of execution, together with sheet
                // f78 and two herbicide lines, one from the requisition and one from the sheet. A
                // TOTAL line closes the list.
                Assert.Equal(new[] { $"01/09/2024 - FICHA {f77}", "H8 Adubo", $"05/10/2024 - OS {ordem.Id}, FICHA {f78} - H8 Pulverização", "H8 Herbicida", "H8 Herbicida", "TOTAL" }, historico.Detalhes.Select(d => d.Descricao));
                // Each group header carries its group's sum: 300 for the adubo sheet, and 200 +
                // 100 = 300 for the order. The total is 300 + 300 = 600.
                Assert.Equal(new[] { 300m, 300m, 300m, 200m, 100m, 600m }, historico.Detalhes.Select(d => d.ValorTotal));
                // 600 spread over an area of 10 gives 60 per unit.
                Assert.Equal(60m, historico.Detalhes.Last().ValorPorUnidadeDeArea);
                // An unknown field id makes Cria throw a plain Exception with this message.
                Assert.Equal("Lavoura não encontrada!", Assert.Throws<Exception>(() => new HistoricoDeLavouraReader().Cria(-1)).Message);
            }
        }

        [Fact]
        public void CustosPorSafraPorUnidadeDeAreaDasLavourasDaCulturaNosAnos()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("Fazenda", 0);
                // The try ensures the cache removal in finally runs even when an assertion fails.
                try
                {
                    AnoAgricolaEntity ano(int inicio) => w.Seed(new AnoAgricolaEntity { AnoInicial = inicio, AnoFinal = inicio + 1, AnoFormatado = $"H8 {inicio}", Ativo = true, DataInicial = new DateTime(inicio, 7, 1), DataFinal = new DateTime(inicio + 1, 6, 30) });
                    var a1 = ano(2023); var a2 = ano(2024);
                    var soja = w.Seed(new CulturaEntity { Nome = "H8 SOJA", Ativo = true });
                    CentroDeCusto centro(string nome) => w.Seed(new CentroDeCusto { Nome = nome, Ativo = true, Origem = "LAVOURA" });
                    var c1 = centro("H8C1"); var c2 = centro("H8C2"); var c3 = centro("H8C3");
                    void lavoura(AnoAgricolaEntity a, int cultura, CentroDeCusto cc, decimal area) => w.Seed(new Lavoura { IdAnoAgricola = a.Id, IdCultura = cultura, IdCentroDeCusto = cc.Id, Safra = "VERAO", Area = area, Produtividade = 50, Producao = area * 40 });
                    // The third field is on another crop id with centre H8C3, so it falls outside
                    // the soja filter and its 777 posting never counts.
                    lavoura(a1, soja.Id, c1, 10); lavoura(a2, soja.Id, c2, 20); lavoura(a2, soja.Id + 1, c3, 5);

                    // Places the seeded accounts at one and two degrees above the highest existing
                    // Grau, or at 1 and 2 when the table is empty.
                    var grau = w.Db.GetTable<ContaContabilEntity>().Select(c => (int?)c.Grau).Max() ?? 0;
                    ContaContabilEntity conta(string nome, int g, int? mae, string grupo) => w.Seed(new ContaContabilEntity { Nome = nome, Grau = g, IdContaMae = mae, GrupoDeOrcamentoAgricola = grupo, Natureza = "DEVEDORA", Ativa = true, Classificacao = nome, SequenciaClassificacao = nome });
                    var insumos = conta("H8 INSUMOS", grau + 1, null, null); var estrutura = conta("H8 ESTRUTURA", grau + 1, null, null);
                    // DEFENSIVOS receives no postings and does not appear in the report's items.
                    var sementes = conta("H8 SEMENTES", grau + 2, insumos.Id, "CUSTOS VARIAVEIS"); conta("H8 DEFENSIVOS", grau + 2, insumos.Id, "CUSTOS VARIAVEIS");
                    var depreciacao = conta("H8 DEPRECIACAO", grau + 2, estrutura.Id, "CUSTOS FIXOS");
                    var lancamento = w.Seed(new LancamentoContabilEntity { DataReferencia = new DateTime(2024, 1, 10), DataEHoraAtualizacao = new DateTime(2024, 1, 10) });
                    void partida(ContaContabilEntity c, CentroDeCusto cc, string natureza, decimal valor, bool previsao = false) => w.Seed(new PartidaContabil { IdLancamento = lancamento.Id, IdContaContabil = c.Id, IdCentroDeCusto = cc.Id, Natureza = natureza, Valor = valor, IsPrevisao = previsao, DataReferencia = new DateTime(2024, 1, 10) });
                    // For soja 2023 (centre c1), a debit of 1000 less a credit of 100 gives 900 of
                    // seeds.
                    partida(sementes, c1, "DEBITO", 1000); partida(sementes, c1, "CREDITO", 100); partida(sementes, c2, "DEBITO", 400);
                    // For 2024 (centre c2), seeds are 400 and depreciation is 200. The 999 flagged
                    // as a forecast is left out of the expected values.
                    partida(depreciacao, c2, "DEBITO", 200); partida(depreciacao, c2, "DEBITO", 999, true); partida(sementes, c3, "DEBITO", 777);
                    // Cleared after seeding, so that the report is built once the seeded rows
                    // exist.
                    CacheProvider.RemoveCache(WorkingUnit.DatabaseName);

                    var r = new CustosAgricolasPorSafraReader().Consulta(new FiltroDeCustosAgricolasPorSafraDTO { IdCultura = soja.Id, IdsAnosAgricolas = new List<int> { a1.Id, a2.Id } },
                        new CriteriosDeCustosAgricolasPorSafraDTO { CriterioDeApuracao = "Todas", Metrica = "Valor por unidade de área" });

                    Assert.Equal(new[] { "H8 2023 - VERAO", "H8 2024 - VERAO" }, r.Safras.Select(s => s.Chave));
                    // The areas are those of the soja fields, 10 and 20; the other crop's area of
                    // 5 is excluded.
                    Assert.Equal(new[] { 10m, 20m }, r.Safras.Select(s => s.Area));
                    // Per unit of area, variable costs are 900 / 10 = 90 and 400 / 20 = 20, and
                    // fixed costs are 0 and 200 / 20 = 10. The third group sums these to 90 and
                    // 30.
                    Assert.Equal(new[] { new[] { 90m, 20m }, new[] { 0m, 10m }, new[] { 90m, 30m } }, r.Grupos.Select(g => g.Valores));
                    Assert.Equal(new[] { "H8 SEMENTES" }, r.Grupos[0].Itens.Single().Itens.Select(i => i.NomeConta));
                    // The mean of the third group over both seasons is (90 + 30) / 2 = 60.
                    Assert.Equal(60m, r.Grupos[2].Media);
                }
                finally
                {
                    // Cleared again here whatever the outcome of the assertions.
                    CacheProvider.RemoveCache(WorkingUnit.DatabaseName);
                }
            }
        }
    }
}
