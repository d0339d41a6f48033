/*
 * Stores a list of command strings in a SQL Server CE table named CommandString, each row with an
 * identity ID. Load reads all rows into two parallel arrays, Command and CommandStringID, where
 * the same index pairs a string with its ID. Insert and Delete change the table directly and do
 * not touch those arrays, so Load must run again to see the change. Reset drops and recreates the
 * table empty.
 */
#region usings

using System.Collections.Generic;
using System.Data.SqlServerCe;
using AlveRex.LogUtilities;

#endregion

namespace AlveRex.MDMDatabase
{
    public class CommandString : BaseDBClass
    {
        /// <summary>
        /// Width of the Command column, kept as a string for concatenation into CREATE_QUERY. The
        /// column holds at most 50 characters, and changing this affects only tables created
        /// afterwards.
        /// </summary>
        private const string CommandSize = "50";

        public const string CREATE_QUERY = "CREATE TABLE CommandString " +
                                           "(CommandStringID int IDENTITY, " +
                                           "Command nvarchar(" + CommandSize + "))";

        private const string INSERT_QUERY = "INSERT INTO CommandString " +
                        "(Command) VALUES (@Command)";

        private const string DROP_QUERY = "DROP TABLE CommandString";

        private const string DELETE_QUERY = "DELETE FROM CommandString " +
                        "WHERE CommandStringID = @CommandStringID";

        /// <summary>
        /// Indexes line up with _commandStrings; both are null before any Load and after a Load
        /// that found no rows.
        /// </summary>
        private int[] _commandStringID;

        private string[] _commandStrings;

        public int[] CommandStringID
        {
            get { return _commandStringID; }
            set { _commandStringID = value; }
        }

        public string[] Command
        {
            get { return _commandStrings; }
            set { _commandStrings = value; }
        }

        public CommandString()
        {
        }

        /// <summary>
        /// Reads every row into the two arrays in the same order, so the index pairing holds. On an
        /// empty table both arrays are null.
        /// </summary>
        public void Load()
        {
            SqlCeCommand cmd = Conn.CreateCommand();
            cmd.CommandText = "SELECT * FROM CommandString";
            SqlCeDataReader reader = cmd.ExecuteReader();

            List<string> commandStrings = new List<string>();
            List<int> commandStringIds = new List<int>();

            while (reader.Read())
            {
                string commandString = (string)reader["Command"];
                int commandStringID = (int)reader["CommandStringID"];
                commandStrings.Add(commandString);
                commandStringIds.Add(commandStringID);
            }

            if (commandStrings.Count == 0)
            {
                AlveRex.LogUtilities.Logging.logString("No data: CommandString");
                Command = null;
                CommandStringID = null;
            }
            else
            {
                Command      = commandStrings.ToArray();
                CommandStringID = commandStringIds.ToArray();
            }

            reader.Close();
            reader.Dispose();
            cmd.Dispose();
            commandStrings.Clear();
            commandStringIds.Clear();
            reader = null;
            cmd = null;
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Leaves the table without rows and does not clear the arrays, which keep the last loaded
        /// values until Load runs again.
        /// </summary>
        public void Reset()
        {
            SqlCeCommand cmd = Conn.CreateCommand();
            cmd.CommandText = DROP_QUERY;
            ExecuteCommand(cmd);
            cmd.CommandText = CREATE_QUERY;
            ExecuteCommand(cmd);
            cmd.Dispose();
            cmd = null;
        }

        /// <summary>
        /// The new row's ID comes from the identity column and is not returned here; call Load
        /// again to learn it before calling Delete.
        /// </summary>
        public void Insert(string commandString)
        {
            SqlCeCommand cmd = Conn.CreateCommand();
            cmd.CommandText = INSERT_QUERY;
            cmd.Parameters.AddWithValue("@Command", commandString);
            ExecuteCommand(cmd);
            cmd.Dispose();
            cmd = null;
        }

        /// <summary>
        /// Matches on an identity value as found in CommandStringID; an ID with no row deletes
        /// nothing.
        /// </summary>
        public void Delete(int id)
        {
            SqlCeCommand cmd = Conn.CreateCommand();
            cmd.CommandText = DELETE_QUERY;
            cmd.Parameters.AddWithValue("@CommandStringID", id);
            ExecuteCommand(cmd);
            cmd.Dispose();
            cmd = null;
        }
    }
}
