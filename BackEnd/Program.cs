/*
 * Starts the web server. It updates the database schemas when the parameters ask for it and reads
 * the saved sessions. It then runs the server until Ctrl+C or process exit stops it, and saves the
 * sessions afterwards.
 */
using System;
using DataAccess.Context;

namespace BackEnd
{
    public static class Program
    {
        public static void Main()
        {
            var parametros = AppDataContext.Parameters;
            if (parametros.AtualizacaoAutomaticaDeVersao)
                AppDataContext.CheckSchemas();
            SessionController.ReadSessions();

            var servidor = new Servidor(parametros.PortaDoServidorWeb);
            // Setting e.Cancel keeps Ctrl+C from ending the process at once, so the server is
            // asked to stop instead.
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; servidor.Para(); };
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => servidor.Para();
            LoggerWriter.Write($"Servidor ouvindo em {servidor.Endereco}");
            Console.WriteLine($"GerenteRural: servidor ouvindo em {servidor.Endereco}");
            servidor.Executa();
            SessionController.SaveSessions();
        }
    }
}
