// Stand-in for SQL Server Compact's SqlCeDataReader (System.Data.SqlServerCe), which has no build
// for this platform. The work is handed on to Mono.Data.Sqlite.

#region usings

using System;
using Mono.Data.Sqlite;

#endregion

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// Reads the rows of a query forward only.
    /// </summary>
    public sealed class SqlCeDataReader : IDisposable
    {
        private readonly SqliteDataReader reader;

        internal SqlCeDataReader(SqliteDataReader reader)
        {
            this.reader = reader;
        }

        public bool Read()
        {
            return reader.Read();
        }

        /// <summary>
        /// The column's value as its declared type gives it: bit -> bool, int -> int,
        /// DateTime -> DateTime, nvarchar -> string, NULL -> DBNull. An "int IDENTITY" column is
        /// an INTEGER key in SQLite, read as long; it is handed back as int, as SQL Server Compact
        /// does.
        /// </summary>
        public object this[string name]
        {
            get
            {
                object value = reader[name];
                return (value is long) ? (object)Convert.ToInt32(value) : value;
            }
        }

        public void Close()
        {
            reader.Close();
        }

        public void Dispose()
        {
            reader.Dispose();
        }
    }
}
