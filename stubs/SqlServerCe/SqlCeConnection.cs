// Stand-in for SQL Server Compact's SqlCeConnection (System.Data.SqlServerCe), which has no build
// for this platform. The work is handed on to Mono.Data.Sqlite.

#region usings

using System;
using Mono.Data.Sqlite;

#endregion

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// A connection to the database file named by "Data Source=path".
    /// </summary>
    public sealed class SqlCeConnection : IDisposable
    {
        private readonly SqliteConnection connection;

        public SqlCeConnection(string connectionString)
        {
            connection = new SqliteConnection(connectionString);
        }

        public void Open()
        {
            connection.Open();
        }

        public SqlCeCommand CreateCommand()
        {
            return new SqlCeCommand(connection.CreateCommand());
        }

        public void Dispose()
        {
            connection.Dispose();
        }
    }
}
