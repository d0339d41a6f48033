/*
 * Exercises Account, CommandString, CommandFile, Policy and DBUtilities against the one database
 * file at DBUtilities.DATABASE_PATH. Because the file is shared, the class sits in the "Database"
 * collection, so xUnit does not run it in parallel with the other classes that use the file. Each
 * test starts either with verifyDatabase or by deleting the file. The tests rely on Reset
 * restarting row numbering to predict ids.
 */
using System;
using System.IO;
using AlveRex.MDMDatabase;
using Xunit;

namespace TalsaRio.Tests
{
    /// <summary>
    /// The data layer over the database file beside the program (SQL Server Compact stand-in).
    /// </summary>
    [Collection("Database")]
    public class DatabaseTests
    {
        private static void DeleteDatabase()
        {
            // the table objects of earlier tests keep their connections until they are collected
            GC.Collect();
            // Waiting for finalizers lets the finalizers of those objects finish before the delete
            // is attempted.
            GC.WaitForPendingFinalizers();
            File.Delete(DBUtilities.DATABASE_PATH);
        }

        [Fact]
        public void GetProtocolVersion_CreatesMissingDatabase_ThenReadsStoredVersion()
        {
            DeleteDatabase();
            // With no file present, getProtocolVersion creates the database and returns "1.0" for
            // the fresh account.
            Assert.Equal("1.0", DBUtilities.getProtocolVersion());
            Assert.True(File.Exists(DBUtilities.DATABASE_PATH));

            Account account = new Account();
            account.Load();
            account.ProtocolVersion = "2.0";
            account.UpdateToDB();
            try
            {
                // verifyDatabase runs again and keeps the existing row.
                Assert.Equal("2.0", DBUtilities.getProtocolVersion());
            }
            finally
            {
                // Reset runs in finally so that later tests do not inherit protocol version "2.0".
                account.Reset();
            }
        }

        [Fact]
        public void Account_KeepsEveryColumnType_AndResetRestartsAtFirstRow()
        {
            DBUtilities.verifyDatabase();
            Account account = new Account();
            account.Reset();
            // UpdateToDB writes only accountID 1, so this round trip needs the new row to be 1.
            account.Registered = true;
            account.LastSyncTime = new DateTime(2024, 5, 6, 7, 8, 9);
            account.Ownership = Account.TYPE_CORPORATE;
            account.Username = "user";
            account.ServerPort = 8080;
            account.UpdateToDB();

            Account loaded = new Account();
            loaded.Load();
            Assert.True(loaded.Registered);
            Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9), loaded.LastSyncTime);
            Assert.Equal(Account.TYPE_CORPORATE, loaded.Ownership);
            Assert.Equal("user", loaded.Username);
            Assert.Equal(8080, loaded.ServerPort);

            // Reset brings back the defaults asserted below; UNIX_TIMESTAMP is the last sync value
            // that the main screen shows as never.
            loaded.Reset();
            Account fresh = new Account();
            fresh.Load();
            Assert.False(fresh.Registered);
            Assert.Equal("", fresh.Username);
            Assert.Equal(-1, fresh.ServerPort);
            Assert.Equal(BaseDBClass.UNIX_TIMESTAMP, fresh.LastSyncTime);
        }

        [Fact]
        public void CommandString_NumbersRowsFromOne_NeverReusesDeletedIds_AndResetRestarts()
        {
            DBUtilities.verifyDatabase();
            CommandString commands = new CommandString();
            commands.Reset();
            commands.Insert("first");
            commands.Insert("second");
            commands.Delete(2);
            // The deleted id 2 is not reused: this row gets id 3, so the load returns ids 1 and 3.
            commands.Insert("third");
            commands.Load();
            Assert.Equal(new[] { "first", "third" }, commands.Command);
            Assert.Equal(new[] { 1, 3 }, commands.CommandStringID);
            commands.Delete(1);
            commands.Delete(3);
            commands.Load();
            // An empty table loads as null arrays, not as empty ones.
            Assert.Null(commands.Command);
            Assert.Null(commands.CommandStringID);

            // Reset restarts the counter, so the next insert gets id 1 again.
            commands.Reset();
            commands.Insert("again");
            CommandString loaded = new CommandString();
            loaded.Load();
            Assert.Equal(new[] { 1 }, loaded.CommandStringID);
        }

        [Fact]
        public void CommandFile_InsertLoadDelete_AndResetEmpties()
        {
            DBUtilities.verifyDatabase();
            CommandFile files = new CommandFile();
            files.Reset();
            files.Insert("a.txt", @"\Files\a.txt");
            files.Insert("b.txt", @"\Files\b.txt");
            // Rows are numbered from 1 in insert order, so a.txt is id 1 and b.txt is id 2.
            files.Delete(1);
            files.Load();
            Assert.Equal(new[] { 2 }, files.CommandFileID);
            Assert.Equal(new[] { "b.txt" }, files.FileName);
            Assert.Equal(new[] { @"\Files\b.txt" }, files.FileLocation);
            files.Delete(2);
            files.Load();
            Assert.Null(files.FileName);

            files.Reset();
            CommandFile loaded = new CommandFile();
            loaded.Load();
            Assert.Null(loaded.CommandFileID);
        }

        [Fact]
        public void Policy_LoadInsertsDefaultsIntoNewTable_ThenKeepsUpdates()
        {
            // With the file deleted, the Policy table is new and holds no row; the first Load
            // inserts and reads the default row, with timeout 0 and alerts off.
            DeleteDatabase();
            DBUtilities.verifyDatabase();
            Policy policy = new Policy();
            policy.Load();
            Assert.Equal(0, policy.ChallengeTimeout);
            Assert.False(policy.AudibleAlertsEnabled);

            policy.ChallengeTimeout = 5;
            policy.AudibleAlertsEnabled = true;
            // UpdateToDB changes that row in place, and a second object's Load returns the updated
            // values instead of inserting defaults again.
            policy.UpdateToDB();
            Policy loaded = new Policy();
            loaded.Load();
            Assert.Equal(5, loaded.ChallengeTimeout);
            Assert.True(loaded.AudibleAlertsEnabled);
        }

        [Fact]
        public void WipeDatabases_EmptiesEveryTable()
        {
            DBUtilities.verifyDatabase();
            Account account = new Account();
            account.Load();
            account.Username = "user";
            account.UpdateToDB();
            new CommandString().Insert("command");
            new CommandFile().Insert("a.txt", @"\Files\a.txt");
            Policy policy = new Policy();
            policy.Load();
            policy.ChallengeTimeout = 7;
            policy.UpdateToDB();

            // At this point rows exist in all four tables; afterwards each Load must read what it
            // would from an empty table: empty username, no commands or files, and timeout 0.
            DBUtilities.wipeDatabases();

            account = new Account();
            account.Load();
            Assert.Equal("", account.Username);
            CommandString commands = new CommandString();
            commands.Load();
            Assert.Null(commands.Command);
            CommandFile files = new CommandFile();
            files.Load();
            Assert.Null(files.FileName);
            policy = new Policy();
            policy.Load();
            Assert.Equal(0, policy.ChallengeTimeout);
        }
    }
}
