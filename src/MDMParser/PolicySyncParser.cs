using System;
using System.IO;
using System.Xml;

using AlveRex.MDMDatabase;
using AlveRex.LogUtilities;

namespace AlveRex.MDMParser
{
    /// <summary>
    /// Reads the PolicySync reply: Status, then the policy values the agent keeps.
    /// </summary>
    public class PolicySyncParser
    {
        public int status = 0;
        public int challengeTimeout = 0;
        public bool audibleAlert = false;

        /// <summary>
        /// Expects PolicySync holding Status, MaxChallengeTimeout and AudibleAlertOnLock in that
        /// order; anything else makes the reader throw XmlException, and non-numeric values make
        /// Int32.Parse throw.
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
                xmlReader.ReadStartElement("PolicySync");
                status = Int32.Parse(xmlReader.ReadElementString("Status"));
                challengeTimeout = Int32.Parse(xmlReader.ReadElementString("MaxChallengeTimeout"));
                audibleAlert = Int32.Parse(xmlReader.ReadElementString("AudibleAlertOnLock")) != 0;
                xmlReader.ReadEndElement();
            }
            Logging.logString("PolicySyncParser.Parse() Status: ", status);
        }
    }
}
