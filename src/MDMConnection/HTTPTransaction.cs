/*
 * Sends HTTP requests with HttpWebRequest and returns the response body as bytes, gunzipping it
 * when the server says the body is gzip. sendRequest writes the optional body, reads the response
 * through DecodeResponseData and turns WebExceptions into NetworkConnectionException. A 449
 * reply's decoded body is carried inside that exception. sendOptions sends an OPTIONS request and
 * collects chosen response headers. Both methods replace process-wide ServicePointManager
 * settings, so the settings affect every request in the process, not just this one.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using AlveRex.MDMDatabase;
using AlveRex.LogUtilities;
using AlveRex.MDMUtilities;
using AlveRex.MDMExceptions;

namespace AlveRex.MDMConnection
{
    public static class HTTPTransaction
    {
        /// <summary>
        /// Only the method differs from doPost. If content is non-null it is still written as a
        /// request body.
        /// </summary>
        public static byte[] doGet(HttpWebRequest request, byte[] content, int timeout)
        {
            request.Method = "GET";
            return sendRequest(request, content, timeout);
        }

        public static byte[] doPost(HttpWebRequest request, byte[] content, int timeout)
        {
            request.Method = "POST";
            return sendRequest(request, content, timeout);

        }

        /// <summary>
        /// The method gets its result in this order: apply timeout and connection settings, write
        /// and close the body, get the response, then decode it. Closing the request stream
        /// completes the body before GetResponse is called. The finally block releases the stream
        /// and response and aborts the request on every path, including throws.
        /// </summary>
        public static byte[] sendRequest (HttpWebRequest request, byte[] content, int timeout)
        {
            HttpWebResponse response = null;
            Stream writeStream = null;
            byte[] responseData = null;

            Stream receiveStream = null;
            BinaryReader binaryReader = null;

            // The certificate policy is process-wide and accepts a server certificate only when
            // the reported problem code is 0. The empty proxy makes the request connect directly.
            ServicePointManager.CertificatePolicy = new TrustAllCertificatePolicy();
            request.Proxy = GlobalProxySelection.GetEmptyWebProxy();
                      
            
            try
            {
                // Timeout is in milliseconds, so zero or a negative value falls back to 60000,
                // which is 60 seconds.
                if (timeout > 0)
                {
                    request.Timeout = timeout;
                }
                else
                {
                    request.Timeout = 60000;
                }  
                // ContentLength must be set before GetRequestStream, because chunked sending is
                // turned off. Turning off Expect100Continue sends the body without waiting for an
                // interim 100 reply.
                if(content != null)
                {
                    request.ContentLength = content.Length;
                    ServicePointManager.Expect100Continue = false;
                    ServicePointManager.DefaultConnectionLimit = 1000;
                    request.SendChunked = false;
                    
                    try
                    {
                        writeStream = request.GetRequestStream();
                        if (writeStream != null)
                        {
                            writeStream.Write(content, 0, content.Length);
                        }
                        else
                        {
                            Logging.logString("HTTPTransaction.sendRequest(): WriteStream is NULL");
                            throw new WebException("Could not send the request.");
                        }
                    }
                    catch (WebException wex)
                    {
                        Logging.logException(wex, "HTTPTransaction.sendRequest() writeStream");
                        Logging.logString(wex.StackTrace, "HTTPTransaction.sendRequest() writeStream") ;
                        if (writeStream != null)
                        {
                            writeStream.Close();
                        }
                        throw new NetworkConnectionException(wex);                        
                    }
                    finally
                    {
                        // Errors while closing are swallowed, so they cannot hide the outcome of
                        // the write.
                        try
                        {
                            if(writeStream != null)
                            {
                                writeStream.Close();
                                Logging.logString("HTTPTransaction.sendRequest() writeStream closed.");
                                writeStream = null;
                            }
                        }
                        catch(Exception )
                        {                            
                        }
                    }
                }
                else
                {
                    // With no body, the request declares a length of zero.
                    request.ContentLength=0;
                }
            
                String contentEncoding = null;
                int len;
            
                try
                {
                    response = (HttpWebResponse) request.GetResponse();
                    if (response != null)
                    {
                        Logging.logString("HTTPTransaction.sendRequest(): Response Code: ",
                            (int)response.StatusCode);
                        // Any status other than 200 throws here. The throw is not a WebException,
                        // so the catch below lets it through, and the outer finally cleans up.
                        if((int)response.StatusCode != 200)
                        {
                            throw new NetworkConnectionException(7,
                                response.ToString());
                        }
                        else
                        {
                            receiveStream = response.GetResponseStream();
                            // ContentLength is -1 when the response has no length header.
                            // DecodeResponseData treats -1 as "read to the end of the stream".
                            len = (int)response.ContentLength;
                            contentEncoding = response.ContentEncoding;                        
                        }
                    }
                    else
                    {
                        Logging.logString("HTTPTransaction.sendRequest(): Response is NULL");
                        throw new WebException("No response is returned.", WebExceptionStatus.ConnectFailure);
                    }
                }
                catch (WebException wex)
                { 
                    // an ActiveSync policy violation comes back as HTTP response 449; no response at
                    // all (server down) counts as status 0
                    int responseStatusCode = (wex.Response == null) ? 0 : (int)((HttpWebResponse)wex.Response).StatusCode;
                    if(response!=null)
                    {
                        response.Close();
                        response = null;
                    }
                    if(responseStatusCode==449)
                    {
                        Logging.logString("HTTPTransaction.sendRequest(): Response Code: ",
                            responseStatusCode);
                        receiveStream = ((HttpWebResponse)wex.Response).GetResponseStream();
                        len = (int)((HttpWebResponse)wex.Response).ContentLength;
                        contentEncoding = ((HttpWebResponse)wex.Response).ContentEncoding;
                        responseData = DecodeResponseData(binaryReader, receiveStream, len, contentEncoding);
                        if(wex.Response!=null)
                        {
                            wex.Response.Close();
                        }
                        if(receiveStream!=null)
                        {
                            receiveStream.Close();
                            receiveStream.Dispose();    
                            receiveStream = null;
                        }
                        throw new NetworkConnectionException(9, responseData);
                    }
                    else
                    {

                        Logging.logString("HTTPTransaction.sendRequest(): Response Code: ",
                            responseStatusCode);
                        Logging.logException(wex, "HTTPTransaction.sendRequest()");
                        throw new NetworkConnectionException(wex);
                    }
                }

             
                 // This is reached only after a 200 response. The decoded body becomes the return
                 // value and may be null if decoding failed.
                 responseData = DecodeResponseData(binaryReader, receiveStream, len, contentEncoding);
            
            }
            finally
            {
                try
                {
                    if(binaryReader!=null)
                    {
                        binaryReader.Close();
                        binaryReader = null;
                    }  
                }
                catch { }
                try
                {
                    if(receiveStream!=null)
                    {
                        receiveStream.Close();
                        receiveStream.Dispose();    
                        receiveStream = null;
                    }  
                }
                catch { }
                try
                {
                    if(response!=null)
                    {
                        response.Close();
                        response = null;
                    }  
                }
                catch { }
                if(request!=null)
                {
                    request.Abort();
                }
            }
            return responseData;
        }
        
        /// <summary>
        /// Reads the body into a byte array and gunzips it when the encoding is "gzip", compared
        /// case-insensitively. Any exception is logged, and the method then returns null. For
        /// example, with len 100 and a stream that ends after 60 bytes, ReadBytes returns 60, so
        /// the stream-copy branch keeps those 60 and tries for the remaining 40. A len of 0 gives a
        /// null result.
        /// </summary>
        private static byte[] DecodeResponseData(BinaryReader binaryReader, Stream receiveStream, int len, string encoding)
        {
            MemoryStream memoryStream = null;
            byte[] buffer = null;
            byte[] returnBuffer = null;
            try
            {
                using(binaryReader = new BinaryReader(receiveStream))
                {
                    int totalBytesRead = 0;
                    if(len>0)
                    {
                        buffer = new Byte[len];
                        buffer = binaryReader.ReadBytes(len);
                        totalBytesRead = buffer.Length;
                    }
                
                   
                    // This branch runs when the length is unknown or the first read came up short.
                    // It collects bytes into a MemoryStream.
                    if((len==-1)||(totalBytesRead<len))
                    {
                        using (memoryStream = new MemoryStream())
                        {
                            if((totalBytesRead>0)&&(buffer!= null)&&(buffer.Length>0))
                            {
                                memoryStream.Write(buffer, 0, totalBytesRead);                           
                                buffer = null;
                            }
                            int readByte;
                            try
                            {
                                // Bytes are appended until len is reached or reading past the end
                                // throws. That exception is logged and the bytes gathered so far
                                // are kept.
                                while ((readByte = binaryReader.ReadByte()) != -1)
                                {
                                    if ((len == -1)||(totalBytesRead < len))
                                    {
                                        memoryStream.WriteByte((byte)readByte);
                                        totalBytesRead++;
                                    }
                                    else
                                        break;
                                }
                            }
                            catch (Exception ex)
                            {
                                Logging.logException(ex, "HTTPTransaction.DecodeResponseData");
                                // do not fail 
                            }
                            memoryStream.Flush();
                            memoryStream.Close();
                            buffer = memoryStream.ToArray();
                        }
                    }

                    Logging.logString("Len/Read: ", len.ToString(), "/", totalBytesRead.ToString());
                    if ((encoding != null) && (encoding.ToLower().Equals("gzip")))
                    {
                        returnBuffer = EncodingUtilities.decodeGZIP(buffer);
                    }
                    else
                    {
                        returnBuffer = buffer;
                    }
                }
            }
            catch (Exception e)
            {
                
                Logging.logException(e, "HTTPTransaction");
            }
            
            return returnBuffer;
        
        }

        /// <summary>
        /// Returns an array parallel to responseHeaders, holding each named header's value. Absent
        /// or empty headers leave null at their index. A null responseHeaders gives a null result.
        /// </summary>
        public static string[] sendOptions(HttpWebRequest request, string[] responseHeaders, int timeout)
        {
            HttpWebResponse response = null;
            string[] headerResponseValues = null;

            // Create a new 'TrustAllCertificatePolicy' instance.
            ServicePointManager.CertificatePolicy = new TrustAllCertificatePolicy();

            // Set the 'Method' property of the 'HttpWebRequest' to 'OPTIONS'.
            request.Method = "OPTIONS";

            // for no http proxy
            request.Proxy = GlobalProxySelection.GetEmptyWebProxy();

            // KeepAlive is off, so the connection is not reused after this probe. The two
            // ServicePointManager settings are process-wide, as in sendRequest.
            request.KeepAlive = false;
            ServicePointManager.Expect100Continue = false;
            ServicePointManager.DefaultConnectionLimit = 1000;

            
            
            try
            {
                if (timeout > 0)
                {
                    request.Timeout = timeout;
                }
                else
                {
                    request.Timeout = 60000;
                }
                
                try
                {
                    response = (HttpWebResponse)request.GetResponse();
                    Logging.logString("HTTPTransaction.sendRequest(): Response Code: ",
                        (int)response.StatusCode);
                    if ((int)response.StatusCode != 200)
                    {
                        throw new NetworkConnectionException(7,
                            response.ToString());
                    }
                    if (responseHeaders != null)
                    {
                        int len = responseHeaders.Length;
                        headerResponseValues = new string[len];
                        for (int i = 0; i < len; i++)
                        {
                            string value = response.GetResponseHeader(responseHeaders[i]);
                            if ((value != null) && (value.Length > 0))
                            {
                                headerResponseValues[i] = value;
                            }
                        }
                    }
                }
                catch (WebException wex)
                {
                    if (response != null)
                    {
                        response.Close();
                        response = null;
                    }
                    try
                    {
                        // Only a 401 becomes NetworkConnectionException(9). With no response,
                        // reading StatusCode throws, and the catch-all rethrows the original
                        // WebException. Any other status falls through to the rethrow below.
                        int responseStatusCode = (int)((HttpWebResponse)wex.Response).StatusCode;
                        if (responseStatusCode == 401)
                        {
                           Logging.logString("HTTPTransaction.sendRequest(): Response Code: ",
                                responseStatusCode);
                            throw new NetworkConnectionException(9);
                        }
                    }
                    catch (NetworkConnectionException) { throw; }
                    catch { throw wex; }
                    throw wex;
                }
            }
            finally
            {
                try
                {
                    if (response != null)
                    {
                        response.Close();
                        response = null;
                    }
                }
                catch { }
                
            }
            return headerResponseValues;
        }

    }

    
    

    /// <summary>
    /// Used as the process-wide certificate policy by both request methods above.
    /// </summary>
    public class TrustAllCertificatePolicy : ICertificatePolicy
    {
        public TrustAllCertificatePolicy()
        {
        }
        /// <summary>
        /// Returns true only when problem is 0. Any nonzero problem code rejects the certificate.
        /// </summary>
        public bool CheckValidationResult(ServicePoint sp,
        System.Security.Cryptography.X509Certificates.X509Certificate cert,
        WebRequest req, int problem)
        {
            // accept only certificates without validation problems
            return problem == 0;

        }
    }
}
