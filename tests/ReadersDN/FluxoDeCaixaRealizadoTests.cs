/*
 * Checks that the realized cash-flow reader spreads cash movements over monthly columns and
 * accounts. The test first seeds a new account degree above every existing one and a two-level
 * chart of accounts. It then adds two current accounts and five movements. After dropping the
 * cache for the connection's database, it builds the flow for one current account over a period
 * from early March to late April and checks the opening, receipt, generation and closing rows. The
 * `finally` block drops the cache again whether or not the asserts pass.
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
    /// <summary>Readers D to N over the realized cash flow: receipts and payments by account and month, opening and closing balances.</summary>
    [Collection("Database")]
    public class FluxoDeCaixaRealizadoTests
    {
        private readonly DatabaseFixture fixture;

        public FluxoDeCaixaRealizadoTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void FluxoMensalDistribuiOsLancamentosDeCaixaPelasContasEMeses()
        {
            using (var w = new Work(fixture))
            {
                try
                {
                    // The new degree is the highest existing degree plus 2, or 2 on an empty
                    // table. Parents take `grau - 1` and children take `grau`, so both levels sit
                    // above every existing one. For example, a maximum of 5 gives children at 7
                    // and parents at 6. Only the children's degree is seeded as a
                    // `GrauDeContaContabil`.
                    var grau = (w.Db.GetTable<GrauDeContaContabil>().Select(g => (int?)g.Grau).Max() ?? 0) + 2;
                    w.Seed(new GrauDeContaContabil { Grau = grau, Digitos = 2 });
                    ContaContabilEntity conta(string nome, int g, int? mae) => w.Seed(new ContaContabilEntity { Nome = nome, Classificacao = "FC." + nome, CodigoReduzido = 0, Grau = g, Natureza = "D", Ativa = true, IdContaMae = mae });
                    var receitas = conta("Receitas FC", grau - 1, null);
                    var vendas = conta("Vendas FC", grau, receitas.Id);
                    var despesas = conta("Despesas FC", grau - 1, null);
                    var adubo = conta("Adubo FC", grau, despesas.Id);
                    ContaCorrenteEntity contaCorrente(string nome) => w.Seed(new ContaCorrenteEntity { IdEmpresa = 1, Nome = nome, IdBanco = 1, TipoDeConta = "Banco", Situacao = "Ativa" });
                    var banco = contaCorrente("FC Banco");
                    var outra = contaCorrente("FC Outra");
                    // Every movement credits the given accounting account with its value, whether
                    // the natureza is ENTRADA or SAIDA.
                    void movimento(ContaCorrenteEntity c, string natureza, decimal valor, DateTime data, int idContaContabil) => w.Movimenta(c, natureza, data, Lancamentos.Credito(idContaContabil, valor));
                    // This February entry falls before `DataInicial`, so it becomes March's
                    // opening balance of 500 rather than a receipt.
                    movimento(banco, "ENTRADA", 500m, new DateTime(2024, 2, 10), vendas.Id);
                    movimento(banco, "ENTRADA", 1000m, new DateTime(2024, 3, 2), vendas.Id);
                    movimento(banco, "SAIDA", 300m, new DateTime(2024, 3, 20), adubo.Id);
                    movimento(banco, "ENTRADA", 200m, new DateTime(2024, 4, 10), vendas.Id);
                    // This movement is on the current account left out of `IdsContasCorrentes`, so
                    // its 999 must appear in no row.
                    movimento(outra, "ENTRADA", 999m, new DateTime(2024, 3, 3), vendas.Id);
                    DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database);

                    var fluxo = new FluxoDeCaixaRealizadoReader().MontaFluxo(new FiltroDoFluxoDeCaixaRealizadoDTO
                    {
                        IdsEmpresas = new List<int> { 1 }, IdsContasCorrentes = new List<int> { banco.Id }, DataInicial = new DateTime(2024, 3, 5), DataFinal = new DateTime(2024, 4, 20),
                        Intervalo = "IntervaloMensal", Grau = "Analítico"
                    });

                    // The columns end at month-ends, March 31 and April 30, even though
                    // `DataFinal` is April 20.
                    Assert.Equal(new[] { new DateTime(2024, 3, 31), new DateTime(2024, 4, 30) }, fluxo.Intervalos.Select(i => i.DataFinal));
                    // Names are trimmed before being used as keys. Analytic accounts appear as
                    // "name (reduced code)", and every code here is 0.
                    var linhas = fluxo.Detalhes.ToDictionary(d => d.NomeConta.Trim(), d => d);
                    // March opens with February's 500. The asserted April opening value is 0.
                    Assert.Equal(new[] { 500m, 0m }, linhas["SALDO INICIAL"].Valores);
                    Assert.Equal(new[] { 1000m, 200m }, linhas["RECEBIMENTOS"].Valores);
                    // Vendas totals 1000 in March plus 200 in April, which gives 1200. The
                    // February 500 and the 999 on the other account are excluded.
                    Assert.Equal(1200m, linhas["Vendas FC (0)"].ValorTotal);
                    Assert.Equal(300m, linhas["Adubo FC (0)"].ValorTotal);
                    // Generation is receipts less payments in each column: March is 1000 - 300 =
                    // 700, and April is 200.
                    Assert.Equal(new[] { 700m, 200m }, linhas["GERAÇÃO DE CAIXA"].Valores);
                    // The closing balance accumulates: March is 500 + 700 = 1200, and April is
                    // 1200 + 200 = 1400.
                    Assert.Equal(new[] { 1200m, 1400m }, linhas["SALDO FINAL"].Valores);
                    // There is one component, for the single filtered current account, and it
                    // carries the April closing balance.
                    Assert.Equal(1400m, Assert.Single(fluxo.ComponentesDoSaldoFinal).Valor);
                }
                finally { DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database); }
            }
        }
    }
}
