// Stand-in for AlveRex.DeviceUtilities.HardwareInfo, which read the handset's identity from the
// phone; the values come from device.ini.
namespace AlveRex.DeviceUtilities
{
    public static class HardwareInfo
    {
        /// <summary>
        /// True on Windows Mobile Standard (no touch screen), false on Professional
        /// (WindowsMobileStandard).
        /// </summary>
        public static bool IsWindowsMobileStandard
        {
            get { return bool.Parse(DeviceIni.Get("WindowsMobileStandard")); }
        }

        /// <summary>
        /// The SIM's IMSI (IMSI); empty when there is no SIM.
        /// </summary>
        public static string GetIMSI()
        {
            return DeviceIni.Get("IMSI");
        }

        /// <summary>
        /// The handset's IMEI (IMEI).
        /// </summary>
        public static string GetIMEI()
        {
            return DeviceIni.Get("IMEI");
        }

        /// <summary>
        /// The handset's model name (DeviceModel).
        /// </summary>
        public static string GetDeviceModel()
        {
            return DeviceIni.Get("DeviceModel");
        }

        /// <summary>
        /// The kind of handset (DeviceType).
        /// </summary>
        public static string GetDeviceType()
        {
            return DeviceIni.Get("DeviceType");
        }
    }
}
