// Stand-in for AlveRex.DeviceUtilities.WiFi, which held the handset's Wi-Fi radio on; this one
// records the hold as WiFiHeld in device.ini.
namespace AlveRex.DeviceUtilities
{
    public static class WiFi
    {
        /// <summary>
        /// Keeps the Wi-Fi radio on (WiFiHeld=true).
        /// </summary>
        public static void KeepWiFiOn()
        {
            DeviceIni.Set("WiFiHeld", "true");
        }

        /// <summary>
        /// Lets the Wi-Fi radio go (WiFiHeld=false).
        /// </summary>
        public static void ReleaseWiFi()
        {
            DeviceIni.Set("WiFiHeld", "false");
        }
    }
}
