/*
 * Sends form-encoded HTTP GET and POST requests through the system proxy, with one shared cookie
 * container and optional Basic authentication. SyncRequest builds each request through
 * CreateRequest and reads the reply in 64 KiB chunks. It either returns the body or appends it to
 * a file, resuming a partial file with a Range request when the server states a length.
 * AsyncRequest starts a similar request whose callbacks all go to AsyncCB. AsyncCB writes the POST
 * body on the first callback, then streams the reply to the listener in 1 KiB chunks. m_request,
 * m_data and the two flags describe a single request at a time, so calls on one instance must not
 * overlap.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Net;
using System.Web;
using System.ComponentModel;

namespace ZallaRel
{
    // Handles HTTP GET and POST operations toward Zenrerix
    // Provides both asynchrous and synchronous data transfer

    // Serves one operation at the time
    public class WebOperations
    {
        // The de facto maximum supported URL lenght in most browsers
        private const int MAX_GET_LENGHT = 2048;                

        /// <summary>
        /// Replaced by each AsyncRequest or CreateRequest call. AsyncCB's GET branch reads this
        /// field rather than the callback state, so a new request started mid-transfer would
        /// redirect it.
        /// </summary>
        protected HttpWebRequest m_request;                     // The communication object
        protected string m_username;                            // For web authentication, if required
        protected string m_password;                            // For web authentication, if required
        protected AsyncOperationListener m_listener;            // Handles both aync and sync request completion

        /// <summary>
        /// Set when AsyncRequest starts and cleared in the finally blocks once the response has
        /// been read or has failed.
        /// </summary>
        protected bool m_servingAsyncRequest;
        /// <summary>
        /// True from the start of an async POST until its first callback. This lets AsyncCB tell
        /// the request-stream stage from the response stage.
        /// </summary>
        protected bool m_servingAsyncRequestWithParams;
        /// <summary>
        /// The encoded POST body, built in AsyncRequest and written in AsyncCB. It is null for GET.
        /// </summary>
        protected byte[] m_data;

        /// <summary>
        /// Created once per instance, so cookies received from one request are sent with the
        /// following requests.
        /// </summary>
        protected CookieContainer m_CookieContainer = new CookieContainer();

        // A listener interface for observing asynchronous communication and handling data
        public interface AsyncOperationListener
        {
            /// <summary>
            /// Called once at the end of an async transfer. error is null on success, and
            /// downloadCancelled is true when RequestProgress asked to stop.
            /// </summary>
            void RequestTerminated(Exception error, bool downloadCancelled);
            /// <summary>
            /// Gets each chunk of the reply together with the response's ContentLength, which is -1
            /// when unknown. Returning false cancels the transfer.
            /// </summary>
            bool RequestProgress(byte[] data, long bytesTotal);
        }

        /// <summary>
        /// Authentication is added only when both Username and Password are non-null.
        /// </summary>
        public string Username
        {
            get { return m_username; }
            set { m_username = value; }
        }

        public string Password
        {
            get { return m_password; }
            set { m_password = value; }
        }

        public AsyncOperationListener Listener
        {
            get { return m_listener; }
            set { m_listener = value; }
        }
                
        /// <summary>
        /// GET is the default. Each instance keeps whatever protocol was set last until it is
        /// changed again.
        /// </summary>
        protected Protocol m_protocol = Protocol.GET;
        public enum Protocol { POST = 0, GET = 1 };
        public Protocol HttpProtocol
        {
            get { return m_protocol; }
            set { m_protocol = value; }
        }

        /// <summary>
        /// Adds credentials twice: through a CredentialCache and as an Authorization header sent up
        /// front. User "u" with password "p" sends "Basic " plus the Base64 of "u:p". ASCIIEncoding
        /// turns non-ASCII characters into "?".
        /// </summary>
        void HandleHttpAuthorization(Uri destination)
        {
            if (m_username == null || m_password == null)
                return;

            string usernameAsUName = m_username.ToString();
            string usernameXpassword = usernameAsUName + ':' + m_password;

            // Enforce authentication in the first request, so no 401 Unauthorized will appear in server logs
            System.Net.CredentialCache cc = new System.Net.CredentialCache();
            cc.Add(destination, "Basic", new System.Net.NetworkCredential(usernameAsUName, m_password));
            m_request.Credentials = cc;

            m_request.Headers.Add("Authorization", "Basic " +
                Convert.ToBase64String(((new ASCIIEncoding()).GetBytes(usernameXpassword))));
        }

        void AsyncCB(IAsyncResult ar)
        {
            // The first callback of an async POST. It opens the request stream, writes m_data and
            // starts reading the response, which brings AsyncCB back through the else branch.
            if (m_servingAsyncRequestWithParams)
            {
                // POST
                HttpWebRequest request = (HttpWebRequest)ar.AsyncState;
                
                // Done after the first callback, end the connection in the second one
                m_servingAsyncRequestWithParams = false;

                Stream requestStream = null;
                try
                {
                    // Connect to the server
                    requestStream = request.EndGetRequestStream(ar);

                    // Write to outbound stream
                    if (m_data != null)
                    {
                        // The body length was already set as ContentLength in AsyncRequest, so the
                        // whole m_data array must be written.
                        requestStream.Write(m_data, 0, m_data.Length);
                        requestStream.Close();
                    }
                }
                catch (WebException expt)
                {
                    if (requestStream != null)
                        requestStream.Close();
                    // The listener is told about the connection failure, and no response is
                    // requested.
                    m_listener.RequestTerminated(expt, false);
                    return;
                }

                // Activate socket to server for capturing reply from the server in binary form
                request.BeginGetResponse(new AsyncCallback(AsyncCB), request);
            }
            else
            {
                // GET
                if (ar.IsCompleted)
                {
                    try
                    {
                        bool downloadCancelled = false;
                        Stream respStream = null;
                        try
                        {
                            // EndGetResponse is called on the field m_request, which is the
                            // request this callback belongs to as long as no other request has
                            // started.
                            using (WebResponse response = m_request.EndGetResponse(ar))
                            {
                                // Collect the downloaded test
                                respStream = response.GetResponseStream();

                                int bytesRead = 0;
                                if (respStream.CanRead)
                                {
                                    const int bufSize = 1024;
                                    byte[] buffer = new byte[bufSize];
                                    do
                                    {
                                        // The loop ends when Read returns 0 or the listener
                                        // cancels. A zero-byte read makes no listener call.
                                        bytesRead = respStream.Read(buffer, 0, bufSize);
                                        if (bytesRead == 0)
                                        {
                                        }
                                        else if (bytesRead == bufSize) // Most common case
                                        {
                                            // The same 1024-byte buffer goes to the listener on
                                            // every full read and is overwritten by the next Read,
                                            // so the listener must copy whatever it keeps.
                                            if (!m_listener.RequestProgress(buffer, response.ContentLength))
                                            {
                                                downloadCancelled = true;
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            // A short read, say 300 bytes, is copied into an
                                            // exact-size array so the listener never sees stale
                                            // bytes from the buffer's tail.
                                            byte[] trimmedBuffer = new byte[bytesRead];
                                            System.Buffer.BlockCopy(buffer, 0, trimmedBuffer, 0, bytesRead);
                                            if (!m_listener.RequestProgress(trimmedBuffer, response.ContentLength))
                                            {
                                                downloadCancelled = true;
                                                break;
                                            }
                                        }
                                    } while (bytesRead != 0);
                                }
                            }
                        }
                        finally
                        {
                            if (respStream != null)
                                respStream.Close();

                            m_servingAsyncRequest = false;
                        }
                        // Reached only after the response stream is closed. The flag is cleared in
                        // the inner finally before the listener hears the outcome.
                        m_listener.RequestTerminated(null, downloadCancelled);
                    }
                    catch (Exception expt)
                    {
                        // This also catches exceptions thrown by the listener inside the try,
                        // including from the RequestTerminated call above.
                        m_listener.RequestTerminated(expt, false);
                    }
                    finally
                    {
                        m_servingAsyncRequest = false;
                    }
                }
            }
        }

        // Asynchronous data request handling. Use for everything except log reports etc.
        public void AsyncRequest(Uri u, Dictionary<string, string> textParams, Dictionary<string, byte[]> binaryParams, System.Text.Encoding e)
        {
            // Marks the instance busy before any work. For POST it also sets the flag that routes
            // the first callback to the body-writing stage.
            m_servingAsyncRequest = true;
            if (HttpProtocol == Protocol.POST)
            {
                m_servingAsyncRequestWithParams = true;

                // Prepare request
                m_request = (HttpWebRequest)WebRequest.Create(u);

                // Collect POST
                m_data = EncodeInputParams(textParams, binaryParams, e);

                // Prepare speficic POST headers
                m_request.Method = "POST";
                // ContentLength has to match the length of m_data, because AsyncCB writes exactly
                // those bytes later.
                m_request.ContentLength = m_data.Length;
                m_request.ContentType = "application/x-www-form-urlencoded";
                
            }
            else
            {
                // The whole URL, including the "?" and the encoded query, is checked against 2048
                // characters. A longer URL throws before any request object is created.
                String urlWithParams = u.ToString() + "?" + EncodeInputParamsToGET(textParams, binaryParams, e);
                if (urlWithParams.Length > MAX_GET_LENGHT)
                {
                    throw (new Exception("GET param length exceeded\n" + urlWithParams));
                }
                m_data = null;

                m_request = (HttpWebRequest)WebRequest.Create(urlWithParams);
                m_request.Method = "GET";
            }

            // Use system proxy by default
            System.Net.IWebProxy p = System.Net.WebRequest.GetSystemWebProxy();
            // The system proxy authenticates with the current user's default credentials.
            p.Credentials = CredentialCache.DefaultCredentials;
            m_request.Proxy = p;

            // Set cookie container
            m_request.CookieContainer = m_CookieContainer;
            // Stops the request waiting for a "100 Continue" reply before it sends a body.
            m_request.ServicePoint.Expect100Continue = false;

            HandleHttpAuthorization(u);

            // Prameters for POST are added in AsyncCB()
            if (HttpProtocol == Protocol.POST)
                m_request.BeginGetRequestStream(new AsyncCallback(AsyncCB), m_request);
            else
                m_request.BeginGetResponse(new AsyncCallback(AsyncCB), m_request);
        }

        private void CreateRequest(Uri u, Dictionary<string, string> textParams, Dictionary<string, byte[]> binaryParams, Encoding e)
        {
            CreateRequest(u, textParams, binaryParams, e, new Dictionary<string, string>());
        }
        
        /// <summary>
        /// Builds m_request and, for POST, already sends the body, so a later GetResponse only has
        /// to read the reply.
        /// </summary>
        private void CreateRequest(Uri u, Dictionary<string, string> textParams, Dictionary<string, byte[]> binaryParams, Encoding e, Dictionary<string, string> headers)
        {
            // Prepare request
            if (HttpProtocol == Protocol.POST)
            {
                // For POST the URL is used as given, and the parameters go into the body further
                // down.
                m_request = (HttpWebRequest)WebRequest.Create(u);
            }
            else
            {
                // some URL's already come with a ? character, and this will be the approach to tackle with this inconsistency
                // we don't need to send parms in that case - they should be already at the params.
                if (u.ToString().IndexOf("?") != -1)
                    m_request = (HttpWebRequest)WebRequest.Create(u);
                else
                    m_request = (HttpWebRequest)WebRequest.Create(u + "?" + EncodeInputParamsToGET(textParams, binaryParams, e));
            }

            // Use system proxy by default
            System.Net.IWebProxy p = System.Net.WebRequest.GetSystemWebProxy();
            p.Credentials = CredentialCache.DefaultCredentials;
            m_request.Proxy = p;

            m_request.CookieContainer = m_CookieContainer;

            // Caller headers are added before HandleHttpAuthorization, which adds its own
            // Authorization header afterwards.
            foreach (KeyValuePair<string, string> d in headers)
            {
                m_request.Headers.Add(d.Key, d.Value);
            }

            // Remove Expect: 100-Continue headers which are not understandables for HttpListener.cs in client side
            m_request.ServicePoint.Expect100Continue = false;

            // Authentication is set up for the base URL u, not for the URL with the query
            // appended.
            HandleHttpAuthorization(u);

            if (HttpProtocol == Protocol.POST)
            {
                //  Write POST data
                byte[] data = EncodeInputParams(textParams, binaryParams, e);

                // Write POST headers
                m_request.Method = "POST";
                // Method and ContentLength must be set before GetRequestStream. Opening a request
                // stream on a GET request throws.
                m_request.ContentLength = data.Length;
                m_request.ContentType = "application/x-www-form-urlencoded";

                using (Stream s = m_request.GetRequestStream())
                {
                    // Writing and closing the stream sends the body. For empty parameter
                    // dictionaries, data is empty and ContentLength is 0.
                    s.Write(data, 0, data.Length);
                }
            }
            else
            {
                m_request.Method = "GET";
            }
        }

        /// <summary>
        /// Passes no file and no callback. This goes through the six-argument overload, which
        /// supplies an empty header dictionary.
        /// </summary>
        public byte[] SyncRequest(Uri u, Dictionary<string, string> textParams, Dictionary<string, byte[]> binaryParams, Encoding e)
        {
            return SyncRequest(u, textParams, binaryParams, e, null, null);
        }

        public byte[] SyncRequest(Uri u, Dictionary<string, string> textParams, Dictionary<string, byte[]> binaryParams, Encoding e, Dictionary<string, string> headers)
        {
            return SyncRequest(u, textParams, binaryParams, e, null, null, headers);
        }

        public byte[] SyncRequest(Uri u, Dictionary<string, string> textParams, Dictionary<string, byte[]> binaryParams, Encoding e, string fileName, System.ComponentModel.ProgressChangedEventHandler progressCallback)
        {
            return SyncRequest(u, textParams, binaryParams, e, fileName, progressCallback, new Dictionary<string, string>());
        }
        
        /// <summary>
        /// Returns the body as bytes when fileName is empty. When fileName is set, it writes to the
        /// file and returns an empty array, or null when the file was already complete. Each call
        /// sends at least one request through CreateRequest.
        /// </summary>
        public byte[] SyncRequest(Uri u, Dictionary<string, string> textParams, Dictionary<string, byte[]> binaryParams, Encoding e, string fileName, System.ComponentModel.ProgressChangedEventHandler progressCallback, Dictionary<string, string>headers)
        {
            try
            {
                CreateRequest(u, textParams, binaryParams, e, headers);
                WebResponse webResponse = m_request.GetResponse();

                if (webResponse is HttpWebResponse)
                {
                    var httpWebResponse = ((HttpWebResponse)webResponse);

                    // A 404 status is turned into an ArgumentException that names the URL.
                    if (httpWebResponse.StatusCode == System.Net.HttpStatusCode.NotFound)
                    {
                        throw new ArgumentException(String.Format("Could not download \"{0}\" - not found (404)", u));
                    }
                }

                long totalBytes = webResponse.ContentLength;
                // A ContentLength of -1 (unknown) or 0 counts as having no length, which turns off
                // both resuming and progress reports.
                bool hasContentLenght = totalBytes != -1 && totalBytes != 0;
                long resumeLength = 0;
                if (!string.IsNullOrEmpty(fileName))
                {
                    // If fileName names an existing directory, the file name is taken from the
                    // last part of the response URL's path.
                    if (Directory.Exists(fileName))
                    {
                        fileName = Path.Combine(fileName, Path.GetFileName(webResponse.ResponseUri.LocalPath));
                    }

                    string directory = Path.GetDirectoryName(fileName);

                    if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
                    {
                        Directory.CreateDirectory(directory);
                    }

                    // Without a known length a partial file cannot be checked, so any existing
                    // file is deleted and the download starts fresh.
                    if (!hasContentLenght && File.Exists(fileName))
                    {
                        File.Delete(fileName);
                    }

                    long bytesRetrievedInPreviousMessages = 0;

                    if (File.Exists(fileName))
                    {
                        bytesRetrievedInPreviousMessages = new System.IO.FileInfo(fileName).Length;

                        // Zero-bytes read files screw Range header
                        if (bytesRetrievedInPreviousMessages == 0)
                        {
                            File.Delete(fileName);
                        }
                    }

                    // Decides about an existing non-empty file using the length from this first
                    // response. A response that is not HTTP cannot take a Range header, so the
                    // file is deleted.
                    if (hasContentLenght && File.Exists(fileName))
                    {
                        if (!(webResponse is HttpWebResponse))
                        {
                            File.Delete(fileName);
                        }
                        else
                        {
                            long fileLength = new System.IO.FileInfo(fileName).Length;
                            resumeLength = fileLength;
                            // A file exactly as long as the reported length counts as finished.
                            // The response is closed, null is returned and no progress is
                            // reported.
                            if (fileLength == totalBytes)
                            {
                                webResponse.Close();
                                return null;
                            }
                            else if (fileLength > totalBytes)
                            {
                                // A file longer than the reported length cannot be a prefix of it,
                                // so it is deleted and rewritten from the response body.
                                File.Delete(fileName);
                            }
                            else if (fileLength < totalBytes)
                            {
                                // For a 400-byte file and a 1000-byte resource, this sends a
                                // second request with a Range header starting at byte 400 and
                                // expects a 206 reply. Any other status deletes the file, and the
                                // new body is then written into a fresh file.
                                webResponse.Close();

                                CreateRequest(u, textParams, binaryParams, e, headers);
                                m_request.AddRange(fileLength);
                                webResponse = m_request.GetResponse();

                                if (((HttpWebResponse)webResponse).StatusCode != System.Net.HttpStatusCode.PartialContent)
                                {
                                    File.Delete(fileName);
                                }
                            }
                        }
                    }
                }

                List<byte> retVal = new List<byte>();

                FileStream outFile = null;
                if (!string.IsNullOrEmpty(fileName))
                {
                    // FileMode.Append creates the file if it is missing, and otherwise continues
                    // after its existing bytes, which is how a resumed range lands after the
                    // earlier part.
                    outFile = new FileStream(fileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
                }

                using (Stream responseStream = webResponse.GetResponseStream())
                {
                    // The 64 KiB buffer is reused for every read. Partial reads are copied out
                    // below so only the bytes actually read are kept.
                    byte[] buffer = new byte[65536];
                    int read = 0;
                    long bytesRetrieved = 0;

                    do
                    {
                        read = responseStream.Read(buffer, 0, 65536);
                        if (read == 0)
                        {
                        }
                        else
                        {
                            byte[] foo = buffer;
                            if (read != buffer.Length)
                            {
                                foo = new byte[read];
                                Array.Copy(buffer, foo, read);
                            }

                            if (!string.IsNullOrEmpty(fileName))
                            {
                                outFile.Write(foo, 0, read);
                            }
                            else // payload must be returned
                            {
                                // The body is collected in memory only when no file was given.
                                retVal.AddRange(foo);
                            }

                            bytesRetrieved += read;

                            // report the received bytes
                            if (hasContentLenght && progressCallback != null)
                            {
                                const int maxPercentage = 100;
                                // Progress includes bytes kept from earlier attempts. With 400
                                // bytes resumed, 300 new bytes and a length of 1000, the result is
                                // (int)(100 * 700 / 1000.0) = 70.
                                int percentage = (int)(maxPercentage * (bytesRetrieved + resumeLength) / (double)totalBytes);

                                ProgressChangedEventArgs e2 = new ProgressChangedEventArgs(percentage, null);
                                progressCallback(this, e2);
                            }
                        }
                    } while (read != 0);
                }

                // The response is closed before the file is flushed. The file is only flushed and
                // closed when the read loop ends without an exception.
                webResponse.Close();

                if (!string.IsNullOrEmpty(fileName))
                {
                    outFile.Flush();
                    outFile.Close();
                    outFile.Dispose();
                }

                // When writing to a file, retVal stays empty, so the caller gets an empty array.
                return retVal.ToArray();
            }
            catch (WebException exp)
            {
                // A protocol error carries the server's error response. It is closed here, and
                // then the original exception is rethrown unchanged.
                if (exp.Status == WebExceptionStatus.ProtocolError)
                {
                    ((HttpWebResponse)exp.Response).Close();
                }

                throw;
            }
        }

        /// <summary>
        /// Builds a query string without the leading "?". Text pairs come first, then binary pairs
        /// as Base64, with "&amp;" between pairs. The key "a b" with the value "x&amp;y" becomes
        /// "a+b=x%26y". With empty dictionaries the result is "", so CreateRequest produces a URL
        /// ending in "?".
        /// </summary>
        public string EncodeInputParamsToGET(Dictionary<string, string> textParams, Dictionary<string, byte[]> binaryParams, Encoding e)
        {
            StringBuilder sb = new StringBuilder();
            bool First = true;

            foreach (KeyValuePair<string, string> d in textParams)
            {
                if (First)
                {
                    First = false;
                }
                else
                {
                    sb.Append("&");
                }

                byte[] asU = null;
                // This compares references with Encoding.UTF8. When e differs, the UTF-8 bytes are
                // re-encoded into e, so characters e cannot represent become its replacement
                // character.
                if( e != Encoding.UTF8 )
                    asU = Encoding.Convert(Encoding.UTF8, e, Encoding.UTF8.GetBytes(d.Key));
                else
                    asU = Encoding.UTF8.GetBytes(d.Key);

                sb.Append(HttpUtility.UrlEncode(asU));
                sb.Append("=");

                if (e != Encoding.UTF8)
                    asU = Encoding.Convert(Encoding.UTF8, e, Encoding.UTF8.GetBytes(d.Value));
                else
                    asU = Encoding.UTF8.GetBytes(d.Value);

                sb.Append(HttpUtility.UrlEncode(asU));
            }

            foreach (KeyValuePair<string, byte[]> d in binaryParams)
            {
                if (First)
                {
                    First = false;
                }
                else
                {
                    sb.Append("&");
                }

                byte[] asU = null;
                if (e != Encoding.UTF8)
                    asU = Encoding.Convert(Encoding.UTF8, e, Encoding.UTF8.GetBytes(d.Key));
                else
                    asU = Encoding.UTF8.GetBytes(d.Key);

                sb.Append(HttpUtility.UrlEncode(asU));
                sb.Append("=");
                // Base64 can contain "+", "/" and "=", and all three are percent-encoded so they
                // survive in the query.
                sb.Append(HttpUtility.UrlEncode(Convert.ToBase64String(d.Value)));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Produces the same key=value&amp;... layout as EncodeInputParamsToGET, but as bytes for a
        /// POST body. Text pairs come first, then binary pairs as Base64.
        /// </summary>
        protected byte[] EncodeInputParams(Dictionary<string, string> textParams, Dictionary<string, byte[]> binaryParams, Encoding e)
        {
            List<byte> imp = new List<byte>();

            bool First = true;

            // asU is shared by both loops. Every key and value overwrites it before use.
            byte[] asU = null;
            foreach (KeyValuePair<string, string> d in textParams)
            {
                if (First)
                {
                    First = false;
                }
                else
                {
                    imp.AddRange(Encoding.ASCII.GetBytes("&"));
                }

                if (e != Encoding.UTF8)
                    asU = Encoding.Convert(Encoding.UTF8, e, Encoding.UTF8.GetBytes(d.Key));
                else
                    asU = Encoding.UTF8.GetBytes(d.Key);
                imp.AddRange(HttpUtility.UrlEncodeToBytes(asU));

                imp.AddRange(Encoding.ASCII.GetBytes("="));

                if (e != Encoding.UTF8)
                    asU = Encoding.Convert(Encoding.UTF8, e, Encoding.UTF8.GetBytes(d.Value));
                else
                    asU = Encoding.UTF8.GetBytes(d.Value);

                imp.AddRange(HttpUtility.UrlEncodeToBytes(asU));
            }

            foreach (KeyValuePair<string, byte[]> d in binaryParams)
            {
                if (First)
                {
                    First = false;
                }
                else
                {
                    imp.AddRange(Encoding.ASCII.GetBytes("&"));
                }

                if (e != Encoding.UTF8)
                    asU = Encoding.Convert(Encoding.UTF8, e, Encoding.UTF8.GetBytes(d.Key));
                else
                    asU = Encoding.UTF8.GetBytes(d.Key);
                imp.AddRange(HttpUtility.UrlEncodeToBytes(asU));

                imp.AddRange(Encoding.ASCII.GetBytes("="));

                imp.AddRange(HttpUtility.UrlEncodeToBytes(Convert.ToBase64String(d.Value)));
            }

            return imp.ToArray();
        }

        /// <summary>
        /// Treats a successful DNS lookup of one fixed host name as a working connection. No HTTP
        /// request is made, and any exception gives false.
        /// </summary>
        public static bool TryInternetConnection()
        {
            try
            {
                System.Net.Dns.GetHostEntry("www.google.com");
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
