/*
 * Three database tests each seed rows into a Work built on the shared "Database" collection
 * fixture. Each then runs one reader through AtivosELavourasTests.SemCaches so cached data does
 * not hide the seeded rows, and asserts the figures it returns. The cash-book test follows a
 * running balance across two companies. The stock test checks one item's opening, entries, exits
 * and closing for a month. The budget-closing test compares the financial and appropriated
 * balances and expects a period with no matching agricultural year to throw.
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
    /// <summary>Readers D to N of period balances: the cash book with its running balance, the stock by business unit with its opening, entries and exits, the closing of the budget appropriations against the bank movements.</summary>
    [Collection("Database")]
    public class SaldosDoPeriodoTests
    {
        /// <summary>
        /// Supplied by xUnit through the "Database" collection; every test wraps it in its own
        /// Work.
        /// </summary>
        private readonly DatabaseFixture fixture;

        public SaldosDoPeriodoTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void LivroCaixaComSaldoAcumuladoEntreSaldoInicialEAtual()
        {
            // The using block disposes the Work when the test ends, whether its assertions pass or
            // throw.
            using (var w = new Work(fixture))
            {
                var empresa = AtivosELavourasTests.Empresa(w);
                w.Seed(new ContaContabilEntity { CodigoReduzido = 98799, Classificacao = "DN.1", SequenciaClassificacao = "DN.1", Nome = "DN Caixa", Grau = 1, Natureza = "D", Ativa = true });
                // A second company in the same book; the expected names at the assertion list "DN
                // Alfa" first even though the filter lists the helper's company first.
                var segunda = w.Seed(new EmpresaEntity { Nome = "DN Alfa", RazaoSocial = "DN Alfa", CnpjCpf = "98700000000300" }).Id;
                // Each entry seeds its own bank account for the given company, then moves it on
                // that day of July 2031 with a single debit partida on accounting account 10.
                void lancamento(int idEmpresa, int dia, string natureza, decimal valor) => w.Movimenta(w.Seed(new ContaCorrenteEntity { IdEmpresa = idEmpresa, Nome = "DN Banco", IdBanco = 1, TipoDeConta = "Banco", Situacao = "Ativa" }),
                    natureza, new DateTime(2031, 7, dia), new Domain.ContabilidadeGerencial.LancamentoContabilBO.Partida { IdContaContabil = 10, ValorDebito = valor, Historico = "DN" });
                // Days 2, 9 and 20 fall inside the filter, and day 9 belongs to the second
                // company. The 7000 of day 1 is before DataInicial, and the expected figures leave
                // it out of every row, the opening one included.
                lancamento(empresa, 2, "ENTRADA", 500m);
                lancamento(segunda, 9, "SAIDA", 120m);
                lancamento(empresa, 20, "SAIDA", 80m);
                lancamento(empresa, 1, "ENTRADA", 7000m);

                var filtro = new LivroCaixaDTO.Filtro { IdsEmpresas = new List<int> { empresa, segunda }, DataInicial = new DateTime(2031, 7, 2), DataFinal = new DateTime(2031, 7, 31) };
                var livro = AtivosELavourasTests.SemCaches(w, () => new LivroCaixaReader().MontaLivro(filtro));
                Assert.Equal("DN Alfa, DN Empresa", livro.NomesDasEmpresas);
                // One opening row, the three in-period entries in date order (2, 9, 20) across
                // both companies, and a closing row.
                Assert.Equal(new[] { "SALDO INICIAL", "DN", "DN", "DN", "SALDO ATUAL" }, livro.Detalhes.Select(d => d.Historico));
                // Running balance traced: 0 opening, +500 gives 500, −120 gives 380, −80 gives
                // 300, and SALDO ATUAL repeats the last balance of 300.
                Assert.Equal(new[] { 0m, 500m, 380m, 300m, 300m }, livro.Detalhes.Select(d => d.ValorSaldo));
            }
        }

        [Fact]
        public void EstoquePorUnidadeComSaldoAnteriorEntradasESaidasDoPeriodo()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("Usuario", 0);
                var empresa = AtivosELavourasTests.Empresa(w);
                // Every place belongs to the helper's company and is flagged as storing inputs, so
                // the places differ only in user permission.
                LocalDeArmazenagemEntity local(string nome) => w.Seed(new LocalDeArmazenagemEntity { Nome = nome, IdEmpresa = empresa, ArmazenaInsumos = true });
                var deposito = local("DN Deposito");
                var proibido = local("DN Proibido");
                // Only the deposit is granted to the current user, so the 999 moved into "DN
                // Proibido" must not reach the report.
                w.Seed(new PermissaoDeLocalDeArmazenagemEntity { IdLocalDeArmazenagem = deposito.Id, IdUsuario = w.Db.IdUsuario });
                var ureia = w.Seed(new ItemDeEstoqueEntity { Nome = "DN Ureia", Ativo = true, IdGrupo = 1, IdUnidade = 1, IdTipo = 1 });
                // Every movement is valued at 3 per unit, uses lot L1 and is dated the 10th of the
                // given month of 2031.
                void movimento(LocalDeArmazenagemEntity l, int mes, string natureza, decimal quantidade) => w.Seed(new MovimentoDeEstoque { IdItem = ureia.Id, IdLocal = l.Id, Origem = "DN", Natureza = natureza, Quantidade = quantidade, Valor = 3 * quantidade, NumeroDoLote = "L1", DataReferencia = new DateTime(2031, mes, 10), DataEHora = DateTime.Now });
                // Traced against March: January gives the opening 100 − 30 = 70; March gives
                // entries 50 and exits 20 + 5 = 25; the closing is 70 + 50 − 25 = 95; the May 999
                // lies after the period.
                movimento(deposito, 1, "ENTRADA", 100m);
                movimento(deposito, 1, "SAIDA", 30m);
                movimento(deposito, 3, "ENTRADA", 50m);
                movimento(deposito, 3, "SAIDA", 20m);
                movimento(deposito, 3, "SAIDA", 5m);
                movimento(deposito, 5, "ENTRADA", 999m);
                movimento(proibido, 3, "ENTRADA", 999m);

                var filtro = new FiltroEstoquePorUnidadeDeNegocioDTO { IdsEmpresas = new List<int> { empresa }, DataInicial = new DateTime(2031, 3, 1), DataFinal = new DateTime(2031, 3, 31) };
                var relatorio = AtivosELavourasTests.SemCaches(w, () => new EstoquePorUnidadeDeNegocioReader().Consulta(filtro));
                // Each Single requires exactly one unit, one group, one place and one item, which
                // also proves the forbidden place was dropped.
                var item = relatorio.Unidades.Single().Grupos.Single().Locais.Single().Itens.Single();
                Assert.Equal(new[] { 70m, 50m, 25m, 95m }, new[] { item.QuantidadeInicial, item.QuantidadeEntradas, item.QuantidadeSaidas, item.QuantidadeFinal });
                // The closing value is 95 units × 3 = 285.
                Assert.Equal(285m, item.ValorFinal);
                Assert.Equal("DN Ureia", item.Nome);
            }
        }

        [Fact]
        public void FechamentoDoBudgetComSaldosIniciaisDoFinanceiroEDasApropriacoesEAnoInexistenteRecusado()
        {
            using (var w = new Work(fixture))
            {
                var empresa = AtivosELavourasTests.Empresa(w);
                // The only agricultural year seeded here covers July 2036 to June 2037, so the
                // September 2036 filter has a year while the 1901 filter has none.
                w.Seed(new AnoAgricolaEntity { AnoFormatado = "2036/2037", DataInicial = new DateTime(2036, 7, 1), DataFinal = new DateTime(2037, 6, 30) });
                ContaCorrenteEntity conta(string nome) => w.Seed(new ContaCorrenteEntity { IdEmpresa = empresa, Nome = nome, IdBanco = 1, TipoDeConta = "Caixa", Situacao = "Ativa" });
                var caixa = conta("DN Caixa");
                var alheia = conta("DN Alheia");
                // Only "DN Caixa" is granted to the user, so the 9999 moved and appropriated in
                // "DN Alheia" must stay out of both totals.
                w.Seed(new PermissaoDeContaCorrenteEntity { IdContaCorrente = caixa.Id, IdUsuario = w.Db.IdUsuario });
                MovimentacaoFinanceiraEntity mov(ContaCorrenteEntity c, int mes, int dia, string natureza, decimal valor) => w.Movimento(c, natureza, new DateTime(2036, mes, dia), valor);
                // Adds one appropriation to budget account 1 for each value given, so one movement
                // can be split (40 + 10 for the 50 exit).
                void apropria(MovimentacaoFinanceiraEntity m, params decimal[] valores) { foreach (var v in valores) w.Apropria(m, 1, v); }
                mov(caixa, 6, 1, "ENTRADA", 1000m);
                apropria(mov(caixa, 8, 10, "SAIDA", 200m), 150m);
                apropria(mov(caixa, 9, 5, "ENTRADA", 300m), 300m);
                apropria(mov(caixa, 9, 20, "SAIDA", 50m), 40m, 10m);
                apropria(mov(alheia, 9, 5, "ENTRADA", 9999m), 9999m);
                // The October exit of 777 lies after the period and affects nothing asserted.
                apropria(mov(caixa, 10, 1, "SAIDA", 777m), 777m);

                var filtro = new FiltroDeApropriacoesDoBudgetDTO { IsFiltrarData = true, Periodo = new PeriodoDTO(new DateTime(2036, 9, 1), new DateTime(2036, 9, 30)) };
                var fechamento = AtivosELavourasTests.SemCaches(w, () => new FechamentoDasApropriacoesDoBudgetReader().ConsultaFechamento(filtro));
                // Financial side traced: the opening balance is June's +1000 less August's −200,
                // which gives 800. September then adds entries of 300 and exits of 50.
                Assert.Equal(new[] { 800m, 300m, 50m }, new[] { fechamento.MovimentacaoFinanceira.SaldoInicial, fechamento.MovimentacaoFinanceira.Entradas, fechamento.MovimentacaoFinanceira.Saidas });
                // The appropriated opening of 850 is the 1000 of June less only the 150
                // appropriated against August's 200 exit. The exits of 50 are the two
                // appropriations 40 + 10.
                Assert.Equal(new[] { 850m, 300m, 50m }, new[] { fechamento.Budget.SaldoInicial, fechamento.Budget.Entradas, fechamento.Budget.Saidas });
                // Reuses the filter with a 1901 period, for which no agricultural year exists.
                filtro.Periodo = new PeriodoDTO(new DateTime(1901, 1, 1), new DateTime(1901, 1, 31));
                var erro = Assert.Throws<Exception>(() => AtivosELavourasTests.SemCaches(w, () => new FechamentoDasApropriacoesDoBudgetReader().ConsultaFechamento(filtro)));
                // The message carries the period's start date as dd/MM/yyyy.
                Assert.Equal("Ano agrícola correspondente a 01/01/1901 não encontrado!", erro.Message);
            }
        }
    }
}
