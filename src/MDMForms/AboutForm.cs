/*
 * Shows the About screen. InitializeComponent lays out a logo and labels over a dark panel. The
 * constructor then replaces the texts with localized strings and the version from MDMVersion,
 * moves the controls into panel1 and scales both control sets for the screen. With KeyPreview set,
 * the arrow keys scroll the form 16 pixels at a time.
 */
#region using
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using AlveRex.MDMExceptions;
using AlveRex.MDMUtilities;
using AlveRex.MDMDatabase;
using AlveRex.LogUtilities;
#endregion
namespace AlveRex.MDMForms
{
    public class AboutForm : BaseForm
    {
        private MainMenu mainMenu1;

        private System.ComponentModel.IContainer components = null;

        private PictureBox pictureBox1;
        private Label companyLabel;
        private Label appNameLabel;
        private Label versionLabel;
        private Label copyrightLabel;
        private Label nameLabel;
        private System.Windows.Forms.Panel panel1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.companyLabel = new System.Windows.Forms.Label();
            this.appNameLabel = new System.Windows.Forms.Label();
            this.versionLabel = new System.Windows.Forms.Label();
            this.copyrightLabel = new System.Windows.Forms.Label();
            this.nameLabel = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(21, 30);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(72, 72);
            // 
            // companyLabel
            // 
            this.companyLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.companyLabel.ForeColor = System.Drawing.Color.White;
            this.companyLabel.Location = new System.Drawing.Point(21, 104);
            this.companyLabel.Name = "companyLabel";
            this.companyLabel.Size = new System.Drawing.Size(100, 21);
            this.companyLabel.Text = "Novell®";
            this.companyLabel.ParentChanged += new System.EventHandler(this.companyLabel_ParentChanged);
            // 
            // appNameLabel
            // 
            this.appNameLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.appNameLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(178)))), ((int)(((byte)(189)))));
            this.appNameLabel.Location = new System.Drawing.Point(21, 123);
            this.appNameLabel.Name = "appNameLabel";
            this.appNameLabel.Size = new System.Drawing.Size(161, 59);
            this.appNameLabel.Text = "TalsaRio® Mobile Management";
            // 
            // versionLabel
            // 
            this.versionLabel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
            this.versionLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this.versionLabel.Location = new System.Drawing.Point(21, 214);
            this.versionLabel.Name = "versionLabel";
            this.versionLabel.Size = new System.Drawing.Size(100, 14);
            this.versionLabel.Text = "Version 2.5.0";
            // 
            // copyrightLabel
            // 
            this.copyrightLabel.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
            this.copyrightLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this.copyrightLabel.Location = new System.Drawing.Point(21, 232);
            this.copyrightLabel.Name = "copyrightLabel";
            this.copyrightLabel.Size = new System.Drawing.Size(196, 20);
            this.copyrightLabel.Text = "© 2012 Novell, Inc. Allrights reserved";
            // 
            // nameLabel
            // 
            this.nameLabel.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.nameLabel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
            this.nameLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this.nameLabel.Location = new System.Drawing.Point(167, 34);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(45, 20);
            this.nameLabel.Text = "Novell.";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(62)))), ((int)(((byte)(66)))), ((int)(((byte)(68)))));
            this.panel1.Location = new System.Drawing.Point(4, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(213, 262);
            // 
            // AboutForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(62)))), ((int)(((byte)(66)))), ((int)(((byte)(68)))));
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.copyrightLabel);
            this.Controls.Add(this.versionLabel);
            this.Controls.Add(this.appNameLabel);
            this.Controls.Add(this.companyLabel);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
            this.KeyPreview = true;
            this.Menu = this.mainMenu1;
            this.Name = "AboutForm";
            this.Text = "About";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AboutForm_KeyDown);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.About_Closing);
            this.ResumeLayout(false);
        }
        /// <summary>
        /// InitializeComponent must run first because the code below sets texts on the controls it
        /// creates.
        /// </summary>
        public AboutForm()
        {
            InitializeComponent();

            this.Text = "TalsaRio";
            // Replaces the %APP_NAME% placeholder in the localized header.
            setSubTitle(MDMLocal.getString("HEADER_ABOUT").Replace("%APP_NAME%", "TalsaRio"));
            setSubTitleColorZMM();

            //get version String
            string versionString = MDMVersion.GetMDMVersionString();

            this.versionLabel.Text = MDMLocal.getString("ABOUT_LABEL_VERSION") + " " + versionString;
            this.copyrightLabel.Text = "© 2012 Novell, Inc. " + MDMLocal.getString("LABEL_ABOUT_RIGHTS");
            // Adding a control to panel1 removes it from the form's Controls, so afterwards the
            // form directly holds only nameLabel and panel1.
            panel1.Controls.Add(this.pictureBox1);
            panel1.Controls.Add(this.companyLabel);
            panel1.Controls.Add(this.appNameLabel);
            panel1.Controls.Add(this.versionLabel);
            panel1.Controls.Add(this.copyrightLabel);

            panel1.Enabled = true;

            // The panel does not scroll on its own; scrolling is done by the form's AutoScroll.
            panel1.AutoScroll = false;

            adjustForScreen(base.Controls);
            // Scales the moved controls, which are no longer in base.Controls.
            adjustForScreen(panel1.Controls);
        }

        private void companyLabel_ParentChanged(object sender, EventArgs e)
        {

        }

        #region Event Handlers

        private void About_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// process the keyboard navigation
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AboutForm_KeyDown(object sender, KeyEventArgs e)
        {
            // The AutoScrollPosition getter returns negative offsets while the setter takes
            // positive ones, hence the negation. For example, when scrolled 32 pixels down the
            // getter gives Y = -32, and Up sets 32 - 16 = 16.
            if (e.KeyCode == System.Windows.Forms.Keys.Up)
            {
                this.AutoScrollPosition = new Point(-this.AutoScrollPosition.X, -this.AutoScrollPosition.Y - 16);

            }

            if (e.KeyCode == System.Windows.Forms.Keys.Down)
            {
                this.AutoScrollPosition = new Point(-this.AutoScrollPosition.X, -this.AutoScrollPosition.Y + 16);

            }

            // Right and Left move the horizontal offset by 16 pixels in the same way.
            if (e.KeyCode == System.Windows.Forms.Keys.Right)
            {

                this.AutoScrollPosition = new Point(-this.AutoScrollPosition.X + 16, -this.AutoScrollPosition.Y);
            }

            if (e.KeyCode == System.Windows.Forms.Keys.Left)
            {
                this.AutoScrollPosition = new Point(-this.AutoScrollPosition.X - 16, -this.AutoScrollPosition.Y);
            }
        }

        #endregion
    }
}
