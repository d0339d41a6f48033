// Stand-in for SQL Server Compact's SqlCeEngine (System.Data.SqlServerCe), which has no build for
// this platform. The work is handed on to Mono.Data.Sqlite.

#region usings

using Mono.Data.Sqlite;

#endregion

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// Creates the database file named by "Data Source=path".
    /// </summary>
    public sealed class SqlCeEngine
    {
        private readonly string connectionString;

        public SqlCeEngine(string connectionString)
        {
            this.connectionString = connectionString;
        }

        /// <summary>
        /// SQLite creates the file when a connection to it is first opened.
        /// </summary>
        public void CreateDatabase()
        {
            using (SqliteConnection connection = new SqliteConnection(connectionString))
            {
                connection.Open();
            }
        }
    }
}
