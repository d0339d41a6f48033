/*
 * Builds the GetFolder request as WBXML. CreateElementGetFolder writes an empty GetFolder element,
 * and Compose logs, then has XMLtoWBXML encode it on the GetFolder code page using the account's
 * protocol version.
 */
using System;
using System.Xml;
using System.Text;
using AlveRex.MDMExceptions;
using AlveRex.MDMDatabase;
using AlveRex.LogUtilities;

namespace AlveRex.MDMComposer
{
    public class GetFolderComposer
    {
        /// <summary>
        /// Builds the GetFolder request, a bare GetFolder element, as WBXML. Every failure is rethrown as
        /// ComposerException.
        /// </summary>
        public byte[] Compose()
        {
            byte[] byteArray = null;
            // The two specific catches must stay ahead of catch (Exception), since C# rejects a
            // catch placed after one that already takes every exception.
            try
            {
                string str = CreateElementGetFolder();
                Logging.logString("GetFolderComposer.compose()");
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
                throw new ComposerException("GetFolderComposer.Compose() - Unable to create XML document");
            }
            return byteArray;
        }

        protected byte[] XMLtoWBXML(string data)
        {
            // getProtocolVersion verifies the database before reading the Account row, so
            // composing can create the database file or its tables.
            WBXMLComposer r = new WBXMLComposer(DBUtilities.getProtocolVersion());
            // GetFolder tags are on code page 15.
            return r.Compose(AlveRex.MDMProtocol.MDMPages.GET_FOLDER_PAGE_NUMBER, data);
        }

        private string CreateElementGetFolder()
        {
            StringBuilder xml = new StringBuilder();
            // The writer puts an XML declaration ahead of the element. The full text is in the
            // StringBuilder by the time the using block ends.
            using (XmlWriter w = XmlWriter.Create(xml))
            {
                w.WriteStartElement("GetFolder");
                w.WriteEndElement();
                w.Flush();
                w.Close();
            }
            return xml.ToString();
        }
    }
}
