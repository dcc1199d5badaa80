/*
 * Runs one SQL command against a MySQL server in its own transaction and returns the affected row
 * count.
 */
using MySql.Data.MySqlClient;
using System;

namespace DataAccess.Context
{
    public class MySqlUtil
    {
        public int ExecuteNonQuery(string server, int port,string database, string uid, string pwd, string comandText)
        {
            MySqlConnection cnn = null;
            MySqlTransaction transaction = null;
            try
            {
                string strCnn = $"server={server}; port={port}; database={database}; uid={uid}; pwd={pwd}";
                cnn = new MySqlConnection(strCnn);
                cnn.Open();

                if (cnn.State != System.Data.ConnectionState.Open)
                    throw new Exception("Erro ao abrir conexão MySql!");

                // The transaction is committed only after ExecuteNonQuery succeeds.
                transaction = cnn.BeginTransaction();
                MySqlCommand cmd = new MySqlCommand(comandText, cnn, transaction);
                int retorno = cmd.ExecuteNonQuery();
                transaction.Commit();
                cmd.Dispose();
                cnn.Close();

                return retorno;
            }
            catch(Exception e)
            {
                // On failure, the inner exception's message is logged when there is one. Rollback
                // and close are then attempted, with any error from them ignored, and the original
                // exception is rethrown.
                try
                {
                    LoggerWriter.Write("Falha no retorno frotas - " +(e.InnerException == null ? e.Message : e.InnerException.Message));
                    transaction.Rollback();
                    cnn.Close();
                }
                catch
                {
                }
                throw;
            }
        }
    }
}
