/*
 * Holds descriptive fields for an app as plain properties. GetInstalledApps asks the Windows
 * Mobile configuration manager for the device's UnInstall characteristic and writes each entry's
 * type attribute to debug output.
 */
using System.Diagnostics;
using System.Xml;

namespace AlveRex.MDMDatabase
{
    public class App : BaseDBClass
    {
        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        private string icon;
        public string Icon
        {
            get { return icon; }
            set { icon = value; }
        }

        private string appId;
        public string AppID
        {
            get { return appId; }
            set { appId = value; }
        }

        private string category;
        public string Category
        {
            get { return category; }
            set { category = value; }
        }

        private string description;
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        /// <summary>
        /// Nothing is stored or returned; the results only reach Debug output.
        /// </summary>
        public void GetInstalledApps()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<wap-provisioningdoc> <characteristic-query type=\"UnInstall\"/></wap-provisioningdoc>");

            // The query document is replaced by the processed document that comes back from
            // ProcessConfiguration.
            doc = Microsoft.WindowsMobile.Configuration.ConfigurationManager.
                ProcessConfiguration(doc, true);

            foreach (XmlNode n in doc.SelectNodes("wap-provisioningdoc/characteristic[@type='UnInstall']/characteristic/@type"))
                Debug.WriteLine(n.InnerText);
        }
    }

     
}
