/*
 * Checks the readers that build the printed accounting books: the journal over accounting entries,
 * the journal over IRPF entries, and the ledger of chosen accounts. Each book fills its opening
 * and closing terms from document models whose text holds placeholders for the taxpayer's name and
 * address, so empresaComSede seeds a company, its head office and the models for one book before
 * any entry is added. The journal tests then seed entries with a debit and a credit partida each
 * and assert per-day totals; the ledger test seeds one-sided partidas on one account and asserts
 * the balance carried in from before the period. Every test clears the database-named cache in a
 * finally block.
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
    /// <summary>Readers D to N that print the accounting books: journal (Diário), its IRPF form, and ledger (Razão), with their opening terms.</summary>
    [Collection("Database")]
    public class LivrosContabeisTests
    {
        private readonly DatabaseFixture fixture;

        public LivrosContabeisTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>A company with its head-office address (municipality and state) and the opening/closing term models of one book.</summary>
        private static int empresaComSede(Work w, string termo)
        {
            // The state and municipality feed the last part of the expected address, "Vila QX -
            // QX".
            var uf = w.Seed(new UnidadeDaFederacaoEntity { Sigla = "QX", Nome = "Estado QX" });
            var municipio = w.Seed(new MunicipioEntity { Nome = "Vila QX", CodigoIBGE = "9990001", IdEstado = uf.Id });
            var empresa = w.Seed(new EmpresaEntity { Nome = "QX Agro", RazaoSocial = "QX Agro Ltda", CnpjCpf = "11.222.333/0001-44", Ativa = true });
            // Only this address is flagged as head office; it supplies street, number, district
            // and CEP to the expected text.
            w.Seed(new EnderecoDeEmpresaEntity { IdEmpresa = empresa.Id, Logradouro = "Rua das Flores", Numero = "10", Bairro = "Centro", Cep = "85000-000", IdMunicipio = municipio.Id, IsSede = true });
            // A second address without the head-office flag and with no number, so the terms must
            // pick the head office and not this one.
            w.Seed(new EnderecoDeEmpresaEntity { IdEmpresa = empresa.Id, Logradouro = "Estrada do Sítio", IdMunicipio = municipio.Id });
            // Builds both model types for the book passed in, e.g. "TERMO DE ABERTURA DIÁRIO",
            // each with the same two placeholders so both terms expand to EnderecoEsperado.
            foreach (var tipo in new[] { "TERMO DE ABERTURA " + termo, "TERMO DE ENCERRAMENTO " + termo })
                w.Seed(new ModeloDeDocumentoEntity { TipoDeDocumento = tipo, Nome = tipo, Texto = "[Nome do Contribuinte] em [Endereço do Contribuinte]" });
            // Cleared after the models are seeded, so cached data from before the seeding is not
            // used.
            DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database);
            return empresa.Id;
        }

        /// <summary>
        /// Expected expansion of the model text: the company's RazaoSocial, then the head office as
        /// street, number, district, CEP as stored, municipality and state abbreviation.
        /// </summary>
        private const string EnderecoEsperado = "QX Agro Ltda em Rua das Flores, 10, Centro, CEP 85000-000, Vila QX - QX";

        [Fact]
        public void LivroDiarioAgrupaAsPartidasPorDiaComOsTermosDaEmpresa()
        {
            using (var w = new Work(fixture))
            {
                try
                {
                    var idEmpresa = empresaComSede(w, "DIÁRIO");
                    // A debit-natured cash account and a credit-natured revenue account; each
                    // entry debits the first and credits the second for the same value.
                    var caixa = w.Seed(new ContaContabilEntity { Nome = "Caixa QX", Classificacao = "1.1", CodigoReduzido = 11, Grau = 2, Natureza = "D", Ativa = true });
                    var receita = w.Seed(new ContaContabilEntity { Nome = "Receita QX", Classificacao = "3.1", CodigoReduzido = 31, Grau = 2, Natureza = "C", Ativa = true });
                    void lancamento(DateTime data, decimal valor, bool previsao = false)
                    {
                        var l = w.Seed(new LancamentoContabilEntity { IdEmpresa = idEmpresa, DataReferencia = data, Origem = "Manual", Historico = "Venda", Valor = valor, IsPrevisao = previsao, DataEHoraAtualizacao = data });
                        w.Seed(new PartidaContabil { IdLancamento = l.Id, IdEmpresa = idEmpresa, IdContaContabil = caixa.Id, Natureza = "DEBITO", Valor = valor, DataReferencia = data, IsPrevisao = previsao });
                        w.Seed(new PartidaContabil { IdLancamento = l.Id, IdEmpresa = idEmpresa, IdContaContabil = receita.Id, Natureza = "CREDITO", Valor = valor, DataReferencia = data, IsPrevisao = previsao });
                    }
                    // Traced for March: the 4th holds 100 and 50, summed to 150; the 9th holds 30
                    // plus a forecast of 999 that must be left out, so 30; the April entry falls
                    // outside the filter.
                    lancamento(new DateTime(2024, 3, 4), 100m);
                    lancamento(new DateTime(2024, 3, 4), 50m);
                    lancamento(new DateTime(2024, 3, 9), 30m);
                    lancamento(new DateTime(2024, 3, 9), 999m, previsao: true);
                    lancamento(new DateTime(2024, 4, 1), 7m);

                    var livro = new LivroDiarioReader().ConsultaLivroDiario(new FiltroDoLivroDiarioDTO { IdsEmpresas = new List<int> { idEmpresa }, DataInicial = new DateTime(2024, 3, 1), DataFinal = new DateTime(2024, 3, 31) });

                    Assert.Equal(EnderecoEsperado, livro.TermoDeAbertura);
                    Assert.Equal(EnderecoEsperado, livro.TermoDeEncerramento);
                    // Movements are sorted by date here, so the test does not depend on the order
                    // the reader returns the days in.
                    Assert.Equal(new[] { 150m, 30m }, livro.Movimentos.OrderBy(m => m.Data).Select(m => m.ValorDebito));
                    Assert.Equal(new[] { 150m, 30m }, livro.Movimentos.OrderBy(m => m.Data).Select(m => m.ValorCredito));
                    // Two entries on the 4th with two partidas each give four partidas grouped
                    // under that day.
                    Assert.Equal(4, livro.Movimentos.First(m => m.Data.Day == 4).Partidas.Count);
                }
                finally { DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database); }
            }
        }

        [Fact]
        public void LivroDiarioDeEmpresaSemSedeComTermosQueNaoPedemEndereco()
        {
            using (var w = new Work(fixture))
            {
                try
                {
                    // The company has no address at all, and the models below ask only for the
                    // name.
                    var empresa = w.Seed(new EmpresaEntity { Nome = "QX Sem sede", RazaoSocial = "QX Sem Sede Ltda", CnpjCpf = "11.222.333/0001-55", Ativa = true });
                    foreach (var tipo in new[] { "TERMO DE ABERTURA DIÁRIO", "TERMO DE ENCERRAMENTO DIÁRIO" })
                        w.Seed(new ModeloDeDocumentoEntity { TipoDeDocumento = tipo, Nome = tipo, Texto = "[Nome do Contribuinte]" });
                    DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database);

                    var livro = new LivroDiarioReader().ConsultaLivroDiario(new FiltroDoLivroDiarioDTO { IdsEmpresas = new List<int> { empresa.Id }, DataInicial = new DateTime(2024, 3, 1), DataFinal = new DateTime(2024, 3, 31) });

                    // Both terms expand to the RazaoSocial alone, so a missing head office must
                    // not stop the book from being built.
                    Assert.Equal("QX Sem Sede Ltda", livro.TermoDeAbertura);
                    Assert.Equal("QX Sem Sede Ltda", livro.TermoDeEncerramento);
                }
                finally { DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database); }
            }
        }

        [Fact]
        public void LivroDiarioIRPFSomaOsLancamentosDoPeriodo()
        {
            using (var w = new Work(fixture))
            {
                try
                {
                    var idEmpresa = empresaComSede(w, "DIÁRIO IRPF");
                    // Each IRPF entry debits the expense account and credits the cash account for
                    // its value.
                    var despesa = w.Seed(new ContaIRPFEntity { Nome = "Despesa QX", Classificacao = "2.1", CodigoReduzido = 21, Grau = 2, Natureza = "D", Ativa = true });
                    var caixa = w.Seed(new ContaIRPFEntity { Nome = "Caixa QX", Classificacao = "1.1", CodigoReduzido = 11, Grau = 2, Natureza = "D", Ativa = true });
                    void lancamento(DateTime data, decimal valor)
                    {
                        var l = w.Seed(new LancamentoIRPFEntity { IdEmpresa = idEmpresa, DataReferencia = data, Historico = "Adubo", Valor = valor, DataEHoraAtualizacao = data });
                        w.Seed(new PartidaIRPFEntity { IdLancamento = l.Id, IdContaIRPF = despesa.Id, Natureza = "DEBITO", Valor = valor });
                        w.Seed(new PartidaIRPFEntity { IdLancamento = l.Id, IdContaIRPF = caixa.Id, Natureza = "CREDITO", Valor = valor });
                    }
                    // The two June 1 entries of 80 and 20 fall on one day and sum to 100; the July
                    // entry lies outside the June filter.
                    lancamento(new DateTime(2023, 6, 1), 80m);
                    lancamento(new DateTime(2023, 6, 1), 20m);
                    lancamento(new DateTime(2023, 7, 2), 5m);

                    var livro = new LivroDiarioIRPFReader().MontaLivroDiario(new FiltroDoLivroDiarioIRPFDTO { IdsEmpresas = new List<int> { idEmpresa }, DataInicial = new DateTime(2023, 6, 1), DataFinal = new DateTime(2023, 6, 30) });

                    Assert.Equal(EnderecoEsperado, livro.TermoDeAbertura);
                    var dia = Assert.Single(livro.Movimentos);
                    Assert.Equal(100m, dia.ValorDebito);
                    Assert.Equal(100m, dia.ValorCredito);
                    // The debit lines are the partidas with a ValorDebito, one per entry, both on
                    // the expense account.
                    Assert.Equal(new[] { "Despesa QX", "Despesa QX" }, dia.Partidas.Where(p => p.ValorDebito.HasValue).Select(p => p.NomeDaConta));
                    // The header joins the stored, punctuated CNPJ and the RazaoSocial with " - ".
                    Assert.Equal("11.222.333/0001-44 - QX Agro Ltda", livro.Cabecalho.NomeDaEmpresa);
                }
                finally { DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database); }
            }
        }

        [Fact]
        public void LivroRazaoPartedoSaldoInicialEAcumulaOSaldoDeCadaPartida()
        {
            using (var w = new Work(fixture))
            {
                try
                {
                    var idEmpresa = empresaComSede(w, "RAZÃO");
                    // Takes the largest Grau already in the table, or 9 if that is smaller or the
                    // table is empty; e.g. with a deepest Grau of 5 the new accounts get 9, with
                    // 12 they get 12.
                    var grau = Math.Max(9, w.Db.GetTable<ContaContabilEntity>().Select(c => (int?)c.Grau).Max() ?? 0);
                    var caixa = w.Seed(new ContaContabilEntity { Nome = "Caixa QX", Classificacao = "1.1.1", CodigoReduzido = 111, Grau = grau, Natureza = "D", Ativa = true });
                    // The bank account gets no partida; it is only asked for in the filter.
                    var banco = w.Seed(new ContaContabilEntity { Nome = "Banco QX", Classificacao = "1.1.2", CodigoReduzido = 112, Grau = grau, Natureza = "D", Ativa = true });
                    // Seeds an entry with a single partida on the cash account, so only that
                    // account moves.
                    void partida(DateTime data, string natureza, decimal valor)
                    {
                        var l = w.Seed(new LancamentoContabilEntity { IdEmpresa = idEmpresa, DataReferencia = data, Origem = "Manual", Historico = "Mov", Valor = valor, DataEHoraAtualizacao = data });
                        w.Seed(new PartidaContabil { IdLancamento = l.Id, IdEmpresa = idEmpresa, IdContaContabil = caixa.Id, Natureza = natureza, Valor = valor, DataReferencia = data });
                    }
                    // The January partidas lie before the February period: 500 debit less 120
                    // credit leaves 380 to open the ledger.
                    partida(new DateTime(2024, 1, 10), "DEBITO", 500m);
                    partida(new DateTime(2024, 1, 20), "CREDITO", 120m);
                    partida(new DateTime(2024, 2, 5), "DEBITO", 40m);
                    partida(new DateTime(2024, 2, 15), "CREDITO", 100m);

                    var livro = new LivroRazaoReader().ConsultaLivroRazao(new FiltroDoLivroRazaoDTO { IdsEmpresas = new List<int> { idEmpresa }, IdsContas = new List<int> { caixa.Id, banco.Id }, DataInicial = new DateTime(2024, 2, 1), DataFinal = new DateTime(2024, 2, 29) });

                    Assert.Equal(EnderecoEsperado, livro.TermoDeAbertura);
                    // Both requested accounts are named in the header, joined by ", "; they are
                    // sorted so their order does not matter.
                    Assert.Equal(new[] { "Banco QX", "Caixa QX" }, livro.Cabecalho.NomeDaConta.Split(new[] { ", " }, StringSplitOptions.None).OrderBy(n => n));
                    var razao = Assert.Single(livro.Razoes); // the bank account has no balance nor entries
                    Assert.Equal(111, razao.Conta.CodigoReduzido);
                    // Traced: opening 380, the debit of 40 gives 420, the credit of 100 gives 320,
                    // and the last row repeats 320.
                    Assert.Equal(new decimal?[] { 380m, 420m, 320m, 320m }, razao.Partidas.Select(p => p.ValorSaldo));
                    // The last row carries the period's totals, 40 debited and 100 credited.
                    Assert.Equal(40m, razao.Partidas.Last().ValorDebito);
                    Assert.Equal(100m, razao.Partidas.Last().ValorCredito);
                }
                finally { DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database); }
            }
        }
    }
}
