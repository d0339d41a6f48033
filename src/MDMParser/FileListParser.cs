/*
 * Decodes a WBXML file-list response into XML text, using the protocol version stored in the
 * database, then walks the FileList element and logs its Status text; nothing is returned or
 * stored.
 */
using System.Collections.Generic;
using System.Xml;
using System.IO;
using AlveRex.MDMParser;
using AlveRex.LogUtilities;

namespace AlveRex.MDMParser
{
    public class FileListParser
    {
        public void Parse(byte[] WBXMLDocument)
        {
            WBXMLParser parser = new WBXMLParser(AlveRex.MDMDatabase.DBUtilities.getProtocolVersion());
            string parsedWBXML = parser.Parse(WBXMLDocument);

            using (XmlReader reader = XmlReader.Create(new StringReader(parsedWBXML)))
            {
                // Moves onto the first node, such as an XML declaration; ReadStartElement then
                // skips past it to the FileList root.
                reader.Read();
                reader.ReadStartElement("FileList");    //Move past wbxml root

                reader.ReadStartElement("Status");
                Logging.logString("DeviceStatisticsParser.Parse() parsed File List command. Status: ", reader.ReadString());
                reader.ReadEndElement();

                // Closes FileList, so any element after Status throws an XmlException.
                reader.ReadEndElement();
                reader.Close();
            }
        }
    }
}
