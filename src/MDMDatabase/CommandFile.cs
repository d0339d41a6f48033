/*
 * Manages the CommandFile table in SQL Server CE, holding one file name and location per row, and
 * mirrors it into three parallel arrays. Load reads every row, so index i of each array describes
 * the same row. Reset drops and recreates the table, Insert adds a row whose ID the table
 * generates, and Delete removes a row by ID. Each method builds its own command on the inherited
 * Conn and runs it through ExecuteCommand. The arrays reflect the table only as of the last Load;
 * Insert, Delete and Reset do not change them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlServerCe;

namespace AlveRex.MDMDatabase
{
    public class CommandFile : BaseDBClass
    {
        /// <summary>
        /// Parallel to fileName and fileLocation, with equal lengths after Load.
        /// </summary>
        private int[] commandFileID;
        private string[] fileName;
        private string[] fileLocation;

        public int[] CommandFileID
        {
            get { return commandFileID; }
            set { commandFileID = value; }
        }
        public string[] FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }
        public string[] FileLocation
        {
            get { return fileLocation; }
            set { fileLocation = value; }
        }

        /// <summary>
        /// Spliced as text into CREATE_QUERY, giving nvarchar(256) and nvarchar(500).
        /// </summary>
        private const string FileNameSize = "256";
        private const string FileLocationSize = "500";

        /// <summary>
        /// IDENTITY makes the table assign CommandFileID, which is why INSERT_QUERY leaves it out.
        /// </summary>
        public const string CREATE_QUERY = "CREATE TABLE CommandFile (CommandFileID int IDENTITY, FileName nvarchar(" + FileNameSize + "), FileLocation nvarchar(" + FileLocationSize + "))";

        private const string INSERT_QUERY = "INSERT INTO CommandFile (FileName, FileLocation) VALUES (@FileName, @FileLocation)";

        private const string DROP_QUERY = "DROP TABLE CommandFile";

        private const string DELETE_QUERY = "DELETE FROM CommandFile WHERE CommandFileID = @CommandFileID";

        public CommandFile()
        {
        }


        /// <summary>
        /// Reads every row into the arrays. If the table is empty, the arrays are null.
        /// </summary>
        public void Load()
        {
            SqlCeCommand sqlCmd = Conn.CreateCommand();
            sqlCmd.CommandText = "SELECT * FROM CommandFile";
            SqlCeDataReader reader = sqlCmd.ExecuteReader();

            List<int> commandFileIds = new List<int>();
            List<String> fileNames = new List<String>();
            List<String> fileLocations = new List<String>();

            while (reader.Read())
            {
                int id = (int)reader["CommandFileID"];
                // A NULL FileName or FileLocation makes these string casts throw
                // InvalidCastException, because the reader returns DBNull.
                String name = (String)reader["FileName"];
                String location = (String)reader["FileLocation"];

                commandFileIds.Add(id);
                fileNames.Add(name);
                fileLocations.Add(location);
            }
            if (commandFileIds.Count == 0)
            {
                LogUtilities.Logging.logString("No data: CommandFile");
                // Null rather than empty arrays, so callers must check for null before reading the
                // arrays.
                CommandFileID = null;
                FileName = null;
                FileLocation = null;
            }
            else
            {
                CommandFileID = commandFileIds.ToArray();
                FileName = fileNames.ToArray();
                FileLocation = fileLocations.ToArray();
            }
            //Cleanup
            reader.Close();
            reader.Dispose();
            sqlCmd.Dispose();
            reader = null;
            sqlCmd = null;
        }

        public void Reset()
        {
            SqlCeCommand sqlCmd = Conn.CreateCommand();
            // Drop runs before create because creating a table that already exists fails. Every
            // row is lost, and ID numbering restarts with the new table.
            sqlCmd.CommandText = DROP_QUERY;
            ExecuteCommand(sqlCmd);
            sqlCmd.CommandText = CREATE_QUERY;
            ExecuteCommand(sqlCmd);

            sqlCmd.Dispose();
            sqlCmd = null;
        }

        public void Insert(string fileName, string fileLocation)
        {
            SqlCeCommand sqlCmd = Conn.CreateCommand();
            sqlCmd.CommandText = INSERT_QUERY;
            sqlCmd.Parameters.AddWithValue("@FileName", fileName);
            sqlCmd.Parameters.AddWithValue("@FileLocation", fileLocation);

            // Parameters keep the name and location values out of the SQL text.
            sqlCmd.Prepare();
            ExecuteCommand(sqlCmd);

            sqlCmd.Dispose();
            sqlCmd = null;
        }

        public void Delete(int id)
        {
            SqlCeCommand sqlCmd = Conn.CreateCommand();
            sqlCmd.CommandText = DELETE_QUERY;
            // An id that matches no row deletes nothing.
            sqlCmd.Parameters.AddWithValue("@CommandFileID", id);

            sqlCmd.Prepare();
            ExecuteCommand(sqlCmd);

            sqlCmd.Dispose();
            sqlCmd = null;
        }
    }
}
