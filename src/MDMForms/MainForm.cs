/*
 * The home screen shows the stored account's last sync time and status, and leads to the other
 * screens. The constructor localizes the texts and calls loadSyncStatus, which opens an Account,
 * copies two values and disposes it. Sync runs SyncThread.ExecuteNow inline and then reloads those
 * values. Each menu entry goes through showScreen, which shows the child screen modally and
 * disposes it. After that, showScreen either closes this form, when Program.isRegistered is false,
 * or reloads the values. MainForm_Activated checks the same flag, so a lost registration noticed
 * on reactivation also closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using AlveRex.MDMUtilities;
using AlveRex.MDMDatabase;
using AlveRex.MDMThread;
using AlveRex.LogUtilities;

namespace AlveRex.MDMForms
{
    /// <summary>
    /// The main screen: the time and status of the last sync, a Sync key and a menu that opens the
    /// other screens. It closes as soon as it finds the device unregistered.
    /// </summary>
    public class MainForm : BaseForm
    {
        private MainMenu mainMenu1;
        private MenuItem menuSync;
        private MenuItem menu;
        private MenuItem menuApplications;
        private MenuItem menuFiles;
        private MenuItem menuPolicy;
        private MenuItem menuSettings;
        private MenuItem menuAbout;
        private MenuItem menuExit;
        /// <summary>
        /// The bold captions. lastSyncTime and lastSyncStatus, set below each caption, hold the
        /// values that loadSyncStatus writes.
        /// </summary>
        private Label lastSyncTimeLabel;
        private Label lastSyncTime;
        private Label lastSyncStatusLabel;
        private Label lastSyncStatus;
        private System.ComponentModel.IContainer components = null;

        //********************************************************************************
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //*******************************************************************************************
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuSync = new System.Windows.Forms.MenuItem();
            this.menu = new System.Windows.Forms.MenuItem();
            this.menuApplications = new System.Windows.Forms.MenuItem();
            this.menuFiles = new System.Windows.Forms.MenuItem();
            this.menuPolicy = new System.Windows.Forms.MenuItem();
            this.menuSettings = new System.Windows.Forms.MenuItem();
            this.menuAbout = new System.Windows.Forms.MenuItem();
            this.menuExit = new System.Windows.Forms.MenuItem();
            this.lastSyncTimeLabel = new System.Windows.Forms.Label();
            this.lastSyncTime = new System.Windows.Forms.Label();
            this.lastSyncStatusLabel = new System.Windows.Forms.Label();
            this.lastSyncStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuSync);
            this.mainMenu1.MenuItems.Add(this.menu);
            // 
            // menuSync
            // 
            this.menuSync.Text = "Sync";
            this.menuSync.Click += new System.EventHandler(this.menuSync_Click);
            // 
            // menu
            // 
            this.menu.MenuItems.Add(this.menuApplications);
            this.menu.MenuItems.Add(this.menuFiles);
            this.menu.MenuItems.Add(this.menuPolicy);
            this.menu.MenuItems.Add(this.menuSettings);
            this.menu.MenuItems.Add(this.menuAbout);
            this.menu.MenuItems.Add(this.menuExit);
            this.menu.Text = "Menu";
            // 
            // menuApplications
            // 
            this.menuApplications.Text = "Applications";
            this.menuApplications.Click += new System.EventHandler(this.menuApplications_Click);
            // 
            // menuFiles
            // 
            this.menuFiles.Text = "Files";
            this.menuFiles.Click += new System.EventHandler(this.menuFiles_Click);
            // 
            // menuPolicy
            // 
            this.menuPolicy.Text = "Policy";
            this.menuPolicy.Click += new System.EventHandler(this.menuPolicy_Click);
            // 
            // menuSettings
            // 
            this.menuSettings.Text = "Settings";
            this.menuSettings.Click += new System.EventHandler(this.menuSettings_Click);
            // 
            // menuAbout
            // 
            this.menuAbout.Text = "About";
            this.menuAbout.Click += new System.EventHandler(this.menuAbout_Click);
            // 
            // menuExit
            // 
            this.menuExit.Text = "Exit";
            this.menuExit.Click += new System.EventHandler(this.menuExit_Click);
            // 
            // lastSyncTimeLabel
            // 
            this.lastSyncTimeLabel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lastSyncTimeLabel.Location = new System.Drawing.Point(4, 28);
            this.lastSyncTimeLabel.Name = "lastSyncTimeLabel";
            this.lastSyncTimeLabel.Size = new System.Drawing.Size(232, 20);
            this.lastSyncTimeLabel.Text = "Last sync:";
            // 
            // lastSyncTime
            // 
            this.lastSyncTime.Location = new System.Drawing.Point(4, 48);
            this.lastSyncTime.Name = "lastSyncTime";
            this.lastSyncTime.Size = new System.Drawing.Size(232, 20);
            this.lastSyncTime.Text = "lastSyncTime";
            // 
            // lastSyncStatusLabel
            // 
            this.lastSyncStatusLabel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lastSyncStatusLabel.Location = new System.Drawing.Point(4, 76);
            this.lastSyncStatusLabel.Name = "lastSyncStatusLabel";
            this.lastSyncStatusLabel.Size = new System.Drawing.Size(232, 20);
            this.lastSyncStatusLabel.Text = "Last sync status:";
            // 
            // lastSyncStatus
            // 
            this.lastSyncStatus.Location = new System.Drawing.Point(4, 96);
            this.lastSyncStatus.Name = "lastSyncStatus";
            this.lastSyncStatus.Size = new System.Drawing.Size(232, 80);
            this.lastSyncStatus.Text = "lastSyncStatus";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.lastSyncStatus);
            this.Controls.Add(this.lastSyncStatusLabel);
            this.Controls.Add(this.lastSyncTime);
            this.Controls.Add(this.lastSyncTimeLabel);
            this.Menu = this.mainMenu1;
            this.Name = "MainForm";
            this.Text = "MainForm";
            this.Activated += new System.EventHandler(this.MainForm_Activated);
            this.ResumeLayout(false);
        }

        //******************************************************************
        public MainForm()
        {
            InitializeComponent();

            // These values replace the design-time texts set in InitializeComponent.
            this.Text = "TalsaRio";
            setSubTitle(MDMLocal.getString("HEADER_STATUS"));

            menuSync.Text = MDMLocal.getString("MENU_TEXT_SYNC");
            menu.Text = MDMLocal.getString("MENU_TEXT");
            menuApplications.Text = MDMLocal.getString("MENU_TEXT_APPLICATIONS");
            menuFiles.Text = MDMLocal.getString("MENU_TEXT_FILES");
            menuPolicy.Text = MDMLocal.getString("MENU_TEXT_POLICY");
            menuSettings.Text = MDMLocal.getString("MENU_TEXT_SETTINGS");
            menuAbout.Text = MDMLocal.getString("MENU_TEXT_ABOUT");
            menuExit.Text = MDMLocal.getString("MENU_TEXT_EXIT");
            lastSyncTimeLabel.Text = MDMLocal.getString("LABEL_LAST_SYNC_TIME");
            lastSyncStatusLabel.Text = MDMLocal.getString("LABEL_LAST_SYNC_STATUS");

            // loadSyncStatus has no catch, so an exception from Account.Load propagates out of
            // this constructor and the form is never created.
            loadSyncStatus();

            setSubTitleLength();
            adjustForScreen(this.Controls);
        }

        /// <summary>
        /// Shows the last sync time and status of the stored account. An account that never synced
        /// still holds UNIX_TIMESTAMP, which shows as LABEL_NEVER.
        /// </summary>
        private void loadSyncStatus()
        {
            Account account = new Account();
            try
            {
                // Load runs inside the try, so the account is disposed even when loading or
                // formatting throws. The exception still reaches the caller.
                account.Load();
                lastSyncTime.Text = (account.LastSyncTime == BaseDBClass.UNIX_TIMESTAMP) ?
                    MDMLocal.getString("LABEL_NEVER") : account.LastSyncTime.ToString();
                // The stored status string is shown as it is. The 80-pixel-high label leaves room
                // for several lines.
                lastSyncStatus.Text = account.LastSyncStatus;
            }
            finally
            {
                account.Dispose();
                account = null;
            }
        }

        /// <summary>
        /// Shows the screen modally and disposes it. A screen can delete the account, so this one
        /// closes when the device is no longer registered, and otherwise shows the sync values
        /// again, which a sync started from the screen may have changed.
        /// </summary>
        private void showScreen(Form screen)
        {
            // The using block disposes the screen even if ShowDialog throws. Because of that,
            // every menu handler passes in a newly built form and never reuses one.
            using (screen)
            {
                // The owner is set before ShowDialog so the dialog opens as a child of this form.
                screen.Owner = this;
                screen.ShowDialog();
            }
            if (!Program.isRegistered)
            {
                this.Close();
            }
            else
            {
                loadSyncStatus();
            }
        }

        //********************************************************************************
        private void menuSync_Click(object sender, EventArgs e)
        {
            // The sync runs on the UI thread, so the wait cursor stays until it returns.
            Cursor.Current = Cursors.WaitCursor;
            SyncThread.ExecuteNow();
            Cursor.Current = Cursors.Default;
            Logging.logString("MainForm.menuSync_Click sync done");
            // The values are reloaded because the sync may have stored a new time and status for
            // the account.
            loadSyncStatus();
        }

        //********************************************************************************
        private void menuApplications_Click(object sender, EventArgs e)
        {
            showScreen(new AppBrowserForm());
        }

        //********************************************************************************
        private void menuFiles_Click(object sender, EventArgs e)
        {
            showScreen(new FileBrowserForm());
        }

        //********************************************************************************
        private void menuPolicy_Click(object sender, EventArgs e)
        {
            showScreen(new PolicyForm());
        }

        //********************************************************************************
        private void menuSettings_Click(object sender, EventArgs e)
        {
            showScreen(new PreferencesForm());
        }

        //********************************************************************************
        private void menuAbout_Click(object sender, EventArgs e)
        {
            showScreen(new AboutForm());
        }

        //********************************************************************************
        private void menuExit_Click(object sender, EventArgs e)
        {
            // Exit takes the same Close path that the registration checks use.
            this.Close();
        }

        //********************************************************************************
        private void MainForm_Activated(object sender, EventArgs e)
        {
            // Activated also fires when a child dialog closes, so an account deleted there closes
            // this screen too.
            if (!Program.isRegistered)
            {
                this.Close();
            }
        }
    }
}
