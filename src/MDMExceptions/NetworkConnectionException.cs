using System;
using System.Net;

namespace AlveRex.MDMExceptions
{
    /// <summary>
    /// A failed exchange with the server. Type 7 is a reply other than 200, 9 a 401 to OPTIONS or a
    /// 449 reply (whose body is kept in ResponseData), 10 a connection failure and 11 an authentication
    /// failure (a 401 reply).
    /// </summary>
    public class NetworkConnectionException : Exception
    {
        public const int CONNECTION_FAILED = 10;
        public const int AUTHENTICATION_FAILED = 11;

        private int type;
        private byte[] data;

        public NetworkConnectionException(WebException wex) : base(wex.Message, wex)
        {
            HttpWebResponse response = wex.Response as HttpWebResponse;
            if (response != null && response.StatusCode == HttpStatusCode.Unauthorized)
            {
                type = AUTHENTICATION_FAILED;
            }
            else
            {
                type = CONNECTION_FAILED;
            }
        }

        public NetworkConnectionException(int type, string message) : base(message)
        {
            this.type = type;
        }

        public NetworkConnectionException(int type) : this(type, "Network connection failed (" + type + ").")
        {
        }

        public NetworkConnectionException(int type, byte[] data) : this(type)
        {
            this.data = data;
        }

        public int Type
        {
            get { return type; }
        }

        /// <summary>
        /// The body of a 449 reply.
        /// </summary>
        public byte[] ResponseData
        {
            get { return data; }
        }
    }
}
