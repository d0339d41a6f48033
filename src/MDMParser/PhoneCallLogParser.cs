/*
 * Decodes a WBXML PhoneLogs reply to XML, checks that it opens with PhoneLogs and Status, logs the
 * status text, and consumes both end tags. Nothing is returned or stored.
 */
using System.IO;
using System.Xml;
using AlveRex.MDMExceptions;
using AlveRex.MDMDatabase;
using AlveRex.LogUtilities;

namespace AlveRex.MDMParser
{
    public class PhoneCallLogParser
    {
        public void Parse(byte[] WBXMLDocument)
        {
            WBXMLParser r = new WBXMLParser(DBUtilities.getProtocolVersion());
            string output = r.Parse(WBXMLDocument);

            // With whitespace and comments ignored, the ReadStartElement and ReadEndElement calls
            // meet the elements directly. Any other layout throws an XmlException out of Parse.
            XmlReaderSettings ro = new XmlReaderSettings();
            ro.IgnoreWhitespace = true;
            ro.IgnoreComments = true;

            using (StringReader sReader = new StringReader(output))
            using (XmlReader reader = XmlReader.Create(sReader, ro))
            {
                reader.Read();
                reader.ReadStartElement("PhoneLogs");
                reader.ReadStartElement("Status");
                AlveRex.LogUtilities.Logging.logString(
                    "DeviceStatisticsParser.Parse() parsed phone logs command.Status: ",
                    reader.ReadString());
                reader.ReadEndElement();
                reader.ReadEndElement();
            }
        }
    }
}
