/*
 * Builds a DeviceLocation XML payload and returns it as WBXML bytes. Compose first calls
 * CreateElementDeviceLocation and then XMLtoWBXML, which encodes the XML with the protocol version
 * read from DBUtilities and the device location page number. CreateElementDeviceLocation turns
 * _locationSource into an accuracy value and asks GeoLocation for a fix. It writes Latitude and
 * Longitude only when both pass the range checks, then adds a TimeStamp. Any exception raised
 * while composing reaches the caller as a ComposerException.
 */
using System;
using System.Xml;
using System.Text;

using AlveRex.MDMExceptions;
using AlveRex.MDMDatabase;
using AlveRex.DeviceUtilities;
using AlveRex.MDMUtilities;
using AlveRex.LogUtilities;

namespace AlveRex.MDMComposer
{
    /// <summary>
    /// Device Location Composer creates XML information of the device location.</summary>

    public class DeviceLocationComposer
    {
        /// <summary>
        /// Passed to GeoLocation.GetLocation. It is overwritten with 1 or 6 when _locationSource is
        /// CELLULAR or GPS; for any other source the current value, 1 by default, is used.
        /// </summary>
        public int _accuracy = 1;
        /// <summary>
        /// The default of -1 matches neither constant, so the accuracy is left as it stands.
        /// </summary>
        public int _locationSource = -1;
        private const int CELLULAR = 0;
        private const int GPS = 1;
        
        public Byte[] Compose()
        {
            Byte[] result = null;

            try
            {
                // Build our payload element XML document
                string xmlDeviceLocationToken = CreateElementDeviceLocation();

                Logging.logString("DeviceLocationComposer.Compose()");

                result = XMLtoWBXML(xmlDeviceLocationToken);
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
                // Any other exception ends up here, including ones raised while reading the
                // location or writing the XML.
                throw new ComposerException("Unable to create a document builder");
            }

            return result;
        }

        protected byte[] XMLtoWBXML(string data)
        {
            // call the wbxmlcomposer class to convert xml to wbxml
            WBXMLComposer wbXMLComposer = new WBXMLComposer(AlveRex.MDMDatabase.DBUtilities.getProtocolVersion());
            // The page number selects the WBXML code page used to encode the DeviceLocation tags.
            return wbXMLComposer.Compose(AlveRex.MDMProtocol.MDMPages.DEVICE_LOCATION_PAGE_NUMBER, data);
        }

        /// Creates an XML document containing the current device location.
        private string CreateElementDeviceLocation()
        {
            StringBuilder sb = new StringBuilder();
            using (XmlWriter xmlDeviceLocationToken = XmlWriter.Create(sb))
            {
                xmlDeviceLocationToken.WriteStartElement("DeviceLocation");

                //Update Device Location
                if (this._locationSource == CELLULAR)
                {
                    // Cellular asks for accuracy 1 and GPS for 6; for example, _locationSource = 1
                    // passes 6 to GetLocation.
                    this._accuracy = 1;
                }
                else if (this._locationSource == GPS)
                {
                    this._accuracy = 6;
                }
                // The fix is read afterwards from the static GeoLocation.Latitude and Longitude,
                // so this call must come before the check below.
                GeoLocation.GetLocation(this._accuracy);
                
                // Both coordinates must be above -1000 and not exactly -1. For example, a Latitude
                // of -1.0 drops both elements, but the TimeStamp is still written.
                if (GeoLocation.Latitude > -1000.00f && GeoLocation.Latitude != -1.00f && GeoLocation.Longitude > -1000.00f && GeoLocation.Longitude != -1.00f)
                {
                    // XmlConvert formats with the invariant culture, so the decimal separator is
                    // '.' on every device locale.
                    xmlDeviceLocationToken.WriteElementString("Latitude", System.Xml.XmlConvert.ToString(GeoLocation.Latitude));
                    xmlDeviceLocationToken.WriteElementString("Longitude", System.Xml.XmlConvert.ToString(GeoLocation.Longitude));
                }
                //Write time stamp
                xmlDeviceLocationToken.WriteElementString("TimeStamp", MDMUtilities.MDMUtilities.GetMDMTimeStamp(DateTime.Now.ToLocalTime(), true, true));
                xmlDeviceLocationToken.WriteEndElement();

                // Write out contents of _writers
                xmlDeviceLocationToken.Flush();
                // Flush and Close must run before sb.ToString so that the builder holds the
                // complete document.
                xmlDeviceLocationToken.Close();
            }

            // Convert StringBuilder to a string and return it
            return sb.ToString();
        }
    }
}
