/*
 * Shows a two-column list of applications (name and description, with an optional icon) and opens
 * a detail dialog for the row the user activates. The constructor calls getApps, which runs
 * SyncThread.GetAppListCommand, and then loadApps, which builds one row per entry in the static
 * _apps list. Whatever that list holds after the sync call is what appears. Each row carries its
 * ApplicationsContainer in Tag so that appsList_ItemActivate can hand it to AppInfoForm.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Microsoft.WindowsMobile.Status;
using System.Windows.Forms;
using System.IO;
using AlveRex.MDMDatabase;
using AlveRex.MDMUtilities;
using AlveRex.MDMThread;
using AlveRex.LogUtilities;

namespace AlveRex.MDMForms
{
    public class AppBrowserForm : BaseForm
    {
        #region Constructor
        //The list of apps
        public static List<ApplicationsContainer> _apps = new List<ApplicationsContainer>();
        private MainMenu mainMenu1;
        private ListView appsList;
        private MenuItem menuDone;
        /// <summary>
        /// Holds 32x32 icons; loadApps clears the design-time image first so that icon indices
        /// start at 0.
        /// </summary>
        private ImageList imageList1;

        /// <summary>
        /// Dispose of this form.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppBrowserForm));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuDone = new System.Windows.Forms.MenuItem();
            this.appsList = new System.Windows.Forms.ListView();
            this.imageList1 = new System.Windows.Forms.ImageList();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuDone);
            // 
            // menuDone
            // 
            this.menuDone.Text = "Done";
            this.menuDone.Click += new System.EventHandler(this.menuDone_Click);
            // 
            // appsList
            // 
            this.appsList.FullRowSelect = true;
            this.appsList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.appsList.Location = new System.Drawing.Point(0, 21);
            this.appsList.Name = "appsList";
            this.appsList.Size = new System.Drawing.Size(237, 244);
            this.appsList.SmallImageList = this.imageList1;
            this.appsList.TabIndex = 0;
            this.appsList.View = System.Windows.Forms.View.Details;
            this.appsList.ItemActivate += new System.EventHandler(this.appsList_ItemActivate);
            // 
            // imageList1
            // 
            this.imageList1.ImageSize = new System.Drawing.Size(32, 32);
            this.imageList1.Images.Clear();
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
            // 
            // AppBrowserForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.appsList);
            this.Menu = this.mainMenu1;
            this.Name = "AppBrowserForm";
            this.Text = "AppBrowserForm";
            this.Activated += new System.EventHandler(this.AppBrowserForm_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.AppBrowserForm_Closing);
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The constructor for the Applications form class.
        /// </summary>
        public AppBrowserForm()
        {
            InitializeComponent();
            this.Text = "ZENworks";

            setSubTitle(MDMLocal.getString("HEADER_APPLICATIONS"));
            // Two header-less columns, each half the form width: the first shows the item text
            // (the app name), the second its description sub-item.
            appsList.Columns.Add("", this.Width / 2, HorizontalAlignment.Left);
            appsList.Columns.Add("", this.Width / 2, HorizontalAlignment.Left);
            adjustForScreen(this.Controls);
            // getApps must run before loadApps, because loadApps only reads what _apps already
            // contains.
            getApps();
            loadApps();
            this.AutoScroll = false;
            // After adjustForScreen has resized the controls, the list is stretched to fill the
            // client area below its top edge, and form scrolling is switched off so the list
            // scrolls on its own.
            appsList.Height = this.ClientSize.Height - appsList.Top;
        }
        #endregion


        /// <summary>
        /// Retrieves the applications.
        /// </summary>
        public void getApps()
        {
            // GetAppListCommand is called directly on the UI thread, so the wait cursor stays up
            // while it blocks.
            Cursor.Current = Cursors.WaitCursor;
            SyncThread.GetAppListCommand();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Loads then displays the applications available to this user.
        /// </summary>
        public void loadApps()
        {
            System.IO.MemoryStream memStream = null;
            Bitmap bmp = null;

            try
            {
                imageList1.Images.Clear();
                // Counts only icons actually added, so apps without a usable icon do not shift
                // later indices; for apps A (icon), B (none) and C (icon), A gets index 0, B none
                // and C index 1.
                int i = 0;

                foreach (ApplicationsContainer app in _apps)
                {
                    ListViewItem item = new ListViewItem();
                    // Tag holds the container so that appsList_ItemActivate can cast it back when
                    // the row is activated.
                    item.Tag = app;
                    item.Text = app._appName;
                    item.SubItems.Add(app._description);

                    // Per-app try, so a bad icon string loses only that icon; the row is still
                    // added below.
                    try
                    {
                        if (!(String.IsNullOrEmpty(app._icon)))
                        {
                            // The icon arrives as Base64 text and is decoded to image bytes before
                            // a Bitmap is read from a stream.
                            byte[] bImage = EncodingUtilities.decodeBase64(app._icon);
                            memStream = new System.IO.MemoryStream(bImage);
                            bmp = new Bitmap(memStream);
                            // A new Bitmap is copied from bmp, so the image list keeps its own
                            // image while bmp is disposed in the finally block.
                            imageList1.Images.Add(new Bitmap(bmp));
                            item.ImageIndex = i;
                            i++;
                        }
                    }
                    catch (Exception x)
                    {
                        Logging.logException(x, "AppBrowserForm.loadApps");
                    }
                    finally
                    {
                        if (bmp != null)
                        {
                            bmp.Dispose();
                        }
                    }

                    appsList.Items.Add(item);

                }// end for

                this.Controls.Add(appsList);
            }
            finally
            {
                if (memStream != null)
                {
                    memStream.Close();
                    memStream = null;
                }


                if (bmp != null)
                {
                    bmp.Dispose();
                }

            }
        }


        private void appsList_ItemActivate(object sender, EventArgs e)
        {
            // Every row added by loadApps carries an ApplicationsContainer in Tag, so the cast in
            // the next line matches the focused row.
            ListViewItem item = appsList.FocusedItem;
            using (AppInfoForm formAppInfo = new AppInfoForm((ApplicationsContainer)item.Tag))
            {
                try
                {
                    //Parent the new form to this one
                    formAppInfo.Owner = this;
                    //Show the modal dialog
                    formAppInfo.ShowDialog();

	            formAppInfo.Dispose();
                }
                catch (InvalidOperationException ex)
                {
                    Logging.logException(ex, "AppBrowserForm.loadApps");
                }
                catch (Exception ex)
                {
                    Logging.logException(ex, "AppBrowserForm.loadApps");
		    }
            }
        }

        private void menuDone_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void AppBrowserForm_Closing(object sender, CancelEventArgs e)
        {

        }

        private void AppBrowserForm_Activated(object sender, EventArgs e)
        {

        }
    }// end class

}// end ns
