// Stand-in for AlveRex.DeviceUtilities.GeoLocation, which took a fix from the cell network or the
// GPS; the position comes from device.ini.
using System.Globalization;

namespace AlveRex.DeviceUtilities
{
    public static class GeoLocation
    {
        /// <summary>
        /// The latitude of the last fix, in degrees.
        /// </summary>
        public static float Latitude { get; private set; }

        /// <summary>
        /// The longitude of the last fix, in degrees.
        /// </summary>
        public static float Longitude { get; private set; }

        /// <summary>
        /// Takes a fix into Latitude and Longitude (Latitude and Longitude in device.ini; -1 means
        /// no fix). The accuracy, 1 for the cell network or 6 for GPS, changes nothing here.
        /// </summary>
        public static void GetLocation(int accuracy)
        {
            Latitude = float.Parse(DeviceIni.Get("Latitude"), CultureInfo.InvariantCulture);
            Longitude = float.Parse(DeviceIni.Get("Longitude"), CultureInfo.InvariantCulture);
        }
    }
}
