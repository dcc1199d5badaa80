/*
 * Exercises the data layer against the test database: the user repository's save, update, lookups
 * and delete, row-version conflicts, the system-parameter repository, the rollback done by Work
 * and the schema updater. Tests that touch rows run inside a Work, whose Dispose undoes its
 * transaction, and repository changes reach the database on w.Db.SubmitChanges. Parameter tests
 * drop the CacheProvider entry of the database before and after, so seeded rows are read and none
 * linger after the rollback.
 */
using System;
using System.Data.Linq;
using System.IO;
using System.Linq;
using DataAccess.Cache;
using DataAccess.Context;
using DataAccess.Entity;
using DataAccess.Reader;
using DataAccess.Repository;
using Domain.Administracao;
using Xunit;

namespace Tests.Core
{
    /// <summary>
    /// Tests in the Database collection share one DatabaseFixture, and xUnit runs them one after
    /// another, not in parallel.
    /// </summary>
    [Collection("Database")]
    public class CoreTests
    {
        private readonly DatabaseFixture fixture;

        public CoreTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void UsuarioRepositorySalvaAtualizaConsultaEExclui()
        {
            using (var w = new Work(fixture))
            {
                var repositorio = new UsuarioRepository();
                var usuario = new UsuarioBO { Nome = "Maria", Email = "maria@fazenda", Ativo = true, IdPerfil = 1, ValorAlcadaCompras = 1500m };
                repositorio.SalvaUsuario(usuario);
                w.Db.SubmitChanges();
                // Id and TimeStamp are filled by the database only once the change is submitted.
                Assert.NotEqual(0, usuario.Id);
                Assert.NotNull(usuario.TimeStamp);

                // the client edits what it loaded: the update writes every field of the BO, the password included
                usuario = repositorio.Consulta(usuario.Id);
                // A copy of the row version before the edit; after the second submit it must
                // differ, showing the update reached the same row.
                var obsoleto = usuario.TimeStamp.ToArray();
                usuario.Email = "maria@sede";
                repositorio.SalvaUsuario(usuario);
                w.Db.SubmitChanges();
                Assert.False(obsoleto.SequenceEqual(usuario.TimeStamp));

                // the password of a new user is the MD5 of its lower-cased name
                Assert.Equal("maria@sede", repositorio.Consulta("MARIA").Email);
                Assert.Equal(usuario.Id, repositorio.ConsultaUsuario("Maria", CryptografyProvider.asMD5("maria")).Id);
                Assert.Null(repositorio.ConsultaUsuario("Maria", CryptografyProvider.asMD5("outra")));
                var admin = repositorio.Consulta("admin");
                // The ids are sorted before comparing, so the check holds whatever order
                // ListaUsuarios returns; the admin row comes with the database, not from this
                // test.
                Assert.Equal(new[] { admin.Id, usuario.Id }, repositorio.ListaUsuarios(new[] { usuario.Id, admin.Id }).Select(u => u.Id).OrderBy(id => id));

                repositorio.ExcluiUsuario(usuario.Id);
                w.Db.SubmitChanges();
                Assert.Null(repositorio.Consulta(usuario.Id));
                // A second delete of the same id throws a plain Exception instead of doing
                // nothing.
                Assert.Equal("Usuário não encontrado!", Assert.Throws<Exception>(() => repositorio.ExcluiUsuario(usuario.Id)).Message);
            }
        }

        [Fact]
        public void UsuarioAlteradoMantemSeuGestor()
        {
            using (var w = new Work(fixture))
            {
                var repositorio = new UsuarioRepository();
                var idGestor = repositorio.Consulta("admin").Id;
                repositorio.SalvaUsuario(new UsuarioBO { Nome = "Joana", Ativo = true, IdPerfil = 1, IdUsuarioGestor = idGestor });
                w.Db.SubmitChanges();

                var usuario = repositorio.Consulta("Joana");
                usuario.Email = "joana@sede";
                repositorio.SalvaUsuario(usuario);
                w.Db.SubmitChanges();
                // Read straight from the table, so the stored gestor id is checked rather than
                // what the repository maps back.
                Assert.Equal(idGestor, w.Db.GetTable<UsuarioEntity>().Where(u => u.Nome == "Joana").Select(u => u.IdUsuarioGestor).Single());
            }
        }

