/*
 * Collects the username, password, optional domain, server address, SSL flag and device ownership,
 * validates them, and saves them into the stored Account record. It then asks the server, through
 * MDMConnection.sendOptions, whether a EULA must be shown, and saves that choice as well. If the
 * EULA is accepted or skipped, registration runs on a worker thread that the UI thread waits on.
 * The form closes only when Program.isRegistered is true afterwards. The domain field is locked
 * whenever the username contains '@', and both validation and saving then ignore the domain. The
 * constructor localizes the designer texts and then stretches the input fields to the screen
 * width.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

using AlveRex.MDMThread;
using AlveRex.MDMDatabase;
using AlveRex.MDMConnection;
using AlveRex.MDMUtilities;
using AlveRex.LogUtilities;


namespace AlveRex
{
    namespace MDMForms
    {
        /// <summary>
        /// Registration screen built on BaseForm, whose setSubTitle, setSubTitleLength,
        /// showErrorMessage, showOkMessage and static distance it uses for titles, dialogs and
        /// layout.
        /// </summary>
        public class RegistrationForm : BaseForm
        {
            private MainMenu mainMenu1;
            private Label userLabel;
            private Label domainLabel;
            private Label pwdLabel;
            private Label serverLabel;
            private Label ownershipLabel;
            private MenuItem menuReg;
            /// <summary>
            /// Its Checked state is saved as Account.UseSSL when Register is tapped.
            /// </summary>
            private CheckBox checkBox1;
            private MenuItem menuItem2;
            /// <summary>
            /// Becomes read-only and empty while the username contains '@'; while read-only, the
            /// domain is neither required by checkValues nor written to the account.
            /// </summary>
            private TextBox domainBox;
            private TextBox pwdBox;
            private TextBox userBox;
            private TextBox serverBox;
            /// <summary>
            /// Item order is significant: the constructor adds corporate at index 0 and personal at
            /// index 1, and menuReg_Click maps those indices to Account.TYPE_CORPORATE and
            /// Account.TYPE_PERSONAL.
            /// </summary>
            private ComboBox DeviceOwnership;
            private MenuItem menuAbout;
            private MenuItem menuLog;
            private MenuItem menuNetwork;
            private LinkLabel helpUsername;
            private LinkLabel helpDomain;
            private LinkLabel helpPwd;
            private LinkLabel helpHttps;
            private LinkLabel helpServer;
            private LinkLabel helpOwnership;
            private MenuItem menuClose;
            /// <summary>
            /// Never assigned in InitializeComponent, so Dispose skips it and only calls the base
            /// class.
            /// </summary>
            private System.ComponentModel.IContainer components = null;
            public RegistrationForm()
            {
                // Must come first, because it creates every control used below and sets English
                // default texts that the localized strings then overwrite.
                this.InitializeComponent();

                this.Text = "TalsaRio";
                this.setSubTitle(MDMLocal.getString("HEADER_REGISTRATION"));

                // Username
                userLabel.Text = MDMLocal.getString("LABEL_USERNAME");
                // Password
                pwdLabel.Text = MDMLocal.getString("LABEL_PASSWORD");
                // Server
                serverLabel.Text = MDMLocal.getString("LABEL_SERVER");
                // Device ownership
                ownershipLabel.Text = MDMLocal.getString("LABEL_DEVICE_OWNERSHIP");
                // Domain
                domainLabel.Text = MDMLocal.getString("LABEL_DOMAIN");
                // HTTPS
                this.checkBox1.Text = MDMLocal.getString("LABEL_HTTPS");

                // Clearing before adding leaves exactly two items, fixing index 0 as corporate and
                // index 1 as personal.
                DeviceOwnership.Items.Clear();
                DeviceOwnership.Items.Add(MDMLocal.getString("LABEL_CORPORATE"));
                DeviceOwnership.Items.Add(MDMLocal.getString("LABEL_PERSONAL"));

                // Preselecting corporate means the SelectedIndex == -1 check in checkValues does
                // not fail on a fresh form.
                DeviceOwnership.SelectedIndex = 0;

                // Menu items
                this.menuAbout.Text = MDMLocal.getString("MENU_TEXT_ABOUT");
                this.menuReg.Text = MDMLocal.getString("MENU_TEXT_REGISTER");
                this.menuLog.Text = MDMLocal.getString("MENU_TEXT_LOG");
                this.menuNetwork.Text = MDMLocal.getString("LABEL_NETWORK_SETTINGS");

                this.setSubTitleLength();
                // Runs last, after InitializeComponent has fixed each control's Left position that
                // the width formula depends on.
                adjustScreen();
            }


            private void adjustScreen()
            {
                int screenWidth = Screen.PrimaryScreen.WorkingArea.Width;

                // Each field ends BaseForm.distance pixels short of the primary screen's
                // working-area edge. For example, with a 240-pixel width and Left 120, the width
                // is 120 minus distance. The screen width is used, not the form's client width.
                this.DeviceOwnership.Width = screenWidth - DeviceOwnership.Left - BaseForm.distance;
                this.userBox.Width = screenWidth - userBox.Left - BaseForm.distance;
                this.pwdBox.Width = screenWidth - pwdBox.Left - BaseForm.distance;
                this.serverBox.Width = screenWidth - serverBox.Left - BaseForm.distance;
                this.domainBox.Width = screenWidth - domainBox.Left - BaseForm.distance;
            }


            private void menuAbout_Click(object sender, EventArgs e)
            {
                // The using block disposes the dialog once the modal ShowDialog returns; setting
                // Owner keeps it tied to this form.
                using (Form dialog = new AboutForm())
                {
                    dialog.Owner = this;
                    dialog.ShowDialog();
                }
            }


            private void menuReg_Click(object sender, EventArgs e)
            {
                // Disabled and repainted before the slow work so the button cannot be tapped
                // twice. Every exit path below re-enables it except a successful registration,
                // which closes the form instead.
                this.menuReg.Enabled = false;
                this.Refresh();

                try
                {
                    // We only verify and update the database if no values are blank
                    if (checkValues())
                    {
                        // Create or open the database.
                        DBUtilities.verifyDatabase();

                        //Save data to database
                        {
                            // Load runs before the fields are assigned, so any account values not
                            // set here keep their stored contents when UpdateToDB writes the
                            // record back.
                            Account account = new Account();
                            account.Load();
                            account.Username = this.userBox.Text;
                            account.Password = this.pwdBox.Text;
                            
                            // An empty or locked domain box leaves whatever domain was loaded from
                            // the database unchanged.
                            if (!domainBox.ReadOnly && !string.IsNullOrEmpty(domainBox.Text))
                            {
                                account.Domain = this.domainBox.Text;
                            }
                            account.ServerAddress = this.serverBox.Text;
                            account.UseSSL = this.checkBox1.Checked;
                            // Any index other than 0 or 1 leaves the loaded Ownership untouched;
                            // checkValues has already rejected -1.
                            if (DeviceOwnership.SelectedIndex == 1)
                            {// Personal device.
                                account.Ownership = Account.TYPE_PERSONAL;
                            }
                            else if (DeviceOwnership.SelectedIndex == 0)
                            {
                                account.Ownership = Account.TYPE_CORPORATE;
                            }

                            account.UpdateToDB();
                            account.Dispose();
                            account = null;
                        }
                       //Check if the user wants to show EULA.
                        {
                            // Defaults to showing the EULA. Only a third response element that
                            // parses to 0 turns it off: "0" gives false, while "1" or an empty
                            // element gives true. A non-numeric value makes int.Parse throw, which
                            // falls through to the outer catch and is logged.
                            Boolean showEULA = true;
                            MDMConnection.MDMConnection myMDMConnection = 
                                new MDMConnection.MDMConnection();
                            string[] serverResponse;
                            try
                            {
                                serverResponse = myMDMConnection.sendOptions();
                                if (serverResponse[2] != null && serverResponse[2].Length > 0)
                                {
                                    if (int.Parse(serverResponse[2]) == 0)
                                    {
                                        showEULA = false;
                                    }
                                }
                                {
                                    // A fresh Account is loaded so the flag is written on top of
                                    // the record just saved. The finally block disposes it even if
                                    // Load or UpdateToDB throws.
                                    Account account = new Account();
                                    try
                                    {
                                        account.Load();
                                        account.ShowEULA = showEULA;
                                        account.UpdateToDB();
                                    }
                                    finally
                                    {
                                        account.Dispose();
                                        account = null;
                                    }
                                }

                                // Declining returns before registration, with Register re-enabled
                                // and focus on the ownership box. The account data saved above
                                // stays in the database.
                                if (showEULA)
                                {
                                    using (EULA eula = new EULA())
                                    {
                                        eula.ShowFromFile();
                                        eula.Owner = this;
                                        if (eula.ShowDialog() == DialogResult.No)
                                        {// User chose not to accept.
                                            eula.Close();
                                            menuReg.Enabled = true;
                                            this.DeviceOwnership.Focus();
                                            this.Refresh();
                                            return;// Don't want to do registration.                                        
                                        }
                                        eula.Close();
                                    }
                                }
                            }
                            catch (System.Net.WebException webEx)
                            {
                                // A network failure in sendOptions is shown with its message and
                                // stops the attempt. Because the account fields were already
                                // saved, ShowEULA keeps its previously stored value.
                                this.showErrorMessage(webEx.Message, 
                                    "TalsaRio");
                                this.menuReg.Enabled = true;
                                this.Refresh();
                                return;
                            }
                        }
                        
                        // Run registration
                        RegistrationThread thread = new RegistrationThread();

                        // Join blocks the UI thread until Run finishes, so Program.isRegistered is
                        // read only after registration has completed. The form handles no messages
                        // while it waits.
                        Thread registrationThread = new Thread(thread.Run);
                        registrationThread.Start();
                        registrationThread.Join();

                        // Registration is complete, close the Registration form if registration was
                        // successful
                        if (Program.isRegistered)
                        {
                            // Success ends this form; the Register button stays disabled because
                            // the form is going away.
                            this.Close();
                        }
                        else
                        {
                            this.userBox.Focus();
                            this.menuReg.Enabled = true;
                            this.Enabled = true;
                        }
                    }
                    else
                    {
                        this.menuReg.Enabled = true;
                        this.Enabled = true;
                    }
                }
                catch (Exception ex)
                {
                    // Any other exception is logged, and Register can be tapped again.
                    Logging.logException(ex, "RegistrationForm.menuReg_Click");
                    // Any exception other than the WebException above lands here, for example from
                    // the database or from int.Parse. It is logged, and the button is re-enabled
                    // so the user can retry.
                    this.menuReg.Enabled = true;
                }
            }

            /// <summary>
            /// Checks the fields in a fixed order: username, password, editable domain, non-empty
            /// server, valid server address, then ownership selection. It stops at the first
            /// failure, shows one localized error, focuses that field and returns false. It returns
            /// true only when every check passes.
            /// </summary>
            private bool checkValues()
            {
                if (string.IsNullOrEmpty(userBox.Text))
                {
                    // Error: username cannot be blank.
                    showErrorMessage(MDMLocal.getString("ERROR_USERNAME_NOT_BLANK"),"TalsaRio");
                    this.userBox.Focus();
                    return false;
                }
                if (string.IsNullOrEmpty(pwdBox.Text))
                {
                    // Error: password cannot be blank.
                    showErrorMessage(MDMLocal.getString("ERROR_PASSWORD_NOT_BLANK"), "TalsaRio");
                    this.pwdBox.Focus();
                    return false;
                }
                if (!domainBox.ReadOnly && string.IsNullOrEmpty(domainBox.Text))
                {
                    // Error: domain cannot be blank.
                    showErrorMessage(MDMLocal.getString("ERROR_DOMAIN_NOT_BLANK"), "TalsaRio");
                    this.domainBox.Focus();
                    return false;
                }
                if (string.IsNullOrEmpty(this.serverBox.Text))
                {
                    showErrorMessage(MDMLocal.getString("ERROR_SERVER_NOT_BLANK"), "TalsaRio");
                    this.serverBox.Focus();
                    return false;
                }
                // Reached only for a non-empty server value; the format rules belong to
                // MDMUtilities.IsValidServerAddress.
                if (!MDMUtilities.MDMUtilities.IsValidServerAddress(this.serverBox.Text))
                {
                    showErrorMessage(MDMLocal.getString("ERROR_SERVER_INVALID"), "TalsaRio");
                    this.serverBox.Focus();
                    return false;
                }
                if (this.DeviceOwnership.SelectedIndex == -1)
                {
                    showErrorMessage(MDMLocal.getString("ERROR_DEVICE_OWNERSHIP_NOT_BLANK"), "TalsaRio");
                    this.DeviceOwnership.Focus();
                    return false;
                }

                return true;
            }

            private void helpUsername_Click(object sender, EventArgs e)
            {
                // The %APP_NAME% placeholder in the help text is replaced with the fixed product
                // name, and the field's localized label is used as the dialog title.
                showOkMessage(MDMLocal.getString("REGISTRATION_HELP_USERNAME").Replace(
                    "%APP_NAME%",
                    "TalsaRio Mobile Management"), MDMLocal.getString("LABEL_USERNAME"));
            }

            private void helpDomain_Click(object sender, EventArgs e)
            {
                // The domain, SSL and ownership help texts receive no placeholder replacement.
                showOkMessage(MDMLocal.getString("REGISTRATION_HELP_DOMAIN"),
                    MDMLocal.getString("LABEL_DOMAIN"));
            }

            private void helpPwd_Click(object sender, EventArgs e)
            {
                showOkMessage(MDMLocal.getString("REGISTRATION_HELP_PASSWORD").Replace(
                    "%APP_NAME%",
                    "TalsaRio Mobile Management"), MDMLocal.getString("LABEL_PASSWORD"));
            }

            private void helpHttps_Click(object sender, EventArgs e)
            {
                showOkMessage(MDMLocal.getString("REGISTRATION_HELP_SSL"), 
                    MDMLocal.getString("LABEL_HTTPS"));
            }

            private void helpServer_Click(object sender, EventArgs e)
            {
                showOkMessage(MDMLocal.getString("REGISTRATION_HELP_SERVER").Replace(
                    "%APP_NAME%",
                    "TalsaRio Mobile Management"), 
                    MDMLocal.getString("LABEL_SERVER"));
            }

            private void helpOwnership_Click(object sender, EventArgs e)
            {
                showOkMessage(MDMLocal.getString("REGISTRATION_HELP_DEVICE_TYPE"), 
                    MDMLocal.getString("LABEL_DEVICE_OWNERSHIP"));
            }


            private void menuLog_Click(object sender, EventArgs e)
            {
                // Same modal pattern as the About dialog: owned by this form and disposed after it
                // closes.
                using (Form dialog = new LogForm())
                {
                    dialog.Owner = this;
                    dialog.ShowDialog();
                }
            }


            private void menuNetwork_Click(object sender, EventArgs e)
            {
                // Same owned, disposed modal pattern, here for network settings.
                using (Form dialog = new NetworkSettingsForm())
                {
                    dialog.Owner = this;
                    dialog.ShowDialog();
                }
            }


            private void menuClose_Click(object sender, EventArgs e)
            {
                this.Close();
            }


            /// <summary>
            /// KeyPreview is set in InitializeComponent, so the form sees keys before the focused
            /// control. Up and Down move focus backward or forward through tab stops, wrapping at
            /// the ends, and scroll 16 pixels. The AutoScrollPosition getter returns negative
            /// offsets while the setter takes positive ones, hence the negation. For example, when
            /// scrolled 32 down, Y reads -32, and Up sets 32 - 16 = 16. Only Up and Down are marked
            /// Handled; Left and Right scroll but still reach the control.
            /// </summary>
            private void RegistrationForm_KeyDown(object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Up)
                {
                    // Only the form's direct children are searched; the next control is chosen by
                    // tab order, not by the order of the Controls collection.
                    for (int i = 0; i < this.Controls.Count; ++i)
                    {
                        if (this.Controls[i].Focused)
                        {
                            this.SelectNextControl(this.Controls[i], false, true, true, true);
                            break;
                        }
                    }
                    // correct the scrollbar position
                    this.AutoScrollPosition = new Point(-this.AutoScrollPosition.X,
                        -AutoScrollPosition.Y-16);
                    
                    e.Handled = true;
                }
                if (e.KeyCode == Keys.Down)
                {
                    for (int i = 0; i < this.Controls.Count; ++i)
                    {
                        if (this.Controls[i].Focused)
                        {
                            this.SelectNextControl(this.Controls[i], true, true, true, true);
                            break;
                        }
                    }

                    // correct the scrollbar position
                    this.AutoScrollPosition = new Point(-this.AutoScrollPosition.X,
                        -AutoScrollPosition.Y+16);

                    e.Handled = true;
                }

                if (e.KeyCode == Keys.Right)
                {
                    this.AutoScrollPosition = new Point(-this.AutoScrollPosition.X + 16,
                        -AutoScrollPosition.Y);
                }

                if (e.KeyCode == Keys.Left)
                {
                    this.AutoScrollPosition = new Point(-this.AutoScrollPosition.X - 16,
                        -AutoScrollPosition.Y); 
                }
            }

            private void ownershipLabel_ParentChanged(object sender, EventArgs e)
            {
            }

            /// <summary>
            /// Typing "user@corp" clears and locks the domain box. Removing the '@' unlocks it but
            /// does not restore the cleared text.
            /// </summary>
            private void userBox_TextChanged(object sender, EventArgs e)
            {
                if (userBox.Text.Contains("@"))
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

            /// <summary>
            /// Clean up any resources being used.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                // Disposes components only on an explicit Dispose, not during finalization, before
                // the base class releases the form itself.
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }

            /// <summary>
            /// Builds the menus and controls and wires every handler used above. Positions are in
            /// 96-dpi units and scaled by AutoScaleMode.Dpi. The Text values set here are replaced
            /// by localized strings in the constructor.
            /// </summary>
            private void InitializeComponent()
            {
                this.mainMenu1 = new System.Windows.Forms.MainMenu();
                this.menuReg = new System.Windows.Forms.MenuItem();
                this.menuItem2 = new System.Windows.Forms.MenuItem();
                this.menuAbout = new System.Windows.Forms.MenuItem();
                this.menuLog = new System.Windows.Forms.MenuItem();
                this.menuNetwork = new System.Windows.Forms.MenuItem();
                this.menuClose = new System.Windows.Forms.MenuItem();
                this.userLabel = new System.Windows.Forms.Label();
                this.domainLabel = new System.Windows.Forms.Label();
                this.pwdLabel = new System.Windows.Forms.Label();
                this.serverLabel = new System.Windows.Forms.Label();
                this.ownershipLabel = new System.Windows.Forms.Label();
                this.checkBox1 = new System.Windows.Forms.CheckBox();
                this.domainBox = new System.Windows.Forms.TextBox();
                this.pwdBox = new System.Windows.Forms.TextBox();
                this.userBox = new System.Windows.Forms.TextBox();
                this.serverBox = new System.Windows.Forms.TextBox();
                this.DeviceOwnership = new System.Windows.Forms.ComboBox();
                this.helpUsername = new System.Windows.Forms.LinkLabel();
                this.helpDomain = new System.Windows.Forms.LinkLabel();
                this.helpPwd = new System.Windows.Forms.LinkLabel();
                this.helpHttps = new System.Windows.Forms.LinkLabel();
                this.helpServer = new System.Windows.Forms.LinkLabel();
                this.helpOwnership = new System.Windows.Forms.LinkLabel();
                this.SuspendLayout();
                // 
                // mainMenu1
                // 
                this.mainMenu1.MenuItems.Add(this.menuReg);
                this.mainMenu1.MenuItems.Add(this.menuItem2);
                // 
                // menuReg
                // 
                this.menuReg.Text = "Register";
                this.menuReg.Click += new System.EventHandler(this.menuReg_Click);
                // 
                // menuItem2
                // 
                this.menuItem2.MenuItems.Add(this.menuAbout);
                this.menuItem2.MenuItems.Add(this.menuLog);
                this.menuItem2.MenuItems.Add(this.menuNetwork);
                this.menuItem2.MenuItems.Add(this.menuClose);
                this.menuItem2.Text = "Menu";
                // 
                // menuAbout
                // 
                this.menuAbout.Text = "About";
                this.menuAbout.Click += new System.EventHandler(this.menuAbout_Click);
                // 
                // menuLog
                // 
                this.menuLog.Text = "Logging";
                this.menuLog.Click += new System.EventHandler(this.menuLog_Click);
                // 
                // menuNetwork
                // 
                this.menuNetwork.Text = "Network";
                this.menuNetwork.Click += new System.EventHandler(this.menuNetwork_Click);
                // 
                // menuClose
                // 
                this.menuClose.Text = "Close";
                this.menuClose.Click += new System.EventHandler(this.menuClose_Click);
                // 
                // userLabel
                // 
                this.userLabel.Location = new System.Drawing.Point(0, 25);
                this.userLabel.Name = "userLabel";
                this.userLabel.Size = new System.Drawing.Size(64, 21);
                this.userLabel.Text = "Username:";
                // 
                // domainLabel
                // 
                this.domainLabel.Location = new System.Drawing.Point(0, 71);
                this.domainLabel.Name = "domainLabel";
                this.domainLabel.Size = new System.Drawing.Size(114, 21);
                this.domainLabel.Text = "ActiveSync Domain:";
                // 
                // pwdLabel
                // 
                this.pwdLabel.Location = new System.Drawing.Point(0, 47);
                this.pwdLabel.Name = "pwdLabel";
                this.pwdLabel.Size = new System.Drawing.Size(64, 21);
                this.pwdLabel.Text = "Password:";
                // 
                // serverLabel
                // 
                this.serverLabel.Location = new System.Drawing.Point(0, 95);
                this.serverLabel.Name = "serverLabel";
                this.serverLabel.Size = new System.Drawing.Size(48, 21);
                this.serverLabel.Text = "Server:";
                // 
                // ownershipLabel
                // 
                this.ownershipLabel.Location = new System.Drawing.Point(0, 137);
                this.ownershipLabel.Name = "ownershipLabel";
                this.ownershipLabel.Size = new System.Drawing.Size(110, 21);
                this.ownershipLabel.Text = "Device Ownership:";
                this.ownershipLabel.ParentChanged += new System.EventHandler(this.ownershipLabel_ParentChanged);
                // 
                // checkBox1
                // 
                this.checkBox1.Location = new System.Drawing.Point(0, 118);
                this.checkBox1.Name = "checkBox1";
                this.checkBox1.Size = new System.Drawing.Size(62, 21);
                this.checkBox1.TabIndex = 9;
                this.checkBox1.Text = "Use SSL";
                // 
                // domainBox
                // 
                this.domainBox.Location = new System.Drawing.Point(139, 71);
                this.domainBox.Name = "domainBox";
                this.domainBox.Size = new System.Drawing.Size(97, 21);
                this.domainBox.TabIndex = 6;
                // 
                // pwdBox
                // 
                this.pwdBox.Location = new System.Drawing.Point(74, 47);
                this.pwdBox.Name = "pwdBox";
                this.pwdBox.PasswordChar = '*';
                this.pwdBox.Size = new System.Drawing.Size(162, 21);
                this.pwdBox.TabIndex = 4;
                // 
                // userBox
                // 
                this.userBox.Location = new System.Drawing.Point(74, 24);
                this.userBox.Name = "userBox";
                this.userBox.Size = new System.Drawing.Size(162, 21);
                this.userBox.TabIndex = 2;
                this.userBox.TextChanged += new System.EventHandler(this.userBox_TextChanged);
                // 
                // serverBox
                // 
                this.serverBox.Location = new System.Drawing.Point(58, 94);
                this.serverBox.Name = "serverBox";
                this.serverBox.Size = new System.Drawing.Size(178, 21);
                this.serverBox.TabIndex = 8;
                // 
                // DeviceOwnership
                // 
                this.DeviceOwnership.Location = new System.Drawing.Point(120, 136);
                this.DeviceOwnership.Name = "DeviceOwnership";
                this.DeviceOwnership.Size = new System.Drawing.Size(116, 22);
                this.DeviceOwnership.TabIndex = 12;
                // 
                // helpUsername
                // 
                this.helpUsername.Location = new System.Drawing.Point(57, 25);
                this.helpUsername.Name = "helpUsername";
                this.helpUsername.Size = new System.Drawing.Size(15, 20);
                this.helpUsername.TabIndex = 1;
                this.helpUsername.Tag = "";
                this.helpUsername.Text = "?";
                this.helpUsername.Click += new System.EventHandler(this.helpUsername_Click);
                // 
                // helpDomain
                // 
                this.helpDomain.Location = new System.Drawing.Point(118, 71);
                this.helpDomain.Name = "helpDomain";
                this.helpDomain.Size = new System.Drawing.Size(15, 20);
                this.helpDomain.TabIndex = 5;
                this.helpDomain.Text = "?";
                this.helpDomain.Click += new System.EventHandler(this.helpDomain_Click);
                // 
                // helpPwd
                // 
                this.helpPwd.Location = new System.Drawing.Point(57, 47);
                this.helpPwd.Name = "helpPwd";
                this.helpPwd.Size = new System.Drawing.Size(15, 20);
                this.helpPwd.TabIndex = 3;
                this.helpPwd.Text = "?";
                this.helpPwd.Click += new System.EventHandler(this.helpPwd_Click);
                // 
                // helpHttps
                // 
                this.helpHttps.Location = new System.Drawing.Point(69, 119);
                this.helpHttps.Name = "helpHttps";
                this.helpHttps.Size = new System.Drawing.Size(10, 20);
                this.helpHttps.TabIndex = 10;
                this.helpHttps.Text = "?";
                this.helpHttps.Click += new System.EventHandler(this.helpHttps_Click);
                // 
                // helpServer
                // 
                this.helpServer.Location = new System.Drawing.Point(42, 95);
                this.helpServer.Name = "helpServer";
                this.helpServer.Size = new System.Drawing.Size(10, 20);
                this.helpServer.TabIndex = 7;
                this.helpServer.Text = "?";
                this.helpServer.Click += new System.EventHandler(this.helpServer_Click);
                // 
                // helpOwnership
                // 
                this.helpOwnership.Location = new System.Drawing.Point(102, 138);
                this.helpOwnership.Name = "helpOwnership";
                this.helpOwnership.Size = new System.Drawing.Size(10, 20);
                this.helpOwnership.TabIndex = 11;
                this.helpOwnership.Text = "?";
                this.helpOwnership.Click += new System.EventHandler(this.helpOwnership_Click);
                // 
                // RegistrationForm
                // 
                this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
                this.AutoScroll = true;
                this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
                this.ClientSize = new System.Drawing.Size(176, 173);
                this.Controls.Add(this.helpOwnership);
                this.Controls.Add(this.helpServer);
                this.Controls.Add(this.helpHttps);
                this.Controls.Add(this.helpPwd);
                this.Controls.Add(this.helpDomain);
                this.Controls.Add(this.helpUsername);
                this.Controls.Add(this.DeviceOwnership);
                this.Controls.Add(this.serverBox);
                this.Controls.Add(this.userBox);
                this.Controls.Add(this.pwdBox);
                this.Controls.Add(this.domainBox);
                this.Controls.Add(this.checkBox1);
                this.Controls.Add(this.ownershipLabel);
                this.Controls.Add(this.serverLabel);
                this.Controls.Add(this.pwdLabel);
                this.Controls.Add(this.domainLabel);
                this.Controls.Add(this.userLabel);
                this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
                this.KeyPreview = true;
                this.Menu = this.mainMenu1;
                this.Name = "RegistrationForm";
                this.Text = "AlveRex";
                this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RegistrationForm_KeyDown);
                this.ResumeLayout(false);

            }


            #endregion
        }
    }
}
