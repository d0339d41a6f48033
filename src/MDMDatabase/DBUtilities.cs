#region usings

using System;
using System.IO;
using System.Data.SqlServerCe;

#endregion

namespace AlveRex.MDMDatabase
{
    /// <summary>
    /// Creates, checks and wipes the database file that holds every table.
    /// </summary>
    public static class DBUtilities
    {
        /// <summary>
        /// The database file, beside the program. The CodeBase is taken as a local path; it names
        /// the program's own folder even when the assembly runs from a shadow copy.
        /// </summary>
        public static readonly string DATABASE_PATH = Path.Combine(
            Path.GetDirectoryName(new Uri(typeof(DBUtilities).Assembly.GetName().CodeBase).LocalPath), "TalsaRio.sdf");

        internal static readonly string CONNECTION_STRING = "Data Source=" + DATABASE_PATH;

        private const string TABLE_QUERY = "SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = @name";

        /// <summary>
        /// The protocol version stored in the account. The database is verified first, so this
        /// also works before anything else has touched it; a new account row holds "1.0".
        /// </summary>
        public static string getProtocolVersion()
        {
            verifyDatabase();

            Account account = new Account();
            account.Load();
            string protocolVersion = account.ProtocolVersion;
            account.Dispose();
            return protocolVersion;
        }

        /// <summary>
        /// Creates the database file when it is missing, and every table that is missing from it.
        /// Existing tables and rows are left as they are.
        /// </summary>
        public static void verifyDatabase()
        {
            if (!File.Exists(DATABASE_PATH))
            {
                new SqlCeEngine(CONNECTION_STRING).CreateDatabase();
            }

            using (SqlCeConnection conn = new SqlCeConnection(CONNECTION_STRING))
            {
                conn.Open();
                createTable(conn, "Account", Account.CREATE_QUERY);
                createTable(conn, "CommandString", CommandString.CREATE_QUERY);
                createTable(conn, "CommandFile", CommandFile.CREATE_QUERY);
                createTable(conn, "Policy", Policy.CREATE_QUERY);
            }
        }

        /// <summary>
        /// Runs createQuery unless the table already exists.
        /// </summary>
        private static void createTable(SqlCeConnection conn, string tableName, string createQuery)
        {
            SqlCeCommand cmd = conn.CreateCommand();
            cmd.CommandText = TABLE_QUERY;
            cmd.Parameters.AddWithValue("@name", tableName);
            SqlCeDataReader reader = cmd.ExecuteReader();
            bool exists = reader.Read();
            reader.Close();
            reader.Dispose();
            cmd.Dispose();

            if (!exists)
            {
                cmd = conn.CreateCommand();
                cmd.CommandText = createQuery;
                cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Resets every table: all rows are lost, and Account and Policy hold one row of defaults.
        /// The tables must exist (verifyDatabase).
        /// </summary>
        public static void wipeDatabases()
        {
            Account account = new Account();
            account.Reset();
            account.Dispose();

            CommandString commandString = new CommandString();
            commandString.Reset();
            commandString.Dispose();

            new CommandFile().Reset();

            Policy policy = new Policy();
            policy.Reset();
            policy.Dispose();
        }
    }
}
