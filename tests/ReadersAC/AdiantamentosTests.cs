/*
 * Checks the statement that AdiantamentosAFornecedorReader.Consulta builds for one advance account
 * over May 2024. Advances dated before, inside and after the month are seeded, plus one on another
 * account. The statement must fold the earlier ones into an opening line and then list the month's
 * movements in date order with running balances.
 */
using System;
using System.Linq;
using DataAccess.Reader;
using DataTransfer.DTO;
using Domain.entity;
using Xunit;

namespace Tests.ReadersAC
{
    /// <summary>Readers A to C of advances: the statement of a supplier's advances account.</summary>
    [Collection("Database")]
    public class AdiantamentosTests
    {
        private readonly DatabaseFixture fixture;

        public AdiantamentosTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void ExtratoDoAdiantamentoAFornecedorComSaldoInicialESaldosCorridos()
        {
            using (var w = new Work(fixture))
            {
                // dia is an offset from 1 May 2024, so −20 is 11 Apr and 40 is 10 Jun.
                Action<int, int, string, decimal, string> seed = (conta, dia, natureza, valor, historico) => w.Seed(new Adiantamento
                {
                    IdContaDeAdiantamento = conta, Data = new DateTime(2024, 5, 1).AddDays(dia), DataEHora = DateTime.Now, IdUsuario = 1,
                    Natureza = natureza, Valor = valor, Historico = historico, NumeroDocumento = "D" + dia, Tipo = "Adiantamento"
                });
                seed(900101, -20, "CREDITO", 100, "anterior credito");
                seed(900101, -10, "DEBITO", 20, "anterior debito");
                seed(900101, 9, "CREDITO", 50, "credito");
                // The debit on 5 May is seeded after the credit on 10 May, yet it is expected
                // first, so the order comes from the date.
                seed(900101, 4, "DEBITO", 30, "debito");
                seed(900101, 40, "CREDITO", 999, "depois do periodo");
                seed(900102, 5, "CREDITO", 777, "outra conta");

                var periodo = new BasicPeriodoDTO { DataInicial = new DateTime(2024, 5, 1), DataFinal = new DateTime(2024, 5, 31) };
                var itens = new AdiantamentosAFornecedorReader().Consulta(900101, periodo).Itens;

                Assert.Equal(new[] { "SALDO INICIAL", "debito", "credito" }, itens.Select(i => i.Historico));
                // Opening balance: 100 − 20 = 80. After the 30 debit on 5 May it is 50, and after
                // the 50 credit on 10 May it is 100. The 10 Jun credit and account 900102 are left
                // out.
                Assert.Equal(new decimal?[] { 80, 50, 100 }, itens.Select(i => i.Saldo));
                Assert.Equal(30, itens[1].ValorDebito);
                Assert.Null(itens[1].ValorCredito);
                Assert.Equal(50, itens[2].ValorCredito);
            }
        }
    }
}
