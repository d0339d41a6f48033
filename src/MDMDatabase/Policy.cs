#region usings

using System.Data.SqlServerCe;

#endregion

namespace AlveRex.MDMDatabase
{
    /// <summary>
    /// Single policy record, as the server's PolicySync last sent it. Like Account, every query
    /// reads or writes only the row with policyID = 1.
    /// </summary>
    public class Policy : BaseDBClass
    {
        #region constants

        public const string CREATE_QUERY = "CREATE TABLE Policy " +
                                           "(policyID int IDENTITY, " +
                                           "challengeTimeout int, " +
                                           "audibleAlertsEnabled bit)";

        private const string INSERT_QUERY = "INSERT INTO Policy " +
                "(challengeTimeout, audibleAlertsEnabled) VALUES " +
                "(@challengeTimeout, @audibleAlertsEnabled)";

        private const string UPDATE_QUERY = "UPDATE Policy SET " +
                "challengeTimeout = @challengeTimeout, audibleAlertsEnabled = @audibleAlertsEnabled " +
                "WHERE policyID = 1";

        private const string DROP_QUERY = "DROP TABLE Policy";

        #endregion

        #region data

        private int challengeTimeout = 0;
        private bool audibleAlertsEnabled = false;

        #endregion

        public Policy()
        {
        }

        /// <summary>
        /// loads the data in the Policy table into this object; an empty table gets a row of
        /// defaults
        /// </summary>
        public void Load()
        {
            SqlCeCommand cmd = Conn.CreateCommand();

            cmd.CommandText = "SELECT * FROM Policy WHERE policyID = 1";

            SqlCeDataReader reader = cmd.ExecuteReader();

            if (!reader.Read())
            {
                AlveRex.LogUtilities.Logging.logString("No data: Policy");
                InsertToDB();
            }
            else
            {
                challengeTimeout = (int)reader["challengeTimeout"];
                audibleAlertsEnabled = (bool)reader["audibleAlertsEnabled"];
            }

            reader.Close();
            reader.Dispose();
            reader = null;
            cmd.Dispose();
            cmd = null;
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// updates the Policy table with this data
        /// </summary>
        public void UpdateToDB()
        {
            CommitToDB(UPDATE_QUERY);
        }

        /// <summary>
        /// inserts a row of defaults (no timeout, no audible alerts) and takes them into this object;
        /// assumes that the table is empty
        /// </summary>
        private void InsertToDB()
        {
            challengeTimeout = 0;
            audibleAlertsEnabled = false;
            CommitToDB(INSERT_QUERY);
        }

        private void CommitToDB(string cmdText)
        {
            SqlCeCommand cmd = Conn.CreateCommand();

            cmd.CommandText = cmdText;
            cmd.Parameters.AddWithValue("@challengeTimeout", challengeTimeout);
            cmd.Parameters.AddWithValue("@audibleAlertsEnabled", audibleAlertsEnabled);

            ExecuteCommand(cmd);
            cmd.Dispose();
            cmd = null;
        }

        /// <summary>
        /// drops and recreates the Policy table with a row of defaults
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
            InsertToDB();
        }

        #region properties

        /// <summary>
        /// minutes of inactivity before the device asks for its password; 0 asks at once
        /// </summary>
        public int ChallengeTimeout
        {
            get { return challengeTimeout; }
            set { challengeTimeout = value; }
        }

        /// <summary>
        /// whether audible alerts are allowed while the device is locked
        /// </summary>
        public bool AudibleAlertsEnabled
        {
            get { return audibleAlertsEnabled; }
            set { audibleAlertsEnabled = value; }
        }

        #endregion
    }
}
