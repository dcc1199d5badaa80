using System;
using System.IO;
using DataAccess.Context;
using DataAccess.Repository;
using DataTransfer.DTO;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Brings the database up once for every test: settings pointing at the SQL Server stand-in (started by
    /// stubs/SqlServer/start.sh), the schema applied by SchemaUpdater, and a session of the initial user.
    /// </summary>
    public class DatabaseFixture
    {
        /// <summary>The tests' database: TESTE, or the one TEST_DB names (so that several runs can share the stand-in).</summary>
        public static readonly string Banco = (Environment.GetEnvironmentVariable("TEST_DB") ?? "TESTE").ToUpper();
        public const string Usuario = "admin";

        public DatabaseFixture()
        {
            // The configuration is rewritten before the schema check and the work below begin.
            EscreveConfiguracao(Banco);
            AppDataContext.CheckSchemas();
            try
            {
                WorkingUnit.InitWithoutSession(Banco);
                // The initial user is looked up with the MD5 of its own name as the password.
                var usuario = new UsuarioRepository().ConsultaUsuario(Usuario, CryptografyProvider.asMD5(Usuario));
                SessionId = SessionController.CreateSession(Banco, usuario, new CredenciaisDeUsuario { NomeDoComputadorCliente = "teste" }).SessionId;
            }
            finally
            {
                // The finally block finalizes the work even when the look-up or session creation
                // throws, and the session id stays valid for the tests afterwards.
                WorkingUnit.FinalizeWork();
            }
        }

        public string SessionId { get; }

        public static string Configuracao => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GerenteRural.xml");

        /// <summary>GerenteRural.xml beside the tests (BackEnd's, copied by the build), for the tests' database and port, and the
        /// stand-in's port that TDS_PORT names (as stubs/SqlServer/start.sh reads it).</summary>
        public static void EscreveConfiguracao(string banco, int porta = 18080)
        {
            // Each Replace matches only the exact quoted value. Because the file is overwritten in
            // place, a later run in the same folder finds nothing to replace and keeps the earlier
            // values.
            var xml = File.ReadAllText(Configuracao).Replace("\"GERENTERURAL\"", $"\"{banco}\"").Replace("\"8080\"", $"\"{porta}\"")
                .Replace(",14330\"", $",{Environment.GetEnvironmentVariable("TDS_PORT") ?? "14330"}\"");
            File.WriteAllText(Configuracao, xml);
        }
    }

    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture>
    {
    }

    /// <summary>One unit of work of the fixture's session: what a test seeds and does is rolled back at the end.</summary>
    public sealed class Work : IDisposable
    {
        public Work(DatabaseFixture fixture)
        {
            WorkingUnit.Init(fixture.SessionId);
        }

        public AppDataContext Db => WorkingUnit.GetDb();

        public T Seed<T>(T entity) where T : class
        {
            Db.GetTable<T>().InsertOnSubmit(entity);
            // The row is submitted at once so that its generated key is set on the returned
            // entity.
            Db.SubmitChanges();
            return entity;
        }

        public void Dispose()
        {
            // The rollback comes first, so nothing a test seeded outlives the work.
            WorkingUnit.RollbackTransaction();
            WorkingUnit.FinalizeWork();
        }
    }
}
