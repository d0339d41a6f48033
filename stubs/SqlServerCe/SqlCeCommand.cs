// Stand-in for SQL Server Compact's SqlCeCommand and SqlCeParameterCollection
// (System.Data.SqlServerCe), which have no build for this platform. The work is handed on to
// Mono.Data.Sqlite.

#region usings

using System;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

#endregion

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// A SQL statement run on the connection that created it. The SQL Server Compact text is
    /// rewritten for SQLite where the two differ, see CommandText.
    /// </summary>
    public sealed class SqlCeCommand : IDisposable
    {
        private static readonly Regex IDENTITY = new Regex(@"\bint\s+IDENTITY\b", RegexOptions.IgnoreCase);

        private const string INFORMATION_SCHEMA_TABLES = "INFORMATION_SCHEMA.TABLES";

        private const string SQLITE_TABLES = "(SELECT name AS TABLE_NAME FROM sqlite_master WHERE type = 'table')";

        private readonly SqliteCommand command;

        private readonly SqlCeParameterCollection parameters;

        internal SqlCeCommand(SqliteCommand command)
        {
            this.command = command;
            parameters = new SqlCeParameterCollection(command.Parameters);
        }

        /// <summary>
        /// "int IDENTITY" becomes an autoincrementing INTEGER PRIMARY KEY, so the first row gets 1
        /// and a dropped and recreated table starts again at 1; INFORMATION_SCHEMA.TABLES becomes
        /// the list of tables in sqlite_master, with the column TABLE_NAME.
        /// </summary>
        public string CommandText
        {
            get { return command.CommandText; }
            set
            {
                string text = IDENTITY.Replace(value, "INTEGER PRIMARY KEY AUTOINCREMENT");
                command.CommandText = text.Replace(INFORMATION_SCHEMA_TABLES, SQLITE_TABLES);
            }
        }

        public SqlCeParameterCollection Parameters
        {
            get { return parameters; }
        }

        public void Prepare()
        {
            command.Prepare();
        }

        public SqlCeDataReader ExecuteReader()
        {
            return new SqlCeDataReader(command.ExecuteReader());
        }

        public int ExecuteNonQuery()
        {
            return command.ExecuteNonQuery();
        }

        public void Dispose()
        {
            command.Dispose();
        }
    }

    /// <summary>
    /// The parameters of one command, named as in the SQL text (e.g. "@username").
    /// </summary>
    public sealed class SqlCeParameterCollection
    {
        private readonly SqliteParameterCollection parameters;

        internal SqlCeParameterCollection(SqliteParameterCollection parameters)
        {
            this.parameters = parameters;
        }

        /// <summary>
        /// The type is taken from the value: bool, int, DateTime and string are stored so that the
        /// reader gives them back as the same types.
        /// </summary>
        public void AddWithValue(string parameterName, object value)
        {
            parameters.AddWithValue(parameterName, value);
        }
    }
}
