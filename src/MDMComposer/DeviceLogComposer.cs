/*
 * Sends the agent's log file as a WBXML DeviceLog payload. CreateElementDeviceLog reads the whole
 * file at the path from Logging.GetLogLocation and writes it base64-encoded as LogData. If the
 * read fails, it writes an ErrorCode instead and logs the exception: 401 for a missing file, 402
 * for other IO errors, 403 for a security error and 400 for anything else. Compose then encodes
 * the XML on the device log page and reports any exception as a ComposerException.
 */
using System;
using System.Xml;
using System.Text;
using System.IO;
using AlveRex.MDMDatabase;
using AlveRex.MDMUtilities;
using AlveRex.MDMExceptions;
using AlveRex.LogUtilities;


namespace AlveRex.MDMComposer
{
    public class DeviceLogComposer
    {
        public DeviceLogComposer() { }

        public Byte[] Compose()
        {
            Byte[] result = null;

            try
            {
                // Build our payload element XML document
                string xmlDeviceLogToken = CreateElementDeviceLog();

                Logging.logString("DeviceLogComposer.Compose()");

                result = XMLtoWBXML(xmlDeviceLogToken);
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
                throw new ComposerException("FileListComposer.Compose() - Unable to create XML document");
            }

            return result;
        }

        protected byte[] XMLtoWBXML(string data)
        {
            // call the wbxmlcomposer class to convert xml to wbxml
            WBXMLComposer wbXMLComposer = new WBXMLComposer(AlveRex.MDMDatabase.DBUtilities.getProtocolVersion());
            // The device log page number selects the WBXML code page for the DeviceLog tags.
            return wbXMLComposer.Compose(AlveRex.MDMProtocol.MDMPages.DEVICE_LOG_PAGE_NUMBER, data);
        }

        protected string CreateElementDeviceLog()
        {
            StringBuilder sb = new StringBuilder();
            using (XmlWriter xmlDeviceLogToken = XmlWriter.Create(sb))
            {
                xmlDeviceLogToken.WriteStartElement("DeviceLog");

                string locationLogFileName;
                
                locationLogFileName = Logging.GetLogLocation();

                FileStream fStream = null;
                try
                {
                    // The file is opened read-only; a missing file throws FileNotFoundException,
                    // which produces ErrorCode 401.
                    fStream = new FileStream(locationLogFileName, FileMode.Open, FileAccess.Read);
                    // The buffer is sized from the file length at the moment of opening.
                    int iLength = (int)fStream.Length;
                    byte[] mBuffer = new byte[iLength];
                    int iRead = 0;
                    int i;

                    // Read may return fewer bytes than asked, so the loop advances the offset
                    // until Read returns 0. For example, if 4096 of 10000 bytes come back, the
                    // next call asks for 5904 at offset 4096. An empty file ends the loop at once
                    // and yields empty LogData.
                    while ((i = fStream.Read(mBuffer, iRead, iLength - iRead)) > 0)
                    {
                        iRead += i;
                    }
                    // Closing here releases the file before encoding; the finally block closes it
                    // again when reading throws.
                    fStream.Close();

                    xmlDeviceLogToken.WriteElementString("LogData", EncodingUtilities.encodeBase64(mBuffer));

                }
                catch (System.IO.FileNotFoundException ex)
                {
                    // This catch must precede the IOException one because FileNotFoundException
                    // derives from IOException; in the other order the code would not compile.
                    xmlDeviceLogToken.WriteElementString("ErrorCode", XmlConvert.ToString(401));
                        Logging.logException(ex, "CreateElementDeviceLog FileNotFoundException");
                }
                catch (System.IO.IOException ex)
                {
                    // Covers every other IOException, such as DirectoryNotFoundException or a read
                    // error.
                    xmlDeviceLogToken.WriteElementString("ErrorCode", XmlConvert.ToString(402));
                    Logging.logException(ex, "CreateElementDeviceLog IOException");
                }
                catch (System.Security.SecurityException ex)
                {
                    xmlDeviceLogToken.WriteElementString("ErrorCode", XmlConvert.ToString(403));
                    Logging.logException(ex, "CreateElementDeviceLog SecurityException");
                }
                
                catch (Exception ex)
                {
                    // Catch-all for remaining failures, such as an ArgumentException for a bad
                    // path or an error from encodeBase64.
                    xmlDeviceLogToken.WriteElementString("ErrorCode", XmlConvert.ToString(400));
                    Logging.logException(ex, "CreateElementDeviceLog Exception");
                }
                finally
                {
                    // Closes the log also when reading it failed; a second Close does nothing.
                    if (fStream != null)
                    {
                        fStream.Close();
                    }
                }
                xmlDeviceLogToken.WriteEndElement();

                // Write out contents of _writers
                xmlDeviceLogToken.Flush();
                xmlDeviceLogToken.Close();
            }

            // Convert StringBuilder to a string and return it
            return sb.ToString();
        }
    }
}
