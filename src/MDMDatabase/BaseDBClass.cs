#region usings

using System;
using System.Data.SqlServerCe;

#endregion

namespace AlveRex.MDMDatabase
{
    /// <summary>
    /// Base of the table classes. Each instance opens its own connection to the database file the
    /// first time Conn is read.
    /// </summary>
    public class BaseDBClass
    {
        /// <summary>
        /// 1970-01-01, the time stored for "never" (e.g. no sync yet).
        /// </summary>
        public static readonly DateTime UNIX_TIMESTAMP = new DateTime(1970, 1, 1);

        private SqlCeConnection conn = null;

        /// <summary>
        /// An open connection to the database file (DBUtilities.DATABASE_PATH).
        /// </summary>
        protected SqlCeConnection Conn
        {
            get
            {
                if (conn == null)
                {
                    conn = new SqlCeConnection(DBUtilities.CONNECTION_STRING);
                    conn.Open();
                }
                return conn;
            }
        }

        /// <summary>
        /// Runs a statement that returns no rows (CREATE, DROP, INSERT, UPDATE, DELETE).
        /// </summary>
        protected void ExecuteCommand(SqlCeCommand cmd)
        {
            cmd.ExecuteNonQuery();
        }
    }
}
