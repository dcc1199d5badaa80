/*
 * Appends timestamped lines to a log file in the application's base directory, ignoring any write
 * failure.
 */
using System;
using System.IO;
using System.Text;

namespace DataAccess.Context
{
    public class LoggerWriter
    {
        /// <summary>
        /// Creates the file at the given path if none exists; Write uses its own fixed path, not
        /// this one.
        /// </summary>
        public static void Init(string path)
        {
            FileInfo f1 = new FileInfo(path);
            if (!f1.Exists)
                f1.Create();
        }

        public static void Write(string message)
        {
            try
            {
                string path = AppDomain.CurrentDomain.BaseDirectory + "gerenteRural.log";
                StreamWriter writer = new StreamWriter(path, true, Encoding.UTF8);
                writer.WriteLine(DateTime.Now.ToString() + ": " + message);
                writer.Close();
            }catch
            { }
        }
    }
}
