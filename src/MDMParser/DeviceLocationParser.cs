using System;
using System.Xml;
using System.IO;

namespace AlveRex.MDMParser
{
    public class DeviceLocationParser
    {
        public int status = 0;

        /// <summary>
        /// The reply must be a DeviceLocation element whose only child is Status; anything else
        /// makes the reader throw, and a non-numeric Status makes Int32.Parse throw.
        /// </summary>
        public void Parse(byte[] WBXMLDocument)
        {
            WBXMLParser parser = new WBXMLParser(AlveRex.MDMDatabase.DBUtilities.getProtocolVersion());
            String parsedXML = parser.Parse(WBXMLDocument);

            using (XmlReader xmlReader = XmlReader.Create(new StringReader(parsedXML)))
            {
                xmlReader.Read();
                xmlReader.ReadStartElement("DeviceLocation");
                status = Int32.Parse(xmlReader.ReadElementString("Status"));
                AlveRex.LogUtilities.Logging.logString("DeviceLocationParser.Parse() Status: ", this.status);
                xmlReader.ReadEndElement();
            }
        }
    }
}
