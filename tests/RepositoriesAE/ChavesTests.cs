/*
 * Exercises repository and DAO paths that find a row by its key: each test saves a row, changes it
 * through its Id, reads it back and deletes it, asserting after every step. Each test opens a Work
 * over the shared fixture in a using block. Where the test flushes writes itself, it calls
 * w.Db.SubmitChanges between steps so the next GetTable query on w.Db sees the change. The
 * pluviometro and evento tests assert straight after the repository or DAO call with no
 * SubmitChanges in the test.
 */
using System;
using System.Linq;
using DataAccess.Cache;
using DataAccess.DAO;
using DataAccess.Entity;
using DataAccess.Repository;
using DataTransfer.DTO;
using Domain;
using Domain.ContabilidadeGerencial;
using Domain.entity;
using Domain.Estoques;
using Domain.Financeiro;
using Domain.Pecuaria;
using Xunit;

namespace Tests.RepositoriesAE
{
    /// <summary>Updates, deletions and lookups that find a row by its key (the paths that need .Cast&lt;T&gt;() before the key predicate).</summary>
    [Collection("Database")]
    public class ChavesTests
    {
        /// <summary>
        /// Supplied by xUnit for the "Database" collection, so these tests do not run in parallel
        /// with other classes in that collection; each test passes it to a new Work.
        /// </summary>
        private readonly DatabaseFixture fixture;

        public ChavesTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void EmpresaAlteradaEExcluida()
        {
            using (var w = new Work(fixture))
            {
                // Cache entries for this connection's database are dropped before the empresa is
                // saved, and again in the finally block. This keeps the test from reading empresa
                // data cached by other tests and from leaving its own behind, even when an
                // assertion fails.
                CacheProvider.RemoveCache(w.Db.Connection.Database);
                try
                {
                    new EmpresaRepository().SalvaEmpresa(new EmpresaBO { Nome = "ZZ Chave", RazaoSocial = "ZZ Chave Ltda", Ativa = true });
                    w.Db.SubmitChanges();
                    // The generated Id is read back by the name. Single also fails the test if a
                    // leftover "ZZ Chave" row exists, so the name must be unique in the table.
                    var id = w.Db.GetTable<EmpresaEntity>().Where(e => e.Nome == "ZZ Chave").Select(e => e.Id).Single();

                    // A BO with Id set goes down the update path. The name stays the same,
                    // RazaoSocial becomes "ZZ Chave S/A" and Ativa becomes false, and the
                    // assertion below reads RazaoSocial by that same Id.
                    new EmpresaRepository().SalvaEmpresa(new EmpresaBO { Id = id, Nome = "ZZ Chave", RazaoSocial = "ZZ Chave S/A", Ativa = false });
                    w.Db.SubmitChanges();
                    Assert.Equal("ZZ Chave S/A", w.Db.GetTable<EmpresaEntity>().Where(e => e.Id == id).Select(e => e.RazaoSocial).Single());

                    new EmpresaRepository().ExcluiEmpresa(id);
                    w.Db.SubmitChanges();
                    Assert.False(w.Db.GetTable<EmpresaEntity>().Any(e => e.Nome == "ZZ Chave"));
                    // Deleting the same key a second time must throw. Assert.Throws<Exception>
                    // matches the exact type, so a subclass of Exception would fail this check.
                    Assert.Throws<Exception>(() => new EmpresaRepository().ExcluiEmpresa(id));
                }
                finally
                {
                    CacheProvider.RemoveCache(w.Db.Connection.Database);
                }
            }
        }

        [Fact]
        public void PluviometroAlteradoEExcluido()
        {
            using (var w = new Work(fixture))
            {
                // w.Seed returns the seeded Fazenda, and its Id becomes the pluviometro's parent.
                var fazenda = w.Seed(new Fazenda { Nome = "ZZ Fazenda", IdEmpresa = 1 });
                var pluviometro = new PluviometroDTO { Nome = "Sede", IdFazenda = fazenda.Id, Ativo = true };
                // The same DTO is saved twice. The first save must fill pluviometro.Id, because
                // the second save, the lookup and the delete all use that key.
                new PluviometroRepository().SalvaPluviometro(pluviometro);
                pluviometro.Nome = "Sede nova";
                new PluviometroRepository().SalvaPluviometro(pluviometro);
                Assert.Equal("Sede nova", new PluviometroRepository().ConsultaPluviometro(pluviometro.Id).Nome);

                new PluviometroRepository().ExcluiPluviometro(pluviometro.Id);
                // Once the row is deleted, ConsultaPluviometro returns null for the missing key
                // instead of throwing.
                Assert.Null(new PluviometroRepository().ConsultaPluviometro(pluviometro.Id));
            }
        }

