/*
 * Shows the settings menu: three link labels that each open a modal settings dialog owned by this
 * form, a Done item that closes the form and an About item. Its own menu replaces the one set by
 * the base form. Link text turns red while focused and black otherwise. Every activation checks
 * Program.isRegistered and closes the form when it is false.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using  AlveRex.MDMUtilities;

namespace AlveRex.MDMForms
{
	public class PreferencesForm : BaseForm
	{
        private MainMenu mainMenu1;
        private MenuItem menuDone;
        private MenuItem menuAbout;
        private LinkLabel accountLabel;
        private LinkLabel logLink;
        private LinkLabel networkLink;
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
            this.menuDone = new System.Windows.Forms.MenuItem();
            this.menuAbout = new System.Windows.Forms.MenuItem();
            this.accountLabel = new System.Windows.Forms.LinkLabel();
            this.logLink = new System.Windows.Forms.LinkLabel();
            this.networkLink = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuDone);
            this.mainMenu1.MenuItems.Add(this.menuAbout);
            // 
            // menuDone
            // 
            this.menuDone.Text = "Done";
            this.menuDone.Click += new System.EventHandler(this.menuDone_Click);
            // 
            // menuAbout
            // 
            this.menuAbout.Text = "About";
            this.menuAbout.Click += new System.EventHandler(this.menuAbout_Click);
            // 
            // accountLabel
            // 
            this.accountLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.accountLabel.ForeColor = System.Drawing.Color.Black;
            this.accountLabel.Location = new System.Drawing.Point(0, 23);
            this.accountLabel.Name = "accountLabel";
            this.accountLabel.Size = new System.Drawing.Size(223, 20);
            this.accountLabel.TabIndex = 0;
            this.accountLabel.Text = "Account Settings";
            this.accountLabel.Click += new System.EventHandler(this.accountLabel_Click);
            this.accountLabel.GotFocus += new System.EventHandler(this.accountLabel_GotFocus);
            this.accountLabel.LostFocus += new System.EventHandler(this.accountLabel_LostFocus);
            // 
            // logLink
            // 
            this.logLink.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.logLink.ForeColor = System.Drawing.Color.Black;
            this.logLink.Location = new System.Drawing.Point(0, 49);
            this.logLink.Name = "logLink";
            this.logLink.Size = new System.Drawing.Size(223, 20);
            this.logLink.TabIndex = 4;
            this.logLink.Text = "Log Settings";
            this.logLink.Click += new System.EventHandler(this.logLink_Click);
            this.logLink.GotFocus += new System.EventHandler(this.logLink_GotFocus);
            this.logLink.LostFocus += new System.EventHandler(this.logLink_LostFocus);
            // 
            // networkLink
            // 
            this.networkLink.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.networkLink.ForeColor = System.Drawing.Color.Black;
            this.networkLink.Location = new System.Drawing.Point(0, 75);
            this.networkLink.Name = "networkLink";
            this.networkLink.Size = new System.Drawing.Size(220, 20);
            this.networkLink.TabIndex = 5;
            this.networkLink.Text = "Network Settings";
            this.networkLink.Click += new System.EventHandler(this.networkLink_Click);
            this.networkLink.GotFocus += new System.EventHandler(this.networkLink_GotFocus);
            this.networkLink.LostFocus += new System.EventHandler(this.networkLink_LostFocus);
            // 
            // PreferencesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(176, 173);
            this.Controls.Add(this.networkLink);
            this.Controls.Add(this.logLink);
            this.Controls.Add(this.accountLabel);
            this.Menu = this.mainMenu1;
            this.Name = "PreferencesForm";
            this.Text = "PreferencesForm";
            this.Activated += new System.EventHandler(this.PreferencesForm_Activated);
            this.ResumeLayout(false);

		}

        //********************************************************************************
        public PreferencesForm()
		{				
			InitializeComponent();

			this.Text = "TalsaRio";
            // Localized strings from MDMLocal replace the designer text for the header and for
            // every menu item and link.
            setSubTitle (MDMLocal.getString("HEADER_SETTINGS"));
            menuAbout.Text = MDMLocal.getString("MENU_TEXT_ABOUT");
            menuDone.Text = MDMLocal.getString("MENU_TEXT_DONE");
            accountLabel.Text = MDMLocal.getString("LABEL_ACCOUNT_SETTINGS");
            logLink.Text = MDMLocal.getString("LABEL_LOG_SETTINGS");
            networkLink.Text = MDMLocal.getString("LABEL_NETWORK_SETTINGS");

            // This collection includes the inherited subtitle, so each link ends one pixel before
            // the screen edge while the subtitle ends exactly at it. On a 240-pixel screen, the
            // 220-pixel network link at Left 0 becomes 239 wide.
            adjustForScreen (this.Controls);
		    // Scrolling is turned off after the fit, since the designer had enabled it.
		    this.AutoScroll = false;
        }

        //********************************************************************************
        private void accountLabel_Click(object sender, EventArgs e)
        {
            // ShowDialog blocks until the account dialog closes, and setting Owner first ties the
            // dialog to this form.
            using (Form accountSettingsForm = new AccountSettingsForm())
            {
                accountSettingsForm.Owner = this;
                accountSettingsForm.ShowDialog ();
                accountSettingsForm.Dispose ();
            }
        }

        //********************************************************************************
        private void menuDone_Click(object sender, EventArgs e)
        {
			this.Close();
        }

        //********************************************************************************
        private void menuAbout_Click(object sender, EventArgs e)
        {
            // Same modal pattern as the account link, for the About dialog.
            using (Form aboutForm = new AboutForm())
            {
                aboutForm.Owner = this;
                aboutForm.ShowDialog ();
                aboutForm.Dispose ();
            }
        }

        //********************************************************************************
        private void changeColor (LinkLabel link, bool focused)
        {
            // Red marks the focused link, and black matches the color the designer gives every
            // link, so losing focus restores the initial look.
            if (focused)
                link.ForeColor = Color.Red;
            else
                link.ForeColor = Color.Black;
        }

        //********************************************************************************
        private void logLink_Click(object sender, EventArgs e)
        {
            // Same modal pattern as the account link, for the log dialog.
            using (Form logForm = new LogForm())
            {
                logForm.Owner = this;
                logForm.ShowDialog ();
                logForm.Dispose ();
            }
        }

        //********************************************************************************
        private void networkLink_Click(object sender, EventArgs e)      
        {
            // Same modal pattern again, for the network dialog.
            using (Form networkSettingsForm = new NetworkSettingsForm())
            {
                networkSettingsForm.Owner = this;
                networkSettingsForm.ShowDialog ();
                networkSettingsForm.Dispose ();
            }
        }

        //********************************************************************************
        private void accountLabel_GotFocus(object sender, EventArgs e)
        {
            // Each link wires GotFocus and LostFocus to changeColor, so the red highlight follows
            // focus from link to link.
            changeColor (accountLabel, true);
        }

        //********************************************************************************
        private void accountLabel_LostFocus(object sender, EventArgs e)
        {
            changeColor (accountLabel, false);
        }

        //********************************************************************************
        private void logLink_GotFocus(object sender, EventArgs e)
        {
            changeColor (logLink, true);
        }

        //********************************************************************************
        private void logLink_LostFocus(object sender, EventArgs e)
        {
            changeColor (logLink, false);
        }

        //********************************************************************************
        private void networkLink_GotFocus(object sender, EventArgs e)
        {
            changeColor (networkLink, true);
        }

        //********************************************************************************
        private void networkLink_LostFocus(object sender, EventArgs e)
        {
            changeColor (networkLink, false);
        }

        //********************************************************************************
        private void PreferencesForm_Activated(object sender, EventArgs e)
        {
            // Activated fires on first show and again whenever this form regains focus, such as
            // after a sub-dialog closes. The form therefore closes itself as soon as registration
            // is reported as missing.
            if (!Program.isRegistered)
            {
                this.Close ();
            }
        }

        // ******************************************************************************
        private void PreferencesForm_Closing(object sender, CancelEventArgs e)
        {
            this.Close ();
        }
	}
}
