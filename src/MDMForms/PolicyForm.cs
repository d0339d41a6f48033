/*
 * Shows the stored challenge timeout and audible alert policy values. The constructor localizes
 * the header, menu items and labels. It then calls loadInitialValue, which loads a Policy, writes
 * both values into labels and disposes the policy in a finally block. Finally it widens the value
 * labels to the screen edge. Done closes the form, and About opens AboutForm as a modal dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using AlveRex.MDMUtilities;
using AlveRex.MDMDatabase;
using AlveRex.MDMExceptions;
using AlveRex.LogUtilities;

namespace AlveRex.MDMForms
{
    public class PolicyForm : BaseForm
    {
        private MainMenu mainMenu1;

        private System.ComponentModel.IContainer components = null;

        private MenuItem menuDone;
        private MenuItem menuAbout;
        private Label challengeTimeoutLabel;
        private Label challengeTimeout;
        private Label audibleAlertLabel;
        private Label audibleAlert;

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
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuDone = new System.Windows.Forms.MenuItem();
            this.menuAbout = new System.Windows.Forms.MenuItem();
            this.challengeTimeoutLabel = new System.Windows.Forms.Label();
            this.challengeTimeout = new System.Windows.Forms.Label();
            this.audibleAlertLabel = new System.Windows.Forms.Label();
            this.audibleAlert = new System.Windows.Forms.Label();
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
            // challengeTimeoutLabel
            // 
            this.challengeTimeoutLabel.Location = new System.Drawing.Point(4, 26);
            this.challengeTimeoutLabel.Name = "challengeTimeoutLabel";
            this.challengeTimeoutLabel.Size = new System.Drawing.Size(140, 20);
            this.challengeTimeoutLabel.Text = "challengeTimeoutLabel";
            // 
            // challengeTimeout
            // 
            this.challengeTimeout.Location = new System.Drawing.Point(134, 26);
            this.challengeTimeout.Name = "challengeTimeout";
            this.challengeTimeout.Size = new System.Drawing.Size(100, 20);
            this.challengeTimeout.Text = "challengeTimeout";
            this.challengeTimeout.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // audibleAlertLabel
            // 
            this.audibleAlertLabel.Location = new System.Drawing.Point(4, 46);
            this.audibleAlertLabel.Name = "audibleAlertLabel";
            this.audibleAlertLabel.Size = new System.Drawing.Size(140, 20);
            this.audibleAlertLabel.Text = "audibleAlertLabel";
            // 
            // audibleAlert
            // 
            this.audibleAlert.Location = new System.Drawing.Point(134, 46);
            this.audibleAlert.Name = "audibleAlert";
            this.audibleAlert.Size = new System.Drawing.Size(100, 20);
            this.audibleAlert.Text = "audibleAlert";
            this.audibleAlert.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // PolicyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(176, 173);
            this.Controls.Add(this.audibleAlert);
            this.Controls.Add(this.audibleAlertLabel);
            this.Controls.Add(this.challengeTimeout);
            this.Controls.Add(this.challengeTimeoutLabel);
            this.Menu = this.mainMenu1;
            this.Name = "PolicyForm";
            this.Text = "PolicyForm";
            this.ResumeLayout(false);
        }
        public PolicyForm()
        {
            InitializeComponent();

            //show the header
            this.Text = "TalsaRio";
            setSubTitle(MDMLocal.getString("HEADER_POLICY"));

            //set to menu itens
            this.menuAbout.Text = MDMLocal.getString("MENU_TEXT_ABOUT");
            this.menuDone.Text = MDMLocal.getString("MENU_TEXT_DONE");

            //set to lable Item
            this.challengeTimeoutLabel.Text = MDMLocal.getString("LABEL_POLICY_CALLENGE_TIMEOUT");
            this.audibleAlertLabel.Text = MDMLocal.getString("LABEL_POLICY_AUDIBLE_ALERT");

            loadInitialValue();

            setSubTitleLength();
            // Stretches the label to the right screen edge. For example, on a 240-pixel-wide
            // screen with Left at 134 the width is 106. Both value labels start at 134, so both
            // get this width.
            challengeTimeout.Width = Screen.PrimaryScreen.Bounds.Width - challengeTimeout.Left;
            audibleAlert.Width = Screen.PrimaryScreen.Bounds.Width - challengeTimeout.Left;
        }
        private void menuDone_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void menuAbout_Click(object sender, EventArgs e)
        {
            // Setting the owner keeps the dialog above this form, and using disposes it once
            // ShowDialog returns.
            using (Form form = new AboutForm())
            {
                form.Owner = this;
                form.ShowDialog();
            }
        }

        private void loadInitialValue()
        {
            AlveRex.MDMDatabase.Policy policy = null;

            try
            {
                policy = new Policy();

                //set value
                policy.Load();

                // A timeout of 0 shows LABEL_YES; otherwise, for example, 5 shows "5 Mins", with
                // the unit left unlocalized.
                challengeTimeout.Text = (policy.ChallengeTimeout == 0) ? MDMLocal.getString("LABEL_YES") : policy.ChallengeTimeout + " Mins";
                audibleAlert.Text = policy.AudibleAlertsEnabled ? MDMLocal.getString("LABEL_YES") : MDMLocal.getString("LABEL_NO");
            }
            finally
            {
                // policy is still null only if the constructor threw; an exception from Load
                // passes on to the PolicyForm constructor after the policy is disposed.
                if (policy != null)
                {
                    policy.Dispose();
                    policy = null;
                }
            }
        }
    }
}
