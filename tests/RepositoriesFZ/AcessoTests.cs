/*
 * Tests for profiles, permission versions, operators, e-mail and document templates, user
 * preferences, and the per-user permission lists for storage places, cost centres, business units,
 * current accounts and companies. Each test opens a Work on the shared Database fixture, saves
 * through a repository, commits with Db.SubmitChanges where the test calls for it, and reads back
 * through the repository or an entity table. The permission tests save a user's list twice. The
 * second list replaces the first, so entries left out disappear and entries passed back with their
 * Id are kept. Tests that read through CacheProvider clear it for the connection's database before
 * the reads and again in finally.
 */
using System;
using System.Linq;
using DataAccess.Cache;
using DataAccess.Entity;
using DataAccess.Repository;
using DataTransfer.DTO;
using Domain;
using Domain.Administracao;
using Domain.BasicInterfaces;
using Domain.ContabilidadeGerencial;
using Xunit;

namespace Tests.RepositoriesFZ
{
    /// <summary>Profiles, permission versions, the users' access to places, cost centres, business units and accounts, operators, e-mail templates and user preferences.</summary>
    [Collection("Database")]
    public class AcessoTests
    {
        /// <summary>
        /// Handed in by xUnit through the Database collection. Each test passes it to its own Work.
        /// </summary>
        private readonly DatabaseFixture fixture;

        public AcessoTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void PerfilSalvoEExcluido()
        {
            using (var w = new Work(fixture))
            {
                var perfil = new PerfilBO { Nome = "Gerente ZZ" };
                new PerfilRepository().SalvaPerfil(perfil);
                w.Db.SubmitChanges();
                // The profile is found by its unique name. Single throws on zero or several
                // matches.
                var id = w.Db.GetTable<PerfilEntity>().Where(p => p.Nome == "Gerente ZZ").Select(p => p.Id).Single();
                Assert.Equal("Gerente ZZ", new PerfilRepository().ConsultaPerfil(id).Nome);

                new PerfilRepository().ExcluiPerfil(id);
                w.Db.SubmitChanges();
                // Once deleted, the lookup returns null. A second delete of the same id must throw
                // the base Exception.
                Assert.Null(new PerfilRepository().ConsultaPerfil(id));
                Assert.Throws<Exception>(() => new PerfilRepository().ExcluiPerfil(id));
            }
        }

        [Fact]
        public void UltimaVersaoDePermissoes()
        {
            using (var w = new Work(fixture))
            {
                // The first version is saved without IdUsuario, so only its earlier date sets it
                // apart from the second.
                new VersaoDePermissaoPorFuncionalidadeRepository().IncluiVersao(new VersaoDePermissaoPorFuncionalidadeBO { DataEHora = new DateTime(2024, 1, 1) });
                var segunda = new VersaoDePermissaoPorFuncionalidadeBO { DataEHora = new DateTime(2024, 2, 1), IdUsuario = w.Db.IdUsuario };
                new VersaoDePermissaoPorFuncionalidadeRepository().IncluiVersao(segunda);
                w.Db.SubmitChanges();

                // The version dated 2024-02-01 must come back as the latest, both by Id and by
                // date, even though the one dated 2024-01-01 also exists.
                var ultima = new VersaoDePermissaoPorFuncionalidadeRepository().ConsultaUltimaVersao();
                Assert.Equal(segunda.Id, ultima.Id);
                Assert.Equal(new DateTime(2024, 2, 1), ultima.DataEHora);
            }
        }

        [Fact]
        public void PermissoesDeLocaisSubstituidas()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("LocalDeArmazenagem", 1, 2, 3);
                var repositorio = new PermissaoDeAcessoALocalDeArmazenagemRepository();
                // User 901 starts with access to places 1 and 2.
                repositorio.SalvaPermissoesDoUsuario(901, new[] { 1, 2 }.Select(l => new PermissaoDeAcessoALocalDeArmazenagemBO { IdUsuario = 901, IdLocalDeArmazenagem = l }));
                w.Db.SubmitChanges();
                // Takes the saved permission for place 2, with its Id, so that the next save can
                // pass it back as the one to keep.
                var mantida = repositorio.ListaPermissoesDoUsuario(901).Single(p => p.IdLocalDeArmazenagem == 2);

