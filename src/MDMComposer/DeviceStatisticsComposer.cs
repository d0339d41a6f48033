using System;
using System.Text;
using System.Xml;
using System.Globalization;
using System.IO;
using AlveRex.MDMExceptions;
using AlveRex.MDMDatabase;
using AlveRex.MDMUtilities;
using AlveRex.LogUtilities;
using AlveRex.DeviceUtilities;
using Microsoft.WindowsMobile.Status;

namespace AlveRex.MDMComposer
{
    /// <summary>
    /// Builds the DeviceStatistics XML from the device's current state and converts it to wbXML for
    /// sending to the management server.
    /// </summary>
    public class DeviceStatisticsComposer
    {

        #region Constants

        //Battery Status Values
        private const int MDM_BASTAT_UNKNOWN = 400, MDM_BASTAT_CHARGING = 401, MDM_BASTAT_CRITICAL = 402, MDM_BASTAT_LOW = 403, MDM_BASTAT_NORMAL = 404,
                          MDM_BASTAT_NOTPRESENT = 405;

        #endregion


        /// <summary>
        /// Calls methods necessary to compose DeviceStatistics wbXML ready for transmission.
        /// </summary>
        /// <returns></returns>
        public byte[] Compose()
        {
            // Byte array used to hold the converted wbXML
            byte[] aMDMpackage = null;

            // Build the xml string
            String sXML = CreateElementDeviceStatistics();

            // Log the call
            Logging.logString("DeviceStatisticsComposer.compose()");

            // Convert to wbXML and return.
            try
            {
                // Conversion uses the protocol version stored in the database. Page and tag
                // failures are rethrown as ComposerException so callers handle a single type; any
                // other exception propagates unchanged.
                aMDMpackage = XMLtoWBXML(sXML);
            }
            catch (InvalidPageException)
            {
                throw new ComposerException("Invalid page encountered during wbXML conversion.");
            }
            catch (InvalidTagException)
            {
                throw new ComposerException("Invalid tag encountered during wbXML conversion.");
            }

            return aMDMpackage;
        }


        /// <summary>
        /// Converts the provided XML to wBXML, returns the wbXML in a byte array.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        protected byte[] XMLtoWBXML(String data)
        {
            // Create a new WBXMLComposer 
            WBXMLComposer wbxmlComposer = new WBXMLComposer(DBUtilities.getProtocolVersion());
            // Convert the XML to wbXML
            return wbxmlComposer.Compose((Int32)MDMPackage.Type.DeviceStatistics, data);
        }


        /// <summary>
        /// Constructs the DeviceStatistics element using an XMLWriter.
        /// </summary>
        /// <returns>XML representation of the DeviceStatistics element</returns>
        private String CreateElementDeviceStatistics()
        {
     
            StringBuilder output = new StringBuilder();
            using (XmlWriter XMLWriter = XmlWriter.Create(output))
            {
                // Element names must be tags the WBXMLComposer can encode, or conversion fails
                // with a ComposerException from Compose.
                XMLWriter.WriteStartElement("DeviceStatistics");

                Battery battery = new Battery();

                XMLWriter.WriteElementString("BatteryLevel", battery.BatteryLevel.ToString());

                // Sends the MDM code (400 to 405) from BatteryStatus, not the system enum value.
                XMLWriter.WriteElementString("BatteryStatus", BatteryStatus().ToString());

                XMLWriter.WriteElementString("ClientVersion", MDMVersion.GetMDMVersionString());

                XMLWriter.WriteElementString("NetworkType", SystemState.PhoneOperatorName);

                XMLWriter.WriteElementString("OSVersion", MDMVersion.GetOSVersionString());

                XMLWriter.WriteElementString("PhoneNumber", PhoneNumber.GetPhoneNumber());

                XMLWriter.WriteElementString("Roaming", SystemState.PhoneRoaming.ToString());

                XMLWriter.WriteElementString("SignalLevel", SystemState.PhoneSignalStrength.ToString());

                // OSLanguage and ClientLanguage both come from the current UI culture, for example
                // "English (United States)".
                XMLWriter.WriteElementString("OSLanguage", CultureInfo.CurrentUICulture.EnglishName);

                XMLWriter.WriteElementString("ClientLanguage", CultureInfo.CurrentUICulture.EnglishName);


                // Free internal memory and memory capacity
                int DeviceFullEncryption = 0;
                long FreeBytesAvailable, TotalBytes, TotalFreeBytes;
                // MemoryCapacity is the total size and FreeMemory is the space available to the
                // caller. TotalFreeBytes is read but not sent.
                Memory.GetDiskFreeSpaceEx(null, out FreeBytesAvailable, out TotalBytes, out TotalFreeBytes);
                XMLWriter.WriteElementString("MemoryCapacity", TotalBytes.ToString());
                XMLWriter.WriteElementString("FreeMemory", FreeBytesAvailable.ToString());
                // DeviceEncrypted is always written as 0 by this method.
                XMLWriter.WriteElementString("DeviceEncrypted", DeviceFullEncryption.ToString());
                writeSDInfo(XMLWriter);
               
               XMLWriter.WriteElementString("GMTOffset", MDMUtilities.MDMUtilities.addGMTOffset());

                // TimeZoneName is the daylight-saving name, even when daylight time is not in
                // effect.
                XMLWriter.WriteElementString("TimeZoneName", TimeZone.CurrentTimeZone.DaylightName);


                string imsi = HardwareInfo.GetIMSI();

                // The IMSI element is left out entirely when no IMSI is available, so the server
                // must accept a DeviceStatistics element without it.
                if (!string.IsNullOrEmpty(imsi))
                {
                    XMLWriter.WriteElementString("IMSI", imsi);
                }


	            XMLWriter.WriteEndElement(); 
                
                // Flush and close the XMLWriter
			    XMLWriter.Flush();
                XMLWriter.Close();
            }

            Logging.logString(output.ToString());

            return output.ToString();
        }


