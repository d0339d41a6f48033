// Stand-in for AlveRex.DeviceUtilities.PhoneNumber, which read the number from the SIM; the number
// comes from device.ini.
namespace AlveRex.DeviceUtilities
{
    public static class PhoneNumber
    {
        /// <summary>
        /// The handset's own phone number (PhoneNumber).
        /// </summary>
        public static string GetPhoneNumber()
        {
            return DeviceIni.Get("PhoneNumber");
        }
    }
}