        [Fact]
        public void AtualizacaoComVersaoObsoletaEhRecusada()
        {
            using (var w = new Work(fixture))
            {
                var usuario = w.Seed(new UsuarioEntity { Nome = "Jose", Senha = "x", IdPerfil = 1, Ativo = true });
                var versao = usuario.TimeStamp.ToArray();
                // The raw UPDATE bypasses the DataContext: the row's version in the database moves
                // on while the tracked entity still holds the old one.
                w.Db.ExecuteCommand("UPDATE Usuario SET Email = {0} WHERE Id = {1}", "outro@fazenda", usuario.Id);
                usuario.Email = "jose@fazenda";
                // Submitting the edit then finds the stored version different, and LINQ to SQL
                // throws a ChangeConflictException.
                Assert.Throws<ChangeConflictException>(() => w.Db.SubmitChanges());
                // The failed submit leaves the entity's version as it was.
                Assert.True(versao.SequenceEqual(usuario.TimeStamp));
            }
        }

        [Fact]
        public void ParametroDeSistemaRepositoryLeParametrosPeloTipo()
        {
            using (var w = new Work(fixture))
            {
                w.Seed(new ParametroDeSistemaEntity { Nome = "DIAS_DE_CARENCIA", Valor = "15" });
                w.Seed(new ParametroDeSistemaEntity { Nome = "IDS_GRUPOS", Valor = "3,x,7" });
                // Dropping the cache makes the repository read the two rows just seeded instead of
                // a cache loaded before them.
                CacheProvider.RemoveCache(WorkingUnit.DatabaseName);
                var repositorio = new ParametroDeSistemaRepository();

                Assert.Equal(15, repositorio.ValorDeParametroAsInt("DIAS_DE_CARENCIA"));
                // Entries that are not numbers are skipped: 3,x,7 gives 3 and 7.
                Assert.Equal(new[] { 3, 7 }, repositorio.ValorDeParametroAsIntList("IDS_GRUPOS"));
                // A missing parameter gives 0 as an int and null as a list.
                Assert.Equal(0, repositorio.ValorDeParametroAsInt("NAO_EXISTE"));
                Assert.Null(repositorio.ValorDeParametroAsIntList("NAO_EXISTE"));
                CacheProvider.RemoveCache(WorkingUnit.DatabaseName);
            }
        }

        [Fact]
        public void ParametroDeSistemaRepositoryAtualizaOParametroEmTodasAsConsultas()
        {
            using (var w = new Work(fixture))
            {
                // The supplier and the account are seeded so the IR settings saved below can point
                // to them.
                var fornecedor = w.Seed(new ClienteFornecedorEntity { Nome = "ZZ Fornecedor", IsFornecedor = true, Ativo = true });
                w.Seed(new ContaContabilEntity { CodigoReduzido = 2101, Classificacao = "H8.2101", SequenciaClassificacao = "H8.2101", Nome = "IR retido", Grau = 99, Natureza = "CREDORA", Ativa = true });
                CacheProvider.RemoveCache(WorkingUnit.DatabaseName);
                try
                {
                    var repositorio = new ParametroDeSistemaRepository();
                    repositorio.AtualizaParametro("DIA_VENCIMENTO_IR_RETIDO", "25");
                    w.Db.SubmitChanges();
                    Assert.Equal("25", repositorio.ListaParametros().Single(p => p.Nome == "DIA_VENCIMENTO_IR_RETIDO").Valor);
                    Assert.Equal("25", new ParametroDeSistemaReader().ListaParametros().Single(p => p.Nome == "DIA_VENCIMENTO_IR_RETIDO").Valor);

                    var parametros = repositorio.ConsultaParametrosDasRetencoesDeImpostos();
                    parametros.ParametroIR.CodigoReduzidoDaConta = 2101;
                    parametros.ParametroIR.DiaDeVencimento = 20;
                    parametros.ParametroIR.IdFornecedor = fornecedor.Id;
                    repositorio.SalvaParametrosDasRetencoesDeImpostos(parametros);
                    var ir = repositorio.ConsultaParametrosDasRetencoesDeImpostos().ParametroIR;
                    // The supplier's name is filled from its id when the settings are read back.
                    Assert.Equal((2101, 20, fornecedor.Id, "ZZ Fornecedor"), (ir.CodigoReduzidoDaConta, ir.DiaDeVencimento, ir.IdFornecedor, ir.NomeDoFornecedor));
                }
                finally
                {
                    CacheProvider.RemoveCache(WorkingUnit.DatabaseName);
                }
            }
        }

