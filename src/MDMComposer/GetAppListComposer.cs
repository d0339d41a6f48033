/*
 * Builds the GetAppList request as WBXML. CreateElementGetAppList writes an empty GetAppList
 * element to a string. Compose logs, then has XMLtoWBXML encode that string on the GetAppList code
 * page, using the protocol version stored in the account.
 */
using System;
using System.Xml;
using System.Text;
using AlveRex.MDMExceptions;
using AlveRex.MDMDatabase;
using AlveRex.LogUtilities;

namespace AlveRex.MDMComposer
{
    public class GetAppListComposer
    {
        /// <summary>
        /// Builds the GetAppList request, a bare GetAppList element, as WBXML. Every failure is rethrown as
        /// ComposerException.
        /// </summary>
        public byte[] Compose()
        {
            byte[] byteArray = null;
            try
            {
                string str = CreateElementGetAppList();
                Logging.logString("GetAppListComposer.compose()");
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
                // Any other failure ends here, including database errors while reading the
                // protocol version. The original exception is not attached, so the caller sees
                // only this message.
                throw new ComposerException("GetAppListComposer.Compose() - Unable to create XML document");
            }
            return byteArray;
        }

        protected byte[] XMLtoWBXML(string data)
        {
            // A new encoder is made on each call. getProtocolVersion creates the database file and
            // any missing tables before reading the Account row.
            WBXMLComposer r = new WBXMLComposer(DBUtilities.getProtocolVersion());
            // GetAppList tags are on code page 12.
            return r.Compose(AlveRex.MDMProtocol.MDMPages.GET_APP_LIST_PAGE_NUMBER, data);
        }

        private string CreateElementGetAppList()
        {
            StringBuilder xml = new StringBuilder();
            using (XmlWriter w = XmlWriter.Create(xml))
            {
                // With nothing written inside, WriteEndElement closes this in short form.
                w.WriteStartElement("GetAppList");
                w.WriteEndElement();
                w.Flush();
                w.Close();
            }
            return xml.ToString();
        }
    }
}
