// Stand-in for the handset itself: the values the device utilities would read from the phone come
// from device.ini (key=value lines) beside this assembly instead.
using System;
using System.IO;
using System.Reflection;

namespace AlveRex.DeviceUtilities
{
    /// <summary>
    /// Reads and writes device.ini beside the stand-in assembly. The file is read on every call,
    /// so a run can edit it while the program is running.
    /// </summary>
    internal static class DeviceIni
    {
        /// <summary>
        /// The folder of this assembly. CodeBase is used rather than Location so that a shadow
        /// copy still finds the device.ini it was built with.
        /// </summary>
        internal static readonly string FOLDER = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath);

        private static readonly string FILE_PATH = Path.Combine(FOLDER, "device.ini");

        /// <summary>
        /// The trimmed value of the first "key=value" line for the key, or null when there is none.
        /// </summary>
        internal static string Get(string key)
        {
            foreach (string line in File.ReadAllLines(FILE_PATH))
            {
                int equals = line.IndexOf('=');
                if (equals > 0 && line.Substring(0, equals).Trim() == key)
                {
                    return line.Substring(equals + 1).Trim();
                }
            }
            return null;
        }

        /// <summary>
        /// Replaces the key's line with "key=value", or appends it when the key is missing.
        /// </summary>
        internal static void Set(string key, string value)
        {
            string[] lines = File.ReadAllLines(FILE_PATH);
            for (int i = 0; i < lines.Length; i++)
            {
                int equals = lines[i].IndexOf('=');
                if (equals > 0 && lines[i].Substring(0, equals).Trim() == key)
                {
                    lines[i] = key + "=" + value;
                    File.WriteAllLines(FILE_PATH, lines);
                    return;
                }
            }
            File.AppendAllText(FILE_PATH, key + "=" + value + Environment.NewLine);
        }
    }
}
