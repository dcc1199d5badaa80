using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using DataTransfer.DTO;
using Xunit;

namespace Tests.ReadersDN
{
    /// <summary>Reader of the cash book: the period's cash entries of the companies with a running balance between the opening and closing lines.</summary>
    [Collection("Database")]
    public class LivroCaixaTests
    {
        private readonly DatabaseFixture fixture;

        public LivroCaixaTests(DatabaseFixture fixture)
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
    }
}
