/*
 * Tests the reader of recorded transactions and the reader of permissions per profile for a
 * permissions version. Transactions are read either by screen and record id or by a list of
 * screen-and-ids filters. They are seeded out of time order on 1 January 2031, so the assertions
 * check that results come back sorted by time. The permissions test removes the cache for the
 * fixture's database before seeding and again in a finally block.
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

namespace Tests.ReadersOZ
{
    /// <summary>Transações realizadas sobre os registros de uma tela e a árvore de permissões por perfil de uma versão.</summary>
    [Collection("Database")]
    public class TransacoesEPermissoesTests
    {
        private readonly DatabaseFixture fixture;

        public TransacoesEPermissoesTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void TransacoesDoRegistroVemEmOrdemEOsFiltrosDeOrigemSeCombinam()
        {
            using (var w = new Work(fixture))
            {
                // Seeds one transaction at 10:minuto on 1 January 2031; origem may be null.
                void Transacao(string tela, int? origem, string transacao, int minuto) => w.Seed(new TransacaoRealizada
                    { Tela = tela, IdOrigem = origem, Transacao = transacao, NomeDoUsuario = "ZZ", DataEHora = new DateTime(2031, 1, 1, 10, minuto, 0) });
                Transacao("ZZ PEDIDOS", 5, "ALTERAÇÃO", 30);
                // Inserted after the 10:30 ALTERAÇÃO but timed 10:10, so it must be returned
                // first.
                Transacao("ZZ PEDIDOS", 5, "INCLUSÃO", 10);
                Transacao("ZZ PEDIDOS", 6, "INCLUSÃO", 20);
                Transacao("ZZ NOTAS", 8, "EXCLUSÃO", 15);
                Transacao("ZZ NOTAS", null, "CONSULTA", 5);

                // Record 5 of ZZ PEDIDOS yields its two transactions in time order; record 6's
                // transaction is excluded.
                Assert.Equal(new[] { "INCLUSÃO", "ALTERAÇÃO" }, new TransacoesRealizadasReader().ListaTransacoes("ZZ PEDIDOS", 5).Transacoes.Select(t => t.Transacao));
                var filtros = new List<FiltroDeOrigemDeTransacaoRealizadaDTO>
                {
                    new FiltroDeOrigemDeTransacaoRealizadaDTO { Tela = "ZZ PEDIDOS", IdsOrigens = new List<int> { 5, 6 } },
                    new FiltroDeOrigemDeTransacaoRealizadaDTO { Tela = "ZZ NOTAS", IdsOrigens = new List<int> { 8 } }
                };
                // The filters combine PEDIDOS records 5 and 6 (minutes 10, 30, 20) with NOTAS
                // record 8 (15), sorted to 10, 15, 20, 30. The NOTAS row with no origin matches
                // neither filter.
                Assert.Equal(new[] { 10, 15, 20, 30 }, new TransacoesRealizadasReader().ListaTransacoes(filtros).Transacoes.Select(t => t.DataEHora.Minute));
                Assert.Empty(new TransacoesRealizadasReader().ListaTransacoes(filtros.Take(1).ToList()).Transacoes);
            }
        }

        [Fact]
        public void PermissoesPorPerfilMarcamOElementoPaiQuandoAlgumFilhoEPermitido()
        {
            using (var w = new Work(fixture))
            {
                CacheProvider.RemoveCache(DatabaseFixture.Banco);
                try
                {
                    var menu = w.Seed(new ElementoDeInterfaceEntity { Nome = "ZZ Compras", Disponivel = true });
                    var pedidos = w.Seed(new ElementoDeInterfaceEntity { Nome = "ZZ Pedidos", IdElementoPai = menu.Id, Disponivel = true });
                    var notas = w.Seed(new ElementoDeInterfaceEntity { Nome = "ZZ Notas", IdElementoPai = menu.Id, Disponivel = true });
                    var agenda = w.Seed(new ElementoDeInterfaceEntity { Nome = "ZZ Agenda", Disponivel = true });
                    var comprador = w.Seed(new PerfilEntity { Nome = "ZZ Comprador" });
                    var visitante = w.Seed(new PerfilEntity { Nome = "ZZ Visitante" });
                    var antiga = w.Seed(new VersaoDePermissaoPorFuncionalidadeEntity { DataEHora = new DateTime(2031, 1, 1) });
                    var atual = w.Seed(new VersaoDePermissaoPorFuncionalidadeEntity { DataEHora = new DateTime(2031, 2, 1) });
                    // Grants one profile one element within one version.
                    void Permite(VersaoDePermissaoPorFuncionalidadeEntity versao, PerfilEntity perfil, ElementoDeInterfaceEntity elemento) =>
                        w.Seed(new PermissaoPorFuncionalidadeEntity { IdVersao = versao.Id, IdPerfil = perfil.Id, IdElementoDeInterface = elemento.Id });
                    // visitante is granted only in antiga; comprador gets pedidos and agenda in
                    // atual; no one is granted notas or the menu.
                    Permite(antiga, visitante, agenda);
                    Permite(atual, comprador, pedidos);
                    Permite(atual, comprador, agenda);

                    var arvore = new PermissoesPorPerfilReader().Consulta(null);
                    Assert.Equal(atual.Id, arvore.Versao.Id);
                    // Elementos is indexed by element id and includes notas even though no profile
                    // is granted it.
                    Assert.Equal("ZZ Notas", arvore.Elementos[notas.Id].Nome);
                    var doComprador = arvore.Perfis.Single(p => p.Id == comprador.Id).Permissoes;
                    var compras = doComprador.Single(p => p.IdElementoDeInterface == menu.Id);
                    // No row grants the menu to comprador; it is permitted because its child
                    // pedidos is.
                    Assert.True(compras.IsPermitido);
                    // Children arrive as pedidos (granted) then notas (not granted).
                    Assert.Equal(new[] { true, false }, compras.Permissoes.Select(p => p.IsPermitido));
                    Assert.True(doComprador.Single(p => p.IdElementoDeInterface == agenda.Id).IsPermitido);
                    // visitante's only grant is in antiga, so every entry it has in atual is
                    // false.
                    Assert.All(arvore.Perfis.Single(p => p.Id == visitante.Id).Permissoes, p => Assert.False(p.IsPermitido));
                    Assert.True(new PermissoesPorPerfilReader().Consulta(antiga.Id).Perfis.Single(p => p.Id == visitante.Id).Permissoes.Single(p => p.IdElementoDeInterface == agenda.Id).IsPermitido);
                    // Assert.Throws needs exactly Exception for an id with no version.
                    Assert.Throws<Exception>(() => new PermissoesPorPerfilReader().Consulta(-1));
                }
                finally
                {
                    CacheProvider.RemoveCache(DatabaseFixture.Banco);
                }
            }
        }
    }
}
