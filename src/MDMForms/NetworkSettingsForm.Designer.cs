namespace AlveRex.MDMForms
{
    partial class NetworkSettingsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        	this.mainMenu1 = new System.Windows.Forms.MainMenu();
        	this.menuDone = new System.Windows.Forms.MenuItem();
        	this.menuAbout = new System.Windows.Forms.MenuItem();
        	this.WiFiCheckBox = new System.Windows.Forms.CheckBox();
        	this.preferWiFiLabel = new System.Windows.Forms.Label();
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
        	// WiFiCheckBox
        	// 
        	this.WiFiCheckBox.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
        	this.WiFiCheckBox.Location = new System.Drawing.Point(5, 39);
        	this.WiFiCheckBox.Name = "WiFiCheckBox";
        	this.WiFiCheckBox.Size = new System.Drawing.Size(225, 20);
        	this.WiFiCheckBox.TabIndex = 2;
        	this.WiFiCheckBox.Text = "Prefer WiFi";
        	// 
        	// preferWiFiLabel
        	// 
        	this.preferWiFiLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
        	this.preferWiFiLabel.Location = new System.Drawing.Point(5, 66);
        	this.preferWiFiLabel.Name = "preferWiFiLabel";
        	this.preferWiFiLabel.Size = new System.Drawing.Size(225, 80);
        	this.preferWiFiLabel.Text = "label1";
        	// 
        	// NetworkSettingsForm
        	// 
        	this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        	this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        	this.AutoScroll = true;
        	this.ClientSize = new System.Drawing.Size(176, 173);
        	this.Controls.Add(this.preferWiFiLabel);
        	this.Controls.Add(this.WiFiCheckBox);
        	this.KeyPreview = true;
        	this.Menu = this.mainMenu1;
        	this.Name = "NetworkSettingsForm";
        	this.Text = "NetworkSettingsForm";
        	this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NetworkSettingsForm_KeyDown);
        	this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.CheckBox WiFiCheckBox;
        private System.Windows.Forms.Label preferWiFiLabel;
        private System.Windows.Forms.MenuItem menuDone;
        private System.Windows.Forms.MenuItem menuAbout;
    }
}
