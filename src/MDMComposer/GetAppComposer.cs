/*
 * Builds a GetApp request for the given app id and start/end range as a small XML document, then
 * encodes it as WBXML starting on the GetApp code page. CreateElementGetApp produces the XML text,
 * XMLtoWBXML turns it into bytes, and Compose runs both. Any failure along the way surfaces as a
 * ComposerException.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using AlveRex.MDMExceptions;
using AlveRex.MDMDatabase;
using AlveRex.LogUtilities;

namespace AlveRex.MDMComposer
{
    public class GetAppComposer
    {
        /// <summary>
        /// Unknown code pages and unknown tags get their own messages. Every other failure,
        /// including malformed XML, is reported with the generic message. On success it returns the
        /// WBXML bytes.
        /// </summary>
        public byte[] Compose(string id, int start, int end)
        {
            byte[] byteArray = null;
            try
            {
                string str = CreateElementGetApp(id, start, end);
                Logging.logString("GetAppComposer.compose()");
                byteArray = XMLtoWBXML(str);
            }
            catch (InvalidPageException)
            {
                throw new ComposerException("Invalid page encountered during wbXML conversion.");
            }
            catch (InvalidTagException)
            {
                throw new ComposerException("Invalid tag encountered during wbXML conversion.");
            }
            catch (Exception)
            {
                throw new ComposerException("GetAppComposer.Compose() - Unable to create XML document");
            }
            return byteArray;
        }

        protected byte[] XMLtoWBXML(string data)
        {
            // A new composer is built on each call, using the protocol version read from
            // DBUtilities.
            WBXMLComposer r = new WBXMLComposer(DBUtilities.getProtocolVersion());
            return r.Compose(AlveRex.MDMProtocol.MDMPages.GET_APP_PAGE_NUMBER, data);
        }

        private string CreateElementGetApp(string id, int start,int end)
        {
            StringBuilder xml = new StringBuilder();
            // The output has the shape GetApp > AppId, Start, End. For example, id "x", start 0
            // and end 10 give elements with the texts "x", "0" and "10".
            using (XmlWriter w = XmlWriter.Create(xml))
            {
                w.WriteStartElement("GetApp");
                w.WriteElementString("AppId", id);
                w.WriteElementString("Start", start.ToString());
                w.WriteElementString("End",  end.ToString());

                w.WriteEndElement();
                w.Flush();
                w.Close();
            }
            return xml.ToString();
        }
    }
}
