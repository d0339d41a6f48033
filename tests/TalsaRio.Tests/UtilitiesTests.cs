/*
 * Checks the agent's static helpers: logging and its rotation, timestamps and the GMT offset, the
 * startup shortcut, time parsing, server address checks, and the URL, Base64 and GZIP encoders.
 * The class joins the Database collection, so it never runs alongside tests that share program
 * state such as Program.LoggingEnabled.
 */
using System;
using System.IO;
using System.Text;
using AlveRex;
using AlveRex.LogUtilities;
using AlveRex.MDMUtilities;
using Xunit;

namespace TalsaRio.Tests
{
    [Collection("Database")]
    public class UtilitiesTests
    {
        [Fact]
        public void LogIsWrittenOnlyWhileLoggingIsEnabledAndRotatesPastOneMegabyte()
        {
            string log = Logging.GetLogLocation();
            // The log lives in the same folder as the program's assembly.
            Assert.Equal(Path.GetDirectoryName(typeof(Program).Assembly.Location), Path.GetDirectoryName(log));
            // Removing both files first lets the test see exactly what each write creates.
            File.Delete(log);
            File.Delete(log + "_OLD");
            // LoggingEnabled is static, so its value is restored in finally even when an assert
            // fails.
            bool enabled = Program.LoggingEnabled;
            try
            {
                Program.LoggingEnabled = false;
                Logging.logString("hidden");
                Assert.False(File.Exists(log));
                Program.LoggingEnabled = true;
                Logging.logString("shown");
                Assert.Contains("shown", File.ReadAllText(log));

                // One write of a megabyte takes the log past the limit, so the log moves to _OLD
                // and no current log remains.
                Logging.WriteToLog(new string('x', 1024 * 1024));
                Assert.False(File.Exists(log));
                Assert.True(new FileInfo(log + "_OLD").Length > 1024 * 1024);
                // The next write starts a new log, and _OLD is kept.
                Logging.WriteToLog("after");
                Assert.Contains("after", File.ReadAllText(log));
                Assert.True(File.Exists(log + "_OLD"));
            }
            finally
            {
                Program.LoggingEnabled = enabled;
            }
        }

        [Fact]
        public void TimeStampsAreIso8601BasicInUtc()
        {
            DateTime utc = new DateTime(2026, 1, 2, 3, 4, 5, DateTimeKind.Utc);
            // The format is yyyyMMddTHHmmss followed by Z; true marks the input as local time, so
            // the local copy converts back to the same UTC text.
            Assert.Equal("20260102T030405Z", MDMUtilities.GetMDMTimeStamp(utc, false));
            Assert.Equal("20260102T030405Z", MDMUtilities.GetMDMTimeStamp(utc.ToLocalTime(), true));
            // The third argument writes local time followed by addGMTOffset instead of Z.
            Assert.Equal(utc.ToLocalTime().ToString("yyyyMMddTHHmmss") + MDMUtilities.addGMTOffset(), MDMUtilities.GetMDMTimeStamp(utc, false, true));
            // Parsing mirrors this: true returns local time and false keeps UTC, while text not in
            // the basic form throws FormatException.
            Assert.Equal(utc.ToLocalTime(), MDMUtilities.GetDateTimeFromMDMTimeStamp("20260102T030405Z", true));
            Assert.Equal(utc, MDMUtilities.GetDateTimeFromMDMTimeStamp("20260102T030405Z", false));
            Assert.Throws<FormatException>(() => MDMUtilities.GetDateTimeFromMDMTimeStamp("2026-01-02", true));
        }

        [Fact]
        public void GmtOffsetIsSignedHoursAndMinutes()
        {
            TimeSpan offset = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);
            // An offset of -5:30 gives "-0530"; Duration drops the sign before formatting, so the
            // sign is added separately.
            string expected = (offset < TimeSpan.Zero ? "-" : "+") + offset.Duration().ToString("hhmm");
            Assert.Equal(expected, MDMUtilities.addGMTOffset());
        }

        [Fact]
        public void StartupLinkStartsTheAgentInTheBackground()
        {
            string link = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Startup), "TalsaRio.lnk");
            File.Delete(link);
            MDMUtilities.CreateShortcuts();
            // The link file holds the target's length, a #, then the quoted program path with
            // -background, the argument Main treats as a background start.
            string target = "\"" + MDMUtilities.FULL_APP_PATH + "\" -background";
            Assert.Equal(target.Length + "#" + target, File.ReadAllText(link));
        }

        [Fact]
        public void MillisecondsAreReadFromHoursMinutesSecondsAndHundredths()
        {
            // One hour, two minutes, three seconds and 45 hundredths make 3600000 + 120000 + 3000
            // + 450 = 3723450. A one-digit hour or non-digits give 0 instead of an error.
            Assert.Equal(3723450L, MDMUtilities.GetMilliFromTime("01:02:03.45"));
            Assert.Equal(0L, MDMUtilities.GetMilliFromTime("1:02:03.45"));
            Assert.Equal(0L, MDMUtilities.GetMilliFromTime("aa:02:03.45"));
        }

        /// <summary>
        /// Each dot needs text on both sides, at least one dot is required, and a port after a
        /// colon is allowed.
        /// </summary>
        [Theory]
        [InlineData("a.b", true)]
        [InlineData("127.0.0.1:8080", true)]
        [InlineData("host", false)]
        [InlineData(".a", false)]
        [InlineData("a.", false)]
        [InlineData("a..b", false)]
        public void ServerAddressNeedsTextAroundSingleDots(string address, bool valid)
        {
            Assert.Equal(valid, MDMUtilities.IsValidServerAddress(address));
        }

        [Fact]
        public void UrlEscapingBase64PaddingAndGzipRoundTrip()
        {
            // A space becomes +, and % becomes %25, so the existing %20 is escaped again. The
            // characters & = / \ are percent-encoded, while @ and . stay as they are.
            Assert.Equal("a+b%2520%26%3D%2F%5Cu@x.y", EncodingUtilities.encodeURL("a b%20&=/\\u@x.y"));
            Assert.Equal("", EncodingUtilities.encodeURL(""));
            Assert.Equal("YWJj", EncodingUtilities.encodeBase64("abc"));
            // Input without padding decodes: YWJjZA gives abcd.
            Assert.Equal("abcd", Encoding.ASCII.GetString(EncodingUtilities.decodeBase64("YWJjZA")));
            // Null characters around the text and the = padding are ignored.
            Assert.Equal("ab", Encoding.ASCII.GetString(EncodingUtilities.decodeBase64("\0YWI=\0")));
            byte[] data = Encoding.UTF8.GetBytes(new string('z', 5000) + "end");
            byte[] packed = EncodingUtilities.encodeGZIP(data);
            // 5000 repeated characters must pack into fewer bytes, and decoding must restore the
            // exact input.
            Assert.True(packed.Length < data.Length);
            Assert.Equal(data, EncodingUtilities.decodeGZIP(packed));
        }
    }
}
