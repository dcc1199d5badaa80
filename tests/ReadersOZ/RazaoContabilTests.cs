/*
 * Two ledger tests for one debit-nature accounting account. The first reads a date range with a
 * carried initial balance, per-row balances and a closing row. The second takes the initial
 * balance from before the smallest agricultural year in the filter. Each seeds entries through a
 * local helper that writes a LancamentoContabil and one PartidaContabil of the same date and
 * amount, then clears the cache before reading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using DataTransfer.DTO;
using Domain.entity;
using Xunit;

namespace Tests.ReadersOZ
{
    /// <summary>RazaoContabilReader: the ledger over PartidaContabil with its (required) date.</summary>
    [Collection("Database")]
    public class RazaoContabilTests
    {
        private readonly DatabaseFixture fixture;

        public RazaoContabilTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void RazaoContabilComSaldoInicialDetalhesESaldoFinal()
        {
            using (var w = new Work(fixture))
            {
                var empresa = w.Seed(new EmpresaEntity { Nome = "S4 Razao", Ativa = true });
                var ano = w.Seed(new AnoAgricolaEntity { AnoInicial = 2023, AnoFinal = 2024, AnoFormatado = "S4 23/24", DataInicial = new DateTime(2023, 7, 1), DataFinal = new DateTime(2024, 6, 30), Ativo = true });
                var caixa = w.Seed(new ContaContabilEntity { CodigoReduzido = 98741, Nome = "S4 Caixa", Classificacao = "9.98741", Grau = 2, Natureza = "DEVEDORA", Ativa = true });
                void partida(int idConta, DateTime data, string natureza, decimal valor, bool previsao = false)
                {
                    var l = w.Seed(new LancamentoContabilEntity { IdEmpresa = empresa.Id, IdAnoAgricola = ano.Id, DataReferencia = data, Historico = "H" + valor, DataEHoraAtualizacao = data, Valor = valor });
                    w.Seed(new PartidaContabil { IdLancamento = l.Id, IdEmpresa = empresa.Id, IdContaContabil = idConta, DataReferencia = data, Natureza = natureza, Valor = valor, IsPrevisao = previsao });
                }
                // Entries are seeded out of date order, and the expected rows follow the reference
                // date instead.
                partida(caixa.Id, new DateTime(2024, 1, 20), "DEBITO", 100m);
                partida(caixa.Id, new DateTime(2024, 2, 10), "CREDITO", 30m);
                partida(caixa.Id, new DateTime(2024, 2, 5), "DEBITO", 50m);
                // This 999 entry is a forecast. It appears in no expected value and
                // IncluirPrevisoes reads "Não", so this filter leaves forecasts out. The debit of
                // 7 falls after the range.
                partida(caixa.Id, new DateTime(2024, 2, 6), "DEBITO", 999m, previsao: true);
                partida(caixa.Id, new DateTime(2024, 3, 1), "DEBITO", 7m);
                DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database);

                var razao = new RazaoContabilReader().Lista(new FiltroDoRazaoContabilDTO
                {
                    IdContaContabil = caixa.Id, IdsEmpresas = new List<int> { empresa.Id }, ConsiderarSaldoInicial = true,
                    ConsiderarDataInicial = true, DataInicial = new DateTime(2024, 2, 1), ConsiderarDataFinal = true, DataFinal = new DateTime(2024, 2, 29)
                });

                Assert.Equal("S4 Caixa (98741)", razao.DescricaoDaContaContabil);
                // The January debit becomes the initial 100; then +50 = 150 and −30 = 120, and the
                // closing row repeats 120. The debit column reads null on the initial row, 0 on
                // the credit row and 50 as the closing total; the closing credit total is 30.
                Assert.Equal(new decimal?[] { 100m, 150m, 120m, 120m }, razao.Detalhes.Select(d => d.ValorSaldo));
                Assert.Equal(new decimal?[] { null, 50m, 0m, 50m }, razao.Detalhes.Select(d => d.ValorDebito));
                Assert.Equal(30m, razao.Detalhes.Last().ValorCredito);
                Assert.Equal("Não", razao.IncluirPrevisoes);
            }
        }

        [Fact]
        public void RazaoContabilComSaldoInicialDoMenorAnoAgricolaDoFiltro()
        {
            using (var w = new Work(fixture))
            {
                // The finally clears the cache even when an assertion fails, so no data read from
                // this test's seeded years stays cached.
                try
                {
                    var empresa = w.Seed(new EmpresaEntity { Nome = "S4 Razao anos", Ativa = true });
                    var caixa = w.Seed(new ContaContabilEntity { CodigoReduzido = 98742, Nome = "S4 Caixa anos", Classificacao = "9.98742", Grau = 2, Natureza = "DEVEDORA", Ativa = true });
                    int partida(int anoInicial, decimal valor)
                    {
                        // Seeds a year running from July of anoInicial to June of the next year,
                        // plus one debit in August of anoInicial, which falls inside it. Returns
                        // the year id.
                        var ano = w.Seed(new AnoAgricolaEntity { AnoInicial = anoInicial, AnoFinal = anoInicial + 1, AnoFormatado = $"S4 {anoInicial % 100}/{(anoInicial + 1) % 100}", DataInicial = new DateTime(anoInicial, 7, 1), DataFinal = new DateTime(anoInicial + 1, 6, 30), Ativo = true });
                        var data = new DateTime(anoInicial, 8, 1);
                        var l = w.Seed(new LancamentoContabilEntity { IdEmpresa = empresa.Id, IdAnoAgricola = ano.Id, DataReferencia = data, Historico = "H" + valor, DataEHoraAtualizacao = data, Valor = valor });
                        w.Seed(new PartidaContabil { IdLancamento = l.Id, IdEmpresa = empresa.Id, IdContaContabil = caixa.Id, DataReferencia = data, Natureza = "DEBITO", Valor = valor });
                        return ano.Id;
                    }
                    partida(2021, 5m);
                    var anos = new List<int> { partida(2022, 100m), partida(2023, 50m) };
                    DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database);

                    var razao = new RazaoContabilReader().Lista(new FiltroDoRazaoContabilDTO
                    {
                        IdContaContabil = caixa.Id, IdsEmpresas = new List<int> { empresa.Id }, ConsiderarSaldoInicial = true, IsCalcularSaldoInicialDoAnoAgricola = true, IdsAnosAgricolas = anos
                    });

                    // The filter holds only the years starting in 2022 and 2023, so the 2021 debit
                    // of 5 becomes the initial balance. Then 5 + 100 = 105 and + 50 = 155, and the
                    // closing row repeats 155. No date range is set.
                    Assert.Equal(new decimal?[] { 5m, 105m, 155m, 155m }, razao.Detalhes.Select(d => d.ValorSaldo));
                }
                finally { DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database); }
            }
        }
    }
}
