namespace AlveRex.MDMDatabase
{
    /// <summary>
    /// Plain holder for one folder of the server's file list. A folder whose parent is
    /// FileBrowserForm.ROOT_ID sits at the top level.
    /// </summary>
    public class FolderContainer
    {
        public int _folderID;
        public int _parentFolderId;
        public string _folderName = "";
    }
}
