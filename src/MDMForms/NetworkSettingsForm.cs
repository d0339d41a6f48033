/*
 * Lets the user choose whether Wi-Fi is preferred: loadSettings copies Account.PreferWiFi into the
 * check box, and Done saves the check box back through a freshly loaded Account, then keeps Wi-Fi
 * on or releases it. The account field is shared by both methods but holds an Account only during
 * each call, being disposed and set to null in a finally block. Left and Right keys scroll the
 * form horizontally.
 */
using System.Windows.Forms;
using System.Drawing;
using AlveRex.MDMUtilities;

using AlveRex.MDMDatabase;
using AlveRex.LogUtilities;

namespace AlveRex.MDMForms
{
    public partial class NetworkSettingsForm : BaseForm
    {
        private Account account;

        public NetworkSettingsForm()
        {
            InitializeComponent();
            this.Text = "TalsaRio";
            this.setSubTitle(MDMLocal.getString("HEADER_NETWORK"));
            WiFiCheckBox.Text = MDMLocal.getString("LABEL_PREFERWIFI");
            preferWiFiLabel.Text = MDMLocal.getString("LABEL_PREFERWIFI_TEXT");
            this.loadSettings();
            // The saved setting is still shown, but it cannot be changed unless Wi-Fi hardware is
            // present and powered on.
            if (!(Microsoft.WindowsMobile.Status.SystemState.WiFiStateHardwarePresent
                     && Microsoft.WindowsMobile.Status.SystemState.WiFiStatePowerOn))
            {
                WiFiCheckBox.Enabled = false;
            }
            adjustForScreen(this.Controls);
            menuDone.Text = MDMLocal.getString("MENU_TEXT_SAVE");
            menuAbout.Text = MDMLocal.getString("MENU_TEXT_ABOUT");
        }

        private void menuAbout_Click(object sender, System.EventArgs e)
        {
            using (AboutForm aboutForm = new AboutForm())
            {
                aboutForm.Owner = this;
                aboutForm.ShowDialog();
                aboutForm.Dispose();
            }
        }

        /**
         * Method to load the values previously saved in database
         * */
        private void loadSettings()
        {
            try
            {
                account = new Account();
                account.Load();
                WiFiCheckBox.Checked = account.PreferWiFi;
            }
            finally
            {
                // The finally block disposes the Account even when Load throws.
                if (account != null)
                {
                    account.Dispose();
                    account = null;
                }
            }
        }

        /**
         * Method to save settings to database
         * */
        private void menuDone_Click(object sender, System.EventArgs e)
        {
            try
            {
                account = new Account();
                account.Load();

                account.PreferWiFi = WiFiCheckBox.Checked;
                account.UpdateToDB();
                // The device call follows the saved value, so Wi-Fi is held on when preferred and
                // released otherwise; Close runs only when all of this succeeded.
                if (WiFiCheckBox.Checked)
                {
                    DeviceUtilities.WiFi.KeepWiFiOn();
                }
                else
                {
                    DeviceUtilities.WiFi.ReleaseWiFi();
                }
                this.Close();
            }
            finally
            {
                if (account != null)
                {
                    account.Dispose();
                    account = null;
                }
            }
        }

        private void NetworkSettingsForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.Close();
        }

        private void NetworkSettingsForm_KeyDown(object sender, KeyEventArgs e)
        {

            if (e.KeyCode == Keys.Left)
            {
                // The AutoScrollPosition getter returns negated offsets while the setter takes
                // positive ones, hence the minus signs; scrolled 32 pixels right, Left sets X to
                // 16 and Right sets it to 48.
                AutoScrollPosition = new Point(-AutoScrollPosition.X - 16, -AutoScrollPosition.Y);
            }
            if (e.KeyCode == Keys.Right)
            {
                AutoScrollPosition = new Point(-AutoScrollPosition.X + 16, -AutoScrollPosition.Y);
            }
        }
    }
}
