/*
 * Exercises three readers against rows seeded inside a rolled-back Work: supplier advance balances
 * per account, the reconciliation of a bank account's movements with its IRPF entries, and the
 * analytic maintenance costs. Each fact seeds its own company, accounts or categories, using ZZ
 * names or high ids, and filters the reader's output by them. This keeps rows already in the
 * shared database out of the expected lists. The reconciliation facts clear the CacheProvider
 * cache of the connection's database before seeding and again in a finally block. That keeps
 * cached data from other facts away from these rows and drops what these facts cached once the
 * rollback undoes them.
 */
using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using DataTransfer.DTO;
using Domain.entity;
using Xunit;

namespace Tests.ReadersAC
{
    /// <summary>Readers A to C: suppliers' advance balances, the bank-to-IRPF reconciliation and the maintenance costs.</summary>
    [Collection("Database")]
    public class AdiantamentosConciliacaoECustosDeManutencaoTests
    {
        private readonly DatabaseFixture fixture;

        public AdiantamentosConciliacaoECustosDeManutencaoTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void AdiantamentosAFornecedoresSomaSaldosAteADataEOmiteContasZeradas()
        {
            using (var w = new Work(fixture))
            {
                var empresa = w.Seed(new EmpresaEntity { Nome = "ZZ Adiantamentos", Ativa = true });
                var contabil = w.Seed(new ContaContabilEntity { CodigoReduzido = 0, Classificacao = "ZZ.7", SequenciaClassificacao = "ZZ.7", Nome = "Adiantamentos", Grau = 1, Natureza = "D", Ativa = true });
                // All three accounts share the company and the accounting account; they differ
                // only in holder: 1, 2 and none.
                Func<string, int?, ContaDeAdiantamentoEntity> conta = (nome, titular) => w.Seed(new ContaDeAdiantamentoEntity { Nome = nome, IdTitular = titular, IdEmpresa = empresa.Id, IdContaContabil = contabil.Id, Ativa = true });
                var a = conta("Fornecedor A", 1); var b = conta("Fornecedor B", 2); var semTitular = conta("Sem titular", null);
                // dia is an offset from 1 Mar 2024. The type is written to both Historico and
                // Tipo.
                Action<ContaDeAdiantamentoEntity, int, string, string, decimal> seed = (c, dia, natureza, tipo, valor) => w.Seed(new Adiantamento
                {
                    IdContaDeAdiantamento = c.Id, Data = new DateTime(2024, 3, 1).AddDays(dia), DataEHora = DateTime.Now, IdUsuario = 1,
                    Natureza = natureza, Valor = valor, Historico = tipo, Tipo = tipo
                });
                seed(a, 0, "CREDITO", "Adiantamento", 100);
                seed(a, 4, "DEBITO", "Baixa", 30);
                // Day 60 is 30 Apr, which is after the reference date of 31 Mar. This credit
                // counts only in ListaSaldos, which has no date.
                seed(a, 60, "CREDITO", "Adiantamento", 999);
                seed(b, 1, "CREDITO", "Adiantamento", 40);
                seed(b, 2, "DEBITO", "Baixa", 40);
                // The account without a holder is expected to be missing from the listing below,
                // even though it has a balance of 55.
                seed(semTitular, 1, "CREDITO", "Adiantamento", 55);

                var filtro = new FiltroDeAdiantamentosAFornecedoresDTO { DataDeReferencia = new DateTime(2024, 3, 31) };
                var todos = new AdiantamentosAFornecedoresReader().ListaAdiantamentos(filtro).Itens.Where(i => i.IdEmpresa == empresa.Id).ToList();
                Assert.Equal(new[] { "Fornecedor A", "Fornecedor B" }, todos.Select(i => i.NomeDaConta));
                // Up to 31 Mar, account A has 100 − 30 = 70 and account B has 40 − 40 = 0. The 999
                // credit on 30 Apr is left out.
                Assert.Equal(new decimal[] { 70, 0 }, todos.Select(i => i.Saldo));
                // Account A's write-off of 30 is dated 1 Mar + 4 = 5 Mar. The test expects 5 Mar
                // both as the last write-off date and as the last advance date.
                Assert.Equal(new DateTime(2024, 3, 5), todos[0].DataDaUltimaBaixa);
                Assert.Equal(new DateTime(2024, 3, 5), todos[0].DataDoUltimoAdiantamento);
                // The caption joins the accounting account's classification and name with " - ".
                Assert.Equal("ZZ.7 - Adiantamentos", todos[0].CaptionDaContaContabil);

                filtro.IsOmitirFornecedoresSemSaldo = true;
                var comSaldo = new AdiantamentosAFornecedoresReader().ListaAdiantamentos(filtro);
                // With IsOmitirFornecedoresSemSaldo set, account B, whose balance is 0, drops out
                // and only A remains.
                Assert.Equal(new[] { a.Id }, comSaldo.Itens.Where(i => i.IdEmpresa == empresa.Id).Select(i => i.IdContaAdiantamento));

                var saldos = new AdiantamentosAFornecedoresReader().ListaSaldos().Where(s => s.IdEmpresa == empresa.Id).ToDictionary(s => s.NomeDaConta);
                // ListaSaldos has no date limit, so account A's balance is 100 − 30 + 999 = 1069,
                // while its last advance date is still expected to be 5 Mar.
                Assert.Equal((1069m, new DateTime(2024, 3, 5)), (saldos["Fornecedor A"].Saldo, saldos["Fornecedor A"].DataDoUltimoAdiantamento.Value));
                Assert.Equal(0m, saldos["Fornecedor B"].Saldo);
            }
        }

