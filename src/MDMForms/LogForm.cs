/*
 * Lets the user switch Program.LoggingEnabled on or off and upload the log file. The check box
 * writes its state straight into Program.LoggingEnabled whenever it changes, and Done writes it
 * once more before closing. Send runs sendLog on the UI thread. There, DeviceLogComposer builds
 * the request bytes, MDMConnection.sendDeviceLog carries them to the server, and DeviceLogParser
 * reads the Status out of the reply. The texts of the menu items and the check box come from
 * MDMLocal and replace the design-time texts.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using AlveRex.MDMUtilities;
using AlveRex.MDMComposer;
using AlveRex.MDMParser;
using AlveRex.LogUtilities;

namespace AlveRex.MDMForms
{
    /// <summary>
    /// Logging settings: a check box that turns Program.LoggingEnabled on or off, and Send, which
    /// uploads the log file to the server and says the outcome on the screen.
    /// </summary>
    public class LogForm : BaseForm
    {
        private MainMenu mainMenu1;
        private MenuItem menuDone;
        private MenuItem menuSend;
        private CheckBox loggingBox;
        private Label statusLabel;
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
            this.menuSend = new System.Windows.Forms.MenuItem();
            this.loggingBox = new System.Windows.Forms.CheckBox();
            this.statusLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuDone);
            this.mainMenu1.MenuItems.Add(this.menuSend);
            // 
            // menuDone
            // 
            this.menuDone.Text = "Done";
            this.menuDone.Click += new System.EventHandler(this.menuDone_Click);
            // 
            // menuSend
            // 
            this.menuSend.Text = "Send";
            this.menuSend.Click += new System.EventHandler(this.menuSend_Click);
            // 
            // loggingBox
            // 
            this.loggingBox.Location = new System.Drawing.Point(4, 28);
            this.loggingBox.Name = "loggingBox";
            this.loggingBox.Size = new System.Drawing.Size(232, 20);
            this.loggingBox.TabIndex = 0;
            this.loggingBox.Text = "Enable logging";
            this.loggingBox.CheckedChanged += new System.EventHandler(this.loggingBox_CheckedChanged);
            // 
            // statusLabel
            // 
            this.statusLabel.Location = new System.Drawing.Point(4, 56);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(232, 100);
            // 
            // LogForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.loggingBox);
            this.Menu = this.mainMenu1;
            this.Name = "LogForm";
            this.Text = "LogForm";
            this.ResumeLayout(false);
        }

        //******************************************************************
        public LogForm()
        {
            InitializeComponent();

            this.Text = "TalsaRio";
            setSubTitle(MDMLocal.getString("HEADER_LOG"));
            menuDone.Text = MDMLocal.getString("MENU_TEXT_DONE");
            menuSend.Text = MDMLocal.getString("MENU_TEXT_SEND");
            loggingBox.Text = MDMLocal.getString("LABEL_ENABLE_LOGGING");

            // Set after the handler is attached; the handler writes the same value back.
            loggingBox.Checked = Program.LoggingEnabled;

            setSubTitleLength();
            adjustForScreen(this.Controls);
        }

        /// <summary>
        /// Uploads the log with DeviceLogComposer (the composer sends an ErrorCode instead when the
        /// file can't be read) and shows in the status label whether the server took it. Any
        /// failure, a reply status other than 1 included, shows there with its reason.
        /// </summary>
        public void sendLog()
        {
            // The old result is cleared and Refresh repaints the screen before the upload blocks,
            // so a stale message does not stay visible under the wait cursor.
            Cursor.Current = Cursors.WaitCursor;
            statusLabel.Text = "";
            this.Refresh();
            try
            {
                // The compose, send and parse steps all run synchronously on the UI thread. The
                // screen does not respond until a reply arrives or an exception is thrown.
                byte[] request = new DeviceLogComposer().Compose();
                MDMConnection.MDMConnection connection = new MDMConnection.MDMConnection();
                byte[] reply = connection.sendDeviceLog(request);

                DeviceLogParser parser = new DeviceLogParser();
                parser.Parse(reply);
                // Only 1 counts as success. Any other value, for example 2, shows LOG_SEND_FAILED,
                // then ERROR_SERVER_STATUS, then "2", joined with no separator added here.
                if (parser.status == 1)
                {
                    statusLabel.Text = MDMLocal.getString("LOG_SEND_SUCCESS");
                }
                else
                {
                    statusLabel.Text = MDMLocal.getString("LOG_SEND_FAILED") + MDMLocal.getString("ERROR_SERVER_STATUS") + parser.status;
                }
            }
            catch (Exception ex)
            {
                // This catch covers every step, including XmlException or FormatException thrown
                // by DeviceLogParser on a malformed reply. The exception is logged, and its
                // message is appended to LOG_SEND_FAILED.
                Logging.logException(ex, "LogForm.sendLog");
                statusLabel.Text = MDMLocal.getString("LOG_SEND_FAILED") + ex.Message;
            }
            // This line runs after both the success path and the catch path, because the catch
            // handles every exception.
            Cursor.Current = Cursors.Default;
        }

        //********************************************************************************
        private void loggingBox_CheckedChanged(object sender, EventArgs e)
        {
            Program.LoggingEnabled = loggingBox.Checked;
        }

        //********************************************************************************
        private void menuSend_Click(object sender, EventArgs e)
        {
            sendLog();
        }

        //********************************************************************************
        private void menuDone_Click(object sender, EventArgs e)
        {
            Program.LoggingEnabled = loggingBox.Checked;
            this.Close();
        }
    }
}
