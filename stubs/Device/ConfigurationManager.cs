// Stand-in for Microsoft.WindowsMobile.Configuration.ConfigurationManager of the Windows Mobile SDK:
// answers the UnInstall characteristic-query from the InstalledPrograms list in device.ini.
using System.Xml;
using AlveRex.DeviceUtilities;

namespace Microsoft.WindowsMobile.Configuration
{
    public static class ConfigurationManager
    {
        /// <summary>
        /// Answers each UnInstall characteristic-query of the provisioning document with an
        /// UnInstall characteristic holding one characteristic per installed program, its type
        /// the program's name. InstalledPrograms in device.ini lists the names, split by ';'.
        /// </summary>
        public static XmlDocument ProcessConfiguration(XmlDocument configDoc, bool metabase)
        {
            XmlDocument result = new XmlDocument();
            XmlElement root = result.CreateElement("wap-provisioningdoc");
            result.AppendChild(root);

            foreach (XmlNode query in configDoc.SelectNodes("wap-provisioningdoc/characteristic-query[@type='UnInstall']"))
            {
                XmlElement uninstall = result.CreateElement("characteristic");
                uninstall.SetAttribute("type", "UnInstall");
                root.AppendChild(uninstall);

                foreach (string program in DeviceIni.Get("InstalledPrograms").Split(';'))
                {
                    if (program.Trim().Length > 0)
                    {
                        XmlElement characteristic = result.CreateElement("characteristic");
                        characteristic.SetAttribute("type", program.Trim());
                        uninstall.AppendChild(characteristic);
                    }
                }
            }

            return result;
        }
    }
}
