/*
 * Writes timestamped diagnostic lines to TalsaRioLog.txt in the executable's folder and moves the
 * file to a "_OLD" copy once it passes 1 MiB. The public logString and logException overloads only
 * build a prefixed line and pass it to logAString, which writes to the file when
 * Program.LoggingEnabled is set and always to debug output. File writing and the size check run
 * under the single lock thislock, and file errors are swallowed.
 */
using System;
using System.Text;
using System.IO;
using System.Reflection;

namespace AlveRex.LogUtilities
{
    public static class Logging
    {
        /// <summary>
        /// The assembly's CodeBase URI is turned into a local file path, and only its directory is
        /// kept.
        /// </summary>
        private static readonly string FOLDER_PATH = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);

        private static String EXCEPTION = "(*Exception*) ";
        private static String INFO = "(*Info*) ";
        /// <summary>
        /// Used as both the size limit and its unit in VerifySize, giving 1024 × 1024 = 1,048,576
        /// bytes.
        /// </summary>
        private const int DEFAULT_LOG_SIZE = 1024;
        private const string DEFAULT_LOG_NAME = "TalsaRioLog.txt";

        public static string GetLogLocation()
        {
            return Path.Combine(FOLDER_PATH, DEFAULT_LOG_NAME);
        }

        public static void WriteToLog(string buffer)
        {
            // An empty line writes nothing; a null buffer throws at Length.
            if (buffer.Length > 0)
            {
                // The stamp uses a 12-hour clock with an AM/PM marker, then month, day and year,
                // and each entry ends with a bare '\n'.
                StringBuilder sb = new StringBuilder(DateTime.Now.ToString("hh:mm:ss tt MM/dd/yyyy - "));
                sb.Append(buffer);
                sb.Append('\n');

                string logLocation = GetLogLocation();
                // The size check holds the file exclusively, so it runs under the writers' lock.
                lock (thislock)
                {
                    WriteToLog(sb.ToString(), logLocation);
                    VerifySize(DEFAULT_LOG_SIZE, logLocation);
                }
            }
        }

        /// <summary>
        /// Monitor locks are reentrant, so the inner lock in the private WriteToLog succeeds on the
        /// thread that already holds this one from the public WriteToLog.
        /// </summary>
        private static object thislock = new object();

        private static void WriteToLog(string buffer, string logLocation)
        {
            try
            {
                lock (thislock)
                {
                    StreamWriter sw;

                    // CreateText is used only when the file is missing; any failure drops this
                    // entry silently.
                    if (!File.Exists(logLocation))
                    {
                        sw = File.CreateText(logLocation);
                    }
                    else
                    {
                        sw = File.AppendText(logLocation);
                    }

                    sw.Write(buffer);
                    sw.Close();
                    sw.Dispose();
                }
            }
            catch
            {
                //Ignore the exception, there might be  another process using the file.
                System.Diagnostics.Debug.WriteLine("Error reading AlveRexLog.txt, file may be in use.");
            }
        }

        private static void VerifySize(int maxSize, string logLocation)
        {
            FileStream fileStream = null;
            try
            {
                fileStream = File.Open(logLocation, FileMode.Open);

                // The limit is checked after each write, so the file can pass 1,048,576 bytes by
                // one entry before it is moved.
                if (fileStream.Length > (maxSize * DEFAULT_LOG_SIZE))
                {
                    // The log file has gotten too large, save off to "_OLD" in case we need it
                    string oldLogLocation = new StringBuilder(logLocation).Append("_OLD").ToString();
                    // The stream is closed before the move because File.Open without a share mode
                    // opens the file exclusively; the second Close in finally is harmless.
                    fileStream.Close();

                    if (File.Exists(oldLogLocation))
                    {
                        // File.Move fails when the target exists, so the previous "_OLD" copy is
                        // deleted and only one old log is kept.
                        File.Delete(oldLogLocation);
                    }
                    File.Move(logLocation, oldLogLocation);
                }
            }
            catch
            {
                //Ignore the exception, there might be  another process using the file.
            }
            finally
            {
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }
        }

        /// <summary>
        /// With ex.Message "boom" and "Save()", the line is "(*Exception*)  boom --- Save()", with
        /// two spaces because the prefix already ends in one.
        /// </summary>
        public static void logException(System.Exception e, string string1)
        {
            StringBuilder sb = new StringBuilder(EXCEPTION);
            sb.Append(" ");
            sb.Append(e.Message);
            sb.Append(" --- ");
            sb.Append(string1);

            logAString(sb.ToString());
        }

        public static void logException(System.Exception e, string string1, string string2)
        {
            // This overload has no "(*Exception*)" prefix, and string1 and string2 are joined with
            // no separator.
            StringBuilder sb = new StringBuilder(e.Message);
            sb.Append(" --- ");
            sb.Append(string1);
            sb.Append(string2);

            logAString(sb.ToString());
        }

        public static void logException(System.Exception e, string string1, string string2, string string3)
        {
            StringBuilder sb = new StringBuilder(EXCEPTION);
            sb.Append(" ");
            sb.Append(e.Message);
            sb.Append(" --- ");
            sb.Append(string1);
            sb.Append(string2);
            sb.Append(string3);

            logAString(sb.ToString());
        }

        private static void logAString(string aString)
        {
            if (Program.LoggingEnabled)
            {
                WriteToLog(aString);
            }
            try
            {
                System.Diagnostics.Debug.WriteLine(aString);
            }
            catch (Exception ex)
            {
                logException(ex, "GetMilliFromTime()");
            }
        }

        public static void logString(string string1, string string2)
        {
            StringBuilder sb = new StringBuilder(INFO);
            sb.Append(" ");
            sb.Append(string1);
            sb.Append(string2);

            logAString(sb.ToString());
        }

        public static void logString(string string1, string string2, string string3)
        {
            StringBuilder sb = new StringBuilder(INFO);
            sb.Append(" ");
            sb.Append(string1);
            sb.Append(string2);
            sb.Append(string3);

            logAString(sb.ToString());
        }

        public static void logString(string string1, string string2, string string3, string string4)
        {
            StringBuilder sb = new StringBuilder(INFO);
            sb.Append(" ");
            sb.Append(string1);
            sb.Append(string2);
            sb.Append(string3);
            sb.Append(string4);

            logAString(sb.ToString());
        }

        public static void logString(string string1, int num)
        {
            StringBuilder sb = new StringBuilder(INFO);
            sb.Append(" ");
            sb.Append(string1);
            // logString("count ", 3) produces "(*Info*)  count 3".
            sb.Append(num.ToString());

            logAString(sb.ToString());
        }

        public static void logString(string string1)
        {
            StringBuilder sb = new StringBuilder(INFO);
            sb.Append(" ");
            sb.Append(string1);

            logAString(sb.ToString());
        }
    }
}
