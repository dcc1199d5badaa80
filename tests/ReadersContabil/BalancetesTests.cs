/*
 * Checks the accounting readers against small seeded charts: the trial balance by period and by
 * crop year, the balance-sheet indicators, the IRPF trial balance and ledger, and the
 * reconciliation of a bank account with its ledger account. The static helpers conta and
 * lancamento build chart accounts and two-sided entries, and irpf builds a separate IRPF chart
 * with an opening balance and three entries. Each test seeds through its own Work, mostly reading
 * inside SemCaches. The IRPF tests drop the database cache again in a finally block, after irpf
 * has dropped it once following its seeding.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using DataTransfer.DTO;
using Domain.entity;
using Xunit;
using static Tests.ReadersDN.AtivosELavourasTests;

namespace Tests.ReadersContabil
{
    /// <summary>Accounting reports: trial balances (period, IRPF, crop year), balance-sheet indicators, IRPF ledger and the bank/ledger reconciliation.</summary>
    [Collection("Database")]
    public class BalancetesTests
    {
        private readonly DatabaseFixture fixture;

        public BalancetesTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Static, so shared by every test of the class and by irpf; each account seeded takes the
        /// next reduced code.
        /// </summary>
        private static int codigo = 97000;

        /// <summary>
        /// Roots pass no mother. The DRE group defaults to "NÃO SE APLICA" unless the test names
        /// one.
        /// </summary>
        private static ContaContabilEntity conta(Work w, string classificacao, string nome, int grau, string natureza, ContaContabilEntity mae = null, string grupo = "NÃO SE APLICA", bool ebitda = false) =>
            w.Seed(new ContaContabilEntity { Classificacao = classificacao, Nome = nome, CodigoReduzido = ++codigo, Grau = grau, Natureza = natureza, IdContaMae = mae?.Id, GrupoDoDRE = grupo, IsEbitda = ebitda, Ativa = true });

        /// <summary>One entry of the company: a debit and a credit of the same value on the date.</summary>
        private static void lancamento(Work w, int idEmpresa, DateTime data, ContaContabilEntity debito, ContaContabilEntity credito, decimal valor, bool previsao = false, string origem = "Manual", int idOrigem = 0)
        {
            // The origin is written both as Origem and as Historico; the reconciliation test reads
            // the manual entry back with the history "Manual".
            var l = w.Seed(new LancamentoContabilEntity { IdEmpresa = idEmpresa, DataReferencia = data, Origem = origem, IdOrigem = idOrigem, Historico = origem, Valor = valor, IsPrevisao = previsao, DataEHoraAtualizacao = data });
            // A null side is skipped, which gives one-sided entries such as the 999 forecast and
            // the 777 of the other company.
            foreach (var (c, natureza) in new[] { (debito, "DEBITO"), (credito, "CREDITO") })
                if (c != null)
                    w.Seed(new PartidaContabil { IdLancamento = l.Id, IdEmpresa = idEmpresa, IdContaContabil = c.Id, Natureza = natureza, Valor = valor, DataReferencia = data, IsPrevisao = previsao });
        }

        [Fact]
        public void BalanceteAcumulaAsContasFilhasNasMaesSoComOsGruposDoCriterio()
        {
            using (var w = new Work(fixture))
            {
                var e = Empresa(w); var outra = Empresa(w);
                var ativo = conta(w, "1", "HB Ativo", 1, "DEVEDORA"); var caixa = conta(w, "1.1", "HB Caixa", 2, "DEVEDORA", ativo);
                var receitas = conta(w, "3", "HB Receitas", 1, "CREDORA", grupo: "RECEITA BRUTA"); var vendas = conta(w, "3.1", "HB Vendas", 2, "CREDORA", receitas, "RECEITA BRUTA");
                var custo = conta(w, "4.1", "HB Custo", 1, "DEVEDORA", grupo: "CUSTOS");
                // Caixa opens February with the January 100 of this sale, and vendas opens with
                // the same 100 on the credit side.
                lancamento(w, e, new DateTime(2024, 1, 10), caixa, vendas, 100);
                lancamento(w, e, new DateTime(2024, 2, 5), caixa, vendas, 50);
                lancamento(w, e, new DateTime(2024, 2, 7), custo, caixa, 20);
                // Neither the forecast nor the other company's entry may change the February
                // figures.
                lancamento(w, e, new DateTime(2024, 2, 8), caixa, null, 999, previsao: true);
                lancamento(w, outra, new DateTime(2024, 2, 9), caixa, null, 777);
                var grau = w.Seed(new GrauDeContaContabil { Grau = 2, Digitos = 1 });

                var balancete = new BalanceteReader().ConsultaBalancete(new FiltroDoBalanceteDTO
                {
                    IdsEmpresas = new List<int> { e }, DataInicial = new DateTime(2024, 2, 1), DataFinal = new DateTime(2024, 2, 29),
                    CriterioDeApuracaoDoResultado = "Custos dos Produtos Vendidos", IdGrau = grau.Id
                });

                var meus = balancete.Detalhes.Where(d => d.NomeConta.StartsWith("HB")).ToList();
                // The CUSTOS account 4.1 is missing under the criterion "Custos dos Produtos
                // Vendidos", while both RECEITA BRUTA accounts stay, each parent listed before its
                // child.
                Assert.Equal(new[] { "1", "1.1", "3", "3.1" }, meus.Select(d => d.ClassificacaoConta));
                Assert.Equal(new[] { 100m, 100m, 100m, 100m }, meus.Select(d => d.SaldoInicial));
                Assert.Equal(new[] { 50m, 50m, 0m, 0m }, meus.Select(d => d.Debitos));
                Assert.Equal(new[] { 20m, 20m, 50m, 50m }, meus.Select(d => d.Creditos));
                // Caixa: 100 + 50 debit − 20 credit = 130, carried up to its root Ativo. Vendas:
                // 100 + 50 = 150, carried up to Receitas; both are shown positive as credit-nature
                // accounts.
                Assert.Equal(new[] { 130m, 130m, 150m, 150m }, meus.Select(d => d.SaldoAtual));
                var grau1 = w.Seed(new GrauDeContaContabil { Grau = 1, Digitos = 1 }); // only the roots, the account without balance kept
                var raizes = new BalanceteReader().ConsultaBalancete(new FiltroDoBalanceteDTO { IdsEmpresas = new List<int> { e }, DataInicial = new DateTime(2024, 2, 1), IdGrau = grau1.Id, IncluirContasSemSaldo = true });
                // This call gives no end date and no criterion, and the CUSTOS root 4.1 comes back
                // alongside the other roots.
                Assert.Equal(new[] { "1", "3", "4.1" }, raizes.Detalhes.Where(d => d.NomeConta.StartsWith("HB")).Select(d => d.ClassificacaoConta));
            }
        }

        [Fact]
        public void IndicadoresDeBalancoDoPeriodo()
        {
            using (var w = new Work(fixture))
            {
                var e = Empresa(w);
                // ac is a root with no children, so AtivoCirculante is its own movement.
                var ac = conta(w, "1.1", "ATIVO CIRCULANTE", 1, "DEVEDORA");
                var passivo = conta(w, "2", "PASSIVO", 1, "CREDORA"); var pc = conta(w, "2.1", "PASSIVO CIRCULANTE", 2, "CREDORA", passivo); var pl = conta(w, "2.2", "PATRIMONIO LIQUIDO", 2, "CREDORA", passivo);
                var receitas = conta(w, "3", "RECEITAS", 1, "CREDORA", grupo: "RECEITA BRUTA");
                var despesas = conta(w, "4", "HI Despesas", 1, "DEVEDORA", grupo: "DESPESAS", ebitda: true);
                // This entry falls before the period, yet it counts in AtivoCirculante: 200 + 1000
                // − 300 + 500 = 1400.
                lancamento(w, e, new DateTime(2023, 12, 1), ac, pl, 200);
                lancamento(w, e, new DateTime(2024, 1, 5), ac, receitas, 1000);
                lancamento(w, e, new DateTime(2024, 2, 5), despesas, ac, 300);
                lancamento(w, e, new DateTime(2024, 3, 5), ac, pc, 500);
                w.Seed(new GrauDeContaContabil { Grau = 2, Digitos = 1 });
                // Points the debt-service parameter at the reduced code of pc, which makes
                // ServicoDaDivida pc's 500.
                w.Parametro("CONTAS_CONTABEIS_SERVICO_DA_DIVIDA", pc.CodigoReduzido.ToString());

                var dto = SemCaches(w, () => new IndicadoresDeBalancoReader().ConsultaIndicadores(new FiltroDosIndicadoresDeBalancoDTO
                {
                    IdsEmpresas = new List<int> { e }, Periodo = new PeriodoDTO(new DateTime(2024, 1, 1), new DateTime(2024, 3, 31))
                }));

                // Ebitda is the period's revenue less the ebitda-flagged expense: 1000 − 300 =
                // 700.
                Assert.Equal(700m, dto.Ebitda);
                Assert.Equal(1400m, dto.AtivoCirculante);
                // PassivoTotal is the 500 of the current liability, without the 200 of the equity
                // account.
                Assert.Equal(500m, dto.PassivoTotal);
                Assert.Equal(1000m, dto.Receitas);
                // DividaLiquida = 500 − 1400 = −900; Liquidez = 1400 / 500 = 2.8.
                Assert.Equal(-900m, dto.DividaLiquida);
                Assert.Equal(2.8m, dto.Liquidez);
                Assert.Equal(500m, dto.ServicoDaDivida);
                // Coverage is Ebitda over debt service: 700 / 500 = 1.4.
                Assert.Equal(1.4m, dto.IndiceDeCoberturaDoServicoDaDivida);
            }
        }

        [Fact]
        public void BalancetePorAnoAgricolaUsaAsDatasDoAno()
        {
            using (var w = new Work(fixture))
            {
                var e = Empresa(w);
                var ativo = conta(w, "1", "HA Ativo", 1, "DEVEDORA"); var caixa = conta(w, "1.1", "HA Caixa", 2, "DEVEDORA", ativo);
                var receita = conta(w, "3.1", "HA Receita", 1, "CREDORA", grupo: "RECEITA BRUTA");
                var custo = conta(w, "4.1", "HA Custo", 1, "DEVEDORA", grupo: "CUSTOS");
                // Falls before the crop year starts, so it forms the opening balance of 100.
                lancamento(w, e, new DateTime(2023, 6, 15), caixa, receita, 100);
                lancamento(w, e, new DateTime(2023, 9, 1), caixa, receita, 40);
                // A one-sided cost of 10; no HA Custo row is expected for it.
                lancamento(w, e, new DateTime(2023, 9, 2), custo, null, 10);
                // Falls after the crop year ends, so it stays out of the balance: 100 + 40 = 140.
                lancamento(w, e, new DateTime(2024, 7, 5), caixa, null, 999);
                var ano = w.Seed(new AnoAgricolaEntity { AnoInicial = 2023, AnoFinal = 2024, AnoFormatado = "HA 23/24", DataInicial = new DateTime(2023, 7, 1), DataFinal = new DateTime(2024, 6, 30), Ativo = true });
                var grau = w.Seed(new GrauDeContaContabil { Grau = 2, Digitos = 1 });

                // The filter gives no dates; the reader takes them from the crop year.
                var balancete = SemCaches(w, () => new BalancetePorAnoAgricolaReader().Consulta(new FiltroDoBalancetePorAnoAgricolaDTO { IdAnoAgricola = ano.Id, IdGrau = grau.Id, IdsEmpresas = new List<int> { e } }));

                var meus = balancete.Detalhes.Where(d => d.NomeConta.StartsWith("HA")).ToList();
                Assert.Equal(new[] { "1", "1.1", "3.1" }, meus.Select(d => d.ClassificacaoConta));
                Assert.Equal(new[] { 100m, 100m, 100m }, meus.Select(d => d.SaldoInicial));
                Assert.Equal(new[] { 140m, 140m, 140m }, meus.Select(d => d.SaldoAtual));
                Assert.Equal(new[] { 40m, 40m, 0m }, meus.Select(d => d.Debitos));
            }
        }

        /// <summary>IRPF chart (two roots, two leaves), the company's opening balance of 2023-12-31 and three entries.</summary>
        /// <summary>The caller drops the caches again when it ends.</summary>
        private static (int empresa, ContaIRPFEntity caixa, ContaIRPFEntity receita) irpf(Work w)
        {
            var e = Empresa(w);
            // Every IRPF account is seeded with a debit nature, including the revenue ones, so a
            // credited balance shows as negative.
            Func<string, int, string, ContaIRPFEntity, ContaIRPFEntity> c = (classificacao, grau, nome, mae) =>
                w.Seed(new ContaIRPFEntity { Classificacao = classificacao, Grau = grau, Nome = nome, CodigoReduzido = ++codigo, Natureza = "DEVEDORA", IdContaMae = mae?.Id, Ativa = true });
            var caixa = c("I1.1", 2, "HI Caixa", c("I1", 1, "HI Disponivel", null));
            var receita = c("I2.1", 2, "HI Receita", c("I2", 1, "HI Receitas", null));
            // Opening balance of 400 on the debit side of caixa, dated before all three entries.
            w.Seed(new SaldoInicialIRPFEntity { IdEmpresa = e, DataDeReferencia = new DateTime(2023, 12, 31), IdConta = caixa.Id, ValorDebito = 400 });
            void lancamento(DateTime data, ContaIRPFEntity debito, ContaIRPFEntity credito, decimal valor)
            {
                var l = w.Seed(new LancamentoIRPFEntity { IdEmpresa = e, DataReferencia = data, NumeroDocumento = "HI", Historico = "HI", Valor = valor, DataEHoraAtualizacao = data });
                w.Seed(new PartidaIRPFEntity { IdLancamento = l.Id, IdContaIRPF = debito.Id, Natureza = "DEBITO", Valor = valor });
                w.Seed(new PartidaIRPFEntity { IdLancamento = l.Id, IdContaIRPF = credito.Id, Natureza = "CREDITO", Valor = valor });
            }
            // By the end of January caixa stands at 400 + 100 = 500 and receita at −100. In
            // February, 30 leave caixa for receita and 5 come back.
            lancamento(new DateTime(2024, 1, 15), caixa, receita, 100);
            lancamento(new DateTime(2024, 2, 10), receita, caixa, 30);
            lancamento(new DateTime(2024, 2, 20), caixa, receita, 5);
            DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database); // the IRPF chart is cached
            return (e, caixa, receita);
        }

        [Fact]
        public void BalanceteIRPFParteDoSaldoImplantadoERecusaDataAnterior()
        {
            using (var w = new Work(fixture))
            {
                try
                {
                    var (e, _, _) = irpf(w);
                    var grau = w.Seed(new GrauDeContaContabil { Grau = 2, Digitos = 1 });
                    var filtro = new FiltroDoBalanceteIRPFDTO { IdsEmpresas = new List<int> { e }, DataInicial = new DateTime(2024, 2, 1), DataFinal = new DateTime(2024, 2, 29), IdGrau = grau.Id };

                    var meus = SemCaches(w, () => new BalanceteIRPFReader().ConsultaBalancete(filtro)).Detalhes.Where(d => d.NomeConta.StartsWith("HI")).ToList();

                    Assert.Equal(new[] { "I1", "I1.1", "I2", "I2.1" }, meus.Select(d => d.ClassificacaoConta));
                    // The openings of 500 and −100 include the January entry. February debits are
                    // 5 on caixa and 30 on receita, so caixa ends at 500 + 5 − 30 = 475 and
                    // receita at −100 + 30 − 5 = −75.
                    Assert.Equal(new[] { 500m, 500m, -100m, -100m }, meus.Select(d => d.SaldoInicial));
                    Assert.Equal(new[] { 5m, 5m, 30m, 30m }, meus.Select(d => d.Debitos));
                    Assert.Equal(new[] { 475m, 475m, -75m, -75m }, meus.Select(d => d.SaldoAtual));
                    filtro.DataInicial = new DateTime(2023, 6, 1);
                    // A start before the opening balance's reference date must fail with a message
                    // naming that date.
                    Assert.Contains("31/12/2023", Assert.Throws<Exception>(() => SemCaches(w, () => new BalanceteIRPFReader().ConsultaBalancete(filtro))).Message);
                }
                finally { DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database); }
            }
        }

        [Fact]
        public void LivroRazaoIRPFComSaldoInicialESaldosCorridos()
        {
            using (var w = new Work(fixture))
            {
                try
                {
                    var (e, caixa, receita) = irpf(w);

                    var livro = SemCaches(w, () => new LivroRazaoIRPFReader().MontaLivroRazao(new FiltroDoLivroRazaoIRPFDTO { IdsEmpresas = new List<int> { e }, DataInicial = new DateTime(2024, 2, 1), DataFinal = new DateTime(2024, 2, 29) }));

                    // The filter names no account, so the header reads "Todas" and one ledger is
                    // listed per account, caixa before receita.
                    Assert.Equal("Todas", livro.Cabecalho.NomeDaConta);
                    Assert.Equal(new[] { caixa.Id, receita.Id }, livro.Razoes.Select(r => r.Conta.Id));
                    Assert.Equal(new[] { "SALDO INICIAL", "HI", "HI", "SALDO FINAL" }, livro.Razoes[0].Partidas.Select(p => p.Historico.Trim()));
                    // Caixa runs 500, then 470 after the 30 credit and 475 after the 5 debit,
                    // closing at 475. Receita runs the other way from −100.
                    Assert.Equal(new decimal?[] { 500, 470, 475, 475 }, livro.Razoes[0].Partidas.Select(p => p.ValorSaldo));
                    Assert.Equal(new decimal?[] { -100, -70, -75, -75 }, livro.Razoes[1].Partidas.Select(p => p.ValorSaldo));
                    // The closing line of caixa carries the period's credit total, the 30.
                    Assert.Equal(30m, livro.Razoes[0].Partidas.Last().ValorCredito);
                }
                finally { DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database); }
            }
        }

        [Fact]
        public void ConciliacaoCasaMovimentosEAdiantamentosComOsLancamentos()
        {
            using (var w = new Work(fixture))
            {
                var e = Empresa(w);
                var banco = conta(w, "1.1.1", "HC Banco", 3, "DEVEDORA");
                var receita = conta(w, "3.1", "HC Receita", 2, "CREDORA");
                var cc = w.Seed(new ContaCorrenteEntity { IdEmpresa = e, Nome = "HC Conta", IdBanco = 1, TipoDeConta = "Banco", Situacao = "Ativa", IdContaContabil = banco.Id });
                // Gives the current user permission on the current account.
                w.Seed(new PermissaoDeContaCorrenteEntity { IdContaCorrente = cc.Id, IdUsuario = w.Db.IdUsuario });
                MovimentacaoFinanceiraEntity mov(DateTime data, string natureza, decimal valor) => w.Seed(new MovimentacaoFinanceiraEntity { IdContaCorrente = cc.Id, Data = data, DataVencimento = data, Natureza = natureza, Valor = valor, Descricao = "HC " + valor, Situacao = "N", Origem = "Direta", NomeFavorecido = "", NumeroDoDocumento = "", NumeroDoDocumentoBancario = "" });
                var m0 = mov(new DateTime(2024, 4, 20), "ENTRADA", 1000);
                var m1 = mov(new DateTime(2024, 5, 3), "SAIDA", 200);
                var m2 = mov(new DateTime(2024, 5, 10), "ENTRADA", 300);
                // The advance points at the 200 outflow, and the entry for that outflow cites the
                // advance rather than the movement.
                var adiantamento = w.Seed(new Adiantamento { IdEmpresa = e, IdContaDeAdiantamento = banco.Id, IdMovimentacaoFinanceira = m1.Id, Data = m1.Data, DataEHora = m1.Data, Valor = 200, Natureza = "D" });
                lancamento(w, e, m0.Data, banco, receita, 1000, origem: "MovimentacaoFinanceira", idOrigem: m0.Id);
                lancamento(w, e, m1.Data, receita, banco, 200, origem: "Adiantamento", idOrigem: adiantamento.Id);
                lancamento(w, e, m2.Data, banco, receita, 300, origem: "MovimentacaoFinanceira", idOrigem: m2.Id);
                // A manual entry with no movement: it lowers only the ledger balance, 1100 − 15 =
                // 1085.
                lancamento(w, e, new DateTime(2024, 5, 12), receita, banco, 15);

                // Only May is read, so the April 1000 on both sides becomes the opening line.
                var l = SemCaches(w, () => new ConciliacaoFinanceiroContabilReader().ConsultaConciliacao(new[] { cc.Id }, new DateTime(2024, 5, 1), new DateTime(2024, 5, 31))).Lancamentos;

                // The advance-backed entry shows its movement's description, "HC 200", and the
                // manual entry shows its history.
                Assert.Equal(new[] { "SALDO INICIAL", "HC 200", "HC 300", "Manual" }, l.Select(x => x.Historico));
                Assert.Equal(new[] { 1000m, 800m, 1100m, 1100m }, l.Select(x => x.ValorSaldoFinanceiro));
                Assert.Equal(new[] { 1000m, 800m, 1100m, 1085m }, l.Select(x => x.ValorSaldoContabil));
                // The opening line carries no origin.
                Assert.Equal(new[] { null, "Adiantamento", "MovimentacaoFinanceira", "Manual" }, l.Select(x => x.OrigemDoLancamento));
            }
        }
    }
}