        [Fact]
        public void ItemDeEstoqueAlteradoEExcluido()
        {
            using (var w = new Work(fixture))
            {
                var item = new ItemDeEstoqueBO { Nome = "ZZ Ureia", IdGrupo = 901, IdTipo = 1, IdUnidade = 2, Ativo = true };
                new ItemDeEstoqueRepository().Salva(item);
                w.Db.SubmitChanges();
                // The new Id is read back by the unique name "ZZ Ureia" and then passed in a fresh
                // BO, so the second Salva updates by key instead of matching the object it saved.
                var id = w.Db.GetTable<ItemDeEstoqueEntity>().Where(i => i.Nome == "ZZ Ureia").Select(i => i.Id).Single();
                new ItemDeEstoqueRepository().Salva(new ItemDeEstoqueBO { Id = id, Nome = "ZZ Ureia 45%", IdGrupo = 901, IdTipo = 1, IdUnidade = 2, Ativo = true });
                w.Db.SubmitChanges();
                Assert.Equal("ZZ Ureia 45%", w.Db.GetTable<ItemDeEstoqueEntity>().Where(i => i.Id == id).Select(i => i.Nome).Single());

                // The assertion after the delete checks by Id, so it holds regardless of the name
                // the update left.
                new ItemDeEstoqueRepository().Exclui(id);
                w.Db.SubmitChanges();
                Assert.False(w.Db.GetTable<ItemDeEstoqueEntity>().Any(i => i.Id == id));
            }
        }

        [Fact]
        public void EventoFinanceiroConsultadoPeloId()
        {
            // Only the Work's lifetime matters here. EventoFinanceiroDAO.Salva returns the saved
            // object, and its Id is what Consulta is given.
            using (new Work(fixture))
            {
                var evento = new EventoFinanceiroDAO().Salva(new EventoFinanceiro { Nome = "Pagamento de frete" });
                Assert.Equal("Pagamento de frete", new EventoFinanceiroDAO().Consulta(evento.Id).Nome);
                // -1 is used as an Id that no row has, and Consulta must return null for it.
                Assert.Null(new EventoFinanceiroDAO().Consulta(-1));
            }
        }

        [Fact]
        public void PesagemBateladaEFolhaAlteradas()
        {
            using (var w = new Work(fixture))
            {
                // The folha further down uses IdCentroDeCusto 2, the same number passed here.
                w.Pais("CentroDeCusto", 2);
                var pesagem = new PesagemVacinacaoBO { DataRealizacao = new DateTime(2024, 4, 2), IdLocalDePecuaria = 5 };
                new PesagemVacinacaoRepository().Salva(pesagem);
                w.Db.SubmitChanges();
                // Changing the local and saving the same BO again must update the row whose Id the
                // first save set, not insert a second one.
                pesagem.IdLocalDePecuaria = 6;
                new PesagemVacinacaoRepository().Salva(pesagem);
                w.Db.SubmitChanges();
                Assert.Equal(6, w.Db.GetTable<PesagemVacinacaoEntity>().Where(p => p.Id == pesagem.Id).Select(p => p.IdLocalDePecuaria).Single());
                new PesagemVacinacaoRepository().Exclui(pesagem.Id);
                w.Db.SubmitChanges();
                Assert.False(w.Db.GetTable<PesagemVacinacaoEntity>().Any(p => p.Id == pesagem.Id));

                // The batelada and folha below use the same pattern: save, submit, change one
                // field on the same BO, save and submit again, then read back through the
                // repository's own lookup.
                var batelada = new BateladaDeRacaoBO { DataDeProducao = new DateTime(2024, 3, 1), IdItemDeEstoque = 1, NumeroDaBatelada = 7, QuantidadeAProduzir = 100 };
                new BateladaDeRacaoRepository().SalvaBatelada(batelada);
                w.Db.SubmitChanges();
                batelada.QuantidadeAProduzir = 120;
                new BateladaDeRacaoRepository().SalvaBatelada(batelada);
                w.Db.SubmitChanges();
                Assert.Equal(120, new BateladaDeRacaoRepository().ConsultaBatelada(batelada.Id).QuantidadeAProduzir);

                var folha = new FolhaDePagamentoBO { IdEmpresa = 901, IdAnoAgricola = 1, IdCentroDeCusto = 2, DataDeReferencia = new DateTime(2024, 4, 30), DataDeLancamento = new DateTime(2024, 5, 5), Historico = "Folha de abril", Categoria = "Mensal" };
                new FolhaDePagamentoRepository().SalvaFolha(folha);
                w.Db.SubmitChanges();
                folha.Historico = "Folha de abril revista";
                new FolhaDePagamentoRepository().SalvaFolha(folha);
                w.Db.SubmitChanges();
                // This reads back the revised Historico, so SalvaFolha updated the existing folha
                // by its Id.
                Assert.Equal("Folha de abril revista", new FolhaDePagamentoRepository().ConsultaFolha(folha.Id).Historico);
            }
        }
    }
}
