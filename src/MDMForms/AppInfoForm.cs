/*
 * Shows one server application's name, version, size and description with localized texts, and
 * installs it on Install. installApp runs on the UI thread. It sends GetAppComposer requests for
 * CHUNK_SIZE ranges through one MDMConnection and reads each reply with GetAppParser. It appends
 * the base64-decoded data to a file beside the program and opens that file if every reply reports
 * status 1.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using AlveRex.MDMUtilities;
using AlveRex.MDMDatabase;
using AlveRex.MDMComposer;
using AlveRex.MDMParser;
using AlveRex.LogUtilities;

namespace AlveRex.MDMForms
{
    /// <summary>
    /// Details of one application from the server list. Install downloads it beside the program
    /// and opens it; the outcome shows in the status label.
    /// </summary>
    public class AppInfoForm : BaseForm
    {
        /// <summary>
        /// Bytes asked for in each GetApp request.
        /// </summary>
        private const int CHUNK_SIZE = 10240;

        /// <summary>
        /// This is the application shown; installApp reads its _appId and _size.
        /// </summary>
        private ApplicationsContainer _app;
        private MainMenu mainMenu1;
        private MenuItem menuInstall;
        private MenuItem menuDone;
        private Label nameLabel;
        private Label appName;
        private Label versionLabel;
        private Label appVersion;
        private Label sizeLabel;
        private Label appSize;
        private TextBox descriptionBox;
        private Label statusLabel;
        private System.ComponentModel.IContainer components = null;

        //********************************************************************************
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose; base.Dispose runs in both cases.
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
            this.menuInstall = new System.Windows.Forms.MenuItem();
            this.menuDone = new System.Windows.Forms.MenuItem();
            this.nameLabel = new System.Windows.Forms.Label();
            this.appName = new System.Windows.Forms.Label();
            this.versionLabel = new System.Windows.Forms.Label();
            this.appVersion = new System.Windows.Forms.Label();
            this.sizeLabel = new System.Windows.Forms.Label();
            this.appSize = new System.Windows.Forms.Label();
            this.descriptionBox = new System.Windows.Forms.TextBox();
            this.statusLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuInstall);
            this.mainMenu1.MenuItems.Add(this.menuDone);
            // 
            // menuInstall
            // 
            this.menuInstall.Text = "Install";
            this.menuInstall.Click += new System.EventHandler(this.menuInstall_Click);
            // 
            // menuDone
            // 
            this.menuDone.Text = "Done";
            this.menuDone.Click += new System.EventHandler(this.menuDone_Click);
            // 
            // nameLabel
            // 
            this.nameLabel.Location = new System.Drawing.Point(4, 26);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(60, 20);
            this.nameLabel.Text = "Name:";
            // 
            // appName
            // 
            this.appName.Location = new System.Drawing.Point(64, 26);
            this.appName.Name = "appName";
            this.appName.Size = new System.Drawing.Size(172, 20);
            this.appName.Text = "appName";
            // 
            // versionLabel
            // 
            this.versionLabel.Location = new System.Drawing.Point(4, 46);
            this.versionLabel.Name = "versionLabel";
            this.versionLabel.Size = new System.Drawing.Size(60, 20);
            this.versionLabel.Text = "Version:";
            // 
            // appVersion
            // 
            this.appVersion.Location = new System.Drawing.Point(64, 46);
            this.appVersion.Name = "appVersion";
            this.appVersion.Size = new System.Drawing.Size(172, 20);
            this.appVersion.Text = "appVersion";
            // 
            // sizeLabel
            // 
            this.sizeLabel.Location = new System.Drawing.Point(4, 66);
            this.sizeLabel.Name = "sizeLabel";
            this.sizeLabel.Size = new System.Drawing.Size(60, 20);
            this.sizeLabel.Text = "Size:";
            // 
            // appSize
            // 
            this.appSize.Location = new System.Drawing.Point(64, 66);
            this.appSize.Name = "appSize";
            this.appSize.Size = new System.Drawing.Size(172, 20);
            this.appSize.Text = "appSize";
            // 
            // descriptionBox
            // 
            this.descriptionBox.Location = new System.Drawing.Point(4, 90);
            this.descriptionBox.Multiline = true;
            this.descriptionBox.Name = "descriptionBox";
            this.descriptionBox.ReadOnly = true;
            this.descriptionBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.descriptionBox.Size = new System.Drawing.Size(232, 100);
            this.descriptionBox.TabIndex = 0;
            // 
            // statusLabel
            // 
            this.statusLabel.Location = new System.Drawing.Point(4, 196);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(232, 68);
            // 
            // AppInfoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.descriptionBox);
            this.Controls.Add(this.appSize);
            this.Controls.Add(this.sizeLabel);
            this.Controls.Add(this.appVersion);
            this.Controls.Add(this.versionLabel);
            this.Controls.Add(this.appName);
            this.Controls.Add(this.nameLabel);
            this.Menu = this.mainMenu1;
            this.Name = "AppInfoForm";
            this.Text = "AppInfoForm";
            this.ResumeLayout(false);
        }

        //******************************************************************
        public AppInfoForm(ApplicationsContainer app)
        {
            InitializeComponent();
            _app = app;

            // This replaces the designer caption. The remaining texts come from MDMLocal keys.
            this.Text = "TalsaRio";
            setSubTitle(MDMLocal.getString("HEADER_APP_INFO"));
            menuInstall.Text = MDMLocal.getString("MENU_TEXT_INSTALL");
            menuDone.Text = MDMLocal.getString("MENU_TEXT_DONE");
            nameLabel.Text = MDMLocal.getString("LABEL_APP_NAME");
            versionLabel.Text = MDMLocal.getString("LABEL_APP_VERSION");
            sizeLabel.Text = MDMLocal.getString("LABEL_APP_SIZE");

            appName.Text = app._appName;
            appVersion.Text = app._version;
            appSize.Text = app._size + " " + MDMLocal.getString("LABEL_BYTES");
            descriptionBox.Text = app._description;
            // An empty selection at position 0 shows the start of the description with nothing
            // highlighted.
            descriptionBox.Select(0, 0);

            setSubTitleLength();
            // The values and the boxes below them reach the right edge of the screen; the names
            // keep their width.
            int screenWidth = Screen.PrimaryScreen.Bounds.Width;
            // Example: on a 240-pixel screen, appName at Left 64 gets 240 - 64 - distance pixels.
            appName.Width = screenWidth - appName.Left - distance;
            appVersion.Width = screenWidth - appVersion.Left - distance;
            appSize.Width = screenWidth - appSize.Left - distance;
            descriptionBox.Width = screenWidth - descriptionBox.Left - distance;
            statusLabel.Width = screenWidth - statusLabel.Left - distance;
        }

        /// <summary>
        /// Downloads the application in CHUNK_SIZE pieces (Start inclusive, End exclusive, up to
        /// _size) into the file named by the server's reply, beside the program, then opens it. A
        /// network or parser failure or a status other than 1 stops the download, deletes the
        /// partial file and shows the reason in the status label.
        /// </summary>
        public void installApp()
        {
            string path = null;
            string error = null;
            FileStream file = null;

            // Refresh paints the wait cursor and the cleared status before the download starts,
            // because the loop below never yields to the message loop.
            Cursor.Current = Cursors.WaitCursor;
            statusLabel.Text = "";
            this.Refresh();
            try
            {
                MDMConnection.MDMConnection connection = new MDMConnection.MDMConnection();
                // For _size 25000 the requests are (0,10240), (10240,20480) and (20480,25000).
                // With _size 0 the do-while still sends one request for (0,0) and then stops.
                int start = 0;
                do
                {
                    int end = Math.Min(start + CHUNK_SIZE, _app._size);
                    byte[] request = new GetAppComposer().Compose(_app._appId, start, end);
                    GetAppParser parser = new GetAppParser();
                    parser.Parse(connection.sendGetApp(request));
                    if (parser._status != 1)
                    {
                        error = MDMLocal.getString("ERROR_SERVER_STATUS") + parser._status;
                        break;
                    }
                    // The first reply names the file, kept in the program's folder.
                    if (file == null)
                    {
                        // Path.GetFileName drops any folders in the server's name, so the file is
                        // placed in the program folder. FileMode.Create replaces an existing file
                        // of that name, and later replies' names are ignored.
                        path = Path.Combine(Path.GetDirectoryName(MDMUtilities.MDMUtilities.FULL_APP_PATH), Path.GetFileName(parser._fileName));
                        file = new FileStream(path, FileMode.Create, FileAccess.Write);
                    }
                    byte[] data = EncodingUtilities.decodeBase64(parser._data);
                    file.Write(data, 0, data.Length);
                    Logging.logString("AppInfoForm.installApp() got bytes up to ", end);
                    // Advancing by end rather than by the data length makes the next request
                    // follow the requested range, whatever the server returned.
                    start = end;
                } while (start < _app._size);
            }
            catch (Exception ex)
            {
                Logging.logException(ex, "AppInfoForm.installApp");
                // Only the message is kept for display; the details go to the log.
                error = ex.Message;
            }
            finally
            {
                // Closing here covers success and failure alike, and happens before the partial
                // file is deleted or the finished one is opened.
                if (file != null)
                {
                    file.Close();
                    file = null;
                }
            }
            Cursor.Current = Cursors.Default;

            if (error != null)
            {
                statusLabel.Text = MDMLocal.getString("APP_INSTALL_FAILED") + error;
                // path is still null when the first reply failed, so no file was created and
                // nothing is deleted.
                if (path != null && File.Exists(path))
                {
                    File.Delete(path);
                }
            }
            else
            {
                // Success is shown before launching, so a failed launch leaves this text and is
                // only logged.
                statusLabel.Text = MDMLocal.getString("APP_INSTALL_SUCCESS");
                launchFile(path);
            }
        }

        /// <summary>
        /// Opens the file as FileBrowserForm.launchFile does; a failure is logged, not shown.
        /// </summary>
        private void launchFile(string path)
        {
            try
            {
                ProcessStartInfo psi = new ProcessStartInfo();
                psi.FileName = path;
                Process.Start(psi);
            }
            catch (Exception e)
            {
                Logging.logException(e, "AppInfoForm.launchFile");
            }
        }

        //********************************************************************************
        private void menuInstall_Click(object sender, EventArgs e)
        {
            // The whole download runs synchronously inside this menu handler.
            installApp();
        }

        //********************************************************************************
        private void menuDone_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
