/*
 * Creates LINQ to SQL DataContext instances from connection parameters read through
 * ContextParametersService. The connection string is built on first use and cached in a static
 * field. The constructor is private, so CriaDataContext is the only way to get an instance.
 */
using System.Data.SqlClient;
using System.Data.Linq;

namespace DataAccess.Context
{
    public class SystemDataContext : DataContext
    {
        private static string connectionString;

        public static SystemDataContext CriaDataContext()
        {
            // Built once and reused for the process lifetime, so later parameter changes are not
            // picked up.
            if (connectionString == null) montaConnectionString();
            return new SystemDataContext(connectionString);
        }

        private static void montaConnectionString()
        {
            var contextParametersService = new ContextParametersService();
            var pars = contextParametersService.Read();
            var host = pars.Host;
            var instance = pars.Instance;
            var userId = pars.UserId;
            var password = pars.Password;
            var trusted = pars.TrustedConnection;

            connectionString = "";
            // For example, host "srv" and instance "SQL" give "Data Source=srv\SQL;". User ID and
            // Password are left out when empty, and Integrated Security takes the text form of
            // TrustedConnection.
            connectionString += "Data Source=" + host + "\\" + instance + ";";
            connectionString += userId.Length > 0 ? "User ID=" + userId + ";" : "";
            connectionString += password.Length > 0 ? "Password=" + password + ";" : "";
            connectionString += "Integrated Security=" + trusted;
        }

        private SystemDataContext(string connection) : base(connection)
        {
        }
    }
}
