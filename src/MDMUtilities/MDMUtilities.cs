using System;
using AlveRex.DeviceUtilities;
using System.Text;
using System.IO;
using System.Reflection;

using Microsoft.Win32;
using System.Collections.Generic;
using AlveRex.LogUtilities;

namespace AlveRex.MDMUtilities
{
    public static class MDMUtilities
    {
        public static readonly string FULL_APP_PATH = new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath;
        private const String BACKGROUND = "-background";

        /// <summary>
        /// Try to remove anything we might have created.
        /// </summary>
        public static void UninstallTempFiles()
        {
            try
            {
                // remove old files
                string filePath = @"\Program Files\TalsaRio\multicab.exe";
                if (File.Exists(filePath))
                    File.Delete(filePath);
            }
            catch { }

            try
            {
                // remove registry
                Registry.CurrentUser.DeleteSubKeyTree(@"\SOFTWARE\AlveRexcabs");
            }
            catch { }
        }

        public static string GetMDMTimeStamp(DateTime time, bool isLocalTime)
        {
            return GetMDMTimeStamp(time, isLocalTime, false);
        }

        // Code from short form of ISO 8601 within Syncml
        public static string GetMDMTimeStamp(DateTime time, bool isLocalTime, bool gmtOffset)
        {
            string dateTimeStamp = "";
            DateTime universalTime;
            // When isLocalTime is false, time is taken as already UTC and is not converted.
            if (isLocalTime)
            {
                universalTime = time.ToUniversalTime();
            }
            else
            {
                universalTime = time;
            }
            // With the offset, the stamp is the local time followed by its offset and carries no Z.
            if (gmtOffset)
            {
                dateTimeStamp = universalTime.ToLocalTime().ToString("yyyyMMddTHHmmss") + addGMTOffset();
            }
            else
            {
                dateTimeStamp = universalTime.ToString("yyyyMMddTHHmmssZ");
            }
            return dateTimeStamp;
        }

        /// <summary>
        /// Returns the time as parsed, or converted to UTC
        /// </summary>
        /// <param name="timeStamp"></param>
        /// <param name="getLocalTime"></param>
        /// <returns></returns>
        public static DateTime GetDateTimeFromMDMTimeStamp(string timeStamp, bool getLocalTime)
        {
            // ParseExact throws FormatException unless the text matches exactly. The trailing Z
            // marks UTC, so the result is already converted to local time, with Kind Local.
            DateTime timeReturned = DateTime.ParseExact(timeStamp, "yyyyMMddTHHmmssZ", null);
            if (getLocalTime)
            {
                return timeReturned;
            }
            else
            {
                return timeReturned.ToUniversalTime();
            }
        }



        // This subroutine returns the GMT offset string, also code from short form ISO 8601
        public static String addGMTOffset()
        {
            DateTime todaysDate = DateTime.Now;
            TimeZone thisTimeZone = TimeZone.CurrentTimeZone;
            TimeSpan hourAndMinuteOffset = thisTimeZone.GetUtcOffset(todaysDate);
            String timeZoneString = hourAndMinuteOffset.ToString();
            String shortVersion = timeZoneString.Substring(0, timeZoneString.IndexOf(":", 4, (timeZoneString.Length - 4)));
            if (timeZoneString.Length < 9) {
                shortVersion = shortVersion.Insert(0, "+");
            }
            return shortVersion.Remove(shortVersion.IndexOf(":", 0, shortVersion.Length), 1);
        }



        /// <summary>
        /// Expects exactly 11 characters, "HH:MM:SS.hh"; the separators are not checked, and the
        /// last two digits are hundredths. "01:02:03.45" gives 3723450. A wrong length or a parse
        /// error is logged and returns 0.
        /// </summary>
        public static long GetMilliFromTime(string time)
        {
            long milli = 0;
            int hours = -1, mins = -1, secs = -1, hundredths = -1;

            try
            {
                if (time.Length == 11)
                {
                    hours = int.Parse(time.Substring(0, 2)) ;
                    mins = int.Parse(time.Substring(3, 2));
                    secs = int.Parse(time.Substring(6, 2));
                    hundredths = int.Parse(time.Substring(9, 2));

                    milli = (hours * 3600000) + (mins * 60000) + (secs * 1000) + (hundredths*10) ;
                }
                else
                {
                    Logging.logString("Not a supported date format: ", time);
                }
            }
            catch (Exception ex)
            {
                Logging.logException(ex, "GetMilliFromTime()");
            }
            return milli;
        }

        /// <summary>
        /// The startup link is always attempted, but the Programs link is not created on Windows
        /// Mobile Standard. This method always returns true.
        /// </summary>
        public static bool CreateShortcuts()
        {
            CreateStartupLink();

            if (!HardwareInfo.IsWindowsMobileStandard)
            {
                CreateProgramLink();
            }

            return true;
        }

        /// <summary>
        /// Only the startup link passes BACKGROUND. Exceptions are not caught here, unlike in
        /// CreateProgramLink.
        /// </summary>
        public static bool CreateStartupLink()
        {

            string fullStartupLinkPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Startup), "TalsaRio.lnk");
            return CreateLink(fullStartupLinkPath, BACKGROUND);
        }

        public static void CreateProgramLink()
        {
            try
            {
                string fullProgramLinkPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Programs), "TalsaRio.lnk");
                CreateLink(fullProgramLinkPath, null);
            }
            catch (Exception ex)
            {
                AlveRex.LogUtilities.Logging.logException(ex, "MDMUtilities.CreateShortcuts()");
            }
        }

        /// <summary>
        /// Returns false for an empty path. An existing file counts as success and is left
        /// untouched.
        /// </summary>
        private static bool CreateLink(string fullFilePath, string parameter)
        {
            if (string.IsNullOrEmpty(fullFilePath))
            {
                return false;
            }

            string newFile = "";

            int index = 0;

            if (File.Exists(fullFilePath))
            {
                return true;

            }
           
                // The count is everything written after '#': the quoted path, then a space and the
                // parameter when there is one. A 20-character path gives "22#" followed by the
                // quoted path, and "34#" with " -background" after it.
                newFile = "#\"" + FULL_APP_PATH + "\"";
                if (!string.IsNullOrEmpty(parameter))
                {
                    newFile += " " + parameter;
                }
                index = newFile.Length - 1;
            
			newFile = index.ToString() + newFile;

            using (FileStream fs = File.Create(fullFilePath))
            {
                byte[] data = Encoding.UTF8.GetBytes(newFile);
                fs.Write(data, 0, data.Length);
            }
            return true;
        }

        /// <summary>
        /// Simply have to have something before the first dot, and something after the  last dot.
        /// Has server address string constraints).
        /// </summary>
        /// <param name="addr"></param>
        /// <returns></returns>
        public static bool IsValidServerAddress(string addr) {
            // "a.b" passes, while "host", ".a", "a." and "a..b" fail. A null addr throws.
            if ((addr.IndexOf('.')==-1 || (addr.IndexOf('.') == 0) || (addr.LastIndexOf('.') == addr.Length - 1) || (addr.IndexOf("..") != -1))) {
            	return false;
            }
            return true;
        }
    }
}
