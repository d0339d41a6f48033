/*
 * Keeps one row of account and server settings in a SQL Server CE table named Account, and holds a
 * copy of it in private fields. Load reads the row with accountID 1 into the fields. If that row
 * is missing, Load writes default values and inserts them instead. UpdateToDB later writes the
 * fields back over that same row. Both writes go through CommitToDB, which binds every field to a
 * parameter of the same name. Reset drops and recreates the table and inserts a default row, while
 * Conn, ExecuteCommand and UNIX_TIMESTAMP come from BaseDBClass.
 */
#region usings

using System;
using System.Data.SqlServerCe;

#endregion

namespace AlveRex.MDMDatabase
{
    public class Account : BaseDBClass
    {
        #region strings

        /// <summary>
        /// Column widths are kept as strings because they are concatenated into CREATE_QUERY.
        /// Changing one affects only tables created afterwards, for example by Reset, and not a
        /// table that already exists.
        /// </summary>
        private const string lastSyncStatusSize = "512";
        private const string usernameSize = "218";
        private const string domainSize = "50";
        private const string passwordSize = "64";
        private const string serverAddressSize = "50";
        private const string protocolVersionSize = "50";
        private const string securityPasswordSize = "50";

        #endregion

        #region constants

        public const int TYPE_CORPORATE = 2;

        public const int TYPE_PERSONAL = 1;

        /// <summary>
        /// Column names here must match INSERT_QUERY, UPDATE_QUERY, the reader keys in Load and the
        /// parameters in CommitToDB, so a new column needs all five changed plus SetRowDefaults.
        /// accountID is an identity column, so by default the first row inserted into a fresh table
        /// gets 1, the ID every other query targets.
        /// </summary>
        public const string CREATE_QUERY = "CREATE TABLE Account " +
                                           "(accountID int IDENTITY, " +
                                           "registered bit, " +
                                           "useSSL bit, " +
                                           "lastSyncTime DateTime, " +
                                           "ownership int, " +
                                           "lastSyncStatus nvarchar(" + lastSyncStatusSize + "), " +
                                           "username nvarchar(" + usernameSize + "), " +
                                           "domain nvarchar(" + domainSize + "), " +
                                           "password nvarchar(" + passwordSize + "), " +
                                           "serverAddress nvarchar(" + serverAddressSize + "), " +
                                            "serverPort int, " +
                                           "protocolVersion nvarchar(" + protocolVersionSize + "), " +
                                           "securityPassword nvarchar(" + securityPasswordSize + "), " +
                                           "preferWiFi bit, " +
                                           "lastFileListCommand DateTime, " +
                                           "showEULA bit)";

        private const string INSERT_QUERY = "INSERT INTO Account " +
                "(registered, useSSL, lastSyncTime, ownership, lastSyncStatus, username, domain, password, serverAddress, serverPort, " +
                "protocolVersion, securityPassword, preferWiFi, lastFileListCommand, showEULA) VALUES " +
                "(@registered, @useSSL, @lastSyncTime, @ownership, @lastSyncStatus, @username, @domain, @password, @serverAddress, @serverPort, " +
                "@protocolVersion, @securityPassword, @preferWiFi, @lastFileListCommand, @showEULA)";

        /// <summary>
        /// The row is fixed at accountID 1, so this overwrites every column of that one row; if no
        /// such row exists the statement changes nothing.
        /// </summary>
        private const string UPDATE_QUERY = "UPDATE Account SET " +
                        "registered = @registered, useSSL = @useSSL, lastSyncTime = @lastSyncTime, ownership = @ownership, lastSyncStatus = @lastSyncStatus, " +
                        "username = @username, domain = @domain, password = @password, serverAddress = @serverAddress, serverPort = @serverPort, " +
                        "protocolVersion = @protocolVersion, securityPassword = @securityPassword, preferWiFi = @preferWiFi, lastFileListCommand = @lastFileListCommand, " +
                        "showEULA = @showEULA " +
                        "WHERE accountID = 1";

        private const string DROP_QUERY = "DROP TABLE Account";

        #endregion

        #region data

        /// <summary>
        /// Field initializers differ from SetRowDefaults: an object that is never loaded has
        /// serverPort 0 and an empty protocolVersion, while a row inserted by InsertToDB stores -1
        /// and "1.0".
        /// </summary>
        private bool registered = false;
        private bool useSSL = false;
        private DateTime lastSyncTime = UNIX_TIMESTAMP;
        private int ownership = 0;

