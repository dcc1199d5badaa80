/*
 * Reads every row of the Empresa table from a local MySQL database into a DataSet and writes each
 * row's id and nome to the debug output; it returns nothing.
 */
using Domain.interfaces;
using System;
using System.Diagnostics;
using MySql.Data.MySqlClient;
using System.Data;

namespace DataAccess.Repository
{
    public class EmpresaTesteRepository
    {
        public void Consulta()
        {
            DataSet dsTeste = new DataSet();

            using (MySqlConnection connection = new MySqlConnection("server=localhost;database=Teste;uid=root;pwd=YOUR_PASSWORD"))
            {
                connection.Open();

                // Throws if Open left the connection in any state other than Open.
                if (connection.State != ConnectionState.Open)
                    throw new Exception("Erro ao abrir conexão!");

                using (MySqlDataAdapter adapter = new MySqlDataAdapter("SELECT * FROM Empresa", connection))
                {
                    // Fill stores the rows in a DataSet table named Empresa, so the loop below can
                    // read them after the connection has been disposed.
                    adapter.Fill(dsTeste, "Empresa");
                }
            }

            foreach(DataRow dr in dsTeste.Tables["Empresa"].Rows)
            {
                  // These casts expect id as Int32 and nome as string, so a DBNull nome throws
                  // InvalidCastException.
                  int id = (Int32) dr["id"];
                  string nome = (string) dr["nome"];

                  Debug.WriteLine($"{id} - {nome}");
            }

        }
    }
}
