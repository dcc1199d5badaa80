/*
 * Checks the cash-basis ledger of one debit-nature account for one company and date range.
 * Outflows count as debits and inflows as credits, between an initial-balance row and a closing
 * totals row. The local helper seeds a new bank current account for each movement and passes it to
 * w.Movimenta with one partida on the account.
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
    /// <summary>RazaoRegimeDeCaixaReader: the cash movements of one account (outflows as debits, inflows as credits) with the running balance.</summary>
    [Collection("Database")]
    public class RazaoRegimeDeCaixaTests
    {
        private readonly DatabaseFixture fixture;

        public RazaoRegimeDeCaixaTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void RazaoDeCaixaDaContaDevedoraNoPeriodo()
        {
            using (var w = new Work(fixture))
            {
                var empresa = w.Seed(new EmpresaEntity { Nome = "OZ Caixa", Ativa = true });
                var outra = w.Seed(new EmpresaEntity { Nome = "OZ Caixa 2", Ativa = true });
                var conta = w.Seed(new ContaContabilEntity { CodigoReduzido = 98790, Classificacao = "OZ.1", SequenciaClassificacao = "OZ.1", Nome = "OZ Manutencao", Grau = 3, Natureza = "DEVEDORA", Ativa = true });
                void caixa(EmpresaEntity e, int mov, DateTime data, string natureza, decimal valor) =>
                    w.Movimenta(w.Seed(new ContaCorrenteEntity { IdEmpresa = e.Id, Nome = "OZ Banco", IdBanco = 1, TipoDeConta = "Banco", Situacao = "Ativa" }), natureza, data,
                        new Domain.ContabilidadeGerencial.LancamentoContabilBO.Partida { IdContaContabil = conta.Id, ValorDebito = valor, Historico = "Mov " + mov });
                caixa(empresa, 2, new DateTime(2024, 2, 10), "ENTRADA", 30M);
                caixa(empresa, 1, new DateTime(2024, 2, 3), "SAIDA", 100M);
                // Mov 3 belongs to the other company and Mov 4 falls after the range. The two kept
                // movements are seeded out of date order and expected by date, Mov 1 before Mov 2.
                caixa(outra, 3, new DateTime(2024, 2, 5), "SAIDA", 999M);
                caixa(empresa, 4, new DateTime(2024, 3, 5), "SAIDA", 999M);
                DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database);

                var razao = new RazaoRegimeDeCaixaReader().ConsultaRazao(new FiltroDoRazaoRegimeDeCaixaDTO
                {
                    IdContaContabil = conta.Id, IdsEmpresas = new List<int> { empresa.Id },
                    ConsiderarDataInicial = true, DataInicial = new DateTime(2024, 2, 1), ConsiderarDataFinal = true, DataFinal = new DateTime(2024, 2, 29)
                });

                Assert.Equal("OZ Caixa", razao.NomesDasEmpresas);
                Assert.Equal(new[] { "Saldo inicial", "Mov 1", "Mov 2", "Totais/Saldo final" }, razao.Detalhes.Select(d => d.Historico));
                // Opening at 0, the SAIDA of 100 raises the balance to 100 and the ENTRADA of 30
                // lowers it to 70. The closing row carries 70 with totals of 100 debit and 30
                // credit, although the helper fills ValorDebito for both movements.
                Assert.Equal(new decimal?[] { 0, 100, 70, 70 }, razao.Detalhes.Select(d => d.ValorSaldo));
                Assert.Equal(100M, razao.Detalhes.Last().ValorDebito);
                Assert.Equal(30M, razao.Detalhes.Last().ValorCredito);
            }
        }
    }
}
