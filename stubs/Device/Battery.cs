// Stand-in for AlveRex.DeviceUtilities.Battery, which read the handset's battery; the level comes
// from device.ini.
namespace AlveRex.DeviceUtilities
{
    public class Battery
    {
        /// <summary>
        /// The charge left, in percent (BatteryLevel).
        /// </summary>
        public int BatteryLevel
        {
            get { return int.Parse(DeviceIni.Get("BatteryLevel")); }
        }
    }
}
