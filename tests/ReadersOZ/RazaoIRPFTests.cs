/*
 * Checks the IRPF ledger of one account within a date range, for the listed companies. The
 * expected rows are an initial-balance row, one row per entry with the codes of the entry's other
 * accounts, and a closing row of totals. A filter without companies is expected to throw. A local
 * helper seeds each entry and its partidas; the entry value is that of the first partida.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using DataTransfer.DTO;
using Xunit;

namespace Tests.ReadersOZ
{
    /// <summary>RazaoIRPFReader: the ledger of one IRPF account in a period, with counter-entries and running balance.</summary>
    [Collection("Database")]
    public class RazaoIRPFTests
    {
        private readonly DatabaseFixture fixture;

        public RazaoIRPFTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void RazaoDaContaComContraPartidasESaldos()
        {
            using (var w = new Work(fixture))
            {
                var empresa = w.Seed(new EmpresaEntity { Nome = "OZ Razao IRPF", Ativa = true });
                var outra = w.Seed(new EmpresaEntity { Nome = "OZ Outra IRPF", Ativa = true });
                Func<int, string, ContaIRPFEntity> conta = (codigo, nome) => w.Seed(new ContaIRPFEntity { CodigoReduzido = codigo, Nome = nome, Classificacao = "9." + codigo, Grau = 2, Natureza = "DEBITO", Ativa = true });
                var caixa = conta(98710, "OZ Caixa"); var receita = conta(98720, "OZ Receita"); var despesa = conta(98730, "OZ Despesa");
                void lancamento(int idEmpresa, DateTime data, string doc, params (ContaIRPFEntity conta, string natureza, decimal valor)[] partidas)
                {
                    var l = w.Seed(new LancamentoIRPFEntity { IdEmpresa = idEmpresa, DataReferencia = data, NumeroDocumento = doc, Historico = "H" + doc, Valor = partidas[0].valor, DataEHoraAtualizacao = data });
                    foreach (var p in partidas)
                        w.Seed(new PartidaIRPFEntity { IdLancamento = l.Id, IdContaIRPF = p.conta.Id, Natureza = p.natureza, Valor = p.valor });
                }
                lancamento(empresa.Id, new DateTime(2024, 2, 5), "1", (caixa, "DEBITO", 300), (receita, "CREDITO", 300));
                lancamento(empresa.Id, new DateTime(2024, 2, 10), "2", (caixa, "CREDITO", 120), (despesa, "DEBITO", 80), (receita, "DEBITO", 40));
                // Entry 3 belongs to the other company and entry 4 falls after the range. That
                // leaves entries 1 and 2 between the first and last rows.
                lancamento(outra.Id, new DateTime(2024, 2, 12), "3", (caixa, "DEBITO", 999), (receita, "CREDITO", 999));
                lancamento(empresa.Id, new DateTime(2024, 3, 1), "4", (caixa, "DEBITO", 50), (receita, "CREDITO", 50));
                DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database);

                var razao = new RazaoIRPFReader().ConsultaRazao(new FiltroDoRazaoIRPFDTO
                {
                    IdContaContabil = caixa.Id, IdsEmpresas = new List<int> { empresa.Id },
                    DataInicial = new DateTime(2024, 2, 1), DataFinal = new DateTime(2024, 2, 29)
                });

                Assert.Equal("9.98710 - OZ Caixa (98710)", razao.DescricaoDaContaContabil);
                Assert.Equal(4, razao.Partidas.Count);
                Assert.True(razao.Partidas[0].IsSaldoInicial);
                Assert.Equal(new[] { "1", "2" }, razao.Partidas.Skip(1).Take(2).Select(p => p.NumeroDocumento));
                Assert.Equal("98720", razao.Partidas[1].ContraPartidas);
                // Entry 2 lists the despesa partida before the receita one, yet the
                // counter-entries are expected as "98720, 98730".
                Assert.Equal("98720, 98730", razao.Partidas[2].ContraPartidas);
                // The initial balance is 0. Entry 1 debits 300, entry 2 credits 120 leaving 180,
                // and the closing row carries 180 with totals of 300 debit and 120 credit.
                Assert.Equal(new decimal?[] { 0, 300, 180, 180 }, razao.Partidas.Select(p => p.ValorSaldo));
                Assert.Equal(300M, razao.Partidas[3].ValorDebito);
                Assert.Equal(120M, razao.Partidas[3].ValorCredito);
                // The same filter without IdsEmpresas must throw exactly System.Exception, because
                // Assert.Throws rejects derived exception types.
                Assert.Throws<Exception>(() => new RazaoIRPFReader().ConsultaRazao(new FiltroDoRazaoIRPFDTO { IdContaContabil = caixa.Id, DataInicial = new DateTime(2024, 2, 1), DataFinal = new DateTime(2024, 2, 29) }));
            }
        }
    }
}
