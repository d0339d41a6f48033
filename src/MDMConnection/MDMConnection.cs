using System;
using System.Net;
using AlveRex.MDMDatabase;
using AlveRex.LogUtilities;
using AlveRex.MDMUtilities;

namespace AlveRex.MDMConnection
{
    /// <summary>
    /// Sends the agent's commands to the server named by the stored account, one HTTP request per
    /// command, through HTTPTransaction. The URL is the server address (and port, when above 0),
    /// PATH and the query Cmd=command&amp;User=user; requests carry Basic credentials.
    /// </summary>
    public class MDMConnection
    {
        private const string PATH = "/mdm";
        private const string CONTENT_TYPE = "application/vnd.ms-sync.wbxml";
        private const int TIMEOUT = 60000;

        private string credentials;

        /// <summary>
        /// The OPTIONS reply headers, in the order sendOptions returns their values: supported
        /// protocol versions, supported commands and the show-EULA flag.
        /// </summary>
        private static readonly string[] OPTIONS_HEADERS = new string[] {
            "MDM-ProtocolVersions", "MDM-ProtocolCommands", "MDM-ShowEULA" };

        public static byte[] sendDeviceRegistration(byte[] request)
        {
            return new MDMConnection().send("DeviceRegistration", request);
        }

        /// <summary>
        /// OPTIONS request, sent without credentials. A missing server surfaces as WebException.
        /// </summary>
        public string[] sendOptions()
        {
            HttpWebRequest request = createRequest("Options");
            return HTTPTransaction.sendOptions(request, OPTIONS_HEADERS, TIMEOUT);
        }

        public byte[] sendPolicySync(byte[] request)
        {
            return send("PolicySync", request);
        }

        public byte[] sendDeviceStatistics(byte[] request)
        {
            return send("DeviceStatistics", request);
        }

        public byte[] sendDeviceLocation(byte[] request)
        {
            return send("DeviceLocation", request);
        }

        public byte[] sendDeviceLog(byte[] request)
        {
            return send("DeviceLog", request);
        }

        public byte[] sendGetAppList(byte[] request)
        {
            return send("GetAppList", request);
        }

        public byte[] sendGetApp(byte[] request)
        {
            return send("GetApp", request);
        }

        public byte[] sendGetFolder(byte[] request)
        {
            return send("GetFolder", request);
        }

        public byte[] sendGetFile(byte[] request)
        {
            return send("GetFile", request);
        }

        /// <summary>
        /// POSTs the WBXML request with the stored credentials and returns the reply body.
        /// </summary>
        private byte[] send(string command, byte[] content)
        {
            Logging.logString("MDMConnection.send() ", command);
            HttpWebRequest request = createRequest(command);
            request.ContentType = CONTENT_TYPE;
            request.Headers.Add("Authorization", "Basic " + EncodingUtilities.encodeBase64(credentials));
            return HTTPTransaction.doPost(request, content, TIMEOUT);
        }

        /// <summary>
        /// Builds the request for a command from the stored account, and keeps its credentials as
        /// "domain\user:password", or "user:password" when the domain is empty. A bad address
        /// throws UriFormatException.
        /// </summary>
        private HttpWebRequest createRequest(string command)
        {
            Account account = new Account();
            account.Load();
            string url = (account.UseSSL ? "https://" : "http://") + account.ServerAddress;
            if (account.ServerPort > 0)
            {
                url += ":" + account.ServerPort;
            }
            url += PATH + "?Cmd=" + EncodingUtilities.encodeURL(command) +
                "&User=" + EncodingUtilities.encodeURL(account.Username);
            credentials = (string.IsNullOrEmpty(account.Domain) ? "" : account.Domain + "\\") +
                account.Username + ":" + account.Password;
            account.Dispose();
            return (HttpWebRequest)WebRequest.Create(new Uri(url));
        }
    }
}
