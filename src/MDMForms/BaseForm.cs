/*
 * Provides a shared base window for the app's forms. It has a red, bold subtitle strip across the
 * top, a one-item menu, and helpers that derived forms call to set the subtitle, fit controls to
 * the screen width and show OK, warning and yes/no message boxes. The constructor builds the
 * layout before touching the subtitle, so derived constructors can call these helpers once the
 * base constructor has run.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using AlveRex.MDMUtilities;
using AlveRex.LogUtilities;
using AlveRex.DeviceUtilities;

namespace AlveRex.MDMForms
{
	public class BaseForm : System.Windows.Forms.Form 
	{
        private MainMenu mainMenu1;
        protected static int distance = 5;
        private Label subTitle;
        private MenuItem menuItem2;
        private System.ComponentModel.IContainer components = null;

        //********************************************************************************
        protected override void Dispose(bool disposing)
        {
            // Releases the designer container, if one was created, before the base form releases
            // its own resources.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //*******************************************************************************************
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseForm));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.subTitle = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "";
            // 
            // subTitle
            // 
            this.subTitle.BackColor = System.Drawing.Color.Red;
            this.subTitle.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.subTitle.Location = new System.Drawing.Point(0, 0);
            this.subTitle.Name = "subTitle";
            this.subTitle.Size = new System.Drawing.Size(240, 21);
            this.subTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // BaseForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.subTitle);
            this.ForeColor = System.Drawing.Color.Black;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.mainMenu1;
            this.Name = "BaseForm";
            this.Text = "AlveRex";
            this.ResumeLayout(false);

		}

        //******************************************************************
        public BaseForm()
		{
            Logging.logString ("New form created");
            InitializeComponent();
            // On Windows Mobile Standard the subtitle is stretched from its designed 240 pixels to
            // the full screen width.
            if (HardwareInfo.IsWindowsMobileStandard)
            {
                subTitle.Width = Screen.PrimaryScreen.Bounds.Width;
            }

            this.Text = "TalsaRio";
        }

        //********************************************************************************
        protected void adjustForScreen(Control.ControlCollection controlCollection)
        {
            int scrWidth = Screen.PrimaryScreen.Bounds.Width;
            foreach(Control control in controlCollection)
            {
                // Because Right is Left plus Width, the new width is screen width minus Left minus
                // one, so each right edge lands one pixel inside the screen and the control may
                // grow or shrink. For example, Left 0, Width 223 on a 240 screen gives 223 - (223
                // - 240) - 1 = 239.
                control.Width = control.Width - (control.Right - scrWidth) - 1;
            }
            // The subtitle is then set to end exactly at the screen edge, overriding the one-pixel
            // margin if it was also in the collection.
            subTitle.Width = subTitle.Width - (subTitle.Right - scrWidth);
        }

        //********************************************************************************
        protected void setSubTitleLength ()
        {
            subTitle.Width = Screen.PrimaryScreen.Bounds.Width;
        }

        //********************************************************************************
        protected void setSubTitle (string title)
        {
            subTitle.Text = title;
        }

        //********************************************************************************
        protected void setSubTitleColorZMM ()
        {
            subTitle.BackColor = Color.FromArgb (0x262829);
            subTitle.ForeColor = Color.White;
        }

        //********************************************************************************
        protected void showOkMessage (string message, string caption)
        {
            MessageBox.Show(message, caption,
                           MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
        }

        //********************************************************************************
        protected void showErrorMessage (string message, string caption)
        {
            MessageBox.Show(message, caption, MessageBoxButtons.OK,
                            MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
        }

        // *******************************************************************************
        protected bool showYesNoMessage (string message, string caption)
        {
            bool result = false;
            // Returns true only when the user picks Yes, and any other result gives false. Yes is
            // the default button.
            if (MessageBox.Show (message, caption, MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                result = true;
            }
            else
            {
                result = false;
            }
            return result;
        }
	}
}
