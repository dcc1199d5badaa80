/*
 * Seeds a company, three accounts and three entries, then exports March 2024 to the Domínio
 * layouts 6000 and 03 and checks the lines produced. The two-line entry goes to the double-entry
 * list, while the three-line entry is split into one single-sided line per partida, each account
 * written as a seven-digit code. The same command is reused with only Layout changed, so both
 * exports cover the same period.
 */
using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using Domain.ContabilidadeGerencial;
using DataTransfer.Command;
using Xunit;

namespace Tests.ReadersDN
{
    /// <summary>Readers D to N that export the accounting entries to the Domínio system (layouts 03 and 6000/6100).</summary>
    [Collection("Database")]
    public class ExportacaoContabilDominioTests
    {
        private readonly DatabaseFixture fixture;

        public ExportacaoContabilDominioTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void ExportaPartidasDobradasESimplesComOsCodigosDasContas()
        {
            using (var w = new Work(fixture))
            {
                try
                {
                    var empresa = w.Seed(new EmpresaEntity { Nome = "ED Agro", RazaoSocial = "ED Agro", CnpjCpf = "11.222.333/0001-44", Ativa = true });
                    // When ClassificacaoDestino is given, it supplies the exported code. Caixa
                    // exports as 0001010 and receita, which has none, as its reduced code 0000031;
                    // despesa, whose destino is 4.1, exports as 0000041.
                    ContaContabilEntity conta(string nome, int reduzido, string destino) => w.Seed(new ContaContabilEntity { Nome = nome, CodigoReduzido = reduzido, ClassificacaoDestino = destino, Classificacao = "9." + reduzido, Grau = 1, Natureza = "D", Ativa = true });
                    var caixa = conta("ED Caixa", 11, "1010");
                    var receita = conta("ED Receita", 31, null);
                    var despesa = conta("ED Despesa", 41, "4.1");
                    LancamentoContabilBO.Partida partida(ContaContabilEntity c, string natureza, decimal valor) { var p = Lancamentos.Partida(c.Id, natureza, valor); p.Historico = "P"; return p; }
                    void lancamento(DateTime data, decimal total, params LancamentoContabilBO.Partida[] partidas) =>
                        w.Lanca(new LancamentoContabilBO { IdEmpresa = empresa.Id, IdAnoAgricola = 1, DataReferencia = data, Origem = "MovimentacaoFinanceira", Historico = "Hist", Valor = total }, partidas);
                    lancamento(new DateTime(2024, 3, 5), 100m, partida(caixa, "DEBITO", 100m), partida(receita, "CREDITO", 100m));
                    lancamento(new DateTime(2024, 3, 6), 90m, partida(despesa, "DEBITO", 60m), partida(caixa, "DEBITO", 30m), partida(receita, "CREDITO", 90m));
                    // The April entry falls outside the exported period and must not appear.
                    lancamento(new DateTime(2024, 4, 1), 7m, partida(caixa, "DEBITO", 7m));
                    DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database);

                    var command = new ExportacaoContabilDominioCommand { IdEmpresa = empresa.Id, DataInicial = new DateTime(2024, 3, 1), DataFinal = new DateTime(2024, 3, 31), Layout = "6000", CodigoDaEmpresa = 7, NomeDoUsuario = "admin" };
                    var arquivo = new ExportacaoContabilDominioReader().Exporta(command);

                    // One double-entry line for 5 March plus three single-sided lines for 6 March
                    // make 4, and the value is 100 + 90 = 190.
                    Assert.Equal(4, arquivo.NumeroDeLancamentos);
                    Assert.Equal(190m, arquivo.ValorTotal);
                    Assert.Equal("6000|X|||", arquivo.LancamentosPartidasDobradas[0]);
                    Assert.StartsWith("6100|05/03/2024|0001010|0000031|", arquivo.LancamentosPartidasDobradas[1]);
                    // The line's history joins the entry's Hist with the partida's P.
                    Assert.EndsWith("||Hist P|||", arquivo.LancamentosPartidasDobradas[1]);
                    Assert.Equal("6000|V|||", arquivo.LancamentosPartidasSimples[0]);
                    // Each 6100 line starts with "6100|dd/MM/yyyy|", which is 16 characters, so
                    // Substring(16, 15) takes the debit and credit codes, with 0000000 marking the
                    // empty side.
                    Assert.Equal(new[] { "0000000|0000031", "0000041|0000000", "0001010|0000000" },
                        arquivo.LancamentosPartidasSimples.Skip(1).Select(l => l.Substring(16, 15)).OrderBy(c => c));

                    command.Layout = "03";
                    var layout03 = new ExportacaoContabilDominioReader().Exporta(command);
                    // The header holds company code 7 padded to seven digits and the CNPJ digits
                    // without punctuation, followed by the period dates.
                    Assert.Equal("01000000711222333000144" + "01/03/2024" + "31/03/2024" + "N0500000117", layout03.LancamentosPartidasDobradas[0]);
                    Assert.StartsWith("020000001X05/03/2024admin ", layout03.LancamentosPartidasDobradas[1]);
                    Assert.StartsWith("03000000100010100000031", layout03.LancamentosPartidasDobradas[2]);
                    // The closing line must hold 98 nines after its first two characters.
                    Assert.Equal(new string('9', 98), layout03.LancamentosPartidasDobradas.Last().Substring(2));
                }
                finally { DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database); }
            }
        }
    }
}
