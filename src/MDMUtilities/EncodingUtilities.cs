/*
 * Encoding helpers for the connection layer: form-style URL escaping, Base64 to and from UTF-8
 * text or bytes, and in-memory GZIP compression and decompression. Every method is static and
 * works entirely in memory.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace AlveRex.MDMUtilities
{
    public static class EncodingUtilities
    {
        private const int BUFFER_SIZE = 1024;

        /// <summary>
        /// Null or empty input is returned as is. Each listed character becomes its %XX code, a
        /// space becomes '+', and every other character, including non-ASCII ones, passes through
        /// unchanged. For example, "a b&amp;c/d" becomes "a+b%26c%2Fd", and an existing "%20"
        /// becomes "%2520".
        /// </summary>
        public static string encodeURL(string URL)
        {
            if (String.IsNullOrEmpty(URL))
                return URL;

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < URL.Length; ++i)
            {
                char c = URL[i];

                if (c == '%')
                    sb.Append("%25");
                else if (c == '\n')
                    sb.Append("%0A");
                else if (c == '\r')
                    sb.Append("%0D");
                else if (c == '\t')
                    sb.Append("%09");
                else if (c == '+')
                    sb.Append("%2B");
                else if (c == '=')
                    sb.Append("%3D");
                else if (c == '&')
                    sb.Append("%26");
                else if (c == '`')
                    sb.Append("%60");
                else if (c == '~')
                    sb.Append("%7E");
                else if (c == '\\')
                    sb.Append("%5C");
                else if (c == '/')
                    sb.Append("%2F");
                else if (c == '?')
                    sb.Append("%3F");
                else if (c == '!')
                    sb.Append("%21");
                else if (c == '#')
                    sb.Append("%23");
                else if (c == '$')
                    sb.Append("%24");
                else if (c == '^')
                    sb.Append("%5E");
                else if (c == ',')
                    sb.Append("%2C");
                else if (c == '[')
                    sb.Append("%5B");
                else if (c == ']')
                    sb.Append("%5D");
                else if (c == '{')
                    sb.Append("%7B");
                else if (c == '}')
                    sb.Append("%7D");
                else if (c == '|')
                    sb.Append("%7C");
                else if (c == ';')
                    sb.Append("%3B");
                else if (c == ':')
                    sb.Append("%3A");
                else if (c == '"')
                    sb.Append("%22");
                else if (c == '\'')
                    sb.Append("%27");
                else
                    if (c == ' ')
                        sb.Append('+');
                    else
                        sb.Append(c);
            }
            
            return sb.ToString();
        }

        public static string encodeBase64(string data)
        {
            try
            {
                // The text is encoded as UTF-8 before Base64. A null input makes data.Length
                // throw, and that is rethrown as a plain Exception carrying the message.
                byte[] bytes = new byte[data.Length];
                bytes = System.Text.Encoding.UTF8.GetBytes(data);
                return Convert.ToBase64String(bytes);
            }
            catch (Exception ex)
            {               
               throw new Exception("Error in base64Encode" + ex.Message);               
            }
        }

        public static string encodeBase64(byte[] data)
        {
            try
            {
                return Convert.ToBase64String(data);
            }
            catch (Exception ex)
            {
                throw new Exception("Error in base64Encode" + ex.Message);
            }
        }

        /// <summary>
        /// Strips NUL characters from both ends, then pads with '=' up to a multiple of 4. For
        /// example, length 6 gets "==" and length 7 gets "=". A length of 4n+1 gets three '=',
        /// which FromBase64String rejects with a FormatException.
        /// </summary>
        public static byte[] decodeBase64(string encoded)
        {
            encoded = encoded.Trim('\0');
            if (encoded.Length % 4 != 0)
            {
                int i;
                for (i = 4 - (encoded.Length % 4); i > 0; i--)
                    encoded += '=';
            }
            return Convert.FromBase64String(encoded);
        }

        /// <summary>
        /// Decompresses in 1024-byte chunks until Read returns 0. The result is the full
        /// decompressed content.
        /// </summary>
        public static byte[] decodeGZIP(byte[] data)
        {
            using (MemoryStream ms = new MemoryStream(data))
            using (GZipStream zipStream = new GZipStream(ms, CompressionMode.Decompress))
            {
                int bytesRead = 0;
                int totalBytesRead = 0;
                byte[] buffer = new byte[BUFFER_SIZE];
                byte[] uncompressedData; 

                using (MemoryStream decompressed = new MemoryStream())
                using (BinaryWriter writer = new BinaryWriter(decompressed))
                {

                    do
                    {
                        bytesRead = zipStream.Read(buffer, 0, BUFFER_SIZE);
                        writer.Write(buffer, 0, bytesRead);
                        totalBytesRead += bytesRead;
                    } while (bytesRead > 0);

                    uncompressedData = new byte[totalBytesRead];
                    uncompressedData = decompressed.ToArray();
                    // The resize keeps the array at totalBytesRead, which equals the number of
                    // bytes the writer put into the stream.
                    Array.Resize(ref uncompressedData, totalBytesRead);
                }

                return uncompressedData;

            }
        }

        /// <summary>
        /// Closing the GZipStream writes the final compressed block and trailer. Only after that
        /// does ToArray hold a complete GZIP stream.
        /// </summary>
        public static byte[] encodeGZIP(byte[] data)
        {
            MemoryStream ms = new MemoryStream();
            using (GZipStream zipStream = new GZipStream(ms, CompressionMode.Compress))
            {
                zipStream.Write(data, 0, data.Length);
                zipStream.Close();
            }
            data = ms.ToArray();
            ms.Close();
            return data;
        }

    }
}
