/*
 * Edits the stored account credentials and server settings: the constructor localizes every
 * caption, fills the fields from a freshly loaded Account and widens the text boxes to the screen.
 * Done runs verifyValues, then saveAccount writes the fields back over a newly loaded Account,
 * sets Program.updatedCreds and calls SyncThread.ExecuteNow; Cancel clears the flag. Both paths
 * close and dispose the form. Up and Down keys move focus between controls because KeyPreview is
 * set in InitializeComponent.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using AlveRex.MDMUtilities;
using AlveRex.MDMForms;
using AlveRex.MDMDatabase;
using AlveRex.MDMThread;

namespace AlveRex
{
    public partial class ChangePasswordForm : BaseForm
    {
        public ChangePasswordForm()
        {
            InitializeComponent();
            this.Text = "TalsaRio";
            setSubTitle(AlveRex.MDMUtilities.MDMLocal.getString("HEADER_AUTHENTICATE"));
            menuCancel.Text = AlveRex.MDMUtilities.MDMLocal.getString("LABEL_CANCEL");
            menuDone.Text = AlveRex.MDMUtilities.MDMLocal.getString("MENU_TEXT_SAVE");
            usernameLabel.Text = AlveRex.MDMUtilities.MDMLocal.getString("LABEL_USERNAME");
            passwordLabel.Text = AlveRex.MDMUtilities.MDMLocal.getString("LABEL_PASSWORD");
            domainLabel.Text = AlveRex.MDMUtilities.MDMLocal.getString("LABEL_DOMAIN");
            sslBox.Text = AlveRex.MDMUtilities.MDMLocal.getString("LABEL_HTTPS");
            serverLabel.Text = AlveRex.MDMUtilities.MDMLocal.getString("LABEL_SERVER");
            this.loadInitialValues();

            setSubTitleLength();
            adjustScreen();
            AlveRex.LogUtilities.Logging.logString(" *** ChangePasswordForm *** ");
        }

        private void adjustScreen()
        {
        	int screenWidth = Screen.PrimaryScreen.WorkingArea.Width;
        	// Each box is stretched from its left edge to BaseForm.distance short of the working
        	// area's right edge; with the designer's Left of 113 on a 240-pixel working area, a
        	// box gets 127 minus distance pixels.
        	usernameBox.Width = screenWidth - usernameBox.Left - BaseForm.distance;
        	passwordBox.Width = screenWidth - passwordBox.Left - BaseForm.distance;
        	serverBox.Width = screenWidth - serverBox.Left - BaseForm.distance;
            domainBox.Width = screenWidth - domainBox.Left - BaseForm.distance;
        }

        /**
         * Method to load the initial values from the saved account
         * */
        private void loadInitialValues()
        {
            Account account = new Account();
            account.Load();
            usernameBox.Text = account.Username;
            // The stored password is never shown, so the user must type it again; verifyValues
            // rejects an empty password.
            passwordBox.Text = "";
            domainBox.Text = account.Domain;
            // A username containing '@' locks the domain box; verifyValues then skips the
            // blank-domain check and saveAccount leaves the stored domain unchanged.
            if (account.Username.Contains('@'))
            {
                domainBox.ReadOnly = true;
            }
            sslBox.Checked = account.UseSSL;
            serverBox.Text = account.ServerAddress;
            if (account != null)
            {
                account.Dispose();
                account = null;
            }
        }

        /// <summary>
        /// Method to verify the correct input
        /// </summary>
        private bool verifyValues()
        {
            // Checks run in this order and stop at the first failure, which shows one localized
            // message and returns false; only the domain failure also moves focus.
            if (string.IsNullOrEmpty(usernameBox.Text))
            {
                showErrorMessage(AlveRex.MDMUtilities.MDMLocal.getString("ERROR_USERNAME_NOT_BLANK"),
                                 "TalsaRio");
                return false;
            }
            else if (string.IsNullOrEmpty(passwordBox.Text))
            {
                showErrorMessage(AlveRex.MDMUtilities.MDMLocal.getString("ERROR_PASSWORD_NOT_BLANK"),
                                 "TalsaRio");
                return false;
            }
            else if (!domainBox.ReadOnly && string.IsNullOrEmpty(domainBox.Text))
            {
                showErrorMessage(AlveRex.MDMUtilities.MDMLocal.getString("ERROR_DOMAIN_NOT_BLANK"),
                                 "TalsaRio");
                domainBox.Focus();
                return false;
            }
            else if (string.IsNullOrEmpty(serverBox.Text))
            {
                showErrorMessage(AlveRex.MDMUtilities.MDMLocal.getString("ERROR_SERVER_NOT_BLANK"),
                                 "TalsaRio");
                return false;
            }
            else if (!MDMUtilities.MDMUtilities.IsValidServerAddress(serverBox.Text))
            {
                showErrorMessage(AlveRex.MDMUtilities.MDMLocal.getString("ERROR_SERVER_INVALID"),
                                 "TalsaRio");
                return false;
            }
            else
            {
                return true;
            }
        }

        /**
         * Method to save the entered values to the account
         * Returns false if the input is not valid
         * */
        private bool saveAccount()
        {
            if (this.verifyValues())
            {
                Account account = new Account();
                // Loading first keeps any Account values this form does not edit; only the fields
                // below are overwritten before UpdateToDB writes them.
                account.Load();

                account.Username = usernameBox.Text;
                account.Password = passwordBox.Text;
                if(!domainBox.ReadOnly)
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
                return true;
            }

            return false;
        }

        private void menuDone_Click(object sender, EventArgs e)
        {
            if (this.saveAccount())
            {
                Program.updatedCreds = true;
                // Invoke runs ExecuteNow on this form's thread and waits for it, so it has
                // returned before the owner is refreshed and the form closes.
                SyncThread.ExecuteNowDelegate executeNow = new SyncThread.ExecuteNowDelegate(SyncThread.ExecuteNow);
                this.Invoke(executeNow);
                if (this.Owner != null)
                {
                    this.Owner.Refresh();
                }
                this.Close();
                this.Dispose();
            }
        }

        private void menuCancel_Click(object sender, EventArgs e)
        {
            // Cancel leaves Program.updatedCreds false, whereas a successful Done sets it true.
            Program.updatedCreds = false;
            this.Close();
            this.Dispose();
        }

        // Handles key presses to move focus between elements in the form
        private void ChangePasswordForm_KeyDown(object sender, KeyEventArgs e)
        {
            AlveRex.LogUtilities.Logging.logString(" ChangePasswordForm_KeyDown ");
            // Up and Down are handled alike: find the direct child that has focus, then
            // SelectNextControl moves backward or forward through tab-stop controls, descending
            // into nested containers and wrapping at the ends, so labels are skipped.
            if (e.KeyCode == Keys.Up)
            {
                for (int i = 0; i < this.Controls.Count; i ++)
                {
                    if (this.Controls[i].Focused)
                    {
                        this.SelectNextControl(this.Controls[i],false,true,true,true);
                        break;
                    }
                }
                // Marking the key handled keeps the focused text box or check box from also acting
                // on the arrow.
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
                e.Handled = true;
            }
        }
    }
}
