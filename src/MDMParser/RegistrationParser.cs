/*
 * Decodes a WBXML registration reply into XML text using the stored protocol version, then reads
 * the integer inside DeviceRegistration/Status into the public status field.
 */
using System;
using System.IO;
using System.Xml;

using AlveRex.MDMDatabase;
using AlveRex.LogUtilities;

namespace AlveRex.MDMParser
{
    /// <summary>
    /// Parser for Registration POST from the server. No outgoing messages at this time.
    /// </summary>
    public class RegistrationParser
    {
        public int status = 0;

        public RegistrationParser() { }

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
                xmlReader.ReadStartElement("DeviceRegistration");

                // Get the Status
                xmlReader.ReadStartElement("Status");
                // ReadStartElement throws XmlException if the element names differ, and
                // Int32.Parse throws FormatException on non-numeric text; status keeps its
                // previous value in either case.
                status = Int32.Parse(xmlReader.ReadString());

                xmlReader.ReadEndElement();
                xmlReader.ReadEndElement();
            }
        }
    }
}
