using System.IO;
using System.Xml;

namespace AlveRex.MDMParser
{
    /// <summary>
    /// Reads a GetFile reply into the two fields, which keep their defaults until Parse sets them.
    /// </summary>
    public class GetFileParser
    {
        public string _data = "";
        public int _status = -1;

        /// <summary>
        /// Elements must arrive in the order GetFile, Status, Data, or the reader throws. A reply
        /// whose Status is not 1 may hold no Data.
        /// </summary>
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
                reader.ReadStartElement("GetFile");
                _status = int.Parse(reader.ReadElementString("Status"));
                if (_status == 1)
                {
                    _data = reader.ReadElementString("Data");
                }
                reader.Close();
            }
        }
    }
}
