/*
 * Seeds a new account level, a unit, a product, three cost centres, four accounts in two budget
 * groups and some entries, then checks the production cost statement the reader builds for two of
 * those centres. The expected figures show how entries roll up: debits add and credits subtract
 * per account, and forecast entries and unselected centres are left out. Accounts without entries
 * get no row, and each group is followed by its accounts, with a closing total. The per-unit and
 * percentage columns derive from the selected centres' capacity and production.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using DataTransfer.DTO;
using Domain.entity;
using Xunit;

namespace Tests.ReadersDN
{
    /// <summary>Readers D to N over production costs: the cost statement of a product's cost centres.</summary>
    [Collection("Database")]
    public class CustosDeProducaoTests
    {
        private readonly DatabaseFixture fixture;

        public CustosDeProducaoTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void DemonstrativoSomaOsCustosDosCentrosPorGrupoEUnidade()
        {
            using (var w = new Work(fixture))
            {
                try
                {
                    // Takes one level above the highest existing one (1 if the table is empty), so
                    // the new level and the accounts that use it do not clash with existing
                    // levels.
                    var grau = (w.Db.GetTable<GrauDeContaContabil>().Select(g => (int?)g.Grau).Max() ?? 0) + 1;
                    w.Seed(new GrauDeContaContabil { Grau = grau, Digitos = 2 });
                    var saca = w.Seed(new UnidadeDeMedidaEntity { Abreviatura = "sc", Multiplo = 1 });
                    var milho = w.Seed(new ItemDeEstoqueEntity { Nome = "Milho CP", Ativo = true, IdGrupo = 1, IdUnidade = saca.Id, IdTipo = 1 });
                    // Capacities 100 + 50 = 150 and production 600 + 300 = 900 become the
                    // statement's totals, since only these two centres are selected; the third
                    // centre has neither value.
                    var talhao1 = w.Seed(new CentroDeCusto { Nome = "CP Talhão 1", Ativo = true, Capacidade = 100, QuantidadeProduzida = 600, IdUnidadeDeMedida = saca.Id, IdItemDeEstoque = milho.Id });
                    var talhao2 = w.Seed(new CentroDeCusto { Nome = "CP Talhão 2", Ativo = true, Capacidade = 50, QuantidadeProduzida = 300, IdUnidadeDeMedida = saca.Id, IdItemDeEstoque = milho.Id });
                    var outro = w.Seed(new CentroDeCusto { Nome = "CP Outro", Ativo = true });
                    ContaContabilEntity conta(string nome, string classificacao, string grupo) => w.Seed(new ContaContabilEntity { Nome = nome, Classificacao = classificacao, CodigoReduzido = 0, Grau = grau, Natureza = "DEVEDORA", Ativa = true, GrupoDeOrcamentoAgricola = grupo });
                    var sementes = conta("Sementes CP", "CP.1", "CUSTOS VARIAVEIS");
                    var adubo = conta("Adubo CP", "CP.2", "CUSTOS VARIAVEIS");
                    var depreciacao = conta("Depreciação CP", "CP.3", "CUSTOS FIXOS");
                    conta("Seguro CP", "CP.4", "CUSTOS FIXOS");
                    void partida(int idConta, int idCentro, string natureza, decimal valor, bool previsao = false)
                    {
                        var l = w.Seed(new LancamentoContabilEntity { IdEmpresa = 1, Origem = "Manual", DataReferencia = new DateTime(2024, 2, 1), Valor = valor, IsPrevisao = previsao, DataEHoraAtualizacao = DateTime.Now });
                        w.Seed(new PartidaContabil { IdLancamento = l.Id, IdEmpresa = 1, IdContaContabil = idConta, IdCentroDeCusto = idCentro, Natureza = natureza, Valor = valor, IsPrevisao = previsao, DataReferencia = new DateTime(2024, 2, 1) });
                    }
                    partida(sementes.Id, talhao1.Id, "DEBITO", 300m);
                    partida(adubo.Id, talhao2.Id, "DEBITO", 200m);
                    // A credit lowers the account's cost: Adubo = 200 − 20 = 180. The 999 forecast
                    // and the 555 on the unselected centre add nothing.
                    partida(adubo.Id, talhao1.Id, "CREDITO", 20m);
                    partida(depreciacao.Id, talhao1.Id, "DEBITO", 100m);
                    partida(sementes.Id, talhao1.Id, "DEBITO", 999m, previsao: true);
                    partida(sementes.Id, outro.Id, "DEBITO", 555m);
                    // The cached data for this database is dropped after seeding and again in
                    // finally, so cached lookups are neither built without these rows nor left
                    // holding them for later tests.
                    DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database);

                    var demonstrativo = new DemonstrativoDeCustosDeProducaoReader().Consulta(new FiltroDoDemonstrativoDeCustosDeProducaoDTO { IdItemDeEstoque = milho.Id, IdMoeda = 1, IdsCentrosDeCustosSelecionados = new List<int> { talhao1.Id, talhao2.Id }, Ordem = "Valor total" });

                    Assert.Equal(150, demonstrativo.Capacidade);
                    Assert.Equal(900, demonstrativo.Producao);
                    Assert.Equal("Milho CP", demonstrativo.DocumentHeader.NomeDoProduto);
                    // Seguro CP has no entries, so it gets no row. Names are trimmed before
                    // comparing, so any padding in NomeConta does not affect the test.
                    Assert.Equal(new[] { "CUSTOS VARIAVEIS", "Sementes CP", "Adubo CP", "CUSTOS FIXOS", "Depreciação CP", "CUSTO TOTAL" }, demonstrativo.Details.Select(d => d.NomeConta.Trim()));
                    // Variable costs are 300 + 180 = 480, fixed costs 100, total 580.
                    Assert.Equal(new[] { 480m, 300m, 180m, 100m, 100m, 580m }, demonstrativo.Details.Select(d => d.ValorTotal));
                    var linhaSementes = demonstrativo.Details[1];
                    // 300 over a capacity of 150 gives 2; 300 / 580 gives 51.72 %; the total of
                    // 580 over production of 900 gives 0.644.
                    Assert.Equal(2m, linhaSementes.ValorPorUnidadeDeCapacidade);
                    Assert.Equal(51.72m, linhaSementes.PercentagemDoCustoTotal);
                    Assert.Equal(0.644m, demonstrativo.Details.Last().ValorPorUnidadeProduzida);
                }
                finally { DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database); }
            }
        }
    }
}