                // The second list holds the kept permission for place 2 and a new one for place 3.
                // Place 1 is left out and is expected to be removed.
                repositorio.SalvaPermissoesDoUsuario(901, new[] { mantida, new PermissaoDeAcessoALocalDeArmazenagemBO { IdUsuario = 901, IdLocalDeArmazenagem = 3 } });
                w.Db.SubmitChanges();
                // The order is sorted before comparing, so only the set { 2, 3 } matters, not the
                // order the list returns.
                Assert.Equal(new[] { 2, 3 }, repositorio.ListaPermissoesDoUsuario(901).Select(p => p.IdLocalDeArmazenagem).OrderBy(l => l));
            }
        }

        [Fact]
        public void OperadorSalvoEExcluido()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("Fazenda", 4);
                var operador = new OperadorBO { Nome = "Tratorista ZZ", IsAtivo = true, IdFazenda = 4 };
                new OperadorRepository().SalvaOperador(operador);
                w.Db.SubmitChanges();
                var id = w.Db.GetTable<OperadorEntity>().Where(o => o.Nome == "Tratorista ZZ").Select(o => o.Id).Single();
                Assert.True(new OperadorRepository().ConsultaOperador(id).IsAtivo);

                // A list with the unknown id -1 must throw the base Exception. The existing id,
                // passed alone, is then deleted and its lookup returns null.
                Assert.Throws<Exception>(() => new OperadorRepository().ExcluiOperadores(new[] { id, -1 }));
                new OperadorRepository().ExcluiOperadores(new[] { id });
                w.Db.SubmitChanges();
                Assert.Null(new OperadorRepository().ConsultaOperador(id));
            }
        }

        [Fact]
        public void PermissoesDeCentrosDeCustosSubstituidas()
        {
            using (var w = new Work(fixture))
            {
                var repositorio = new PermissaoDeAcessoACentroDeCustosRepository();
                repositorio.SalvaPermissoesDoUsuario(901, new[] { new PermissaoDeAcessoACentroDeCustosBO { IdUsuario = 901, IdCentroDeCustos = 1 } });
                w.Db.SubmitChanges();
                // Saving a list that holds only cost centre 2 replaces centre 1. Single below
                // fails if both rows remain.
                repositorio.SalvaPermissoesDoUsuario(901, new[] { new PermissaoDeAcessoACentroDeCustosBO { IdUsuario = 901, IdCentroDeCustos = 2 } });
                w.Db.SubmitChanges();
                Assert.Equal(2, repositorio.ListaPermissoesDoUsuario(901).Single().IdCentroDeCustos);
            }
        }

        [Fact]
        public void PermissoesDeUnidadesDeNegocioSubstituidas()
        {
            using (var w = new Work(fixture))
            {
                var repositorio = new PermissaoDeAcessoAUnidadeDeNegocioRepository();
                repositorio.SalvaPermissoesDoUsuario(901, new[] { 1, 2 }.Select(u => new PermissaoDeAcessoAUnidadeDeNegocioBO { IdUsuario = 901, IdUnidadeDeNegocio = u }));
                w.Db.SubmitChanges();
                // An empty array is a valid list. It removes every permission the user had.
                repositorio.SalvaPermissoesDoUsuario(901, new PermissaoDeAcessoAUnidadeDeNegocioBO[0]);
                w.Db.SubmitChanges();
                Assert.Empty(repositorio.ListaPermissoesDoUsuario(901));
            }
        }

        [Fact]
        public void ModeloDeEmailPorTipoEEmpresa()
        {
            using (var w = new Work(fixture))
            {
                new ModeloDeEmailRepository().Salva(new ModeloDeEmailBO { Tipo = "Cobranca", IdEmpresa = 901, Assunto = "Boleto ZZ", Texto = "Segue" });
                // Two templates exist for company 901 with different types, so the lookup must
                // match on both type and company to return "Boleto ZZ".
                new ModeloDeEmailRepository().Salva(new ModeloDeEmailBO { Tipo = "Recibo", IdEmpresa = 901, Assunto = "Recibo ZZ" });
                w.Db.SubmitChanges();
                Assert.Equal("Boleto ZZ", new ModeloDeEmailRepository().Consulta("Cobranca", 901).Assunto);
                // Saving a template with an Id that has no row must throw the base Exception
                // rather than insert one.
                Assert.Throws<Exception>(() => new ModeloDeEmailRepository().Salva(new ModeloDeEmailBO { Id = 999999 }));
            }
        }

        [Fact]
        public void PermissoesDeContasCorrentesSubstituidas()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("ContaCorrente", 1, 2);
                var repositorio = new PermissaoDeAcessoAContaCorrenteRepository();
                repositorio.SalvaPermissoesDoUsuario(901, new[] { 1, 2 }.Select(c => new PermissaoDeAcessoAContaCorrenteBO { IdUsuario = 901, IdContaCorrente = c }));
                w.Db.SubmitChanges();
                var mantida = repositorio.ListaPermissoesDoUsuario(901).Single(p => p.IdContaCorrente == 1);
                // Only the existing permission for account 1 is passed back. It must survive with
                // the same Id, and the one for account 2 must be dropped.
                repositorio.SalvaPermissoesDoUsuario(901, new[] { mantida });
                w.Db.SubmitChanges();
                Assert.Equal(mantida.Id, repositorio.ListaPermissoesDoUsuario(901).Single().Id);
            }
        }

        [Fact]
        public void PreferenciasDoUsuarioAtualizadasNoCache()
        {
            using (var w = new Work(fixture))
            {
                CacheProvider.RemoveCache(w.Db.Connection.Database);
                try
                {
                    var repositorio = new PreferenciaDeUsuarioRepository();
                    // "Tema" is saved once on its own, then again in the batch with a new value.
                    // The stored value must end as "Escuro".
                    repositorio.SalvaPreferencia(new PreferenciaDeUsuarioDTO { IdUsuario = 901, NomeDaVariavel = "Tema", ValorDaVariavel = "Claro" });
                    // The batch holds two preferences for user 901, and 901 is also passed as the
                    // separate second argument.
                    repositorio.SalvaPreferencias(new[] { new PreferenciaDeUsuarioDTO { IdUsuario = 901, NomeDaVariavel = "Tema", ValorDaVariavel = "Escuro" }, new PreferenciaDeUsuarioDTO { IdUsuario = 901, NomeDaVariavel = "Safra", ValorDaVariavel = "2024" } }.ToList(), 901);

                    Assert.Equal("Escuro", new PreferenciaDeUsuarioRepository().ConsultaPreferencia(901, "Tema").ValorDaVariavel);
                    // Two rows ("Tema" and "Safra"), not three, show that the second save of
                    // "Tema" updated the row found by user and name. No SubmitChanges runs before
                    // these reads.
                    Assert.Equal(2, w.Db.GetTable<PreferenciaDeUsuarioEntity>().Count(p => p.IdUsuario == 901));
                    // A different user (902) with the same variable name gets null, so the lookup
                    // keys on the user as well as the name.
                    Assert.Null(new PreferenciaDeUsuarioRepository().ConsultaPreferencia(902, "Tema"));
                }
                finally
                {
                    CacheProvider.RemoveCache(w.Db.Connection.Database);
                }
            }
        }

        [Fact]
        public void PermissoesDaEmpresaEDoUsuario()
        {
            using (var w = new Work(fixture))
            {
                var repositorio = new PermissaoDeAcessoAEmpresaRepository();
                // Company 901 first grants access to users 1 and 2.
                repositorio.SalvaPermissoesDaEmpresa(901, new[] { 1, 2 }.Select(u => new PermissaoDeAcessoAEmpresaBO { IdEmpresa = 901, IdUsuario = u }));
                w.Db.SubmitChanges();
                // Replacing user 2's list with company 902 alone must also remove user 2's row
                // under company 901. The company-side list below then holds only user 1.
                repositorio.SalvaPermissoesDoUsuario(2, new[] { new PermissaoDeAcessoAEmpresaBO { IdEmpresa = 902, IdUsuario = 2 } });
                w.Db.SubmitChanges();

                Assert.Equal(new[] { 1 }, repositorio.ListaPermissoesDaEmpresa(901).Select(p => p.IdUsuario));
                Assert.Equal(new[] { 902 }, repositorio.ListaPermissoesDoUsuario(2).Select(p => p.IdEmpresa));
            }
        }

        [Fact]
        public void ModeloDeDocumentoPorTipoENomeNoCache()
        {
            using (var w = new Work(fixture))
            {
                CacheProvider.RemoveCache(w.Db.Connection.Database);
                try
                {
                    var modelo = new ModeloDeDocumentoDTO { TipoDeDocumento = "Recibo", Nome = "ZZ Padrão", Texto = "Recebi de {cliente}" };
                    new ModeloDeDocumentoRepository().SalvaModelo(modelo);
                    // No SubmitChanges runs here. The template must be found by its type and name,
                    // with the Id the save set on the DTO.
                    Assert.Equal(modelo.Id, new ModeloDeDocumentoRepository().ConsultaModelo("Recibo", "ZZ Padrão").Id);
                    // The placeholder text "{cliente}" must come back exactly as it was stored.
                    Assert.Equal("Recebi de {cliente}", new ModeloDeDocumentoRepository().Consulta(modelo.Id).Texto);
                    // Deleting the unknown id -1 must throw the base Exception.
                    Assert.Throws<Exception>(() => new ModeloDeDocumentoRepository().ExcluiModelo(-1));
                }
                finally
                {
                    CacheProvider.RemoveCache(w.Db.Connection.Database);
                }
            }
        }
    }
}
