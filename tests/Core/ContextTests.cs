/*
 * Checks that reading a configuration file in the older layout fills in the settings it lacks,
 * writes the completed file back, and restores the shared file afterwards.
 */
using System.IO;
using DataAccess.Context;
using Xunit;

namespace Tests.Core
{
    [Collection("Database")]
    public class ContextTests
    {
        private readonly DatabaseFixture fixture;

        public ContextTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void LeConfiguracaoAntigaECompletaOQueFalta()
        {
            // The file is shared through DatabaseFixture, so its content is kept here and put back
            // in the finally block even when an assertion fails.
            var original = File.ReadAllText(DatabaseFixture.Configuracao);
            try
            {
                File.WriteAllText(DatabaseFixture.Configuracao, @"<?xml version=""1.0"" encoding=""utf-8""?>
<GerenteRural>
  <DB_Host value="" servidor "" /><DB_Instance value=""SQL"" /><DB_User_ID value=""sa"" /><DB_Password value="""" />
  <DB_Trusted_Connection value=""false"" /><DB_Name value=""fazenda"" />
</GerenteRural>");
                var parametros = new ContextParametersService().Read();

                // The host comes back trimmed of the spaces around it in the file.
                Assert.Equal("servidor", parametros.Host);
                Assert.Equal(new[] { "FAZENDA" }, parametros.DatabaseNames);
                Assert.True(parametros.AtualizacaoAutomaticaDeVersao);
                Assert.Equal(0, parametros.PortaDoServidorWeb);
                // Read saved the file again, adding the entries the old layout lacked.
                var salvo = File.ReadAllText(DatabaseFixture.Configuracao);
                Assert.Contains("<DB_Names>", salvo);
                Assert.Contains("AtualizacaoAutomaticaDeVersao", salvo);
            }
            finally
            {
                File.WriteAllText(DatabaseFixture.Configuracao, original);
            }
        }
    }
}
