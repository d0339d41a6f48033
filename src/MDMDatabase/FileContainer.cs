namespace AlveRex.MDMDatabase
{
    /// <summary>
    /// Plain holder for one file of the server's file list: its id, name, the folder holding it
    /// and its size in bytes (-1 means not set).
    /// </summary>
    public class FileContainer
    {
        public int _fileID;
        public string _fileName = "";
        public int _folderID;
        public int _size = -1;
    }
}
