/*
 * Round-trips XML through WBXMLComposer and WBXMLParser, both built for protocol version "1.0.0",
 * and passes composed bodies to each reply parser. The composer takes a starting code page and XML
 * text, while the parser reads page switches from the body itself. The tests check exact byte
 * layout, page switching, refusal of unknown tags, unknown pages and truncated or over-long input,
 * and what each parser exposes or throws for replies of the wrong shape.
 */
using System;
using System.Linq;
using System.Xml;
using AlveRex.MDMComposer;
using AlveRex.MDMExceptions;
using AlveRex.MDMParser;
using Xunit;

namespace TalsaRio.Tests
{
    /// <summary>
    /// WBXML encoding and decoding, and the reply parsers on bodies written with WBXMLComposer.
    /// </summary>
    [Collection("Database")]
    public class ProtocolTests
    {
        static byte[] Wbxml(int page, string xml)
        {
            return new WBXMLComposer("1.0.0").Compose(page, xml);
        }

        static string Parse(byte[] body)
        {
            return new WBXMLParser("1.0.0").Parse(body);
        }

        [Theory]
        [InlineData(13, "<GetApp><AppId>a&amp;b</AppId><Start>0</Start><End>10240</End></GetApp>")]
        [InlineData(18, "<DeviceRegistration><DeviceOwnership>2</DeviceOwnership><IMEI>ü1</IMEI><Status /></DeviceRegistration>")]
        [InlineData(2, "<PolicySync />")]
        [InlineData(7, "<EASProvision><MinDevicePasswordLength>4</MinDevicePasswordLength></EASProvision>")]
        public void ComposedDocumentsParseBack(int page, string xml)
        {
            // The cases cover an escaped ampersand, a non-ASCII character, an empty element
            // written as "<Status />", and several pages; the parsed text must equal the input
            // character for character.
            Assert.Equal(xml, Parse(Wbxml(page, xml)));
        }

        [Fact]
        public void HeaderPageSwitchAndTokensAreLaidOutAsCommented()
        {
            byte[] body = Wbxml(13, "<GetApp><AppId>7</AppId><Start /></GetApp>");
            // header, SWITCH_PAGE 13, GetApp 0x05|0x40, AppId 0x07|0x40, STR_I "7" 00, END, Start 0x0B, END
            Assert.Equal(new byte[] { 0x03, 0x01, 0x6A, 0x00, 0x00, 0x0D, 0x45, 0x47, 0x03, 0x37, 0x00, 0x01, 0x0B, 0x01 }, body);
            // page 0 needs no switch
            Assert.Equal(new byte[] { 0x03, 0x01, 0x6A, 0x00, 0x05 }, Wbxml(0, "<ForceCommands />"));
        }

        [Fact]
        public void SwitchPageElementChangesThePageMidDocument()
        {
            // MDM-Switch-Page is an instruction to the composer, not content: it changes the code
            // page for the elements that follow and does not appear in the parsed text.
            byte[] body = Wbxml(18, "<DeviceRegistration><Status>1</Status><MDM-Switch-Page>3</MDM-Switch-Page><BatteryLevel>5</BatteryLevel></DeviceRegistration>");
            Assert.Equal("<DeviceRegistration><Status>1</Status><BatteryLevel>5</BatteryLevel></DeviceRegistration>", Parse(body));
        }

