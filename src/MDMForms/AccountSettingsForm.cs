/*
 * A settings form that shows the stored account (username, password, domain, server, HTTPS flag,
 * device ownership) and writes it back after validation. The constructor builds the controls,
 * localizes their text and fills the ownership combo in a fixed order (corporate at index 0,
 * personal at index 1). loadInitialValues, saveAccount and changeDeviceType all rely on that
 * order. usernameBox_TextChanged toggles domainBox.ReadOnly, and verifyValues and saveAccount read
 * that flag to skip the domain entirely. Saving sets Program.updatedCreds; deleting wipes the
 * databases and clears Program.isRegistered. The key handler moves focus and scrolls the form in
 * 16-pixel steps.
 */
namespace AlveRex.MDMForms
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.ComponentModel;

    using AlveRex.MDMUtilities;
    using AlveRex.LogUtilities;
    using AlveRex.MDMDatabase;
    using AlveRex.MDMExceptions;

    public class AccountSettingsForm : AlveRex.MDMForms.BaseForm
    {
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuDone;
        private System.Windows.Forms.MenuItem menu;
        /// <summary>
        /// Copied from the stored account at load time. While it is true, every ownership selection
        /// change opens the EULA dialog, and only a Yes answer clears it.
        /// </summary>
        private Boolean _showEULA = false;
        private System.Windows.Forms.ComboBox DeviceOwnership;
        private System.Windows.Forms.TextBox usernameBox;
        private System.Windows.Forms.TextBox domainBox;
        private System.Windows.Forms.TextBox pwdBox;
        private System.Windows.Forms.CheckBox sslBox;
        private System.Windows.Forms.Label devOwnershipLabel;
        private System.Windows.Forms.Label pwdLabel;
        private System.Windows.Forms.Label domainLabel;
        private System.Windows.Forms.Label usernameLabel;
        private System.Windows.Forms.MenuItem menuAbout;
        private System.Windows.Forms.MenuItem menuDelete;
        private System.Windows.Forms.LinkLabel HelpUsername;
        private System.Windows.Forms.LinkLabel HelpPassword;
        private System.Windows.Forms.LinkLabel HelpUseSSL;
        private System.Windows.Forms.LinkLabel HelpOwnership;
        private System.Windows.Forms.LinkLabel HelpDomain;
        private System.Windows.Forms.Label serverLabel;
        private System.Windows.Forms.TextBox serverBox;
        private System.Windows.Forms.LinkLabel HelpServer;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Order matters: controls must exist before their text is set, and both combo items must
        /// be added before loadInitialValues assigns SelectedIndex 0 or 1.
        /// </summary>
        public AccountSettingsForm()
        {
            InitializeComponent();

            this.Text = "TalsaRio";
            setSubTitle(MDMLocal.getString("HEADER_ACCOUNT"));

            menu.Text  = MDMLocal.getString("MENU_TEXT");
            menuAbout.Text  = MDMLocal.getString("MENU_TEXT_ABOUT");
            menuDelete.Text  = MDMLocal.getString("MENU_TEXT_DELETE");
            menuDone.Text  = MDMLocal.getString("MENU_TEXT_SAVE");
            
            usernameLabel.Text = MDMLocal.getString("LABEL_USERNAME");
            pwdLabel.Text = MDMLocal.getString("LABEL_PASSWORD");
            domainLabel.Text = MDMLocal.getString("LABEL_DOMAIN");
            devOwnershipLabel.Text = MDMLocal.getString("LABEL_DEVICE_OWNERSHIP");
            sslBox.Text = MDMLocal.getString("LABEL_HTTPS");
            serverLabel.Text = MDMLocal.getString("LABEL_SERVER");

            // Item order defines the index mapping: 0 is corporate and 1 is personal.
            DeviceOwnership.Items.Clear();
            DeviceOwnership.Items.Add(MDMLocal.getString("LABEL_CORPORATE"));
            DeviceOwnership.Items.Add(MDMLocal.getString("LABEL_PERSONAL"));

            loadInitialValues();

            setSubTitleLength();

            // Runs after the values are loaded, so the widths apply to the filled boxes.
            adjustScreen();
        }

        /// <summary>
        /// The form closes only when saveAccount succeeds; otherwise it stays open with the error
        /// message already shown.
        /// </summary>
        private void menuDone_Click(object sender, System.EventArgs e)
        {
            if (saveAccount())
            {
                this.Close();
            }
        }

        /// <summary>
        /// Stretches each input to the right edge of the working area, less the distance margin.
        /// For example, width 240, Left 10 and distance 5 give 225; pwdBox is made 3 pixels
        /// narrower still.
        /// </summary>
        private void adjustScreen()
        {
            int screenWidth = Screen.PrimaryScreen.WorkingArea.Width;
            
            DeviceOwnership.Width = screenWidth - DeviceOwnership.Left - distance;
            usernameBox.Width = screenWidth - usernameBox.Left - distance;
            pwdBox.Width = screenWidth - pwdBox.Left - 3 - distance;
            serverBox.Width = screenWidth - serverBox.Left - distance;
            domainBox.Width = screenWidth - domainBox.Left - distance;
        }
    
        /// <summary>
        /// Load the initial Registration Values from the Database if any
        /// </summary>
        private void loadInitialValues()
        {
            Account account = new Account();
            account.Load();

            // Setting the username fires usernameBox_TextChanged before the domain is filled in. A
            // stored username containing @ therefore leaves the box read-only but still showing
            // the stored domain.
            usernameBox.Text = account.Username;
            pwdBox.Text = account.Password;
            domainBox.Text = account.Domain;
            sslBox.Checked = account.UseSSL;
            serverBox.Text = account.ServerAddress;

            // An ownership value matching neither constant leaves the combo without a selection,
            // so verifyValues blocks saving until the user picks one.
            int ownership = account.Ownership;
            if (ownership == Account.TYPE_CORPORATE)
            {
                DeviceOwnership.SelectedIndex = 0;
            }
            else if (ownership == Account.TYPE_PERSONAL)
            {
                DeviceOwnership.SelectedIndex = 1;
            }

            // This is assigned only after SelectedIndex was set above, so the SelectedIndexChanged
            // raised during loading finds the flag still false and shows no EULA.
            _showEULA = account.ShowEULA;

            if (account != null)
            {
                account.Dispose();
                account = null;
            }
        }

        /// <summary>
        /// Returns false without touching the database when validation fails. The record is loaded
        /// before being overwritten, so fields this form does not set keep their loaded values in
        /// the object passed to UpdateToDB.
        /// </summary>
        private Boolean saveAccount()
        {
            if (verifyValues())
            {
                // Stays -1 only for an index other than 0 or 1; verifyValues has already rejected
                // -1.
                int ownership = -1;
                if(DeviceOwnership.SelectedIndex == 0)
                {
                    ownership = Account.TYPE_CORPORATE;
                }
                if(DeviceOwnership.SelectedIndex == 1)
                {
                    ownership = Account.TYPE_PERSONAL;
                }
                Account account = new Account();
                account.Load();
                account.Ownership = ownership;
                account.Username = usernameBox.Text;
                account.Password = pwdBox.Text;
                // When the domain box is read-only because the username contains @, the loaded
                // domain is kept, even though the box itself may have been cleared.
                if (!domainBox.ReadOnly)
                {
                    account.Domain = domainBox.Text;
                }
                account.UseSSL = sslBox.Checked;
                account.ServerAddress = serverBox.Text;
                account.UpdateToDB();
                if (account != null)
                {
                    account.Dispose();
                    account = null;
                }
                
                // indicate that the credentials should be updated during sync
                Program.updatedCreds = true;

                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure, showing exactly one message.
        /// Only the domain failure moves focus.
        /// </summary>
        private Boolean verifyValues()
        {
            if (string.IsNullOrEmpty(usernameBox.Text))
            {
                showErrorMessage(MDMLocal.getString("ERROR_USERNAME_NOT_BLANK"), "TalsaRio");
                return false;
            }
            if (string.IsNullOrEmpty(pwdBox.Text))
            {
                showErrorMessage(MDMLocal.getString("ERROR_PASSWORD_NOT_BLANK"), "TalsaRio");
                return false;
            }
            // The domain is required only while it is editable, that is, while the username has no
            // @.
            if (!domainBox.ReadOnly && string.IsNullOrEmpty(domainBox.Text))
            {
                showErrorMessage(MDMLocal.getString("ERROR_DOMAIN_NOT_BLANK"), "TalsaRio");
                domainBox.Focus();
                return false;
            }
            if (DeviceOwnership.SelectedIndex == -1)
            {
                showErrorMessage(MDMLocal.getString("ERROR_DEVICE_OWNERSHIP_NOT_BLANK"), "TalsaRio");
                return false;
            }
            if (string.IsNullOrEmpty(serverBox.Text))
            {
                showErrorMessage(MDMLocal.getString("ERROR_SERVER_NOT_BLANK"), "TalsaRio");
                return false;
            }
            // A non-empty server address must also pass this check.
            if (!AlveRex.MDMUtilities.MDMUtilities.IsValidServerAddress(serverBox.Text))
            {
                showErrorMessage(MDMLocal.getString("ERROR_SERVER_INVALID"), "TalsaRio");
                return false;
            }
            return true;
        }

        private void DeviceOwnership_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Declining leaves the flag true, so the next selection change shows the dialog again.
            // The new selection is kept either way.
            if (_showEULA)
            {
                using (EULA eula = new EULA())
                {
                    eula.ShowFromFile();
                    eula.Owner = this;
                    if (eula.ShowDialog() == DialogResult.Yes)
                    {
                        _showEULA = false;
                    }
                }
            }
        }

        /// <summary>
        /// Use numbers 0 or 1
        /// </summary>
        /// <param name="value">1 for personal and 0 for corporate</param>
        public void changeDeviceType(int value)
        {
            // Setting the index raises SelectedIndexChanged, so this call can open the EULA
            // dialog. 0 selects corporate and 1 selects personal.
            this.DeviceOwnership.SelectedIndex = value;
        }

        private void menuDelete_Click(object sender, System.EventArgs e)
        {
            DialogResult result;
            // Button2 (No) is the default, so an accidental confirm keeps the data.
            result = MessageBox.Show(MDMLocal.getString("ACCOUNT_SETTINGS_DELETE_ACCOUNT"), "",
                   MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                   MessageBoxDefaultButton.Button2);
            if (result == DialogResult.Yes)
            {
                // On Yes, the form closes without saving anything typed into it.
                DBUtilities.wipeDatabases();
                Program.isRegistered = false;
                this.Close();
            }
        }

        private void menuAbout_Click(object sender, System.EventArgs e)
        {
            using (Form frmAbout = new AboutForm())
            {
                frmAbout.Owner = this;
                frmAbout.ShowDialog();
            }
        }

        private void HelpUsername_Click(object sender, System.EventArgs e)
        {
            // The %APP_NAME% placeholder in the username, password and server help texts is
            // replaced with the product name; the other help texts are shown unchanged.
            showOkMessage(MDMLocal.getString("REGISTRATION_HELP_USERNAME").Replace("%APP_NAME%", "TalsaRio Mobile Management"), MDMLocal.getString("LABEL_USERNAME"));
        }

        private void HelpPassword_Click(object sender, System.EventArgs e)
        {
            showOkMessage(MDMLocal.getString("REGISTRATION_HELP_PASSWORD").Replace("%APP_NAME%", "TalsaRio Mobile Management"), MDMLocal.getString("LABEL_PASSWORD"));
        }

        private void HelpUseSSL_Click(object sender, System.EventArgs e)
        {
            showOkMessage(MDMLocal.getString("REGISTRATION_HELP_SSL"), MDMLocal.getString("LABEL_HTTPS"));
        }

        private void HelpDomain_Click(object sender, System.EventArgs e)
        {
            showOkMessage(MDMLocal.getString("REGISTRATION_HELP_DOMAIN"), MDMLocal.getString("LABEL_DOMAIN"));
        }

        private void HelpOwnership_Click(object sender, System.EventArgs e)
        {
            showOkMessage(MDMLocal.getString("REGISTRATION_HELP_DEVICE_TYPE"), MDMLocal.getString("LABEL_DEVICE_OWNERSHIP"));
        }

        private void HelpServer_Click(object sender, System.EventArgs e)
        {
            showOkMessage(MDMLocal.getString("REGISTRATION_HELP_SERVER").Replace("%APP_NAME%", "TalsaRio Mobile Management"), MDMLocal.getString("LABEL_SERVER"));
        }

        private void AccountSettingsForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The form is already closing; the items are cleared and the combo disposed once.
            this.DeviceOwnership.Items.Clear();
            this.DeviceOwnership.Dispose();
        }

        /// <summary>
        /// KeyPreview is set in InitializeComponent, so the form sees these keys before the focused
        /// control does. Up and Down move focus with wrap-around to the previous or next control,
        /// then scroll. AutoScrollPosition reads back negative offsets, so each coordinate is
        /// negated before a new position is set. For example, reading (0, -48) and pressing Down
        /// sets (0, 64).
        /// </summary>
        private void AccountSettingsForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                for (int i = 0; i < this.Controls.Count; i++)
                {
                    if (this.Controls[i].Focused)
                    {
                        this.SelectNextControl(this.Controls[i], false, true, true, true);
                        break;
                    }
                }
                // Landing on HelpUsername after Up is treated as wrapping to the bottom, so the
                // view jumps down by the form height.
                if (this.HelpUsername.Focused)
                {
                    this.AutoScrollPosition = new System.Drawing.Point(-this.AutoScrollPosition.X, this.Height);
                }
                else
                {
                    this.AutoScrollPosition = new System.Drawing.Point(-this.AutoScrollPosition.X, -this.AutoScrollPosition.Y - 16);
                }
                // Marked handled so the focused control does not also act on the arrow; Left and
                // Right only scroll and are not marked.
                e.Handled = true;
            }
            if (e.KeyCode == Keys.Down)
            {
                for (int i = 0; i < this.Controls.Count; i++)
                {
                    if (this.Controls[i].Focused)
                    {
                        this.SelectNextControl(this.Controls[i], true, true, true, true);
                        break;
                    }
                }
                // Landing on DeviceOwnership after Down is treated as wrapping to the top, so the
                // view scrolls back to zero.
                if (this.DeviceOwnership.Focused)
                {
                    this.AutoScrollPosition = new System.Drawing.Point(-this.AutoScrollPosition.X, 0);
                }
                else
                {
                    this.AutoScrollPosition = new System.Drawing.Point(-this.AutoScrollPosition.X, -this.AutoScrollPosition.Y + 16);
                }
                e.Handled = true;
            }
            if (e.KeyCode == Keys.Right)
            {
                this.AutoScrollPosition = new System.Drawing.Point(-this.AutoScrollPosition.X + 16, -this.AutoScrollPosition.Y);
            }
            if (e.KeyCode == Keys.Left)
            {
                this.AutoScrollPosition = new System.Drawing.Point(-this.AutoScrollPosition.X - 16, -this.AutoScrollPosition.Y);
            }
        }

        private void AccountSettingsForm_Load(object sender, System.EventArgs e)
        {

        }

        private void usernameBox_TextChanged(object sender, EventArgs e)
        {
            // An @ in the username clears the domain and locks the box. Removing it unlocks the
            // box but does not restore the cleared text.
            if (usernameBox.Text.Contains("@"))
            {
                if (!domainBox.ReadOnly)
                {
                    domainBox.Text = "";
                    domainBox.ReadOnly = true;
                }
            }
            else
            {
                if (domainBox.ReadOnly)
                {
                    domainBox.ReadOnly = false;
                }
            }
        }

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout and positions come from the form's resources. menuDone is the top-level save
        /// item, and menu holds About and Delete.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AlveRex.MDMForms.AccountSettingsForm));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuDone = new System.Windows.Forms.MenuItem();
            this.menu = new System.Windows.Forms.MenuItem();
            this.menuAbout = new System.Windows.Forms.MenuItem();
            this.menuDelete = new System.Windows.Forms.MenuItem();
            this.DeviceOwnership = new System.Windows.Forms.ComboBox();
            this.usernameBox = new System.Windows.Forms.TextBox();
            this.domainBox = new System.Windows.Forms.TextBox();
            this.pwdBox = new System.Windows.Forms.TextBox();
            this.sslBox = new System.Windows.Forms.CheckBox();
            this.devOwnershipLabel = new System.Windows.Forms.Label();
            this.pwdLabel = new System.Windows.Forms.Label();
            this.domainLabel = new System.Windows.Forms.Label();
            this.usernameLabel = new System.Windows.Forms.Label();
            this.HelpUsername = new System.Windows.Forms.LinkLabel();
            this.HelpPassword = new System.Windows.Forms.LinkLabel();
            this.HelpUseSSL = new System.Windows.Forms.LinkLabel();
            this.HelpOwnership = new System.Windows.Forms.LinkLabel();
            this.HelpDomain = new System.Windows.Forms.LinkLabel();
            this.serverLabel = new System.Windows.Forms.Label();
            this.serverBox = new System.Windows.Forms.TextBox();
            this.HelpServer = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuDone);
            this.mainMenu1.MenuItems.Add(this.menu);
            // 
            // menuDone
            // 
            resources.ApplyResources(this.menuDone, "menuDone");
            this.menuDone.Click += new System.EventHandler(this.menuDone_Click);
            // 
            // menu
            // 
            this.menu.MenuItems.Add(this.menuAbout);
            this.menu.MenuItems.Add(this.menuDelete);
            resources.ApplyResources(this.menu, "menu");
            // 
            // menuAbout
            // 
            resources.ApplyResources(this.menuAbout, "menuAbout");
            this.menuAbout.Click += new System.EventHandler(this.menuAbout_Click);
            // 
            // menuDelete
            // 
            resources.ApplyResources(this.menuDelete, "menuDelete");
            this.menuDelete.Click += new System.EventHandler(this.menuDelete_Click);
            // 
            // DeviceOwnership
            // 
            resources.ApplyResources(this.DeviceOwnership, "DeviceOwnership");
            this.DeviceOwnership.Name = "DeviceOwnership";
            this.DeviceOwnership.SelectedIndexChanged += new System.EventHandler(this.DeviceOwnership_SelectedIndexChanged);
            // 
            // usernameBox
            // 
            resources.ApplyResources(this.usernameBox, "usernameBox");
            this.usernameBox.Name = "usernameBox";
            this.usernameBox.TextChanged += new System.EventHandler(this.usernameBox_TextChanged);
            // 
            // domainBox
            // 
            resources.ApplyResources(this.domainBox, "domainBox");
            this.domainBox.Name = "domainBox";
            // 
            // pwdBox
            // 
            resources.ApplyResources(this.pwdBox, "pwdBox");
            this.pwdBox.Name = "pwdBox";
            // 
            // sslBox
            // 
            resources.ApplyResources(this.sslBox, "sslBox");
            this.sslBox.Name = "sslBox";
            // 
            // devOwnershipLabel
            // 
            resources.ApplyResources(this.devOwnershipLabel, "devOwnershipLabel");
            this.devOwnershipLabel.Name = "devOwnershipLabel";
            // 
            // pwdLabel
            // 
            resources.ApplyResources(this.pwdLabel, "pwdLabel");
            this.pwdLabel.Name = "pwdLabel";
            // 
            // domainLabel
            // 
            resources.ApplyResources(this.domainLabel, "domainLabel");
            this.domainLabel.Name = "domainLabel";
            // 
            // usernameLabel
            // 
            resources.ApplyResources(this.usernameLabel, "usernameLabel");
            this.usernameLabel.Name = "usernameLabel";
            // 
            // HelpUsername
            // 
            resources.ApplyResources(this.HelpUsername, "HelpUsername");
            this.HelpUsername.Name = "HelpUsername";
            this.HelpUsername.Click += new System.EventHandler(this.HelpUsername_Click);
            // 
            // HelpPassword
            // 
            resources.ApplyResources(this.HelpPassword, "HelpPassword");
            this.HelpPassword.Name = "HelpPassword";
            this.HelpPassword.Click += new System.EventHandler(this.HelpPassword_Click);
            // 
            // HelpUseSSL
            // 
            resources.ApplyResources(this.HelpUseSSL, "HelpUseSSL");
            this.HelpUseSSL.Name = "HelpUseSSL";
            this.HelpUseSSL.Click += new System.EventHandler(this.HelpUseSSL_Click);
            // 
            // HelpOwnership
            // 
            resources.ApplyResources(this.HelpOwnership, "HelpOwnership");
            this.HelpOwnership.Name = "HelpOwnership";
            this.HelpOwnership.Click += new System.EventHandler(this.HelpOwnership_Click);
            // 
            // HelpDomain
            // 
            resources.ApplyResources(this.HelpDomain, "HelpDomain");
            this.HelpDomain.Name = "HelpDomain";
            this.HelpDomain.Click += new System.EventHandler(this.HelpDomain_Click);
            // 
            // serverLabel
            // 
            resources.ApplyResources(this.serverLabel, "serverLabel");
            this.serverLabel.Name = "serverLabel";
            // 
            // serverBox
            // 
            resources.ApplyResources(this.serverBox, "serverBox");
            this.serverBox.Name = "serverBox";
            // 
            // HelpServer
            // 
            resources.ApplyResources(this.HelpServer, "HelpServer");
            this.HelpServer.Name = "HelpServer";
            this.HelpServer.Click += new System.EventHandler(this.HelpServer_Click);
            // 
            // AccountSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.HelpServer);
            this.Controls.Add(this.serverBox);
            this.Controls.Add(this.serverLabel);
            this.Controls.Add(this.HelpDomain);
            this.Controls.Add(this.HelpOwnership);
            this.Controls.Add(this.HelpUseSSL);
            this.Controls.Add(this.HelpPassword);
            this.Controls.Add(this.HelpUsername);
            this.Controls.Add(this.DeviceOwnership);
            this.Controls.Add(this.usernameBox);
            this.Controls.Add(this.domainBox);
            this.Controls.Add(this.pwdBox);
            this.Controls.Add(this.sslBox);
            this.Controls.Add(this.devOwnershipLabel);
            this.Controls.Add(this.pwdLabel);
            this.Controls.Add(this.domainLabel);
            this.Controls.Add(this.usernameLabel);
            this.KeyPreview = true;
            this.Menu = this.mainMenu1;
            this.Name = "AccountSettingsForm";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(AccountSettingsForm_KeyDown);
            this.Load += new System.EventHandler(AccountSettingsForm_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.AccountSettingsForm_Closing);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
