using System;
using System.IO;
using System.Xml;
using System.Text;
using AlveRex.MDMExceptions;
using AlveRex.MDMDatabase;
using AlveRex.LogUtilities;

namespace AlveRex.MDMComposer
{
    public class GetFileComposer
    {
        /// <summary>
        /// Builds a GetFile request for file id with the start and end values, as WBXML.
        /// Every failure is rethrown as ComposerException.
        /// </summary>
        public byte[] Compose(string id, int start, int end)
        {
            byte[] byteArray = null;
            try
            {
                string str = CreateElementGetFile(id, start, end);
                Logging.logString("GetFileComposer.compose()");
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
                // Any other error, including a null result turned into an exception further on,
                // gets this generic message. The original exception is dropped.
                throw new ComposerException("GetFileComposer.Compose() - Unable to create XML document");
            }
            return byteArray;
        }

        protected byte[] XMLtoWBXML(string data)
        {
            WBXMLComposer r = new WBXMLComposer(DBUtilities.getProtocolVersion());
            // GetFile tags are on code page 16.
            return r.Compose(AlveRex.MDMProtocol.MDMPages.GET_FILE_PAGE_NUMBER, data);
        }

        private string CreateElementGetFile(string id, int start,int end)
        {
            StringBuilder xml = new StringBuilder();
            // The writer adds an XML declaration ahead of GetFile. Compose skips it, because
            // encoding begins at the document element.
            using (XmlWriter w = XmlWriter.Create(xml))
            {
                w.WriteStartElement("GetFile");
                w.WriteElementString("FileID", id);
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
