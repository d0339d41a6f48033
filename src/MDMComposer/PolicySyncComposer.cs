/*
 * Builds the PolicySync request as WBXML. CreateElementPolicySync writes an empty PolicySync
 * element. Compose logs and has XMLtoWBXML encode it on the PolicySync code page with an encoder
 * made for the stored protocol version.
 */
using System;
using System.Xml;
using System.Text;
using AlveRex.MDMExceptions;
using AlveRex.MDMDatabase;
using AlveRex.LogUtilities;

namespace AlveRex.MDMComposer
{
    public class PolicySyncComposer
    {
        /// <summary>
        /// Builds the PolicySync request, a bare PolicySync element, as WBXML. Every failure is rethrown as
        /// ComposerException.
        /// </summary>
        public byte[] Compose()
        {
            byte[] byteArray = null;
            try
            {
                string str = CreateElementPolicySync();
                // This is logged only after the XML is built, so a failure while building leaves
                // no log line from here.
                Logging.logString("PolicySyncComposer.compose()");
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
                // This covers everything else, including errors reading the protocol version. The
                // original exception is not attached.
                throw new ComposerException("PolicySyncComposer.Compose() - Unable to create XML document");
            }
            return byteArray;
        }

        protected byte[] XMLtoWBXML(string data)
        {
            WBXMLComposer r = new WBXMLComposer(DBUtilities.getProtocolVersion());
            // PolicySync tags are on code page 2.
            return r.Compose(AlveRex.MDMProtocol.MDMPages.POLICY_SYNC_PAGE_NUMBER, data);
        }

        private string CreateElementPolicySync()
        {
            StringBuilder xml = new StringBuilder();
            using (XmlWriter w = XmlWriter.Create(xml))
            {
                // An element with no content is closed by WriteEndElement in short form, as
                // <PolicySync />.
                w.WriteStartElement("PolicySync");
                w.WriteEndElement();
                w.Flush();
                w.Close();
            }
            return xml.ToString();
        }
    }
}
