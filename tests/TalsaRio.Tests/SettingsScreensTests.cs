/*
 * Drives the settings screens through their named controls and menu items, then checks what each
 * screen stores in the agent's database or shows. Every test shares the database fixture. The
 * constructor and Dispose therefore put the stored account back and reset the static Program
 * flags, so one test's edits never reach the next. A FormCloser's Seen list lets a test assert how
 * many dialogs came up during an action.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AlveRex;
using AlveRex.MDMDatabase;
using AlveRex.MDMForms;
using AlveRex.MDMUtilities;
using Xunit;

namespace TalsaRio.Tests
{
    /// <summary>
    /// The applications list, the account, network and policy settings and the About screen;
    /// message boxes and questions are answered by a FormCloser.
    /// </summary>
    [Collection("Database")]
    public class SettingsScreensTests : IDisposable
    {
        private readonly ServerFixture fixture;

        public SettingsScreensTests(ServerFixture fixture)
        {
            this.fixture = fixture;
            // Restores the fixture's account and the server's credentials, so each test starts
            // from the same stored account even after an earlier test changed it.
            fixture.StoreAccount();
            // updatedCreds is static and the sync acts on it; clearing it lets the account test
            // show that only a valid save sets it.
            Program.updatedCreds = false;
        }

        public void Dispose()
        {
            fixture.StoreAccount();
            Program.updatedCreds = false;
            // isRegistered is static too, and the delete test sets it to true, so it is cleared
            // for the tests that follow.
            Program.isRegistered = false;
        }

        /// <summary>
        /// Searches the whole control tree by name; Single throws when the name matches no control
        /// or more than one, so a renamed control fails the test at once.
        /// </summary>
        private static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        [Fact]
        public void ApplicationsListShowsTheServersIconBesideItsApp()
        {
            using (AppBrowserForm form = new AppBrowserForm())
            {
                ListView list = Find<ListView>(form, "appsList");
                ListViewItem small = list.Items.Cast<ListViewItem>().Single(i => i.Text == "Small.txt");
                ListViewItem big = list.Items.Cast<ListViewItem>().Single(i => i.Text == "Big.txt");
                // Big.txt has no icon file beside it, so its item has no image (-1); the 16-pixel
                // Small.txt.png comes back 32 pixels wide from the list's image list.
                Assert.Equal(-1, big.ImageIndex);
                Assert.Equal(32, list.SmallImageList.Images[small.ImageIndex].Width);
            }
        }

        [Fact]
        public void AccountSettingsRefuseABadServerAndStoreAValidEdit()
        {
            using (FormCloser closer = new FormCloser())
            using (AccountSettingsForm form = new AccountSettingsForm())
            {
                // Two dots in a row fail validation. The save must then show exactly one message,
                // and leave the stored address and updatedCreds unchanged.
                Find<TextBox>(form, "serverBox").Text = "bad..address";
                // The first menu item acts as the save command.
                form.Menu.MenuItems[0].PerformClick();
                Assert.Single(closer.Seen);
                Assert.Equal(fixture.Address, ServerFixture.StoredAccount().ServerAddress);
                Assert.False(Program.updatedCreds);

                Find<TextBox>(form, "serverBox").Text = "mdm.example:8443";
                // Index 1 of the ownership list is stored as TYPE_PERSONAL, as the check after the
                // form closes confirms.
                Find<ComboBox>(form, "DeviceOwnership").SelectedIndex = 1;
                form.Menu.MenuItems[0].PerformClick();
                // Seen still holds one form, so the valid save raises no further message.
                Assert.Single(closer.Seen);
            }
            Account account = ServerFixture.StoredAccount();
            Assert.Equal("mdm.example:8443", account.ServerAddress);
            Assert.Equal(Account.TYPE_PERSONAL, account.Ownership);
            Assert.True(Program.updatedCreds);
        }

        [Fact]
        public void DeleteAnsweredYesWipesTheAccount()
        {
            // Set first so the test can show that the delete clears it.
            Program.isRegistered = true;
            // The action answers the confirmation with Yes instead of letting it close unanswered.
            using (FormCloser closer = new FormCloser(question => question.DialogResult = DialogResult.Yes))
            using (AccountSettingsForm form = new AccountSettingsForm())
            {
                // The second item of the second menu is the delete command.
                form.Menu.MenuItems[1].MenuItems[1].PerformClick();
            }
            Assert.False(Program.isRegistered);
            // After the wipe, the account loads with an empty user name.
            Assert.Equal("", ServerFixture.StoredAccount().Username);
        }

        [Fact]
        public void NetworkSaveStoresPreferWiFiAndHoldsOrReleasesTheRadio()
        {
            // Both values run in turn, so a saved false is seen to overwrite the earlier true in
            // the database and in the ini file.
            foreach (bool prefer in new[] { true, false })
            {
                using (NetworkSettingsForm form = new NetworkSettingsForm())
                {
                    Find<CheckBox>(form, "WiFiCheckBox").Checked = prefer;
                    form.Menu.MenuItems[0].PerformClick();
                }
                Assert.Equal(prefer, ServerFixture.StoredAccount().PreferWiFi);
                // The ini line is written in lower case, as WiFiHeld=true or WiFiHeld=false.
                Assert.Contains("WiFiHeld=" + prefer.ToString().ToLower(), File.ReadAllLines(ComposerTests.ini));
            }
        }

        [Fact]
        public void PolicyScreenShowsTheStoredPolicy()
        {
            // Loads the stored policy and changes only two fields before saving, so the form opens
            // with a known timeout and alert setting.
            Policy policy = new Policy();
            policy.Load();
            policy.ChallengeTimeout = 7;
            policy.AudibleAlertsEnabled = true;
            policy.UpdateToDB();
            using (PolicyForm form = new PolicyForm())
            {
                // A timeout of 7 shows as "7 Mins"; the yes text is read through MDMLocal, so the
                // check follows the localized string.
                Assert.Equal("7 Mins", Find<Label>(form, "challengeTimeout").Text);
                Assert.Equal(MDMLocal.getString("LABEL_YES"), Find<Label>(form, "audibleAlert").Text);
            }
        }

        [Fact]
        public void AboutShowsTheVersion()
        {
            using (AboutForm form = new AboutForm())
            {
                // The label joins the localized version caption, a space and the version number.
                Assert.Equal(MDMLocal.getString("ABOUT_LABEL_VERSION") + " 2.5.0", Find<Label>(form, "versionLabel").Text);
            }
        }
    }
}
