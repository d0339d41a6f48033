using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

using AlveRex.MDMDatabase;
using AlveRex.MDMProtocol;

namespace AlveRex.MDMParser
{
    /// <summary>
    /// Reads the GetFolder reply. Its FileSystem text is an XML document of nested Folder elements
    /// (Id, FolderName) holding File elements (FileID, FileName, FileSize); the top Folder is the
    /// root, whose folders and files are listed with parent id 0 and which is not listed itself.
    /// </summary>
    public class GetFolderParser
    {
        public int status = 0;
        public List<FolderContainer> _folders = new List<FolderContainer>();
        public List<FileContainer> _files = new List<FileContainer>();

        /// <summary>
        /// A reply out of order, a FileSystem that is not XML or an id or size that is not a whole
        /// number throws.
        /// </summary>
        public void Parse(byte[] WBXMLDocument)
        {
            WBXMLParser parser = new WBXMLParser(DBUtilities.getProtocolVersion());
            string parsedWBXML = parser.Parse(WBXMLDocument);
            string fileSystem = "";

            using (XmlReader reader = XmlReader.Create(new StringReader(parsedWBXML)))
            {
                reader.Read();
                reader.ReadStartElement("GetFolder");
                status = int.Parse(reader.ReadElementString("Status"));
                if (reader.IsStartElement(MDMTags.FILE_SYSTEM))
                {
                    fileSystem = reader.ReadElementString(MDMTags.FILE_SYSTEM);
                }
            }

            if (fileSystem.Length > 0)
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(fileSystem);
                ReadFolder(doc.DocumentElement, 0);
            }
        }

        private void ReadFolder(XmlElement folder, int folderID)
        {
            foreach (XmlElement child in folder.SelectNodes(MDMTags.FOLDER))
            {
                FolderContainer subFolder = new FolderContainer();
                subFolder._folderID = int.Parse(child[MDMTags.ID].InnerText);
                subFolder._folderName = child[MDMTags.FOLDER_NAME].InnerText;
                subFolder._parentFolderId = folderID;
                _folders.Add(subFolder);
                ReadFolder(child, subFolder._folderID);
            }
            foreach (XmlElement child in folder.SelectNodes(MDMTags.FILE))
            {
                FileContainer file = new FileContainer();
                file._fileID = int.Parse(child[MDMTags.FILE_ID].InnerText);
                file._fileName = child[MDMTags.FILE_NAME].InnerText;
                file._size = int.Parse(child[MDMTags.FILE_SIZE].InnerText);
                file._folderID = folderID;
                _files.Add(file);
            }
        }
    }
}