        /// <summary>
        /// Determines the state of the battery, maps system sate to MDM battery state.
        /// </summary>
        /// <returns></returns>
        private static Int32 BatteryStatus()
        {
            // Maps the system battery state onto the MDM codes. Any state not listed below is
            // reported as MDM_BASTAT_UNKNOWN (400).
            BatteryState batteryState = SystemState.PowerBatteryState;

            //Initialize variable for tracking the battery status
            Int32 batStatus =  MDM_BASTAT_UNKNOWN;

            if (batteryState == BatteryState.Charging)
            {
                batStatus = MDM_BASTAT_CHARGING;
            }
            else if (batteryState == BatteryState.Critical)
            {
                batStatus = MDM_BASTAT_CRITICAL;
            }
            else if (batteryState == BatteryState.Low)
            {
                batStatus = MDM_BASTAT_LOW;
            }
            else if (batteryState == BatteryState.Normal)
            {
                batStatus = MDM_BASTAT_NORMAL;
            }
            else if (batteryState == BatteryState.NotPresent)
            {
                batStatus = MDM_BASTAT_NOTPRESENT;
            }

            return batStatus;

        }


        /// <summary>
        /// Writes SDCard information to the XmlWriter
        /// </summary>
        static private void writeSDInfo(XmlWriter XMLWriter)
        {
            bool bFoundSDCard = false; // Bool for if we find a sd card
            string curSDCard = ""; // Store currently checking dir
            long pbytesAvailableToCaller = 0, ptotalBytes = 0, ptotalFreeBytes= 0;
            int SDCardFullEncryption = 0;


            // Get the root of the file structure
            DirectoryInfo rootDir = new DirectoryInfo(@"\");

            // Get all the dirs from them
            DirectoryInfo[] rootSubFolders = rootDir.GetDirectories();

            // Enumerate the list
            bFoundSDCard = false;
            // A storage card appears as a root folder with the Temporary attribute. Only the first
            // such folder is reported, because the loop breaks on the first match.
            for (int i = 0; i < rootSubFolders.Length; i++)
            {

                // If it is a temporary directory
                if ((rootSubFolders[i].Attributes & FileAttributes.Temporary) != 0)
                {

                    // We flag we found an sd card
                    bFoundSDCard = true;
                    // Get the sd data
                    Memory.GetDiskFreeSpaceEx(rootSubFolders[i].FullName, out pbytesAvailableToCaller, out ptotalBytes, out ptotalFreeBytes);
                    // Store the name
                    curSDCard = rootSubFolders[i].FullName;
                    break;

                }

            }

            // If we found an sd card
            if (bFoundSDCard)
            {

                // With a card present, four elements are written. Without one, only SDCardStatus
                // "0" is sent, with no size elements.
                XMLWriter.WriteElementString("SDCardStatus", "1");
                XMLWriter.WriteElementString("SDCardMemory", ptotalBytes.ToString());
                XMLWriter.WriteElementString("SDCardFreeMemory", pbytesAvailableToCaller.ToString());
                XMLWriter.WriteElementString("SDCardEncrypted", SDCardFullEncryption.ToString());

            }
            else
            {

                XMLWriter.WriteElementString("SDCardStatus", "0");

            }
        }
 


    }
}
