/*
 * Shows the licence text in a read-only, vertically scrolling text box, with Accept and Decline
 * keys on the menu. The constructor swaps the design-time texts for strings from MDMLocal, runs
 * the BaseForm layout helpers, and then stretches the box down to the bottom of the client area.
 * The box stays empty until the caller runs ShowFromFile, which reads the licence from the
 * program's own directory. The caller then learns the user's choice from the value ShowDialog
 * returns, because each menu handler only sets DialogResult.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using AlveRex.MDMUtilities;
using AlveRex.LogUtilities;

namespace AlveRex.MDMForms
{
    /// <summary>
    /// Shows the licence agreement. Accept answers DialogResult.Yes and Decline answers
    /// DialogResult.No, which also closes the screen when it is shown modally.
    /// </summary>
    public class EULA : BaseForm
    {
        /// <summary>
        /// This is only a file name. ShowFromFile joins it to the directory of FULL_APP_PATH.
        /// </summary>
        private const string EULA_FILE_NAME = "EULA.txt";

        private MainMenu mainMenu1;
        private MenuItem menuAccept;
        private MenuItem menuDecline;
        private TextBox eulaText;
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
            this.menuAccept = new System.Windows.Forms.MenuItem();
            this.menuDecline = new System.Windows.Forms.MenuItem();
            this.eulaText = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuAccept);
            this.mainMenu1.MenuItems.Add(this.menuDecline);
            // 
            // menuAccept
            // 
            this.menuAccept.Text = "Accept";
            this.menuAccept.Click += new System.EventHandler(this.menuAccept_Click);
            // 
            // menuDecline
            // 
            this.menuDecline.Text = "Decline";
            this.menuDecline.Click += new System.EventHandler(this.menuDecline_Click);
            // 
            // eulaText
            // 
            this.eulaText.Location = new System.Drawing.Point(0, 21);
            this.eulaText.Multiline = true;
            this.eulaText.Name = "eulaText";
            this.eulaText.ReadOnly = true;
            this.eulaText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.eulaText.Size = new System.Drawing.Size(240, 247);
            this.eulaText.TabIndex = 0;
            // 
            // EULA
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.eulaText);
            this.Menu = this.mainMenu1;
            this.Name = "EULA";
            this.Text = "EULA";
            this.ResumeLayout(false);
        }

        //******************************************************************
        public EULA()
        {
            InitializeComponent();

            this.Text = "TalsaRio";
            setSubTitle(MDMLocal.getString("HEADER_EULA"));
            menuAccept.Text = MDMLocal.getString("MENU_TEXT_ACCEPT");
            menuDecline.Text = MDMLocal.getString("MENU_TEXT_DECLINE");

            setSubTitleLength();
            adjustForScreen(this.Controls);
            // The text box scrolls the licence itself, so the screen does not.
            this.AutoScroll = false;
            // This runs after adjustForScreen, with AutoScroll off, so the box ends at the bottom
            // of the client area as it now stands. With the designer values, 268 - 21 gives 247.
            eulaText.Height = this.ClientSize.Height - eulaText.Top;
        }

        /// <summary>
        /// Shows the licence text from EULA.txt beside the program. A missing file throws to the
        /// caller.
        /// </summary>
        public void ShowFromFile()
        {
            // GetDirectoryName drops the executable's name, so a path such as \X\app.exe becomes
            // \X\EULA.txt.
            string path = Path.Combine(Path.GetDirectoryName(MDMUtilities.MDMUtilities.FULL_APP_PATH), EULA_FILE_NAME);
            Logging.logString("EULA.ShowFromFile ", path);
            using (StreamReader reader = new StreamReader(path))
            {
                // The whole file is read in one go. StreamReader's default decoding is UTF-8, and
                // it switches if it finds a byte-order mark.
                eulaText.Text = reader.ReadToEnd();
            }
            // Leaves the caret at the start, so the text is not shown selected when the box
            // takes the focus.
            eulaText.Select(0, 0);
        }

        //********************************************************************************
        private void menuAccept_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Yes;
        }

        //********************************************************************************
        private void menuDecline_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.No;
        }
    }
}
