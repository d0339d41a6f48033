/*
 * Browses a tree of folders and files loaded by SyncThread.GetFolderCommand, then downloads a
 * chosen file into a Files folder beside the executable and opens it. Folders link to their parent
 * through _parentFolderId and files to their folder through _folderID, with 0 as the root.
 * loadDirectoryList rebuilds the list for one folder and records currentFolderID, which the
 * Done/Up menu uses to climb back. Activating a file starts a DownloadThread on a background
 * thread and passes this form to it. ShowErrorMessages, launchFile and SetDefaultCursor are public
 * and each has a matching delegate type, so they can be called through Control.Invoke.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using Microsoft.WindowsMobile.Status;
using System.Windows.Forms;
using System.IO;
using AlveRex.MDMDatabase;
using AlveRex.MDMUtilities;
using AlveRex.MDMThread;
using AlveRex.LogUtilities;
using AlveRex.MDMForms;

namespace AlveRex.MDMForms
{

    public class FileBrowserForm : BaseForm
    {
        /// <summary>
        /// Static, so the folder and file lists are shared by every instance of the form;
        /// getFolders builds the view only if both lists are non-null.
        /// </summary>
        public static List<FolderContainer> _folders = new List<FolderContainer>();
        public static List<FileContainer> _files = new List<FileContainer>();
        /// <summary>
        /// Folders whose parent is 0 are shown at the top level, and at this ID the menu closes the
        /// form instead of going up.
        /// </summary>
        private const int ROOT_ID = 0;
        private static string FOLDER_NAME = MDMLocal.getString("LABEL_CURRENT_FOLDER");
        /// <summary>
        /// Indices into imageList1 follow the order in which InitializeComponent adds the two
        /// resource images.
        /// </summary>
        private const int FILE_ICON = 0;
        private const int FOLDER_ICON = 1;
        /// <summary>
        /// Built from the executing assembly's CodeBase converted to a local path. It ends in a
        /// backslash so that a file name can be appended directly.
        /// </summary>
        public static string FILE_DIRECTORY = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath) + @"\Files\";
        /// <summary>
        /// Stays -1 until the first call to loadDirectoryList sets it.
        /// </summary>
        private int currentFolderID = -1;
        private MainMenu mainMenu;
        private ImageList imageList1;
        private ListView fileList;
        private MenuItem menuDone;
        private Label labelCurrentFolder;
        /// <summary>
        /// The most recently started download; menuCancel only becomes enabled once a download
        /// starts, so this is set whenever Cancel can be clicked.
        /// </summary>
        private DownloadThread _dt;
        private MenuItem menuCancel;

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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileBrowserForm));
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem();
            this.mainMenu = new System.Windows.Forms.MainMenu();
            this.menuDone = new System.Windows.Forms.MenuItem();
            this.menuCancel = new System.Windows.Forms.MenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList();
            this.fileList = new System.Windows.Forms.ListView();
            this.labelCurrentFolder = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.Add(this.menuDone);
            this.mainMenu.MenuItems.Add(this.menuCancel);
            // 
            // menuDone
            // 
            this.menuDone.Text = "Done";
            this.menuDone.Click += new System.EventHandler(this.menuDone_Click);
            // 
            // menuCancel
            // 
            this.menuCancel.Text = "Cancel";
            this.menuCancel.Click += new System.EventHandler(this.menuCancel_Click);
            // 
            // imageList1
            // 
            this.imageList1.Images.Clear();
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
            // 
            // fileList
            // 
            this.fileList.FullRowSelect = true;
            listViewItem1.ImageIndex = 1;
            listViewItem1.Text = "test";
            this.fileList.Items.Add(listViewItem1);
            this.fileList.Location = new System.Drawing.Point(0, 38);
            this.fileList.Name = "fileList";
            this.fileList.Size = new System.Drawing.Size(237, 230);
            this.fileList.SmallImageList = this.imageList1;
            this.fileList.TabIndex = 0;
            this.fileList.View = System.Windows.Forms.View.List;
            this.fileList.ItemActivate += new System.EventHandler(this.fileList_ItemActivate);
            this.fileList.SelectedIndexChanged += new System.EventHandler(this.fileList_SelectedIndexChanged);
            // 
            // labelCurrentFolder
            // 
            this.labelCurrentFolder.Location = new System.Drawing.Point(0, 20);
            this.labelCurrentFolder.Name = "labelCurrentFolder";
            this.labelCurrentFolder.Size = new System.Drawing.Size(237, 15);
            // 
            // FileBrowserForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.labelCurrentFolder);
            this.Controls.Add(this.fileList);
            this.Menu = this.mainMenu;
            this.Name = "FileBrowserForm";
            this.Text = "FilesForm";
            this.Activated += new System.EventHandler(this.FileBrowserForm_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FileBrowserForm_Closing);
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components = null;

        #region Constructors
        /// <summary>
        /// The constructor for the files form class.
        /// </summary>
        public FileBrowserForm()
        {
            InitializeComponent();
            this.Text = "ZENworks";
            setSubTitle(MDMLocal.getString("HEADER_FILES"));
            menuCancel.Text = MDMLocal.getString("LABEL_CANCEL");
            // Cancel stays disabled until a download starts, and the completion and error handlers
            // disable it again.
            menuCancel.Enabled = false;
            getFolders();
            adjustForScreen(this.Controls);
            Logging.logString("FileBrowserForm.fileList_ItemActivate. adjustForScreen done");
            this.AutoScroll = false;
            // Once the controls are resized, the list is stretched to the bottom of the client
            // area and form scrolling is turned off.
            fileList.Height = this.ClientSize.Height - fileList.Top;
        }

        /// <summary>
        /// Retrieves folder list
        /// </summary>
        private void getFolders()
        {
            Cursor.Current = Cursors.WaitCursor;
            SyncThread.GetFolderCommand();

            if (_folders != null && _files != null)
            {
                loadDirectoryList(ROOT_ID);
            }
            Cursor.Current = Cursors.Default;
            Logging.logString("FileBrowserForm.fileList_ItemActivate. getFolders done");
        }
        #endregion

        /// <summary>
        /// Loads current directory specified by folderID.
        /// </summary>
        /// <param name="folderID">Determines the current directory.</param>
        private void loadDirectoryList(int folderID)
        {
            // Removes every existing row, including the design-time test row, before this folder's
            // contents are added.
            fileList.Clear();
            currentFolderID = folderID;
            labelCurrentFolder.Text = "";
            // At the root the menu closes the form; in a subfolder it moves up one level, as
            // handled in menuDone_Click.
            if (currentFolderID.Equals(ROOT_ID))
            {
                menuDone.Text = MDMLocal.getString("MENU_TEXT_DONE");
            }
            else
            {
                menuDone.Text = MDMLocal.getString("MENU_TEXT_UP");
            }

            // This loop does two jobs. For folderID 5, a folder {id 7, parent 5} becomes a row,
            // while the folder {id 5, parent 2} supplies the name for the label.
            foreach (FolderContainer folder in _folders)
            {

                if (folder._parentFolderId.Equals(folderID))
                {
                    ListViewItem item = new ListViewItem();
                    item.ImageIndex = FOLDER_ICON;
		        item.Text = folder._folderName;
                    item.Tag = folder;
                    fileList.Items.Add(item);
                }
                else
                {
                    // At the root the label stays empty whichever folders are seen.
                    if (folderID == ROOT_ID)
                    {
                        labelCurrentFolder.Text = "";
                    }
                    else if (folder._folderID.Equals(folderID))
                    {
                        labelCurrentFolder.Text = folder._folderName;
                    }
                }
            }
            // Files are added after the folders, so they follow them in insertion order.
            foreach (FileContainer file in _files)
            {
                if (file._folderID.Equals(folderID))
                {
                    ListViewItem item = new ListViewItem();
                    item.ImageIndex = FILE_ICON;
                    item.Text = file._fileName;
                    item.Tag = file;
                    fileList.Items.Add(item);
                }
            }
        }

        private void fileList_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Determines whether the name is a single file name without any directory part.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private static bool isPlainFileName(string name)
        {
            if (String.IsNullOrEmpty(name) || name == "." || name == "..")
            {
                return false;
            }
            // Any backslash, slash or colon marks a directory or drive part. For example,
            // "report.pdf" passes while "..\x.exe" and "C:x" are rejected, so the path built from
            // FILE_DIRECTORY stays inside that directory.
            return name.IndexOfAny(new char[] { '\\', '/', ':' }) < 0;
        }


        /// <summary>
        /// Listener for the action on the browser item in the form.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fileList_ItemActivate(object sender, EventArgs e)
        {
            ListViewItem item = fileList.FocusedItem;

            Object tag =  item.Tag;
            bool download = false;
            // Exact type checks: only FileContainer and FolderContainer tags trigger an action,
            // and any other tag is ignored.
            if (tag.GetType() == typeof(FileContainer))
            {
                FileContainer file = (FileContainer)tag;
                // The name is checked before it is combined into a path, so a rejected name never
                // reaches disk or download.
                if (!isPlainFileName(file._fileName))
                {
                    Logging.logString("FileBrowserForm.fileList_ItemActivate. Invalid file name: " + file._fileName);
                    return;
                }
                string filePath = FILE_DIRECTORY + file._fileName;
                if (Directory.Exists(FILE_DIRECTORY))
                {
                    if (System.IO.File.Exists(filePath))
                    {
                        // If the file already exists, Yes downloads it again over the local copy
                        // and No opens the local copy without downloading.
                        if (showYesNoMessage(MDMLocal.getString("FILE_BROWSER_REPLACE_FILE"), "ZENworks"))
                        {
                            download = true;
                        }
                        else
                        {
                            launchFile(filePath);
                        }
                    }
                    else
                    {
                        download = true;
                    }

                }
                else
                {
                    // A missing directory is created here, so the download thread can write into
                    // it.
                    Directory.CreateDirectory(FILE_DIRECTORY);
                    download = true;
                }

                if (download)
                {
                    menuCancel.Enabled = true;
                    Cursor.Current = Cursors.WaitCursor;
                    // The download gets this form, the file's ID and size, and the local target
                    // path.
                    _dt = new DownloadThread(this, file._fileID, file._size, filePath);
                    Thread downloadThread = new Thread(new ThreadStart(_dt.getFile));
                    // A background thread does not keep the process alive once the form's thread
                    // ends.
                    downloadThread.IsBackground = true;
                    downloadThread.Start();
                }
            }
            else if (tag.GetType() == typeof(FolderContainer))
            {
                FolderContainer folder = (FolderContainer)tag;
                // Activating a folder opens it, and menuDone switches to Up.
                loadDirectoryList(folder._folderID);
            }
        }


        /// <summary>
        /// A delegate to display message boxes of this thread.
        /// </summary>
        /// <param name="message"></param>
        /// 
        public delegate void ShowErrorMessagesDelegate(String value);
        /// <summary>
        /// Ends a failed download on the UI side by showing the message, restoring the cursor and
        /// disabling Cancel.
        /// </summary>
        public void ShowErrorMessages(String message)
        {
            showErrorMessage(message, "ZENworks");
            Cursor.Current = Cursors.Default;
            menuCancel.Enabled = false;
        }

        /// <summary>
        /// A delegate to launch files when the download is complete.
        /// </summary>
        /// <param name="fileName"></param>
        /// 
        public delegate void LaunchFileDelegate(String value);
        /// <summary>
        /// Also called directly for an existing local copy. It opens the path through
        /// Process.Start, and any failure is logged rather than thrown.
        /// </summary>
        public void launchFile(String path)
        {
            Cursor.Current = Cursors.Default;
            menuCancel.Enabled = false;
            try
            {
                ProcessStartInfo psi = new ProcessStartInfo();
                psi.FileName = path;
                Process.Start(psi);
            }
            catch (Exception e)
            {
                Logging.logException(e, "FileBrowserForm.fileList_ItemActivate.");
            }
        }

        /// <summary>
        /// Closes this form if the current folder is our root.
        /// Otherwise it loads up the parent folder.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuDone_Click(object sender, EventArgs e)
        {
            if (currentFolderID.Equals(ROOT_ID))
            {
                this.Close();
            }
            else
            {
                // Up finds the current folder's own record and reloads its parent; if no record
                // matches, the view is left unchanged.
                foreach (FolderContainer folder in _folders)
                {
                    if (folder._folderID.Equals(currentFolderID))
                    {
                        loadDirectoryList(folder._parentFolderId);
                        break;
                    }
                }
            }
        }


        /// <summary>
        /// Handler to be called when this form is activated.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FileBrowserForm_Activated(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Handler to be called when this form is closing.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FileBrowserForm_Closing(object sender, CancelEventArgs e)
        {
            // Clears and disposes the list as the form closes.
            if (fileList != null)
            {
                fileList.Items.Clear();
                fileList.Dispose();
            }
        }


        private void menuCancel_Click(object sender, EventArgs e)
        {
            // Invoke is called from this UI-thread handler, so cancelDownload runs synchronously
            // on the UI thread before Cancel is disabled.
            DownloadThread.CancelDownloadDelegate cancelDelegate = new DownloadThread.CancelDownloadDelegate(_dt.cancelDownload);
            this.Invoke(cancelDelegate); 
            Logging.logString("FileBrowserForm.getFile() cancel: ");
            menuCancel.Enabled = false;
        }

        /// <summary>
        /// Used for setting the default Cursor.
        /// </summary>
        /// 
        public delegate void SetDefaultCursorDelegate();
        public void SetDefaultCursor()
        {
            // Restores the normal cursor without touching the Cancel menu.
            Cursor.Current = Cursors.Default;
        }

  
    }
}