        [Fact]
        public void UnknownTagsPagesAndBadBodiesAreRefused()
        {
            // Tags are looked up per page, so a tag missing from page 13 raises
            // InvalidTagException, while page 22 raises InvalidPageException.
            Assert.Throws<InvalidTagException>(() => Wbxml(13, "<GetApp><NoSuchTag /></GetApp>"));
            Assert.Throws<InvalidPageException>(() => Wbxml(22, "<GetApp />"));
            // The parser refuses the same two cases in raw bytes: token 0x3F on page 13, and a
            // switch to page 22.
            Assert.Throws<InvalidTagException>(() => Parse(new byte[] { 3, 1, 0x6A, 0, 0, 13, 0x3F }));
            Assert.Throws<InvalidPageException>(() => Parse(new byte[] { 3, 1, 0x6A, 0, 0, 22, 0x05 }));
            Assert.Throws<ParserException>(() => Parse(null));
            byte[] full = Wbxml(13, "<GetApp><AppId>7</AppId></GetApp>");
            // Every proper prefix of a valid body, the empty one included, must raise
            // ParserException rather than return partial XML.
            for (int length = 0; length < full.Length; length++)
            {
                Assert.Throws<ParserException>(() => Parse(full.Take(length).ToArray()));
            }
            // A token after the root element has closed must raise ParserException too.
            Assert.Throws<ParserException>(() => Parse(full.Concat(new byte[] { 0x05 }).ToArray()));
        }

        [Fact]
        public void RegistrationAndStatusParsersReadTheStatus()
        {
            RegistrationParser registration = new RegistrationParser();
            // Each parser takes the raw WBXML body and exposes the numeric Status; the FileList
            // and PhoneLogs parsers are only checked not to throw.
            registration.Parse(Wbxml(18, "<DeviceRegistration><Status>1</Status></DeviceRegistration>"));
            Assert.Equal(1, registration.status);

            DeviceStatisticsParser statistics = new DeviceStatisticsParser();
            statistics.Parse(Wbxml(3, "<DeviceStatistics><Status>2</Status></DeviceStatistics>"));
            Assert.Equal(2, statistics.status);

            DeviceLocationParser location = new DeviceLocationParser();
            location.Parse(Wbxml(21, "<DeviceLocation><Status>1</Status></DeviceLocation>"));
            Assert.Equal(1, location.status);

            new FileListParser().Parse(Wbxml(10, "<FileList><Status>1</Status></FileList>"));
            new PhoneCallLogParser().Parse(Wbxml(5, "<PhoneLogs><Status>1</Status></PhoneLogs>"));
        }

        [Fact]
        public void ParsersThrowOnMalformedReplies()
        {
            // Each reply lacks the structure its parser expects, such as a missing element, the
            // wrong root, an element outside its parent or unparsable embedded text, and each
            // raises XmlException; only the non-numeric Status raises FormatException instead.
            Assert.Throws<XmlException>(() => new RegistrationParser().Parse(Wbxml(18, "<DeviceRegistration><IMEI>1</IMEI></DeviceRegistration>")));
            Assert.Throws<FormatException>(() => new DeviceStatisticsParser().Parse(Wbxml(3, "<DeviceStatistics><Status>x</Status></DeviceStatistics>")));
            Assert.Throws<XmlException>(() => new FileListParser().Parse(Wbxml(10, "<FileList><Status>1</Status><FileSystem>a</FileSystem></FileList>")));
            Assert.Throws<XmlException>(() => new PhoneCallLogParser().Parse(Wbxml(6, "<TextMessageLogs><Status>1</Status></TextMessageLogs>")));
            Assert.Throws<XmlException>(() => new GetAppParser().Parse(Wbxml(13, "<GetApp><Status>1</Status><FileName>a</FileName></GetApp>")));
            Assert.Throws<XmlException>(() => new GetAppListParser().Parse(Wbxml(13, "<GetApp><Status>1</Status></GetApp>")));
            Assert.Throws<XmlException>(() => new PolicySyncParser().Parse(Wbxml(2, "<PolicySync><Status>1</Status></PolicySync>")));
            Assert.Throws<XmlException>(() => new GetFileParser().Parse(Wbxml(16, "<GetFile><Data>AA==</Data></GetFile>")));
            Assert.Throws<XmlException>(() => new GetFolderParser().Parse(Wbxml(15, "<GetFolder><Status>1</Status><FileSystem>&lt;Folder&gt;</FileSystem></GetFolder>")));
        }

