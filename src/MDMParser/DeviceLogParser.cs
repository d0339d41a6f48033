using System;
using System.IO;
using System.Xml;

using AlveRex.MDMDatabase;
using AlveRex.LogUtilities;

namespace AlveRex.MDMParser
{
    /// <summary>
    /// Parser for the server's reply to a DeviceLog upload.
    /// </summary>
    public class DeviceLogParser
    {
        /// <summary>
        /// Holds the last parsed Status. It stays unchanged if Parse throws first.
        /// </summary>
        public int status = 0;

        public DeviceLogParser() { }

        /// <summary>
        /// Expects exactly DeviceLog containing an integer Status. ReadStartElement throws
        /// XmlException on any other element, and Int32.Parse throws on non-numeric text.
        /// </summary>
        public void Parse(byte[] WBXMLDocument)
        {
            WBXMLParser wbxmlParser = new WBXMLParser(DBUtilities.getProtocolVersion());
            String xmlData = wbxmlParser.Parse(WBXMLDocument);

            XmlReaderSettings xs = new XmlReaderSettings();
            xs.IgnoreWhitespace = true;
            xs.IgnoreComments = true;

            using (XmlReader xmlReader = XmlReader.Create(new StringReader(xmlData), xs))
            {
                xmlReader.Read();
                xmlReader.ReadStartElement("DeviceLog");

                // Get the Status
                xmlReader.ReadStartElement("Status");
                status = Int32.Parse(xmlReader.ReadString());
                Logging.logString("DeviceLogParser.Parse() Status: ", status);

                xmlReader.ReadEndElement();
                xmlReader.ReadEndElement();
            }
        }
    }
}
