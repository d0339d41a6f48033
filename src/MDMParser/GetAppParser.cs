/*
 * Decodes a WBXML GetApp response into XML, then stores its status code, file name and data in
 * public fields for the caller to read after Parse returns.
 */
using AlveRex.MDMParser;
using System.Xml;
using System.IO;

namespace AlveRex.MDMParser
{
    public class GetAppParser
    {
        public string _fileName = "";
        public string _data = "";
        /// <summary>
        /// Stays -1, and the strings stay empty, until Parse gets that far.
        /// </summary>
        public int _status = -1;

        public void Parse(byte[] WBXMLDocument)
        {
            WBXMLParser parser = new WBXMLParser(AlveRex.MDMDatabase.DBUtilities.getProtocolVersion());
            string parsedWBXML = parser.Parse(WBXMLDocument);

            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreWhitespace = true;
            settings.IgnoreComments = true;
        
            using (XmlReader reader = XmlReader.Create(new StringReader(parsedWBXML), settings))
            {
                reader.Read();
                reader.ReadStartElement("GetApp");

                reader.ReadStartElement("Status");
                // A non-numeric status throws FormatException before the file fields are set.
                _status = int.Parse(reader.ReadString());
                reader.ReadEndElement();

                reader.ReadStartElement("File");
                // FileName must come before Data inside File; the File and GetApp end tags are
                // never read before Close.
                _fileName = reader.ReadElementString("FileName");
                _data = reader.ReadElementString("Data");
                reader.Close();
            }
        }
    }
}
