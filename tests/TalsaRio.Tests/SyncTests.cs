/*
 * Runs the sync, list and download code against the fixture's local server. It checks both the
 * agent's database and the request lines the server logged. Tests call SyncThread methods
 * directly, then read the static lists that those calls fill on AppBrowserForm and
 * FileBrowserForm. Private form members are reached by reflection. The constructor and Dispose
 * restore the fixture's account and credentials, since several tests change the server's password
 * or the stored address.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AlveRex;
using AlveRex.MDMDatabase;
using AlveRex.MDMForms;
using AlveRex.MDMThread;
using Xunit;

namespace TalsaRio.Tests
{
    /// <summary>
    /// The sync, the application and folder lists and file downloads, against the server stand-in.
    /// </summary>
    [Collection("Database")]
    public class SyncTests : IDisposable
    {
        private readonly ServerFixture fixture;

        public SyncTests(ServerFixture fixture)
        {
            this.fixture = fixture;
            fixture.StoreAccount();
            // Cleared so a sync registers again only when a test asks for it.
            Program.updatedCreds = false;
        }

        public void Dispose()
        {
            fixture.StoreAccount();
        }

        private string LastLine(string command)
        {
            // Server.Lines keeps every request the server received; Last picks the newest line
            // starting with the command and throws if there is none.
            return fixture.Server.Lines.Last(l => l.StartsWith(command));
        }

        [Fact]
        public void SyncStoresPolicyAndLastSyncAndSendsStatisticsAndLocation()
        {
            fixture.Server.ChallengeTimeout = 7;
            fixture.Server.AudibleAlert = true;
            // One second of slack allows for a stored sync time that keeps only whole seconds.
            DateTime before = DateTime.Now.AddSeconds(-1);
            SyncThread.ExecuteNow();

            Policy policy = new Policy();
            policy.Load();
            Assert.Equal(7, policy.ChallengeTimeout);
            Assert.True(policy.AudibleAlertsEnabled);
            Assert.Equal("200 - OK", ServerFixture.StoredAccount().LastSyncStatus);
            Assert.True(ServerFixture.StoredAccount().LastSyncTime >= before);
            Assert.Contains("BatteryLevel=100", LastLine("DeviceStatistics"));
            Assert.Contains("Latitude=51.4779", LastLine("DeviceLocation"));

            // A second sync with zero and false shows that the stored policy is overwritten, not
            // only set when values are present.
            fixture.Server.ChallengeTimeout = 0;
            fixture.Server.AudibleAlert = false;
            SyncThread.ExecuteNow();
            policy.Load();
            Assert.Equal(0, policy.ChallengeTimeout);
            Assert.False(policy.AudibleAlertsEnabled);
        }

        [Fact]
        public void ChangedCredentialsRegisterAgainOnce()
        {
            // Counted first, because the server's lines build up across the whole collection.
            int registrations = fixture.Server.Lines.Count(l => l.StartsWith("DeviceRegistration"));
            Program.updatedCreds = true;
            SyncThread.ExecuteNow();
            // The first sync clears updatedCreds, so the second must not register again and the
            // count rises by exactly one.
            SyncThread.ExecuteNow();
            Assert.False(Program.updatedCreds);
            Assert.Equal(registrations + 1, fixture.Server.Lines.Count(l => l.StartsWith("DeviceRegistration")));
        }

        [Fact]
        public void AuthenticationFailureAsksForThePasswordAndDoneSyncsAgain()
        {
            // With the server's password changed, the stored password fails authentication and the
            // sync opens the password form.
            fixture.Server.Password = "changed";
            // The action types the new password into the private box and calls the private Done
            // handler, as a user would.
            using (FormCloser closer = new FormCloser(form =>
            {
                TextBox passwordBox = (TextBox)typeof(ChangePasswordForm)
                    .GetField("passwordBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                passwordBox.Text = "changed";
                typeof(ChangePasswordForm).GetMethod("menuDone_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { null, EventArgs.Empty });
            }))
            {
                SyncThread.ExecuteNow();
                Assert.Equal(new[] { typeof(ChangePasswordForm) }, closer.Seen);
            }
            // After Done, the new password is stored and the sync runs again, ending with a 200
            // status.
            Assert.Equal("changed", ServerFixture.StoredAccount().Password);
            Assert.Equal("200 - OK", ServerFixture.StoredAccount().LastSyncStatus);
        }

        [Fact]
        public void CancellingThePasswordScreenKeepsTheFailure()
        {
            fixture.Server.Password = "changed";
            // Without an action, the password form is closed unanswered, so nothing is retried and
            // the stored status keeps the 401.
            using (FormCloser closer = new FormCloser())
            {
                SyncThread.ExecuteNow();
                Assert.Equal(new[] { typeof(ChangePasswordForm) }, closer.Seen);
            }
            Assert.Contains("401", ServerFixture.StoredAccount().LastSyncStatus);
        }

        [Fact]
        public void AppAndFolderListsReplaceEarlierOnesAndStayEmptyWithoutServer()
        {
            // Called twice so that a replaced list leaves two apps, not four.
            SyncThread.GetAppListCommand();
            SyncThread.GetAppListCommand();
            Assert.Equal(new[] { "Big.txt", "Small.txt" }, AppBrowserForm._apps.Select(a => a._appName).OrderBy(n => n));
            ApplicationsContainer big = AppBrowserForm._apps.Single(a => a._appName == "Big.txt");
            // The description comes from Big.txt.info and the size from the 12000-byte file.
            Assert.Equal("A large app", big._description);
            Assert.Equal(ServerFixture.LARGE_SIZE, big._size);

            SyncThread.GetFolderCommand();
            SyncThread.GetFolderCommand();
            // Docs is the only folder and sits under parent 0. Note.txt carries Docs' id, and
            // Big.txt, lying in the files root, carries folder 0.
            FolderContainer docs = FileBrowserForm._folders.Single();
            Assert.Equal("Docs", docs._folderName);
            Assert.Equal(0, docs._parentFolderId);
            Assert.Equal(docs._folderID, FileBrowserForm._files.Single(f => f._fileName == "Note.txt")._folderID);
            Assert.Equal(0, FileBrowserForm._files.Single(f => f._fileName == "Big.txt")._folderID);

            Account account = ServerFixture.StoredAccount();
            // Points the account at loopback port 1, where the fixture's server does not listen,
            // so the next calls fail and the lists must end up empty rather than keep earlier
            // entries.
            account.ServerAddress = "127.0.0.1:1";
            account.UpdateToDB();
            SyncThread.GetAppListCommand();
            SyncThread.GetFolderCommand();
            Assert.Empty(AppBrowserForm._apps);
            Assert.Empty(FileBrowserForm._folders);
            Assert.Empty(FileBrowserForm._files);
        }

        [Fact]
        public void FileBrowserOpensAFolderWithItsNameAndUpReturnsToTheRoot()
        {
            using (FileBrowserForm form = new FileBrowserForm())
            {
                BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
                ListView list = (ListView)typeof(FileBrowserForm).GetField("fileList", flags).GetValue(form);
                Label folder = (Label)typeof(FileBrowserForm).GetField("labelCurrentFolder", flags).GetValue(form);
                Func<string[]> shown = () => list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
                // The root lists folders before files: Docs, then Big.txt.
                Assert.Equal(new[] { "Docs", "Big.txt" }, shown());

                // Opening Docs by its id lists only its file and shows the folder's name.
                typeof(FileBrowserForm).GetMethod("loadDirectoryList", flags).Invoke(form, new object[] { FileBrowserForm._folders.Single()._folderID });
                Assert.Equal(new[] { "Note.txt" }, shown());
                Assert.Equal("Docs", folder.Text);

                // Done while inside a folder goes back to the root list and clears the folder
                // label.
                typeof(FileBrowserForm).GetMethod("menuDone_Click", flags).Invoke(form, new object[] { null, EventArgs.Empty });
                Assert.Equal(new[] { "Docs", "Big.txt" }, shown());
                Assert.Equal("", folder.Text);
            }
        }

        [Fact]
        public void DownloadFetchesEveryChunkAndCancelLeavesNoFile()
        {
            using (FileBrowserForm form = new FileBrowserForm())
            {
                // Reading Handle creates the form's window handle before the download uses the
                // form.
                IntPtr handle = form.Handle;
                FileContainer big = FileBrowserForm._files.Single(f => f._fileName == "Big.txt");
                string path = Path.Combine(Path.GetTempPath(), "TalsaRio-download-" + Guid.NewGuid().ToString("N"));
                int requests = fixture.Server.Lines.Count(l => l.StartsWith("GetFile"));

                new DownloadThread(form, big._fileID, big._size, path).getFile();
                Assert.Equal(File.ReadAllBytes(Path.Combine(fixture.DataFolder, "files", "Big.txt")), File.ReadAllBytes(path));
                // 12000 bytes in 10240-byte chunks take two GetFile requests, of 10240 and then
                // 1760 bytes.
                Assert.Equal(requests + 2, fixture.Server.Lines.Count(l => l.StartsWith("GetFile")));
                File.Delete(path);

                DownloadThread cancelled = new DownloadThread(form, big._fileID, big._size, path);
                // Cancelling before getFile makes it stop without leaving a file at the path.
                cancelled.cancelDownload();
                cancelled.getFile();
                Assert.False(File.Exists(path));
            }
        }
    }
}