        private string lastSyncStatus = "";
        private string username = "";
        private string domain = "";
        private string password = "";
        private string serverAddress = "";

        private int serverPort = 0;

        private string protocolVersion = "";
        private string securityPassword = "";
        private bool preferWiFi = false;
        private DateTime lastFileListCommand = UNIX_TIMESTAMP;
        private bool showEULA = false;
        #endregion

        /// <summary>
        /// Fields keep their initializer values until Load or InsertToDB runs; nothing is read from
        /// the database here.
        /// </summary>
        public Account()
        {
        }

        /// <summary>
        /// loads the data in the Account table into this object
        /// </summary>
        public void Load()
        {
            SqlCeCommand cmd = Conn.CreateCommand();

            // Only row 1 is read; any other rows in the table are ignored.
            cmd.CommandText = "SELECT * FROM Account WHERE accountID = 1";

            SqlCeDataReader reader = cmd.ExecuteReader();

            // No result means the table has no row 1 yet. Inserting one here gives later
            // UpdateToDB calls a row to update, and leaves this object holding the default values.
            if (!reader.Read())
            {
                AlveRex.LogUtilities.Logging.logString("No data: Account");
                InsertToDB();
            }
            else
            {
                // Direct casts require every column of the stored row to hold a non-null value of
                // the matching type; a NULL would make the cast throw.
                registered = (bool)reader["registered"];
                useSSL = (bool)reader["useSSL"];
                lastSyncTime = (DateTime)reader["lastSyncTime"];
                ownership = (int)reader["ownership"];
                lastSyncStatus = (string)reader["lastSyncStatus"];
                username = (string)reader["username"];
                domain = (string)reader["domain"];
                password = (string)reader["password"];
                serverAddress = (string)reader["serverAddress"];
                serverPort = (int)reader["serverPort"];

                protocolVersion = (string)reader["protocolVersion"];
                securityPassword = (string)reader["securityPassword"];
                preferWiFi = (bool)reader["preferWiFi"];
                lastFileListCommand = (DateTime)reader["lastFileListCommand"];
                showEULA = (bool)reader["showEULA"];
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
        /// InsertToDB calls this first, so every insert writes these values rather than whatever
        /// the fields held before.
        /// </summary>
        protected void SetRowDefaults()
        {
            registered = false;
            useSSL = false;
            lastSyncTime = UNIX_TIMESTAMP;
            ownership = 0;
            lastSyncStatus = "";
            username = "";
            domain = "";
            password = "";
            serverAddress = "";
            serverPort = -1;
            protocolVersion = "1.0";
            securityPassword = "";
            preferWiFi = false;
            lastFileListCommand = UNIX_TIMESTAMP;
            showEULA = false;
        }

        /// <summary>
        /// updates the Account table with this data
        /// </summary>
        public void UpdateToDB()
        {
            // Writes the current fields, so Load should run first; otherwise the initializer
            // values overwrite what the row held.
            CommitToDB(UPDATE_QUERY);
        }

        /// <summary>
        /// inserts this data to the Account table
        /// assumes that the table is empty. Run Reset() to clean the table
        /// </summary>
        public void InsertToDB()
        {
            // Any values set on this object before the call are replaced by the defaults, so
            // insert first, then set properties and call UpdateToDB.
            SetRowDefaults();
            CommitToDB(INSERT_QUERY);
        }

        private void CommitToDB(string cmdText)
        {
            SqlCeCommand cmd = Conn.CreateCommand();

            cmd.CommandText = cmdText;

            cmd.Parameters.AddWithValue("@registered", registered);
            cmd.Parameters.AddWithValue("@useSSL", useSSL);
            cmd.Parameters.AddWithValue("@lastSyncTime", lastSyncTime);
            cmd.Parameters.AddWithValue("@ownership", ownership);
            cmd.Parameters.AddWithValue("@lastSyncStatus", lastSyncStatus);
            cmd.Parameters.AddWithValue("@username", username);
            cmd.Parameters.AddWithValue("@domain", domain);
            cmd.Parameters.AddWithValue("@password", password);
            cmd.Parameters.AddWithValue("@serverAddress", serverAddress);
            cmd.Parameters.AddWithValue("@serverPort", serverPort);

            cmd.Parameters.AddWithValue("@protocolVersion", protocolVersion);
            cmd.Parameters.AddWithValue("@securityPassword", securityPassword);
            cmd.Parameters.AddWithValue("@preferWiFi", preferWiFi);
            cmd.Parameters.AddWithValue("@lastFileListCommand", lastFileListCommand);
            cmd.Parameters.AddWithValue("@showEULA", showEULA);

            ExecuteCommand(cmd);
            cmd.Dispose();
            cmd = null;
        }

        /// <summary>
        /// drops and recreates the Account table
        /// </summary>
        public void Reset()
        {
            SqlCeCommand cmd = Conn.CreateCommand();
            // The drop must run before the create because both use the table name Account; the
            // same command object is reused with new text.
            cmd.CommandText = DROP_QUERY;
            ExecuteCommand(cmd);
            cmd.CommandText = CREATE_QUERY;
            ExecuteCommand(cmd);
            cmd.Dispose();
            // The recreated table is empty and new, so by default its identity starts again and
            // the inserted default row becomes accountID 1, the row Load and UPDATE_QUERY expect.
            InsertToDB();
            cmd = null;
        }

        #region properties

        /// <summary>
        /// boolean value indicating whether this device has been registered with
        /// a message queue
        /// </summary>
        public bool Registered
        {
            // Each setter below changes only this object; the table stays unchanged until
            // UpdateToDB runs.
            get { return registered; }
            set { registered = value; }
        }

        /// <summary>
        /// boolean value indicating whether to use http of https (false, and true respectively)
        /// </summary>
        public bool UseSSL
        {
            get { return useSSL; }
            set { useSSL = value; }
        }

        /// <summary>
        /// time of last sync
        /// </summary>
        public DateTime LastSyncTime
        {
            // Starts at UNIX_TIMESTAMP after a default row is inserted, until a time is set and
            // written with UpdateToDB.
            get { return lastSyncTime; }
            set { lastSyncTime = value; }
        }

        public int Ownership
        {
            get { return ownership; }
            set { ownership = value; }
        }

        /// <summary>
        /// status string of last http sync (e.g. "200 - OK: The request has succeeded")
        /// </summary>
        public string LastSyncStatus
        {
            get { return lastSyncStatus; }
            set { lastSyncStatus = value; }
        }

        /// <summary>
        /// time of last request for a response
        /// </summary>
        public DateTime LastFileListCommand
        {
            get { return lastFileListCommand; }
            set { lastFileListCommand = value; }
        }

        /// <summary>
        /// username used for authentication
        /// </summary>
        public string Username
        {
            get { return username; }
            set { username = value; }
        }

        /// <summary>
        /// domain used for authentication. May be empty string
        /// </summary>
        public string Domain
        {
            get { return domain; }
            set { domain = value; }
        }

        /// <summary>
        /// password used for authentication
        /// </summary>
        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        /// <summary>
        /// server address or domain (e.g. mdmserver, mdm.example, 203.0.113.72)
        /// </summary>
        public string ServerAddress
        {
            get { return serverAddress; }
            set { serverAddress = value; }
        }

        /// <summary>
        /// server port (e.g. 80, 3460)
        /// </summary>
        public int ServerPort
        {
            // Holds -1 after a default row is inserted by InsertToDB or Reset.
            get { return serverPort; }
            set { serverPort = value; }
        }

        /// <summary>
        /// a string that indicates the device's XML API version (e.g. 1.0)
        /// </summary>
        public string ProtocolVersion
        {
            // SetRowDefaults sets this to "1.0", so a newly inserted row starts at that version.
            get { return protocolVersion; }
            set { protocolVersion = value; }
        }

        /// <summary>
        /// provided by the message queue when the device first connects. This value is required
        /// in all subsequent http transactions to generate HMAC headers
        /// </summary>
        public string SecurityPassword
        {
            get { return securityPassword; }
            set { securityPassword = value; }
        }

        /// <summary>
        /// option disabled by default. Tells client to ignore connection status when deciding to sync (e.g. sync with
        /// a cellular connection)
        /// </summary>
        public bool PreferWiFi
        {
            get { return preferWiFi; }
            set { preferWiFi = value; }
        }

        public bool ShowEULA
        {
            get { return showEULA; }
            set { showEULA = value; }
        }

        #endregion
    }
}
