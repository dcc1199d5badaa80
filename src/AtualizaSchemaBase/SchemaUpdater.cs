/*
 * Applies SQL upgrade scripts from a "scripts" folder beside the running application to one named
 * database. Execute binds a thread-local context through WorkingUnit and then sorts the folder's
 * files by a zero-padded version key. Each "UP" file whose version is above the value stored in
 * the CONTROLE_DE_VERSAO row of PARAMETRODESISTEMA is split into batches and run one command at a
 * time. The stored version is moved forward after each script, so a later failure leaves earlier
 * upgrades recorded, and FinalizeWork runs even when a script throws.
 */
#region

using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Infra.TypeExtension;

#endregion

namespace DataAccess.Context
{
    public class SchemaUpdater
    {
        private string databaseName;

        public void Execute(string nomeDoBancoDeDados)
        {
            // Set before Init so every log line and wrapped error names the database.
            this.databaseName = nomeDoBancoDeDados;
            try
            {
                WorkingUnit.InitWithoutSession(this.databaseName);
                this.atualizaEsquema();
            }
            finally
            {
                WorkingUnit.FinalizeWork();
            }
        }

        private void atualizaEsquema()
        {
            var scriptsPath = this.getPath() + "scripts" + Path.DirectorySeparatorChar;
            var dir = new DirectoryInfo(scriptsPath);
            var files = new List<FileInfo>(dir.GetFiles());
            // Only names starting with "UPDATE" are padded, so for example 1.9 and 1.10 sort as
            // "01.09" before "01.10". Other names sort by their raw text.
            files = files.OrderBy(c => this.numeroDaVersaoFormatado(c.Name)).ToList();
            // Counts every "UP" file, including those already applied, so the logged number is not
            // the number that will run.
            var scriptsToRun = files.Count(c => c.Name.StartsWith("UP"));
            if (scriptsToRun == 0) return;
            LoggerWriter.Write($"{this.databaseName}: Encontrado {scriptsToRun} scripts de atualização");
            foreach (var file in files)
            {
                if (!file.Name.StartsWith("UP")) continue;
                // Asks the database for its version once per file, so it sees the version written
                // after the previous script.
                if (!this.versaoRecente(file.Name)) continue;
                var sql = this.extraiScript(dir.ToString(), file.Name);
                if (string.IsNullOrEmpty(sql)) continue;
                LoggerWriter.Write(this.databaseName + ": Executando script " + file.Name);
                // Batches are cut where GO is followed by CRLF, in any letter case. Files with
                // LF-only line endings stay as one command.
                var comandos = Regex.Split(sql, "GO\r\n", RegexOptions.IgnoreCase);
                foreach (var comando in comandos)
                {
                    var sqlComando = comando.Trim();
                    if (string.IsNullOrEmpty(sqlComando)) continue;
                    this.executaSql(sqlComando);
                }
                LoggerWriter.Write(this.databaseName + ": Script " + file.Name + " executado com sucesso");
                var versaoFile = this.extraiNumeroDaVersao(file.Name);
                // Stores the dotted text taken from the file name, for example "1.05.02" from
                // "UPDATE1.05.02.sql".
                this.atualizaNumeroDaVersao(versaoFile);
            }
        }

        private void atualizaNumeroDaVersao(string versaoFile)
        {
            var sql = "UPDATE PARAMETRODESISTEMA SET VALOR = {0} WHERE NOME = 'CONTROLE_DE_VERSAO';";
            // The {0} placeholder takes versaoFile from the params array passed to ExecuteCommand.
            this.executaSql(sql, versaoFile);
        }

        private void executaSql(string sql, params object[] parametros)
        {
            try
            {
                WorkingUnit.GetDb().ExecuteCommand(sql, parametros);
            }
            catch (System.Exception e)
            {
                // Rethrows with the database name, the full command text and the innermost
                // exception's message, so the failing batch can be identified.
                throw new System.Exception(this.databaseName + ": Falha ao executar o comando " + sql + "\n" + e.GetBaseException().Message);
            }
        }

        /// <summary>
        /// Compares the file and database versions as integers after removing dots. The database
        /// parts after the first are padded to two digits. Example: file "1.05.02" gives 10502,
        /// database "1.5.1" gives 1, 05, 01 and so 10501, and the script runs. The database value
        /// must have at least three dot-separated parts.
        /// </summary>
        private bool versaoRecente(string fileName)
        {
            var versaoDoSchemaFile = this.extraiNumeroDaVersao(fileName);
            versaoDoSchemaFile = versaoDoSchemaFile.Replace(".", "");
            var versaoDoSchemaBanco = this.consultaNumeroDaVersaoDoEsquema();
            // With no stored version, every script counts as new.
            if (versaoDoSchemaBanco == null) return true;
            var versoes = versaoDoSchemaBanco.Split('.');
            while (versoes[1].Length < 2) versoes[1] = "0" + versoes[1];
            while (versoes[2].Length < 2) versoes[2] = "0" + versoes[2];
            var versaoEsquemaBanco = string.Empty;
            foreach (var versao in versoes) versaoEsquemaBanco += versao;
            return System.Convert.ToInt32(versaoDoSchemaFile) > System.Convert.ToInt32(versaoEsquemaBanco);
        }

        private string consultaNumeroDaVersaoDoEsquema()
        {
            string numeroDaVersao;
            try
            {
                var db = WorkingUnit.GetDb();
                var param = db.GetTable<Entity.ParametroDeSistemaEntity>().Where(p => p.Nome == "CONTROLE_DE_VERSAO").FirstOrDefault();
                if (param == null) return null;
                numeroDaVersao = param.Valor;
            }
            catch
            {
                numeroDaVersao = null;
            }
            return numeroDaVersao;
        }

        private string extraiNumeroDaVersao(string fileName)
        {
            // Skips the six-character "UPDATE" prefix and cuts at the last dot, so
            // "UPDATE1.05.02.sql" yields "1.05.02".
            return fileName.Substring(6, fileName.Length - 6 - (fileName.Length - fileName.LastIndexOf(".", System.StringComparison.Ordinal)));
        }

        private string extraiScript(string dir, string fileName)
        {
            // Read with Encoding.Default, the system code page. The reader is closed in the
            // finally block even if reading throws.
            var reader = new System.IO.StreamReader(System.IO.Path.Combine(dir, fileName), Encoding.Default);
            try
            {
                return reader.ReadToEnd();
            }
            finally
            {
                reader.Close();
            }
        }

        private string numeroDaVersaoFormatado(string fileName)
        {
            // Assumes at least four dot-separated parts after "UPDATE". The parts are padded to
            // widths 2, 2, 3 and 5 so that ordering the strings matches numeric ordering.
            if (!fileName.StartsWith("UPDATE")) return fileName;
            var name = fileName.Replace("UPDATE", "");
            var versoes = name.Split('.');
            var versao = versoes[0].ToInt().Formatted("00");
            versao += "." +  versoes[1].ToInt().Formatted("00");
            versao += "." + versoes[2].ToInt().Formatted("000");
            versao += "." + versoes[3].ToInt().Formatted("00000");
            return versao;
        }

        private string getPath()
        {
            var path = System.AppDomain.CurrentDomain.BaseDirectory;
            // Adds the separator only when it is missing, so "scripts" is never joined directly
            // onto the folder name.
            if (!path.EndsWith(Path.DirectorySeparatorChar.ToString())) path += Path.DirectorySeparatorChar;
            return path;
        }
    }
}
