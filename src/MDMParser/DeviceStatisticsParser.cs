/*
 * Decodes a device-statistics WBXML payload to XML text and stores the integer found in its
 * DeviceStatistics/Status element in status, then logs it.
 */
using System;
using System.Xml;
using System.IO;

namespace AlveRex.MDMParser
{
	public class DeviceStatisticsParser
	{
		public int status = 0;
		public void Parse(byte[] WBXMLDocument)
		{
			WBXMLParser parser = new WBXMLParser(AlveRex.MDMDatabase.DBUtilities.getProtocolVersion());
			String parsedXML = parser.Parse(WBXMLDocument);

			using (XmlReader xmlReader = XmlReader.Create(new StringReader(parsedXML)))
			{
				xmlReader.Read();
				// ReadStartElement throws XmlException unless the next elements are exactly
				// DeviceStatistics then Status, and a non-integer Status makes Int32.Parse throw,
				// leaving status unchanged.
				xmlReader.ReadStartElement("DeviceStatistics");
				xmlReader.ReadStartElement("Status");
				status = Int32.Parse(xmlReader.ReadString());
				AlveRex.LogUtilities.Logging.logString("DeviceStatisticsParser.Parse() parsed Device Statistics command.Status: ", this.status);
				xmlReader.ReadEndElement();
				xmlReader.ReadEndElement();
				xmlReader.Close();
			}
		}

	}
}
