// Stand-in for Microsoft.WindowsMobile.Status (SystemState and BatteryState) of the Windows Mobile
// SDK; the values come from device.ini.
using System;
using AlveRex.DeviceUtilities;

namespace Microsoft.WindowsMobile.Status
{
    /// <summary>
    /// The battery states that DeviceStatisticsComposer maps onto its MDM codes.
    /// </summary>
    public enum BatteryState
    {
        Normal,
        NotPresent,
        Charging,
        Low,
        Critical
    }

    /// <summary>
    /// The handset's current state, read from device.ini on every access.
    /// </summary>
    public static class SystemState
    {
        /// <summary>
        /// The mobile operator's name (PhoneOperatorName).
        /// </summary>
        public static string PhoneOperatorName
        {
            get { return DeviceIni.Get("PhoneOperatorName"); }
        }

        /// <summary>
        /// True while the phone is roaming (PhoneRoaming).
        /// </summary>
        public static bool PhoneRoaming
        {
            get { return bool.Parse(DeviceIni.Get("PhoneRoaming")); }
        }

        /// <summary>
        /// The signal strength, 0 to 100 (PhoneSignalStrength).
        /// </summary>
        public static int PhoneSignalStrength
        {
            get { return int.Parse(DeviceIni.Get("PhoneSignalStrength")); }
        }

        /// <summary>
        /// The battery state (PowerBatteryState): a BatteryState name, case ignored.
        /// </summary>
        public static BatteryState PowerBatteryState
        {
            get { return (BatteryState)Enum.Parse(typeof(BatteryState), DeviceIni.Get("PowerBatteryState"), true); }
        }

        /// <summary>
        /// True when the handset has Wi-Fi hardware (WiFiStateHardwarePresent).
        /// </summary>
        public static bool WiFiStateHardwarePresent
        {
            get { return bool.Parse(DeviceIni.Get("WiFiStateHardwarePresent")); }
        }

        /// <summary>
        /// True while the Wi-Fi radio is powered on (WiFiStatePowerOn).
        /// </summary>
        public static bool WiFiStatePowerOn
        {
            get { return bool.Parse(DeviceIni.Get("WiFiStatePowerOn")); }
        }
    }
}
