/*
 * Checks the per-field result of a crop. Three fields are seeded under one business unit: two of
 * the filtered crop and one of another, each with its own cost centre and a delivery of
 * production. Revenue and deductions are posted to the unit and costs to the field centres, with
 * one forecast among them, so the asserts trace how the reader shares unit amounts among the
 * fields and which entries it skips. The cache is dropped before the read and again in the finally
 * block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Cache;
using DataAccess.Context;
using DataAccess.Entity;
using DataAccess.Reader;
using DataTransfer.DTO;
using Domain.ContabilidadeGerencial;
using Domain.entity;
using Xunit;

namespace Tests.ReadersAgricola
{
    /// <summary>ResultadoPorTalhaoReader: the crop's revenue of each business unit shared among its fields by production, the
    /// deductions posted with it shared by revenue, and the costs of each field's cost centre.</summary>
    [Collection("Database")]
    public class ResultadoPorTalhaoTests
    {
        private readonly DatabaseFixture fixture;

        public ResultadoPorTalhaoTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void ResultadoRateiaReceitaPelaProducaoEDeducoesPelaReceita()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("Fazenda", 0);
                try
                {
                    // The same unit id ties the fields to the unit-level entries, whose partidas
                    // carry it in place of a cost centre.
                    const int unidade = 987805;
                    var ano = w.Seed(new AnoAgricolaEntity { AnoInicial = 2030, AnoFinal = 2031, AnoFormatado = "H8 30/31", Ativo = true, DataInicial = new DateTime(2030, 7, 1), DataFinal = new DateTime(2031, 6, 30) });
                    // Highest grade already in the chart, or 0 when the chart is empty; seeded
                    // roots take grade + 1 and their children grade + 2.
                    var grau = w.Db.GetTable<ContaContabilEntity>().Select(c => (int?)c.Grau).Max() ?? 0;
                    ContaContabilEntity conta(string nome, int? mae, string dre, string orcamento, string natureza = "DEVEDORA") => w.Seed(new ContaContabilEntity
                        { Nome = nome, Grau = mae == null ? grau + 1 : grau + 2, IdContaMae = mae, GrupoDoDRE = dre, GrupoDeOrcamentoAgricola = orcamento, Natureza = natureza, Ativa = true, Classificacao = nome, SequenciaClassificacao = nome });
                    var venda = conta("H8 VENDA", conta("H8 RECEITAS", null, null, null).Id, "RECEITA BRUTA", null, "CREDORA");
                    var funrural = conta("H8 FUNRURAL", conta("H8 DEDUCOES", null, null, null).Id, "DEDUÇÕES DA RECEITA BRUTA", null);
                    var sementes = conta("H8 SEMENTES", conta("H8 INSUMOS", null, null, null).Id, "CUSTOS", "CUSTOS VARIAVEIS");
                    var soja = w.Seed(new CulturaEntity { Nome = "H8 SOJA R", Ativo = true, IdContaDeReceita = venda.Id });
                    int lavoura(int cultura, string talhao, decimal area, int producao)
                    {
                        var cc = w.Seed(new CentroDeCusto { Nome = "H8 " + talhao, Ativo = true, Origem = "LAVOURA" }).Id;
                        var l = w.Seed(new Lavoura { IdAnoAgricola = ano.Id, IdCultura = cultura, IdCentroDeCusto = cc, IdUnidadeDeNegocio = unidade, Safra = "VERAO", Area = area, Produtividade = 50, IdTalhao = w.Seed(new Talhao { Codigo = talhao, Nome = talhao }).Id });
                        w.Seed(new Romaneio { IdLavoura = l.Id, IdAnoAgricola = ano.Id, DataDaEntrada = new DateTime(2031, 2, 1), PesoLiquidoFinalDestino = producao });
                        return cc;
                    }
                    // Productions of 600 and 1200 on areas of 10 and 30 give the effective yields
                    // 60 and 40. The third field uses another culture id, so the soja filter drops
                    // it together with its cost of 70.
                    var c1 = lavoura(soja.Id, "H8T1", 10, 600); var c2 = lavoura(soja.Id, "H8T2", 30, 1200); var milho = lavoura(soja.Id + 1, "H8T3", 5, 100);
                    LancamentoContabilBO.Partida partida(ContaContabilEntity c, int? cc, string natureza, decimal valor)
                    {
                        var p = Lancamentos.Partida(c.Id, natureza, valor);
                        // With no centre the partida goes to the unit; otherwise it goes to the
                        // field's cost centre.
                        if (cc == null) p.IdUnidadeDeNegocios = unidade; else p.IdCentroDeCustos = cc;
                        return p;
                    }
                    void razao(bool previsao, params LancamentoContabilBO.Partida[] partidas) =>
                        w.Lanca(new LancamentoContabilBO { IdEmpresa = 1, IdAnoAgricola = ano.Id, DataReferencia = new DateTime(2031, 3, 1), IsPrevisao = previsao, Origem = "H8" }, partidas);
                    // The 9000 is shared by production, 600 to 1200, into 3000 and 6000. The 180
                    // posted in the same entry is shared by that revenue into 60 and 120, while
                    // the 50 posted alone is not among the deductions asserted.
                    razao(false, partida(venda, null, "CREDITO", 9000), partida(funrural, null, "DEBITO", 180)); razao(false, partida(funrural, null, "DEBITO", 50));
                    // Only the actual 1000 and 600 reach CUSTOS VARIAVEIS; the 999 is a forecast.
                    razao(false, partida(sementes, c1, "DEBITO", 1000), partida(sementes, c2, "DEBITO", 600)); razao(true, partida(sementes, c1, "DEBITO", 999)); razao(false, partida(sementes, milho, "DEBITO", 70));
                    CacheProvider.RemoveCache(WorkingUnit.DatabaseName);

                    // The "Alfabética" order puts H8T1 before H8T2.
                    var r = new ResultadoPorTalhaoReader().Consulta(new PreferenciasDeResultadoPorTalhaoDTO { IdMoeda = 1, Metrica = "Valor total", CriterioDeApuracao = "Todas", Ordem = "Alfabética" },
                        new FiltroDeResultadoPorTalhaoDTO { IdAnoAgricola = ano.Id, IdCultura = soja.Id });

                    Assert.Equal(new[] { "H8T1", "H8T2" }, r.Talhoes.Select(t => t.CodigoDoTalhao));
                    Assert.Equal(new[] { 60m, 40m }, r.Talhoes.Select(t => t.ProdutividadeEfetiva));
                    var grupos = r.Grupos.ToDictionary(g => g.NomeConta, g => g.Valores);
                    Assert.Equal(new[] { 3000m, 6000m }, grupos["RECEITA BRUTA"]);
                    Assert.Equal(new[] { 60m, 120m }, grupos["DEDUÇÕES DA RECEITA BRUTA"]);
                    Assert.Equal(new[] { 1000m, 600m }, grupos["CUSTOS VARIAVEIS"]);
                    // Each field's result is revenue less deductions less costs: 3000 − 60 − 1000
                    // = 1940 and 6000 − 120 − 600 = 5280.
                    Assert.Equal(new[] { 1940m, 5280m }, grupos["RESULTADO"]);
                    // The summary of the last group adds both fields: 1940 + 5280 = 7220.
                    Assert.Equal(7220m, r.Grupos.Last().Sumario);
                }
                finally
                {
                    // Runs even when an assert fails, so the cache does not keep this test's rows.
                    CacheProvider.RemoveCache(WorkingUnit.DatabaseName);
                }
            }
        }
    }
}