        [Fact]
        public void TransacaoDesfeitaNaoDeixaNada()
        {
            // This Work is disposed without committing; the next one does not see the row, so
            // Dispose rolls the transaction back.
            using (var w = new Work(fixture))
                w.Seed(new ParametroDeSistemaEntity { Nome = "DESFEITO", Valor = "1" });
            using (var w = new Work(fixture))
                Assert.False(w.Db.GetTable<ParametroDeSistemaEntity>().Any(p => p.Nome == "DESFEITO"));
        }

        [Fact]
        public void SchemaUpdaterExecutaCadaScriptUmaVezEGuardaAVersao()
        {
            var scripts = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "scripts");
            // Latest version among the shipped scripts: names without extension, ordinal sort,
            // last one, with the six letters of UPDATE cut off, so UPDATE1.00.01.0001 gives
            // 1.00.01.0001.
            var ultima = Directory.GetFiles(scripts, "UPDATE*.sql").Select(Path.GetFileNameWithoutExtension).OrderBy(n => n, StringComparer.Ordinal).Last().Substring(6);
            var script = Path.Combine(scripts, "UPDATE1.00.01.0001.sql");
            // The script is two batches split by GO lines: it creates a table and inserts one row.
            File.WriteAllText(script, "CREATE TABLE TesteDeVersao (Id INT IDENTITY(1,1) PRIMARY KEY, Nome NVARCHAR(50))\r\nGO\r\n" +
                                      "INSERT INTO TesteDeVersao (Nome) VALUES ('um')\r\nGO\r\n");
            try
            {
                Assert.Equal(ultima, versao());
                AppDataContext.CheckSchemas();
                // Run twice; the single row counted below shows the new script ran only once.
                AppDataContext.CheckSchemas();
                Assert.Equal("1.00.01.0001", versao());
                WorkingUnit.InitWithoutSession(DatabaseFixture.Banco);
                Assert.Equal(1, WorkingUnit.GetDb().ExecuteQuery<int>("SELECT COUNT(*) FROM TesteDeVersao").Single());
                Assert.Equal(1, WorkingUnit.GetDb().GetTable<UsuarioEntity>().Count(u => u.Nome == "admin"));
            }
            finally
            {
                WorkingUnit.FinalizeWork();
                // The script is deleted so later runs do not pick it up.
                File.Delete(script);
            }
        }

        /// <summary>
        /// Reads CONTROLE_DE_VERSAO through a unit of work of its own, finalized even when the read
        /// fails.
        /// </summary>
        private static string versao()
        {
            try
            {
                WorkingUnit.InitWithoutSession(DatabaseFixture.Banco);
                return WorkingUnit.GetDb().GetTable<ParametroDeSistemaEntity>().Single(p => p.Nome == "CONTROLE_DE_VERSAO").Valor;
            }
            finally
            {
                WorkingUnit.FinalizeWork();
            }
        }
    }
}
