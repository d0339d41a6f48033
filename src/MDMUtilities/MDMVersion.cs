/*
 * Reports two version strings: the running assembly's major.minor.build, and the operating
 * system's version.
 */
using System;
using System.Reflection;

namespace AlveRex.MDMUtilities
{
    public static class MDMVersion
    {
        /// <summary>
        /// The program's own version, major.minor.build (e.g. "2.5.0").
        /// </summary>
        public static string GetMDMVersionString()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString(3);
        }

        public static string GetOSVersionString()
        {
            // Unlike the three fields above, this returns every component the OS version defines,
            // without a fixed count.
            return Environment.OSVersion.Version.ToString();
        }
    }
}
