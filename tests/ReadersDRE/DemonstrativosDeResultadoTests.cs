/*
 * Database tests for the income-statement readers: by business unit, yearly by agricultural year,
 * monthly for contracts, and a budget's planned-against-realised report. Shared helpers build a
 * small chart of accounts, with synthetic grau 8 parents and analytic grau 9 children carrying a
 * DRE group and an EBITDA flag. Other helpers seed balanced entries made of a debit and a credit
 * partida. Reads go through semCaches, which clears the business-unit cache before and after
 * calling SemCaches from AtivosELavourasTests. Each test seeds entries inside and outside its
 * period, including forecasts, and asserts the group lines per column or month.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Cache;
using DataAccess.Entity;
using DataAccess.Reader;
using DataTransfer.DTO;
using Domain.entity;
using Xunit;
using static Tests.ReadersDN.AtivosELavourasTests;

namespace Tests.ReadersDRE
{
    /// <summary>Income statements (DRE) by business unit, by year, of contracts, and the budget against what was realised.</summary>
    [Collection("Database")]
    public class DemonstrativosDeResultadoTests
    {
        /// <summary>
        /// Supplied by xUnit through the "Database" collection and wrapped in a new Work by each
        /// test.
        /// </summary>
        private readonly DatabaseFixture fixture;

        public DemonstrativosDeResultadoTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Static counter shared by every test in the class; it is incremented before use, so the
        /// first account gets 96001 and no two accounts seeded in a run share a reduced code.
        /// </summary>
        private static int codigo = 96000;

        /// <summary>
        /// Only the "RECEITA BRUTA" group gets CREDORA; every other group, including a null one
        /// such as the cash account, gets DEVEDORA.
        /// </summary>
        private static ContaContabilEntity conta(Work w, string classificacao, string nome, int grau, string grupo, ContaContabilEntity mae = null, bool ebitda = false) =>
            w.Seed(new ContaContabilEntity { Classificacao = classificacao, Nome = nome, CodigoReduzido = ++codigo, Grau = grau, Natureza = grupo == "RECEITA BRUTA" ? "CREDORA" : "DEVEDORA", IdContaMae = mae?.Id, GrupoDoDRE = grupo, IsEbitda = ebitda, Ativa = true });

        /// <summary>One entry of the company: a debit and a credit of the same value on the date, in the business unit.</summary>
        private static void lancamento(Work w, int idEmpresa, DateTime data, ContaContabilEntity debito, ContaContabilEntity credito, decimal valor, int? unidade, bool previsao = false, int ano = 0, string origem = "Manual", int idOrigem = 0)
        {
            // The header entry carries the value, forecast flag and agricultural year; ano
            // defaults to 0 when the caller passes none.
            var l = w.Seed(new LancamentoContabilEntity { IdEmpresa = idEmpresa, IdAnoAgricola = ano, DataReferencia = data, Origem = origem, IdOrigem = idOrigem, Historico = "DRE", Valor = valor, IsPrevisao = previsao, DataEHoraAtualizacao = data });
            // Two partidas of the same value, debit then credit, each repeating the date, forecast
            // flag and unit, so every entry balances and both sides land in the same unit.
            foreach (var (c, natureza) in new[] { (debito, "DEBITO"), (credito, "CREDITO") })
                w.Seed(new PartidaContabil { IdLancamento = l.Id, IdEmpresa = idEmpresa, IdContaContabil = c.Id, Natureza = natureza, Valor = valor, DataReferencia = data, IsPrevisao = previsao, IdUnidadeDeNegocio = unidade });
        }

        /// <summary>A chart of grau 8 (synthetic) and 9 (analytic): sales, freight (an EBITDA expense) and interest (an expense below the EBITDA).</summary>
        private static (ContaContabilEntity caixa, ContaContabilEntity vendas, ContaContabilEntity fretes, ContaContabilEntity juros) plano(Work w)
        {
            // Declares grau 9 with two digits per level; the children's classifications "D3.1",
            // "D4.1" and "D4.2" each add two characters after the parent's.
            w.Seed(new GrauDeContaContabil { Grau = 9, Digitos = 2 });
            // The cash account has no DRE group, so in every entry only the opposite account
            // reaches a statement line.
            var caixa = conta(w, "D1", "DR Caixa", 9, null);
            var receitas = conta(w, "D3", "DR Receitas", 8, "RECEITA BRUTA");
            var despesas = conta(w, "D4", "DR Despesas", 8, "DESPESAS");
            // Only freight is flagged EBITDA. Interest, in the same DESPESAS group, is expected
            // below EBITDA under "JUROS, IR, DEPRECIAÇÕES" in the by-unit test.
            return (caixa, conta(w, "D3.1", "DR Vendas", 9, "RECEITA BRUTA", receitas), conta(w, "D4.1", "DR Fretes", 9, "DESPESAS", despesas, ebitda: true), conta(w, "D4.2", "DR Juros", 9, "DESPESAS", despesas));
        }

        private static T semCaches<T>(Work w, Func<T> leitura)
        {
            // Clearing before the read makes the reader load the units this test seeded. The
            // finally clears again, so that state holds even when the read throws.
            CacheProvider.RecuperaCache(w.Db.Connection.Database).UnidadesDeNegocio = null;
            try { return SemCaches(w, leitura); } finally { CacheProvider.RecuperaCache(w.Db.Connection.Database).UnidadesDeNegocio = null; }
        }

        [Fact]
        public void DemonstrativoPorUnidadeSomaCadaUnidadeNaSuaColunaEPoeOsJurosAbaixoDoEbitda()
        {
            using (var w = new Work(fixture))
            {
                var e = Empresa(w);
                var u1 = w.Seed(new UnidadeDeNegocioEntity { Nome = "DR Sede", Ativa = true }).Id;
                var u2 = w.Seed(new UnidadeDeNegocioEntity { Nome = "DR Filial", Ativa = true }).Id;
                var (caixa, vendas, fretes, juros) = plano(w);
                lancamento(w, e, new DateTime(2024, 3, 5), caixa, vendas, 1000, u1);
                lancamento(w, e, new DateTime(2024, 3, 6), caixa, vendas, 400, u2);
                lancamento(w, e, new DateTime(2024, 3, 7), fretes, caixa, 300, u1);
                lancamento(w, e, new DateTime(2024, 3, 8), juros, caixa, 50, u2);
                lancamento(w, e, new DateTime(2024, 3, 9), caixa, vendas, 999, u1, previsao: true);
                // Besides the four March entries, the 999 forecast and the April 777 are seeded so
                // that the assertions prove both are excluded.
                lancamento(w, e, new DateTime(2024, 4, 1), caixa, vendas, 777, u1);

                var dre = semCaches(w, () => new DemonstrativoDeResultadoPorUnidadeReader().GeraDemonstrativo(new FiltroDoDemonstrativoDeResultadoPorUnidadeDTO
                {
                    Regime = "Competência", Grau = "Analítico", Ordem = "Alfabética", IdMoeda = 1, IdsEmpresas = new List<int> { e },
                    IdsUnidadesDeNegocio = new List<int> { u1, u2 }, DataInicial = new DateTime(2024, 3, 1), DataFinal = new DateTime(2024, 3, 31)
                }));

                // Units come in the seeded and listed order, Sede then Filial, not alphabetically.
                Assert.Equal(new[] { "DR Sede", "DR Filial" }, dre.Unidades.Select(u => u.Nome));
                // Dropping zero totals and grau 8 parents leaves group lines (grau 0) and analytic
                // accounts (grau 9), keyed as name/grau.
                var linhas = dre.Detalhes.Where(d => d.ValorTotal != 0 && d.Grau != 8).ToDictionary(d => d.NomeConta + "/" + d.Grau, d => d.Valores);
                Assert.Equal(new[] { 1000m, 400m }, linhas["RECEITA BRUTA/0"]);
                Assert.Equal(new[] { 1000m, 400m }, linhas["DR Vendas/9"]);
                // DESPESAS holds only the 300 of freight in Sede. Interest is not counted here,
                // even though its account belongs to the DESPESAS group.
                Assert.Equal(new[] { 300m, 0m }, linhas["DESPESAS/0"]);
                // EBITDA traced: Sede 1000 − 300 = 700, Filial 400 − 0 = 400.
                Assert.Equal(new[] { 700m, 400m }, linhas["EBITDA/0"]);
                Assert.Equal(new[] { 0m, 50m }, linhas["JUROS, IR, DEPRECIAÇÕES/0"]);
                Assert.Equal(new[] { 0m, 50m }, linhas["DR Juros/9"]);
                // RESULTADO is EBITDA less interest: Sede 700 − 0 = 700, Filial 400 − 50 = 350,
                // and the total column is 1050.
                Assert.Equal(new[] { 700m, 350m }, linhas["RESULTADO/0"]);
                Assert.Equal(1050m, dre.Detalhes.Single(d => d.NomeConta == "RESULTADO").ValorTotal);
            }
        }

        [Fact]
        public void DemonstrativoPorUnidadeNoRegimeDeCaixaLevaOsAdiantamentosAFornecedoresAsDespesas()
        {
            using (var w = new Work(fixture))
            {
                var e = Empresa(w);
                var u1 = w.Seed(new UnidadeDeNegocioEntity { Nome = "DR Sede", Ativa = true }).Id;
                var u2 = w.Seed(new UnidadeDeNegocioEntity { Nome = "DR Filial", Ativa = true }).Id;
                var (caixa, vendas, fretes, _) = plano(w);
                // The advances account is hung under the freight account's parent, found by
                // reading the table. It is flagged EBITDA and has no DRE group of its own.
                var adiantamentos = conta(w, "D4.9", "DR Adiantamentos", 9, null, w.Db.GetTable<ContaContabilEntity>().Cast<ContaContabilEntity>().Single(c => c.Id == fretes.IdContaMae), ebitda: true);
                // These two parameters tell the cash-regime statement to include supplier advances
                // and which reduced code holds them.
                w.Parametro("INCLUIR_ADIANTAMENTOS_NO_RESULTADO_REGIME_DE_CAIXA", "S");
                w.Parametro("CONTA_CONTABIL_ADIANTAMENTOS_A_FORNECEDORES", adiantamentos.CodigoReduzido.ToString());
                var contaDoFornecedor = w.Seed(new ContaDeAdiantamentoEntity { IdEmpresa = e, IdContaContabil = adiantamentos.Id, Nome = "DR Fornecedor", Ativa = true });
                // Every advance is a credit on the supplier's advance account, assigned to Sede,
                // with the given type, date and value.
                Adiantamento adiantamento(string tipo, DateTime data, decimal valor) => w.Seed(new Adiantamento { IdContaDeAdiantamento = contaDoFornecedor.Id, Tipo = tipo, Natureza = "CREDITO", Data = data, DataEHora = data, Valor = valor, IdUnidadeDeNegocio = u1, IdUsuario = 1, Historico = "DR" });
                adiantamento("Adiantamento", new DateTime(2024, 3, 4), 250);
                var baixa = adiantamento("Baixa", new DateTime(2024, 3, 9), 100);
                // Falls in May, after the March period.
                adiantamento("Adiantamento", new DateTime(2024, 5, 4), 999);
                // a payable of 400 of freight settled by the advance in 100, and a receivable of 1000 of sales received in 600 from the client's advances
                var fornecedor = w.Seed(new ClienteFornecedorEntity { Nome = "DR Transportadora", IsFornecedor = true, Ativo = true });
                var ano = w.Seed(new AnoAgricolaEntity { AnoInicial = 2023, AnoFinal = 2024, AnoFormatado = "DR 23/24", DataInicial = new DateTime(2023, 7, 1), DataFinal = new DateTime(2024, 6, 30), Ativo = true });
                var aPagar = w.Seed(new ContaAPagar { IdEmpresa = e, IdFornecedor = fornecedor.Id, IdAnoAgricola = ano.Id, IdMoeda = 1, Origem = "Manual", Tipo = "Titulo", Valor = 400, ValorPrincipal = 400, DataVencimento = new DateTime(2024, 3, 9), DataFluxoDeCaixa = new DateTime(2024, 3, 9) });
                // The freight cost is booked in February; under the cash regime only the part paid
                // in March may count.
                lancamento(w, e, new DateTime(2024, 2, 1), fretes, caixa, 400, u1, origem: "ContasAPagar", idOrigem: aPagar.Id);
                w.Seed(new PagamentoDeTitulo { IdContaAPagar = aPagar.Id, IdAdiantamento = baixa.Id, DataPagamento = new DateTime(2024, 3, 9), ValorPrincipal = 100, ValorPago = 100 });
                var aReceber = w.Seed(new ContaAReceber { IdEmpresa = e, IdCliente = fornecedor.Id, IdMoeda = 1, Origem = "Manual", Tipo = "Titulo", ValorPrincipal = 1000, DataEmissao = new DateTime(2024, 2, 1), DataVencimento = new DateTime(2024, 3, 15), DataFluxoDeCaixa = new DateTime(2024, 3, 15) });
                // The sale is booked in February in Filial; its March receipt is what the expected
                // Filial revenue of 600 comes from.
                lancamento(w, e, new DateTime(2024, 2, 1), caixa, vendas, 1000, u2, origem: "ContasAReceber", idOrigem: aReceber.Id);
                var adiantamentosDeClientes = conta(w, "D2.1", "DR Adiantamentos de clientes", 9, null);
                w.Parametro("CONTA_CONTABIL_ADIANTAMENTOS_DE_CLIENTES", adiantamentosDeClientes.CodigoReduzido.ToString());
                var recebimento = w.Seed(new RecebimentoDeTitulo { IdContaAReceber = aReceber.Id, DataRecebimento = new DateTime(2024, 3, 15), ValorPrincipal = 600, ValorRecebido = 600 });
                // The receipt entry has no unit, yet the 600 is expected in Filial, the unit of
                // the sale it settles.
                lancamento(w, e, new DateTime(2024, 3, 15), adiantamentosDeClientes, caixa, 600, null, origem: "RecebimentoDeTitulo", idOrigem: recebimento.Id);
                // A manual March sale with no receivable behind it is expected to add nothing to
                // Sede's cash-regime revenue.
                lancamento(w, e, new DateTime(2024, 3, 5), caixa, vendas, 1000, u1);

                var dre = semCaches(w, () => new DemonstrativoDeResultadoPorUnidadeReader().GeraDemonstrativo(new FiltroDoDemonstrativoDeResultadoPorUnidadeDTO
                {
                    Regime = "Caixa", Grau = "Sintético", IdMoeda = 1, IdsEmpresas = new List<int> { e },
                    IdsUnidadesDeNegocio = new List<int> { u1, u2 }, DataInicial = new DateTime(2024, 3, 1), DataFinal = new DateTime(2024, 3, 31)
                }));

                var linhas = dre.Detalhes.Where(d => d.Grau == 0).ToDictionary(d => d.NomeConta, d => d.Valores);
                // Revenue traced: Sede 0, because the manual 1000 is not cash; Filial 600 of the
                // 1000 receivable received on March 15.
                Assert.Equal(new[] { 0m, 600m }, linhas["RECEITA BRUTA"]);
                // Sede's 350 equals the 250 advance of March 4 plus the 100 of March 9; the May
                // advance is outside the period.
                Assert.Equal(new[] { 350m, 0m }, linhas["DESPESAS"]);
                // RESULTADO is revenue less expenses per unit: 0 − 350 = −350 and 600 − 0 = 600.
                Assert.Equal(new[] { -350m, 600m }, linhas["RESULTADO"]);
            }
        }

        [Fact]
        public void DemonstrativoAnualSomaOAnoAgricolaComOsLancamentosSemUnidadeEOrdenaPorValor()
        {
            using (var w = new Work(fixture))
            {
                var e = Empresa(w);
                var u1 = w.Seed(new UnidadeDeNegocioEntity { Nome = "DR Sede", Ativa = true }).Id;
                var u2 = w.Seed(new UnidadeDeNegocioEntity { Nome = "DR Filial", Ativa = true }).Id;
                // Agricultural year from July 2023 to June 2024; every in-year entry below passes
                // its id through ano.
                var ano = w.Seed(new AnoAgricolaEntity { AnoInicial = 2023, AnoFinal = 2024, AnoFormatado = "DR 23/24", DataInicial = new DateTime(2023, 7, 1), DataFinal = new DateTime(2024, 6, 30), Ativo = true }).Id;
                var (caixa, vendas, fretes, juros) = plano(w);
                // A second EBITDA expense with no parent account. With Ordem "Valor", its 500 is
                // expected to list before freight's 300.
                var taxas = conta(w, "D4.3", "DR Taxas", 9, "DESPESAS", null, ebitda: true);
                lancamento(w, e, new DateTime(2024, 3, 5), caixa, vendas, 1000, u1, ano: ano);
                lancamento(w, e, new DateTime(2024, 3, 6), caixa, vendas, 400, u2, ano: ano);
                lancamento(w, e, new DateTime(2024, 3, 7), fretes, caixa, 300, u1, ano: ano);
                lancamento(w, e, new DateTime(2024, 3, 7), taxas, caixa, 500, u2, ano: ano);
                // Interest with no unit counts only because IncluirLancamentosSemUnidadeDefinida
                // is set.
                lancamento(w, e, new DateTime(2024, 3, 8), juros, caixa, 50, null, ano: ano);
                lancamento(w, e, new DateTime(2024, 3, 9), caixa, vendas, 999, u1, previsao: true, ano: ano);
                // Dated 2022 and with no agricultural year, so it stays out of the total just as
                // the forecast 999 does.
                lancamento(w, e, new DateTime(2022, 3, 9), caixa, vendas, 777, u1);

                var dre = semCaches(w, () => new DemonstrativoDeResultadoAnualReader().GeraDemonstrativo(new FiltroDoDemonstrativoDeResultadoAnualDTO
                {
                    IdAnoAgricola = ano, Grau = "Analítico", Ordem = "Valor", IdMoeda = 1, IdsEmpresas = new List<int> { e },
                    IdsUnidadesDeNegocio = new List<int> { u1, u2 }, IncluirLancamentosSemUnidadeDefinida = true
                }));

                Assert.Equal("DR 23/24", dre.Cabecalho.AnoAgricola);
                // With two units selected, the header shows "Várias" instead of a unit name.
                Assert.Equal("Várias", dre.Cabecalho.Unidades);
                // Traced: revenue 1000 + 400 = 1400; expenses 500 + 300 = 800; EBITDA 600;
                // interest 50; operating and final result 550. Analytic names carry the reduced
                // code in brackets, and ValorTotal is formatted with "0.##".
                Assert.Equal(new[]
                {
                    "RECEITA BRUTA 1400", $"DR Vendas ({vendas.CodigoReduzido}) 1400", "DEDUÇÕES DA RECEITA BRUTA 0", "RECEITA LÍQUIDA 1400", "LUCRO BRUTO 1400",
                    "DESPESAS 800", $"DR Taxas ({taxas.CodigoReduzido}) 500", $"DR Fretes ({fretes.CodigoReduzido}) 300", "EBITDA 600",
                    "JUROS, IR, DEPRECIAÇÕES 50", $"DR Juros ({juros.CodigoReduzido}) 50", "RESULTADO OPERACIONAL 550",
                    "RECEITAS NÃO OPERACIONAIS 0", "DESPESAS NÃO OPERACIONAIS 0", "RESULTADO 550"
                }, dre.Detalhes.Select(d => $"{d.NomeDaConta.Trim()} {d.ValorTotal:0.##}"));
            }
        }

        [Fact]
        public void DemonstrativoAnualEmOutraMoedaConverteAFaturaPelaCotacaoDoDiaDoContrato()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("ClienteFornecedor", 1);
                var e = Empresa(w);
                var u1 = w.Seed(new UnidadeDeNegocioEntity { Nome = "DR Sede", Ativa = true }).Id;
                var ano = w.Seed(new AnoAgricolaEntity { AnoInicial = 2023, AnoFinal = 2024, AnoFormatado = "DR 23/24", DataInicial = new DateTime(2023, 7, 1), DataFinal = new DateTime(2024, 6, 30), Ativo = true }).Id;
                var (caixa, vendas, _, _) = plano(w);
                // A grain invoice of 1000 issued on March 20; it is tied to the contract through
                // its item below.
                var fatura = w.Seed(new FaturaEntity { IdEmpresa = e, IdCliente = 1, DataDeEmissao = new DateTime(2024, 3, 20), TipoDeFatura = "Grãos", ValorTotalBruto = 1000, ValorTotalLiquido = 1000 });
                var contrato = w.Seed(new ContratoDeVendaDeGraosEntity { IdEmpresa = e, IdAnoAgricola = ano, IdCliente = 1, IdItemDeEstoque = 1, IdUnidadeDeNegocio = u1, Numero = "DR1", Tipo = "Fixo", Situacao = "Aberto", DataDoContrato = new DateTime(2024, 1, 10) });
                w.Seed(new ItemDeFaturaEntity { IdFatura = fatura.Id, IdContrato = contrato.Id, TipoDeOrigem = "CONTRATO", IdOrigem = contrato.Id, Especificacao = "Soja", UnidadeDeMedida = "SC", Quantidade = 1, PrecoUnitario = 1000, ValorBruto = 1000, ValorLiquido = 1000 });
                // This entry's origin is the invoice, which leads the reader to the contract dated
                // January 10.
                lancamento(w, e, new DateTime(2024, 3, 20), caixa, vendas, 1000, u1, ano: ano, origem: "Fatura", idOrigem: fatura.Id);
                lancamento(w, e, new DateTime(2024, 3, 6), caixa, vendas, 400, u1, ano: ano);
                // Rates for currency 987602 exist only for January 10 (5) and March 6 (4); no rate
                // is seeded for March 20.
                w.Seed(new ValorDeMoedaEntity { IdMoeda = 987602, Data = new DateTime(2024, 1, 10), ValorCompra = 5, ValorVenda = 5 });
                w.Seed(new ValorDeMoedaEntity { IdMoeda = 987602, Data = new DateTime(2024, 3, 6), ValorCompra = 4, ValorVenda = 4 });

                var dre = semCaches(w, () => new DemonstrativoDeResultadoAnualReader().GeraDemonstrativo(new FiltroDoDemonstrativoDeResultadoAnualDTO
                {
                    IdAnoAgricola = ano, Grau = "Sintético", IdMoeda = 987602, IdsEmpresas = new List<int> { e }, IdsUnidadesDeNegocio = new List<int> { u1 }
                }));

                // Traced: 1000 ÷ 5 at the contract's date gives 200; 400 ÷ 4 on March 6 gives 100;
                // the revenue is 300.
                Assert.Equal(300m, dre.Detalhes.Single(d => d.NomeDaConta == "RECEITA BRUTA").ValorTotal);
            }
        }

        [Fact]
        public void BudgetOrcadoRealizadoSomaAsApropriacoesDoAnoPorMesETiraAsVerbasZeradas()
        {
            using (var w = new Work(fixture))
            {
                // The try/finally removes the whole cache for this database even when an assertion
                // fails.
                try
                {
                    var e = Empresa(w);
                    var ano = w.Seed(new AnoAgricolaEntity { AnoInicial = 2080, AnoFinal = 2081, AnoFormatado = "DR 80/81", DataInicial = new DateTime(2080, 7, 1), DataFinal = new DateTime(2081, 6, 30), Ativo = true });
                    var budget = w.Seed(new BudgetEntity { Numero = 7, Versao = 2, IdAnoAgricola = ano.Id, Titulo = "DR Safra" });
                    w.Seed(new RelacaoBudgetEmpresaEntity { IdBudget = budget.Id, IdEmpresa = e });
                    // Every budget account is of nature "D"; Ordem strings place children under
                    // their parent.
                    ContaDoBudgetEntity conta(string nome, string ordem, int grau, int? mae = null) => w.Seed(new ContaDoBudgetEntity { Nome = nome, Ordem = ordem, Grau = grau, IdContaMae = mae, Natureza = "D" });
                    var custos = conta("DR Custos", "1", 1);
                    // "DR Frete" gets neither an allocation nor an appropriation and is expected
                    // to be missing from the subordinate lines.
                    var adubo = conta("DR Adubo", "1.1", 2, custos.Id); var semente = conta("DR Semente", "1.2", 2, custos.Id); conta("DR Frete", "1.3", 2, custos.Id);
                    // Valor01 and Valor02 are the first two months of the year; the planned total
                    // is 100 + 20 = 120.
                    w.Seed(new VerbaDeBudgetEntity { IdBudget = budget.Id, IdConta = adubo.Id, Valor01 = 100 });
                    w.Seed(new VerbaDeBudgetEntity { IdBudget = budget.Id, IdConta = semente.Id, Valor02 = 20 });
                    // Every appropriation seeds its own cash account and movement for the given
                    // company, then appropriates the whole value to the budget account.
                    void apropria(int empresa, ContaDoBudgetEntity c, DateTime data, string natureza, decimal valor) =>
                        w.Apropria(w.Movimento(w.Seed(new ContaCorrenteEntity { IdEmpresa = empresa, Nome = "DR Caixa", IdBanco = 1, TipoDeConta = "Caixa", Situacao = "Ativa" }), natureza, data, valor), c.Id, valor);
                    apropria(e, adubo, new DateTime(2080, 7, 10), "SAIDA", 80);
                    apropria(e, adubo, new DateTime(2080, 8, 3), "ENTRADA", 10);
                    apropria(e, semente, new DateTime(2080, 8, 20), "SAIDA", 30);
                    // July 2081 is after the year ends on June 30, 2081, so the 555 is left out.
                    apropria(e, semente, new DateTime(2081, 7, 20), "SAIDA", 555);
                    // A company id that has no relation to the budget, so its 999 must not count.
                    apropria(e + 1, adubo, new DateTime(2080, 7, 11), "SAIDA", 999);
                    // Removes the cache before the read, since this reader is called directly,
                    // without semCaches.
                    CacheProvider.RemoveCache(w.Db.Connection.Database);

                    var dto = new BudgetOrcadoRealizadoReader().Consulta(budget.Id);

                    Assert.Equal("7.2 - DR Safra", dto.NumeroVersaoETitulo);
                    var total = dto.Verbas.Single(v => v.IdConta == custos.Id);
                    Assert.Equal(new[] { "DR Adubo", "DR Semente" }, total.VerbasSubordinadas.Select(v => v.DescricaoDaConta));
                    // For fertiliser, the July exit counts as −80 and the August entry as +10.
                    Assert.Equal(new[] { -80m, 10m }, total.VerbasSubordinadas[0].ValorRealizado.Take(2));
                    // Monthly totals traced: July −80; August 10 − 30 = −20; September 0.
                    Assert.Equal(new[] { -80m, -20m, 0m }, total.ValorRealizado.Take(3));
                    // Realised total −80 + 10 − 30 = −100 against the planned 120.
                    Assert.Equal(Tuple.Create(120m, -100m), Tuple.Create(total.ValorOrcadoTotal, total.ValorRealizadoTotal));
                    // A budget id that does not exist throws with this message.
                    Assert.Equal("Budget não localizado!", Assert.Throws<Exception>(() => new BudgetOrcadoRealizadoReader().Consulta(-1)).Message);
                }
                finally { CacheProvider.RemoveCache(w.Db.Connection.Database); }
            }
        }

        [Fact]
        public void DemonstrativoDeContratosPoeCadaMesNaSuaColunaERecusaMaisDeDozeMeses()
        {
            using (var w = new Work(fixture))
            {
                var e = Empresa(w);
                var (caixa, vendas, fretes, juros) = plano(w);
                lancamento(w, e, new DateTime(2024, 1, 5), caixa, vendas, 1000, null);
                lancamento(w, e, new DateTime(2024, 2, 6), caixa, vendas, 400, null);
                // A debit on sales reverses 100 of February's revenue: 400 − 100 = 300.
                lancamento(w, e, new DateTime(2024, 2, 7), vendas, caixa, 100, null);
                lancamento(w, e, new DateTime(2024, 3, 7), fretes, caixa, 300, null);
                lancamento(w, e, new DateTime(2024, 3, 8), juros, caixa, 50, null);
                lancamento(w, e, new DateTime(2024, 3, 9), caixa, vendas, 999, null, previsao: true);
                lancamento(w, e, new DateTime(2024, 4, 1), caixa, vendas, 777, null);
                // Months are given as "MM/yyyy" strings. The entries carry no unit, and the filter
                // sets no company or unit.
                var filtro = new FiltroDoDemonstrativoDeResultadoDeContratosDTO { MesInicial = "01/2024", MesFinal = "03/2024", Grau = "Analítico", Ordem = "Valor" };

                var dre = semCaches(w, () => new DemonstrativoDeResultadoDeContratosReader().MontaDemonstrativo(filtro));

                Assert.Equal(new[] { "01/2024", "02/2024", "03/2024" }, dre.Meses);
                // Valor01 to Valor03 are January to March in order; Valor04 has no month in this
                // range and is expected at 0.
                var linhas = dre.Detalhes.Where(d => d.Grau != 8).ToDictionary(d => d.NomeConta.Trim(), d => new[] { d.Valor01, d.Valor02, d.Valor03, d.Valor04, d.ValorTotal });
                // Sales traced: 1000 in January, 300 in February, nothing in March, 1300 in all.
                // The forecast and the April entry stay out.
                Assert.Equal(new[] { 1000m, 300m, 0m, 0m, 1300m }, linhas[$"DR Vendas ({vendas.CodigoReduzido})"]);
                // Here DESPESAS includes interest: 300 + 50 = 350 in March, unlike the by-unit
                // statement, which kept interest apart.
                Assert.Equal(new[] { 0m, 0m, 350m, 0m, 350m }, linhas["DESPESAS"]);
                // RESULTADO per month: 1000, 300, −350, totalling 950.
                Assert.Equal(new[] { 1000m, 300m, -350m, 0m, 950m }, linhas["RESULTADO"]);
                // The second word of each debit analytic name, in value order: freight (300)
                // before interest (50).
                Assert.Equal(new[] { "Fretes", "Juros" }, dre.Detalhes.Where(d => d.Grau == 9 && d.Natureza == "DEVEDORA").Select(d => d.NomeConta.Trim().Split(' ')[1]));
                // January 2024 to February 2025 spans 14 months, so the reader must refuse it.
                filtro.MesFinal = "02/2025";
                Assert.Contains("12 meses", Assert.Throws<Exception>(() => semCaches(w, () => new DemonstrativoDeResultadoDeContratosReader().MontaDemonstrativo(filtro))).Message);
            }
        }
    }
}
