/*
 * Runs the statistics, location and log composers and decodes their WBXML back to XML with
 * WBXMLParser, so that each check is a substring test on element text. Device values come from the
 * device.ini file beside the assembly that holds Battery. Each test edits that file through
 * SetDevice, and Dispose writes back the text read when xUnit built the instance for that test.
 */
using System;
using System.IO;
using System.Linq;
using AlveRex;
using AlveRex.DeviceUtilities;
using AlveRex.LogUtilities;
using AlveRex.MDMComposer;
using AlveRex.MDMParser;
using AlveRex.MDMUtilities;
using Xunit;

namespace TalsaRio.Tests
{
    /// <summary>
    /// What the statistics, location and log requests carry, with the handset stand-in's
    /// device.ini changed for a test and put back afterwards.
    /// </summary>
    [Collection("Database")]
    public class ComposerTests : IDisposable
    {
        /// <summary>
        /// CodeBase is a URI, so Uri.LocalPath turns it into a file-system path before the
        /// directory is taken.
        /// </summary>
        internal static readonly string ini = Path.Combine(
            Path.GetDirectoryName(new Uri(typeof(Battery).Assembly.GetName().CodeBase).LocalPath), "device.ini");
        /// <summary>
        /// The field is initialized once per test instance, before any SetDevice edit in that test,
        /// so Dispose always restores the untouched file.
        /// </summary>
        private readonly string original = File.ReadAllText(ini);

        public void Dispose()
        {
            File.WriteAllText(ini, original);
        }

        private static void SetDevice(string key, string value)
        {
            // Only a line that starts with the key followed by "=" is replaced, so a key that
            // merely prefixes a longer key is left alone; a key absent from the file is not added.
            File.WriteAllLines(ini, File.ReadAllLines(ini).Select(l => l.StartsWith(key + "=") ? key + "=" + value : l));
        }

        private static string Xml(byte[] body)
        {
            return new WBXMLParser("1.0.0").Parse(body);
        }

        [Fact]
        public void StatisticsMapTheBatteryStateAndLeaveOutAMissingImsi()
        {
            SetDevice("PowerBatteryState", "Charging");
            // An empty IMSI must leave the element out entirely rather than send it empty.
            SetDevice("IMSI", "");
            string xml = Xml(new DeviceStatisticsComposer().Compose());
            Assert.Contains("<BatteryStatus>401</BatteryStatus>", xml);
            Assert.Contains("<ClientVersion>2.5.0</ClientVersion>", xml);
            Assert.Contains("<GMTOffset>" + MDMUtilities.addGMTOffset() + "</GMTOffset>", xml);
            Assert.DoesNotContain("IMSI", xml);

            SetDevice("PowerBatteryState", "NotPresent");
            SetDevice("IMSI", "310150123456789");
            xml = Xml(new DeviceStatisticsComposer().Compose());
            Assert.Contains("<BatteryStatus>405</BatteryStatus>", xml);
            Assert.Contains("<IMSI>310150123456789</IMSI>", xml);
        }

        [Theory]
        [InlineData("12.5", "-3.25", true)]
        [InlineData("-1", "-3.25", false)]
        [InlineData("12.5", "-1000", false)]
        public void LocationIsSentOnlyWhenKnown(string latitude, string longitude, bool sent)
        {
            SetDevice("Latitude", latitude);
            SetDevice("Longitude", longitude);
            string xml = Xml(new DeviceLocationComposer().Compose());
            // Latitude and longitude are sent together or not at all: the rows with latitude -1 or
            // longitude -1000 expect neither element, while the time stamp is present in every
            // row.
            Assert.Equal(sent, xml.Contains("<Latitude>" + latitude + "</Latitude><Longitude>" + longitude + "</Longitude>"));
            Assert.Equal(sent, xml.Contains("Latitude"));
            Assert.Contains("<TimeStamp>", xml);
        }

        [Fact]
        public void LogIsSentWholeAndStaysWritable()
        {
            bool enabled = Program.LoggingEnabled;
            try
            {
                string log = Logging.GetLogLocation();
                File.Delete(log);
                Program.LoggingEnabled = true;
                Logging.logString("first entry");
                // The bytes are taken before composing, so the upload can be compared with the
                // exact file content after base64 encoding.
                byte[] before = File.ReadAllBytes(log);

                string xml = Xml(new DeviceLogComposer().Compose());
                Assert.Contains("<LogData>" + Convert.ToBase64String(before) + "</LogData>", xml);

                Logging.logString("entry after the upload");
                Assert.Contains("entry after the upload", File.ReadAllText(log));
            }
            finally
            {
                Program.LoggingEnabled = enabled;
            }
        }
    }
}
