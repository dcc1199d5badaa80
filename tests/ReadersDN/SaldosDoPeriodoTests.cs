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
        private readonly DatabaseFixture fixture;

        public SaldosDoPeriodoTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void LivroCaixaComSaldoAcumuladoEntreSaldoInicialEAtual()
        {
            using (var w = new Work(fixture))
            {
                var empresa = AtivosELavourasTests.Empresa(w);
                w.Seed(new ContaContabilEntity { CodigoReduzido = 98799, Classificacao = "DN.1", SequenciaClassificacao = "DN.1", Nome = "DN Caixa", Grau = 1, Natureza = "D", Ativa = true });
                var segunda = w.Seed(new EmpresaEntity { Nome = "DN Alfa", RazaoSocial = "DN Alfa", CnpjCpf = "98700000000300" }).Id;
                void lancamento(int idEmpresa, int dia, int id, string coluna, decimal valor) => w.Db.ExecuteCommand(
                    "INSERT INTO view_LancamentoCaixa (IdEmpresa, IdContaCorrente, DataReferencia, IdMovimentacao, IdLancamentoContabil, IdContaContabil, IdAnoAgricola, CodigoReduzido, IdContraPartida, CodigoReduzidoDaContraPartida, Historico, " + coluna + ") " +
                    "VALUES ({0}, 1, {1}, {2}, {2}, 10, 1, 1, 2, 2, 'DN', {3})", idEmpresa, new DateTime(2031, 7, dia), id, valor);
                lancamento(empresa, 2, 987901, "ValorEntrada", 500m);
                lancamento(segunda, 9, 987902, "ValorSaida", 120m);
                lancamento(empresa, 20, 987903, "ValorSaida", 80m);
                lancamento(empresa, 1, 987904, "ValorEntrada", 7000m);

                var filtro = new LivroCaixaDTO.Filtro { IdsEmpresas = new List<int> { empresa, segunda }, DataInicial = new DateTime(2031, 7, 2), DataFinal = new DateTime(2031, 7, 31) };
                var livro = AtivosELavourasTests.SemCaches(w, () => new LivroCaixaReader().MontaLivro(filtro));
                Assert.Equal("DN Alfa, DN Empresa", livro.NomesDasEmpresas);
                Assert.Equal(new[] { "SALDO INICIAL", "DN", "DN", "DN", "SALDO ATUAL" }, livro.Detalhes.Select(d => d.Historico));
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
                LocalDeArmazenagemEntity local(string nome) => w.Seed(new LocalDeArmazenagemEntity { Nome = nome, IdEmpresa = empresa, ArmazenaInsumos = true });
                var deposito = local("DN Deposito");
                var proibido = local("DN Proibido");
                w.Seed(new PermissaoDeLocalDeArmazenagemEntity { IdLocalDeArmazenagem = deposito.Id, IdUsuario = w.Db.IdUsuario });
                var ureia = w.Seed(new ItemDeEstoqueEntity { Nome = "DN Ureia", Ativo = true, IdGrupo = 1, IdUnidade = 1, IdTipo = 1 });
                void movimento(LocalDeArmazenagemEntity l, int mes, string natureza, decimal quantidade) => w.Seed(new MovimentoDeEstoque { IdItem = ureia.Id, IdLocal = l.Id, Origem = "DN", Natureza = natureza, Quantidade = quantidade, Valor = 3 * quantidade, NumeroDoLote = "L1", DataReferencia = new DateTime(2031, mes, 10), DataEHora = new DateTime(2031, mes, 10) });
                movimento(deposito, 1, "ENTRADA", 100m);
                movimento(deposito, 1, "SAIDA", 30m);
                movimento(deposito, 3, "ENTRADA", 50m);
                movimento(deposito, 3, "SAIDA", 20m);
                movimento(deposito, 3, "SAIDA", 5m);
                movimento(deposito, 5, "ENTRADA", 999m);
                movimento(proibido, 3, "ENTRADA", 999m);

                var filtro = new FiltroEstoquePorUnidadeDeNegocioDTO { IdsEmpresas = new List<int> { empresa }, DataInicial = new DateTime(2031, 3, 1), DataFinal = new DateTime(2031, 3, 31) };
                var relatorio = AtivosELavourasTests.SemCaches(w, () => new EstoquePorUnidadeDeNegocioReader().Consulta(filtro));
                var item = relatorio.Unidades.Single().Grupos.Single().Locais.Single().Itens.Single();
                Assert.Equal(new[] { 70m, 50m, 25m, 95m }, new[] { item.QuantidadeInicial, item.QuantidadeEntradas, item.QuantidadeSaidas, item.QuantidadeFinal });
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
                w.Seed(new AnoAgricolaEntity { AnoFormatado = "2036/2037", DataInicial = new DateTime(2036, 7, 1), DataFinal = new DateTime(2037, 6, 30) });
                ContaCorrenteEntity conta(string nome) => w.Seed(new ContaCorrenteEntity { IdEmpresa = empresa, Nome = nome, IdBanco = 1, TipoDeConta = "Caixa", Situacao = "Ativa" });
                var caixa = conta("DN Caixa");
                var alheia = conta("DN Alheia");
                w.Seed(new PermissaoDeContaCorrenteEntity { IdContaCorrente = caixa.Id, IdUsuario = w.Db.IdUsuario });
                void mov(ContaCorrenteEntity c, int mes, int dia, string natureza, decimal valor) => w.Seed(new MovimentacaoFinanceiraEntity { IdContaCorrente = c.Id, Data = new DateTime(2036, mes, dia), DataVencimento = new DateTime(2036, mes, dia), Natureza = natureza, Valor = valor, Descricao = "DN", Situacao = "N", Origem = "Direta", NomeFavorecido = "", NumeroDoDocumento = "", NumeroDoDocumentoBancario = "" });
                mov(caixa, 6, 1, "ENTRADA", 1000m);
                mov(caixa, 8, 10, "SAIDA", 200m);
                mov(caixa, 9, 5, "ENTRADA", 300m);
                mov(caixa, 9, 20, "SAIDA", 50m);
                mov(alheia, 9, 5, "ENTRADA", 9999m);
                void apropria(int mes, int dia, string natureza, decimal valor) => w.Db.ExecuteCommand("INSERT INTO view_apropriacaoDoBudget (IdEmpresa, Origem, IdOrigem, IdContaCorrente, Data, Natureza, Valor) VALUES ({0}, 'Manual', 0, {1}, {2}, {3}, {4})", empresa, caixa.Id, new DateTime(2036, mes, dia), natureza, valor);
                apropria(8, 10, "SAIDA", 150m);
                apropria(9, 5, "ENTRADA", 300m);
                apropria(9, 20, "SAIDA", 40m);
                apropria(9, 21, "SAIDA", 10m);
                apropria(10, 1, "SAIDA", 777m);

                var filtro = new FiltroDeApropriacoesDoBudgetDTO { IsFiltrarData = true, Periodo = new PeriodoDTO(new DateTime(2036, 9, 1), new DateTime(2036, 9, 30)) };
                var fechamento = AtivosELavourasTests.SemCaches(w, () => new FechamentoDasApropriacoesDoBudgetReader().ConsultaFechamento(filtro));
                Assert.Equal(new[] { 800m, 300m, 50m }, new[] { fechamento.MovimentacaoFinanceira.SaldoInicial, fechamento.MovimentacaoFinanceira.Entradas, fechamento.MovimentacaoFinanceira.Saidas });
                Assert.Equal(new[] { 850m, 300m, 50m }, new[] { fechamento.Budget.SaldoInicial, fechamento.Budget.Entradas, fechamento.Budget.Saidas });
                filtro.Periodo = new PeriodoDTO(new DateTime(1901, 1, 1), new DateTime(1901, 1, 31));
                var erro = Assert.Throws<Exception>(() => AtivosELavourasTests.SemCaches(w, () => new FechamentoDasApropriacoesDoBudgetReader().ConsultaFechamento(filtro)));
                Assert.Equal("Ano agrícola correspondente a 01/01/1901 não encontrado!", erro.Message);
            }
        }
    }
}
