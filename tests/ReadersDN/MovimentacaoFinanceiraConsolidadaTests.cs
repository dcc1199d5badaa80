/*
 * Checks that MovimentacaoFinanceiraConsolidadaReader lists one current account's movements for a
 * period after a "SALDO INICIAL" row, with a running balance and each movement's business units. A
 * local helper seeds each movement together with an accounting entry whose IdOrigem points back to
 * it and one debit partida per business unit, which is how a movement becomes tied to its units.
 * The same filter is queried twice, first for all units and then limited to one unit. The
 * database-named cache is cleared after seeding and in the finally block.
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
    /// <summary>Readers D to N over the current accounts: the consolidated financial movements with their business units.</summary>
    [Collection("Database")]
    public class MovimentacaoFinanceiraConsolidadaTests
    {
        private readonly DatabaseFixture fixture;

        public MovimentacaoFinanceiraConsolidadaTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void ConsolidadaPartedoSaldoAnteriorEFiltraPorUnidadeDeNegocio()
        {
            using (var w = new Work(fixture))
            {
                try
                {
                    ContaCorrenteEntity conta(string nome) => w.Seed(new ContaCorrenteEntity { IdEmpresa = 1, Nome = nome, IdBanco = 1, TipoDeConta = "Banco", Situacao = "Ativa" });
                    var banco = conta("MC Banco");
                    var alheia = conta("MC Alheia");
                    // Only the bank account is granted to the current user; the other account is a
                    // control outside the filter.
                    w.Seed(new PermissaoDeContaCorrenteEntity { IdContaCorrente = banco.Id, IdUsuario = w.Db.IdUsuario });
                    var lavoura = w.Seed(new UnidadeDeNegocioEntity { Nome = "MC Lavoura", Ativa = true });
                    var gado = w.Seed(new UnidadeDeNegocioEntity { Nome = "MC Gado", Ativa = true });
                    // Splits the value evenly across the units passed, one partida each; with no
                    // units the loop never runs, so nothing is divided and the movement has no
                    // unit.
                    MovimentacaoFinanceiraEntity movimento(int idConta, string natureza, decimal valor, DateTime vencimento, params int[] unidades)
                    {
                        var m = w.Seed(new MovimentacaoFinanceiraEntity { IdContaCorrente = idConta, Natureza = natureza, Valor = valor, Data = vencimento, DataVencimento = vencimento, Descricao = natureza + " " + valor, Situacao = "Normal", Origem = "Manual" });
                        var l = w.Seed(new LancamentoContabilEntity { IdEmpresa = 1, Origem = "MovimentacaoFinanceira", IdOrigem = m.Id, DataReferencia = vencimento, Valor = valor, DataEHoraAtualizacao = vencimento });
                        foreach (var u in unidades)
                            w.Seed(new PartidaContabil { IdLancamento = l.Id, IdEmpresa = 1, IdContaContabil = 1, IdUnidadeDeNegocio = u, Natureza = "DEBITO", Valor = valor / unidades.Length, DataReferencia = vencimento });
                        return m;
                    }
                    // April's entry of 1000 and exit of 250, before the period, give the opening
                    // balance of 750.
                    movimento(banco.Id, "ENTRADA", 1000m, new DateTime(2024, 4, 20));
                    movimento(banco.Id, "SAIDA", 250m, new DateTime(2024, 4, 25));
                    // Lavoura is passed twice, so the movement has two partidas on the same unit
                    // yet must list that unit once.
                    movimento(banco.Id, "ENTRADA", 400m, new DateTime(2024, 5, 3), lavoura.Id, lavoura.Id);
                    movimento(banco.Id, "SAIDA", 150m, new DateTime(2024, 5, 10), gado.Id);
                    movimento(banco.Id, "SAIDA", 60m, new DateTime(2024, 5, 12), lavoura.Id, gado.Id);
                    // The 5000 on the other account and the June 70 both fall outside the filter.
                    movimento(alheia.Id, "ENTRADA", 5000m, new DateTime(2024, 5, 5), lavoura.Id);
                    movimento(banco.Id, "ENTRADA", 70m, new DateTime(2024, 6, 2), lavoura.Id);
                    DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database);

                    var filtro = new FiltroMovimentacaoFinanceiraConsolidadaDTO { IsFiltrarContasCorrentes = true, IdsContasCorrentes = new List<int> { banco.Id }, Periodo = new PeriodoDTO(new DateTime(2024, 5, 1), new DateTime(2024, 5, 31)) };
                    var todas = new MovimentacaoFinanceiraConsolidadaReader().Consulta(filtro);
                    Assert.Equal("SALDO INICIAL", todas.Itens[0].Descricao);
                    // Traced: opening 750, +400 gives 1150, −150 gives 1000, −60 gives 940.
                    Assert.Equal(new decimal?[] { 750m, 1150m, 1000m, 940m }, todas.Itens.Select(i => i.ValorSaldo));
                    Assert.Equal(new[] { "MC Lavoura" }, todas.Itens[1].UnidadesDeNegocioVinculadas.Select(u => u.Nome));
                    // The 60 split between both units lists them sorted by name.
                    Assert.Equal(new[] { "MC Gado", "MC Lavoura" }, todas.Itens[3].UnidadesDeNegocioVinculadas.Select(u => u.Nome));

                    filtro.IsFiltrarUnidadesDeNegocio = true;
                    filtro.IdsUnidadesDeNegocio = new List<int> { gado.Id };
                    var doGado = new MovimentacaoFinanceiraConsolidadaReader().Consulta(filtro);
                    // With only gado, the 400 tied to lavoura alone drops out and is not counted:
                    // 750, then −150 gives 600, −60 gives 540; the opening still holds April's
                    // movements, which have no unit.
                    Assert.Equal(new decimal?[] { 750m, 600m, 540m }, doGado.Itens.Select(i => i.ValorSaldo));
                }
                finally { DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database); }
            }
        }
    }
}