        [Fact]
        public void GetAppParserReadsFileNameAndData()
        {
            GetAppParser parser = new GetAppParser();
            // File name and data sit inside a File element, and Data comes back as its base64
            // text, not decoded.
            parser.Parse(Wbxml(13, "<GetApp><Status>1</Status><File><FileName>a.cab</FileName><Data>AAEC</Data></File></GetApp>"));
            Assert.Equal(1, parser._status);
            Assert.Equal("a.cab", parser._fileName);
            Assert.Equal("AAEC", parser._data);
        }

        [Fact]
        public void GetAppListParserBuildsOneEntryPerAppAndKeepsThoseBeforeABadSize()
        {
            GetAppListParser parser = new GetAppListParser();
            // The two App elements carry different optional children (Icon, Description and
            // Version on one, Link on the other), yet one entry is built per App with its own
            // fields.
            parser.Parse(Wbxml(12, "<GetAppList><Status>1</Status>" +
                "<App><Name>One</Name><Id>1</Id><Icon /><Description>first</Description><Size>10</Size><Version>1.0</Version></App>" +
                "<App><Name>Two</Name><Id>2</Id><Link>two</Link><Size>20</Size></App></GetAppList>"));
            Assert.Equal(new[] { "One", "Two" }, parser._apps.Select(a => a._appName));
            Assert.Equal("first", parser._apps[0]._description);
            Assert.Equal(20, parser._apps[1]._size);

            GetAppListParser bad = new GetAppListParser();
            // Entries are built in document order, and a Size that is not a number ends parsing
            // quietly: the app before it is kept, the bad one is dropped, and no exception is
            // thrown.
            bad.Parse(Wbxml(12, "<GetAppList><Status>1</Status><App><Name>One</Name></App><App><Name>Two</Name><Size>x</Size></App></GetAppList>"));
            Assert.Equal(new[] { "One" }, bad._apps.Select(a => a._appName));
        }

        [Fact]
        public void PolicyFileAndFolderRepliesAreRead()
        {
            PolicySyncParser policy = new PolicySyncParser();
            policy.Parse(Wbxml(2, "<PolicySync><Status>1</Status><MaxChallengeTimeout>5</MaxChallengeTimeout><AudibleAlertOnLock>1</AudibleAlertOnLock></PolicySync>"));
            Assert.Equal(5, policy.challengeTimeout);
            Assert.True(policy.audibleAlert);

            GetFileParser file = new GetFileParser();
            // A reply without a Data element leaves _data as an empty string, not null.
            file.Parse(Wbxml(16, "<GetFile><Status>2</Status></GetFile>"));
            Assert.Equal(2, file._status);
            Assert.Equal("", file._data);

            // The tree is XML carried as the text of FileSystem, so it is escaped before
            // composing; folder 0 is the root and is not listed.
            string tree = "<Folder><Id>0</Id><FolderName>root</FolderName>" +
                "<Folder><Id>1</Id><FolderName>docs</FolderName><Folder><Id>2</Id><FolderName>old</FolderName>" +
                "<File><FileID>3</FileID><FileName>b.txt</FileName><FileSize>9</FileSize></File></Folder></Folder>" +
                "<File><FileID>4</FileID><FileName>a.txt</FileName><FileSize>7</FileSize></File></Folder>";
            GetFolderParser folders = new GetFolderParser();
            folders.Parse(Wbxml(15, "<GetFolder><Status>1</Status><FileSystem>" + System.Security.SecurityElement.Escape(tree) + "</FileSystem></GetFolder>"));
            // Each folder records its parent's id and each file records its folder's id, in
            // document order, with nesting followed through several levels.
            Assert.Equal(new[] { "docs:1:0", "old:2:1" }, folders._folders.Select(f => f._folderName + ":" + f._folderID + ":" + f._parentFolderId));
            Assert.Equal(new[] { "b.txt:3:2:9", "a.txt:4:0:7" }, folders._files.Select(f => f._fileName + ":" + f._fileID + ":" + f._folderID + ":" + f._size));
        }
    }
}
