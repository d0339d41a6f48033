/*
 * Builds the DeviceRegistration request as WBXML. CreateElementDeviceRegistration reads the
 * ownership value from the stored Account and adds the handset model, IMEI and type from
 * HardwareInfo. Compose logs, then has XMLtoWBXML encode the XML on the registration code page for
 * the account's protocol version.
 */
using System;
using System.Xml;
using System.Text;
using AlveRex.MDMExceptions;
using AlveRex.MDMDatabase;
using AlveRex.LogUtilities;
using AlveRex.DeviceUtilities;

namespace AlveRex.MDMComposer
{
    public class RegistrationComposer
    {
        /// <summary>
        /// Builds the DeviceRegistration request: the stored ownership and the handset's model,
        /// IMEI and type, as WBXML. Every failure is rethrown as ComposerException.
        /// </summary>
        public byte[] Compose()
        {
            byte[] byteArray = null;
            try
            {
                string str = CreateElementDeviceRegistration();
                Logging.logString("RegistrationComposer.compose()");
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
                // Failures from Account or HardwareInfo also end here, as do database errors while
                // encoding. Only this fixed message reaches the caller.
                throw new ComposerException("RegistrationComposer.Compose() - Unable to create XML document");
            }
            return byteArray;
        }

        protected byte[] XMLtoWBXML(string data)
        {
            // Reading the protocol version verifies the database first, so this may create the
            // database file or missing tables.
            WBXMLComposer r = new WBXMLComposer(DBUtilities.getProtocolVersion());
            // DeviceRegistration tags are on code page 18.
            return r.Compose(AlveRex.MDMProtocol.MDMPages.REGISTRATION_PAGE_NUMBER, data);
        }

        private string CreateElementDeviceRegistration()
        {
            // The account is loaded and released before the writer opens, so only the ownership
            // number outlives it.
            Account account = new Account();
            account.Load();
            int ownership = account.Ownership;
            account.Dispose();

            StringBuilder xml = new StringBuilder();
            using (XmlWriter w = XmlWriter.Create(xml))
            {
                w.WriteStartElement("DeviceRegistration");
                w.WriteElementString("DeviceOwnership", ownership.ToString());
                // The hardware values follow DeviceOwnership in this fixed order, as children of
                // DeviceRegistration.
                w.WriteElementString("DeviceModel", HardwareInfo.GetDeviceModel());
                w.WriteElementString("IMEI", HardwareInfo.GetIMEI());
                w.WriteElementString("DeviceType", HardwareInfo.GetDeviceType());
                w.WriteEndElement();
                w.Flush();
                w.Close();
            }
            return xml.ToString();
        }
    }
}