        [Fact]
        public void ConciliacaoFinanceiroIRPFCasaMovimentosComLancamentosECorreOsSaldos()
        {
            using (var w = new Work(fixture))
            {
                try
                {
                    DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database);
                    var empresa = w.Seed(new EmpresaEntity { Nome = "ZZ Conciliacao", Ativa = true });
                    var irpf = w.Seed(new ContaIRPFEntity { CodigoReduzido = 0, Classificacao = "ZZ.1", SequenciaClassificacao = "ZZ.1", Nome = "Banco IRPF", Grau = 1, Natureza = "D", Ativa = true });
                    // The bank's accounting account points to the IRPF account through
                    // IdContaIRPF. The last fact shows that the reader refuses a bank account that
                    // has no accounting account at all.
                    var contabil = w.Seed(new ContaContabilEntity { CodigoReduzido = 0, Classificacao = "ZZ.8", SequenciaClassificacao = "ZZ.8", Nome = "Banco", Grau = 1, Natureza = "D", Ativa = true, IdContaIRPF = irpf.Id });
                    var conta = w.Seed(new ContaCorrenteEntity { IdEmpresa = empresa.Id, Nome = "ZZ Banco", TipoDeConta = "CORRENTE", Situacao = "Ativa", IdContaContabil = contabil.Id, Numero = "1", CodigoAgencia = "1" });
                    // The IRPF opening balance is a debit of 1000 on 1 Jan 2024, before every
                    // seeded entry.
                    w.Seed(new SaldoInicialIRPFEntity { IdEmpresa = empresa.Id, IdConta = irpf.Id, DataDeReferencia = new DateTime(2024, 1, 1), ValorDebito = 1000 });
                    // dia is an offset from 1 Feb 2024, a leap-year February, so day 33 is 5 Mar.
                    // The description, natureza plus day, becomes the line's Historico.
                    Func<int, string, decimal, MovimentacaoFinanceiraEntity> mov = (dia, natureza, valor) => w.Seed(new MovimentacaoFinanceiraEntity
                    {
                        IdContaCorrente = conta.Id, Data = new DateTime(2024, 2, 1).AddDays(dia), DataVencimento = new DateTime(2024, 2, 1).AddDays(dia),
                        Natureza = natureza, Valor = valor, Descricao = natureza + dia, Situacao = "Realizada", Origem = "Manual"
                    });
                    // Each IRPF entry gets one partida of the same value on the IRPF account.
                    // origem, when given, is the id of the movement the entry belongs to.
                    Action<int, int?, string, decimal> lanc = (dia, origem, natureza, valor) =>
                    {
                        var l = w.Seed(new LancamentoIRPFEntity { IdEmpresa = empresa.Id, IdOrigem = origem, DataReferencia = new DateTime(2024, 2, 1).AddDays(dia), NumeroDocumento = "L" + dia, Historico = "L" + dia, Valor = valor, DataEHoraAtualizacao = DateTime.Now });
                        w.Seed(new PartidaIRPFEntity { IdLancamento = l.Id, IdContaIRPF = irpf.Id, Natureza = natureza, Historico = "L" + dia, Valor = valor });
                    };
                    // 10 Feb, before the period. Only this movement makes the opening financial
                    // balance 200.
                    mov(9, "ENTRADA", 200);
                    // A 50 debit on 15 Feb with no movement, before the period. It lifts the
                    // opening accounting balance to 1000 + 50 = 1050.
                    lanc(14, null, "DEBITO", 50);
                    var m1 = mov(33, "ENTRADA", 100);
                    mov(38, "SAIDA", 40);
                    // This entry is dated 5 Mar and points at m1, so it is expected on m1's line
                    // rather than on a line of its own.
                    lanc(33, m1.Id, "DEBITO", 100);
                    // Day 48 is 20 Mar. This credit has no movement, so it appears as its own
                    // line, L48.
                    lanc(48, null, "CREDITO", 15);

                    var linhas = new ConciliacaoFinanceiroIRPFReader().ConsultaConciliacao(new[] { conta.Id }, new DateTime(2024, 3, 1), new DateTime(2024, 3, 31)).Lancamentos;

                    Assert.Equal(new[] { "SALDO INICIAL", "ENTRADA33", "SAIDA38", "L48" }, linhas.Select(l => l.Historico));
                    // The financial balance runs from 200, then +100 on 5 Mar to 300, then −40 on
                    // 10 Mar to 260. L48 has no movement, so it stays at 260.
                    Assert.Equal(new decimal[] { 200, 300, 260, 260 }, linhas.Select(l => l.ValorSaldoFinanceiro));
                    // The accounting balance runs from 1050, then +100 on the ENTRADA33 line to
                    // 1150. SAIDA38 has no entry and stays at 1150, and the 15 credit brings L48
                    // to 1135.
                    Assert.Equal(new decimal[] { 1050, 1150, 1150, 1135 }, linhas.Select(l => l.ValorSaldoContabil));
                    Assert.Equal(100, linhas[1].ValorDebito);
                    Assert.Equal(15, linhas[3].ValorCredito);
                }
                finally { DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database); }
            }
        }

        [Fact]
        public void ConciliacaoFinanceiroIRPFSemSaldosIniciaisImplantados()
        {
            using (var w = new Work(fixture))
            {
                try
                {
                    // Unlike the fact above, no SaldoInicialIRPFEntity is seeded here.
                    DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database);
                    var empresa = w.Seed(new EmpresaEntity { Nome = "ZZ Conciliacao sem saldos", Ativa = true });
                    var irpf = w.Seed(new ContaIRPFEntity { CodigoReduzido = 0, Classificacao = "ZZ.2", SequenciaClassificacao = "ZZ.2", Nome = "Banco IRPF", Grau = 1, Natureza = "D", Ativa = true });
                    var contabil = w.Seed(new ContaContabilEntity { CodigoReduzido = 0, Classificacao = "ZZ.9", SequenciaClassificacao = "ZZ.9", Nome = "Banco", Grau = 1, Natureza = "D", Ativa = true, IdContaIRPF = irpf.Id });
                    var conta = w.Seed(new ContaCorrenteEntity { IdEmpresa = empresa.Id, Nome = "ZZ Banco", TipoDeConta = "CORRENTE", Situacao = "Ativa", IdContaContabil = contabil.Id, Numero = "1", CodigoAgencia = "1" });
                    w.Seed(new MovimentacaoFinanceiraEntity
                    {
                        IdContaCorrente = conta.Id, Data = new DateTime(2024, 2, 10), DataVencimento = new DateTime(2024, 2, 10),
                        Natureza = "ENTRADA", Valor = 200, Descricao = "ENTRADA", Situacao = "Realizada", Origem = "Manual"
                    });

                    // The only movement, 200 on 10 Feb, lies before March, so just the opening
                    // line is expected, with a financial balance of 200 and no error.
                    var linhas = new ConciliacaoFinanceiroIRPFReader().ConsultaConciliacao(new[] { conta.Id }, new DateTime(2024, 3, 1), new DateTime(2024, 3, 31)).Lancamentos;

                    Assert.Equal(200, Assert.Single(linhas).ValorSaldoFinanceiro);
                }
                finally { DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database); }
            }
        }

        [Fact]
        public void CustosDeManutencaoAnaliticoFiltraPeriodoECategoriaEOrdenaPorData()
        {
            using (var w = new Work(fixture))
            {
                // Each call seeds its own fixed asset with the category and fleet code, plus one
                // maintenance on the date. When a value is given it adds one item of quantity 1,
                // and it returns the maintenance id.
                int seed(int categoria, DateTime data, string frota, decimal? valor)
                {
                    var bem = w.Seed(new ItemDeImobilizadoEntity { IdCategoria = categoria, Descricao = frota, CodigoDeFrota = frota, DataDeAquisicao = new DateTime(2020, 1, 1) });
                    var manutencao = w.Seed(new ManutencaoDeAtivoFixoEntity { Tipo = "Corretiva", IdItemDeImobilizado = bem.Id, DataReferencia = data, IdAnoAgricola = 1 });
                    if (valor != null) w.Seed(new ItemDeManutencaoDeAtivoFixoEntity { IdManutencao = manutencao.Id, Descricao = "Peça", Quantidade = 1, Valor = valor.Value });
                    return manutencao.Id;
                }
                var segunda = seed(900001, new DateTime(2024, 4, 10), "T2", 50m);
                // This maintenance has no item, and its expected total is 0 rather than null.
                var primeira = seed(900001, new DateTime(2024, 4, 2), "T1", null);
                // 20 May falls outside the April period, and the next call's category 900002 is
                // outside the filter, so neither is expected.
                seed(900001, new DateTime(2024, 5, 20), "T1", 999m);
                seed(900002, new DateTime(2024, 4, 5), "T3", 777m);

                var filtro = new FiltroDeCustosDeManutencaoAnaliticoDTO
                {
                    IsFiltrarPeriodo = true, IsFiltrarCategorias = true, IdsCategorias = new System.Collections.Generic.List<int> { 900001 },
                    Periodo = new BasicPeriodoDTO { ConsiderarDataInicial = true, ConsiderarDataFinal = true, DataInicial = new DateTime(2024, 4, 1), DataFinal = new DateTime(2024, 4, 30) }
                };
                var itens = new CustosDeManutencaoAnaliticoReader().Lista(filtro).Itens;

                // The maintenance id is expected as the document number. Rows come in date order,
                // 2 Apr before 10 Apr, although they were seeded the other way round.
                Assert.Equal(new[] { primeira, segunda }, itens.Select(i => i.NumeroDoDocumento));
                Assert.Equal(new decimal?[] { 0, 50 }, itens.Select(i => i.ValorTotal));
                Assert.Equal("T1", itens[0].DescricaoDoBem);
            }
        }

        [Fact]
        public void ConciliacaoFinanceiroIRPFRecusaContaCorrenteSemContaContabil()
        {
            using (var w = new Work(fixture))
            {
                var empresa = w.Seed(new EmpresaEntity { Nome = "ZZ Sem Vinculo", Ativa = true });
                // This cash account is seeded without IdContaContabil.
                var conta = w.Seed(new ContaCorrenteEntity { IdEmpresa = empresa.Id, Nome = "ZZ Caixa", TipoDeConta = "CAIXA", Situacao = "Ativa", Numero = "2", CodigoAgencia = "2" });
                // Assert.Throws<Exception> passes only when the exact type Exception is thrown,
                // not a subclass of it.
                var erro = Assert.Throws<Exception>(() => new ConciliacaoFinanceiroIRPFReader().ConsultaConciliacao(new[] { conta.Id }, new DateTime(2024, 3, 1), new DateTime(2024, 3, 31)));
                Assert.Equal("Conta corrente não vinculada a uma conta contábil!", erro.Message);
            }
        }
    }
}
