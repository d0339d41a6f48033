/*
 * Builds screens, reads control text by name through Controls.Find, and clicks menu items with
 * PerformClick, while the fixture's server answers sync, log and app requests. The constructor and
 * Dispose store the fixture's account, and Dispose also clears Program.isRegistered, which several
 * tests set. Logging tests save Program.LoggingEnabled and restore it in finally, and child
 * dialogs opened during a click are handled by FormCloser.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AlveRex;
using AlveRex.LogUtilities;
using AlveRex.MDMDatabase;
using AlveRex.MDMForms;
using AlveRex.MDMUtilities;
using Xunit;

namespace TalsaRio.Tests
{
    /// <summary>
    /// The main screen, the licence, logging and application screens, against the server stand-in.
    /// </summary>
    [Collection("Database")]
    public class FormsTests : IDisposable
    {
        private readonly ServerFixture fixture;

        public FormsTests(ServerFixture fixture)
        {
            this.fixture = fixture;
            fixture.StoreAccount();
        }

        public void Dispose()
        {
            fixture.StoreAccount();
            Program.isRegistered = false;
        }

        private static string Text(Form form, string name)
        {
            // Single throws unless exactly one control under the form, searched recursively, has
            // that name.
            return form.Controls.Find(name, true).Single().Text;
        }

        private static void StoreLastSync(DateTime time, string status)
        {
            // The stored row is loaded and only the two sync fields are written back, so the
            // server address and credentials stay as the fixture stored them.
            Account account = new Account();
            account.Load();
            account.LastSyncTime = time;
            account.LastSyncStatus = status;
            account.UpdateToDB();
        }

        [Fact]
        public void MainScreenShowsTheStoredLastSyncAndNeverBeforeTheFirst()
        {
            DateTime time = new DateTime(2026, 3, 4, 5, 6, 7);
            StoreLastSync(time, "503 - Busy");
            using (MainForm form = new MainForm())
            {
                // The expected text uses DateTime.ToString under the current culture, the same
                // format the screen must show.
                Assert.Equal(time.ToString(), Text(form, "lastSyncTime"));
                Assert.Equal("503 - Busy", Text(form, "lastSyncStatus"));
            }
            // UNIX_TIMESTAMP is the stored value for "no sync yet", and the screen shows the
            // localized LABEL_NEVER text for it.
            StoreLastSync(BaseDBClass.UNIX_TIMESTAMP, "");
            using (MainForm form = new MainForm())
            {
                Assert.Equal(MDMLocal.getString("LABEL_NEVER"), Text(form, "lastSyncTime"));
            }
        }

        [Fact]
        public void SyncKeySyncsAndShowsTheNewStatus()
        {
            StoreLastSync(BaseDBClass.UNIX_TIMESTAMP, "");
            Program.isRegistered = true;
            using (MainForm form = new MainForm())
            {
                // The first menu item runs a sync against the fixture server and updates the
                // labels before the click returns, so they can be read at once.
                form.Menu.MenuItems[0].PerformClick();
                Assert.Equal("200 - OK", Text(form, "lastSyncStatus"));
                Assert.NotEqual(MDMLocal.getString("LABEL_NEVER"), Text(form, "lastSyncTime"));
            }
        }

        [Fact]
        public void MainScreenClosesWhenAScreenLeavesTheDeviceUnregistered()
        {
            Program.isRegistered = true;
            using (MainForm form = new MainForm())
            using (FormCloser closer = new FormCloser(child =>
            {
                // When the policy screen opens, the device is marked unregistered before that
                // screen closes; the main form must notice this and close itself.
                if (child is PolicyForm)
                {
                    Program.isRegistered = false;
                    child.Close();
                }
            }))
            {
                form.Show();
                MenuItem menu = form.Menu.MenuItems[1];
                // PerformClick returns only after FormCloser has handled the policy screen, so the
                // asserts below see its effects.
                menu.MenuItems[2].PerformClick();
                Assert.Contains(typeof(PolicyForm), closer.Seen);
                Assert.True(form.IsDisposed);
            }
        }

        [Fact]
        public void EulaShowsTheLicenceFileAndAnswersYesOrNo()
        {
            using (EULA eula = new EULA())
            {
                eula.ShowFromFile();
                // The box must hold the whole EULA.txt from beside the program assembly,
                // unchanged.
                string file = Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location), "EULA.txt");
                Assert.Equal(File.ReadAllText(file), Text(eula, "eulaText"));
                eula.Menu.MenuItems[0].PerformClick();
                Assert.Equal(DialogResult.Yes, eula.DialogResult);
                eula.Menu.MenuItems[1].PerformClick();
                Assert.Equal(DialogResult.No, eula.DialogResult);
            }
        }

        [Fact]
        public void LogCheckBoxSetsLogging()
        {
            bool enabled = Program.LoggingEnabled;
            try
            {
                Program.LoggingEnabled = true;
                using (LogForm form = new LogForm())
                {
                    CheckBox box = (CheckBox)form.Controls.Find("loggingBox", true).Single();
                    Assert.True(box.Checked);
                    // Unchecking the box changes Program.LoggingEnabled at once, with no separate
                    // save step.
                    box.Checked = false;
                    Assert.False(Program.LoggingEnabled);
                }
            }
            finally
            {
                Program.LoggingEnabled = enabled;
            }
        }

        [Fact]
        public void SendWithoutALogFileReportsErrorCode401AndSaysSent()
        {
            bool enabled = Program.LoggingEnabled;
            try
            {
                Program.LoggingEnabled = false;
                // With logging off and no log file there is nothing to upload, yet the form still
                // sends a log request, the server records ErrorCode=401, and the status reports
                // success.
                File.Delete(Logging.GetLogLocation());
                using (LogForm form = new LogForm())
                {
                    form.sendLog();
                    Assert.Equal(MDMLocal.getString("LOG_SEND_SUCCESS"), Text(form, "statusLabel"));
                }
                Assert.EndsWith("ErrorCode=401", fixture.Server.Lines.Last(l => l.StartsWith("DeviceLog")));
            }
            finally
            {
                Program.LoggingEnabled = enabled;
            }
        }

        [Fact]
        public void FailedSendSaysWhy()
        {
            // The server now expects a different password, so the upload is refused; the status
            // must begin with the failure text and add a reason after it.
            fixture.Server.Password = "changed";
            using (LogForm form = new LogForm())
            {
                form.sendLog();
                Assert.StartsWith(MDMLocal.getString("LOG_SEND_FAILED"), Text(form, "statusLabel"));
                Assert.True(Text(form, "statusLabel").Length > MDMLocal.getString("LOG_SEND_FAILED").Length);
            }
        }

        private static ApplicationsContainer App(string id, int size)
        {
            ApplicationsContainer app = new ApplicationsContainer();
            // The name and id are the same string, which is also the file fetched from the
            // server's apps folder and written beside the program.
            app._appName = id;
            app._appId = id;
            app._size = size;
            return app;
        }

        [Fact]
        public void InstallFetchesEveryChunkIntoTheFileBesideTheProgram()
        {
            string path = Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location), "Big.txt");
            File.Delete(path);
            int requests = fixture.Server.Lines.Count(l => l.StartsWith("GetApp "));
            try
            {
                using (AppInfoForm form = new AppInfoForm(App("Big.txt", ServerFixture.LARGE_SIZE)))
                {
                    form.installApp();
                    Assert.Equal(MDMLocal.getString("APP_INSTALL_SUCCESS"), Text(form, "statusLabel"));
                }
                Assert.Equal(File.ReadAllBytes(Path.Combine(fixture.DataFolder, "apps", "Big.txt")), File.ReadAllBytes(path));
                string[] lines = fixture.Server.Lines.Where(l => l.StartsWith("GetApp ")).Skip(requests).ToArray();
                // Two requests fetch the LARGE_SIZE app: 0 to 10240, then 10240 to 12000, so each
                // chunk is at most 10240 bytes and the last ends at the app size.
                Assert.Equal(2, lines.Length);
                Assert.Contains("Start=0 End=10240", lines[0]);
                Assert.Contains("Start=10240 End=12000", lines[1]);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void FailedInstallSaysWhyAndLeavesNoFile()
        {
            string dir = Path.GetDirectoryName(typeof(Program).Assembly.Location);
            fixture.Server.Password = "changed";
            using (AppInfoForm form = new AppInfoForm(App("Small.txt", 100)))
            {
                form.installApp();
                Assert.StartsWith(MDMLocal.getString("APP_INSTALL_FAILED"), Text(form, "statusLabel"));
            }
            Assert.False(File.Exists(Path.Combine(dir, "Small.txt")));

            // The right password is restored, so this second case fails because of the missing
            // file and not because of the credentials.
            fixture.StoreAccount();
            using (AppInfoForm form = new AppInfoForm(App("Missing.txt", 100)))
            {
                form.installApp();
                Assert.StartsWith(MDMLocal.getString("APP_INSTALL_FAILED"), Text(form, "statusLabel"));
            }
            Assert.False(File.Exists(Path.Combine(dir, "Missing.txt")));
        }
    }
}
