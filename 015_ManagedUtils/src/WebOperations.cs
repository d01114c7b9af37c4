/*
 * Sends HTTP requests with form-encoded parameters. The async path streams the response to a
 * listener; the sync path returns the body or appends it to a file. Both paths build one
 * HttpWebRequest in m_request and use HttpProtocol to choose between a POST body and a GET query
 * string. They also share the system proxy, the instance cookie container and optional Basic
 * credentials. The async path chains callbacks through AsyncCB, whose flags tell the
 * request-stream stage from the response stage. The sync path can resume a partial download with a
 * second, ranged request.
 */
using System;
using System.Net;
using System.Text;
using System.Web;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;

namespace ManagedUtils
{
	/// <summary>
	/// Network operations helpers
	/// </summary>
	public class WebOperations
	{
		/// <summary>
		/// Selects where parameters go: POST puts them in a form-urlencoded body and GET appends
		/// them to the address. GET is the default.
		/// </summary>
		public enum Protocol
		{
			POST = 0,
			GET = 1
		}
		/// <summary>
		/// RequestProgress receives each chunk read together with the declared length, which is -1
		/// when the server sends none, and returns false to stop reading. RequestTerminated reports
		/// the ending error, or null, and whether the listener stopped the read.
		/// </summary>
		public interface AsyncOperationListener 
		{
			void RequestTerminated( Exception error, bool downloadCancelled );
			bool RequestProgress( byte[] data, long bytesTotal );
		};

		/// <summary>
		/// Upper limit, in characters, of a complete async GET address including its query.
		/// AsyncRequest throws before sending anything when the limit is exceeded.
		/// </summary>
		private const int MAX_GET_LENGHT = 2048;

		protected WebOperations.Protocol m_protocol = Protocol.GET; 
		/// <summary>
		/// Shared by every request this instance creates, so cookies set by one response are sent
		/// with later requests.
		/// </summary>
		protected CookieContainer m_CookieContainer = new CookieContainer();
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

		public Protocol HttpProtocol
		{
			get { return m_protocol; }
			set { m_protocol = value; }
		}

		protected HttpWebRequest m_request;
		protected string m_username;
		protected string m_password;
		protected AsyncOperationListener m_listener;
		/// <summary>
		/// True from AsyncRequest until the response stage finishes or fails.
		/// </summary>
		protected bool m_servingAsyncRequest;
		/// <summary>
		/// Set for POST so the first AsyncCB call writes the body. It is cleared there so that the
		/// next call handles the response.
		/// </summary>
		protected bool m_servingAsyncRequestWithParams;
		/// <summary>
		/// Encoded POST body kept for the request-stream callback; null for GET.
		/// </summary>
		protected byte[] m_data;
           
        #region Authorization

        /// <summary>
        /// Does nothing unless both Username and Password are set. Otherwise it attaches Basic
        /// credentials for the destination and also adds the Authorization header directly, so the
        /// first request already carries them instead of waiting for a challenge. For user a and
        /// password b, the header is Basic followed by the Base64 of a:b.
        /// </summary>
        private void HandleHttpAuthorization(Uri destination)
        {
            if (m_username == null || m_password == null)
            {
                return;
            }

            string encodedAuthorization = m_username + ":" + m_password;

            CredentialCache credentialCache = new CredentialCache();
            credentialCache.Add(destination, "Basic", new NetworkCredential(m_username, m_password));
            m_request.Credentials = credentialCache;
            
            m_request.Headers.Add("Authorization", "Basic " + Convert.ToBase64String(new ASCIIEncoding().GetBytes(encodedAuthorization)));           
        }

        #endregion

        #region Async

		/// <summary>
		/// Completion callback for both async stages. While m_servingAsyncRequestWithParams is set,
		/// it is the request-stream stage of a POST: it writes m_data and then begins the response
		/// with itself as the callback. Otherwise it is the response stage: it reads the body in
		/// 1024-byte chunks, hands each to the listener and reports the outcome through
		/// RequestTerminated.
		/// </summary>
		private void AsyncCB(IAsyncResult ar)
		{
			if (m_servingAsyncRequestWithParams)
			{
				HttpWebRequest request = (HttpWebRequest)ar.AsyncState;
				// Cleared before the response is begun so that the next invocation of this same
				// callback takes the response branch.
				m_servingAsyncRequestWithParams = false;

				Stream outputStream = null;
				try
				{
					outputStream = request.EndGetRequestStream(ar);
					if (m_data != null)
					{
						outputStream.Write(m_data, 0, m_data.Length);
						outputStream.Close();
					}
				}
				catch (WebException ex)
				{
					if (outputStream != null)
					{
						outputStream.Close();
					}
					// A write failure ends the operation here and no response is requested.
					// Listener must be set before AsyncRequest, because every ending path calls
					// it.
					m_listener.RequestTerminated(ex, false);
					return;
				}

				request.BeginGetResponse(new AsyncCallback(AsyncCB), request);
			}
			else
			{
				if (ar.IsCompleted)
				{
					try
					{
						bool cancelled = false;

						Stream inputStream = null;
						try
						{
							// m_request is the object passed as AsyncState, since AsyncRequest
							// created it.
							using (WebResponse response = m_request.EndGetResponse(ar))
							{
								inputStream = response.GetResponseStream();
								
								int progress = 0;
								if (inputStream.CanRead)
								{
									byte[] buffer = new byte[1024];
									do
									{
										progress = inputStream.Read(buffer, 0, 1024);
										if (progress != 0)
										{
											switch (progress)
											{
												// A full chunk is passed as the reused read buffer
												// itself, so the listener must copy it before
												// returning, because the next read overwrites it. A
												// short read, for example 300 bytes, is copied into
												// a 300-byte array so the listener sees only valid
												// data.
												case 1024:
													if (!m_listener.RequestProgress(buffer, response.ContentLength))
													{
														// A false return ends the loop after this chunk, and
														// the rest of the body is not read.
														cancelled = true;
													}
													break;
												default:
													byte[] finalBuffer = new byte[progress];
													System.Buffer.BlockCopy(buffer, 0, finalBuffer, 0, progress);
													if (!m_listener.RequestProgress(finalBuffer, response.ContentLength))
													{
														cancelled = true;
													}
											       break;
											}
										}
									} while (progress != 0 && !cancelled);
								}
							}
						}
						finally
						{
							if (inputStream != null)
							{
								inputStream.Close();
							}
                            // Cleared even when reading throws, before the outer catch reports the
                            // error.
                            m_servingAsyncRequest = false;
						}

						// cancelled is true only when the listener refused a chunk.
						m_listener.RequestTerminated(null, cancelled);
					}
					catch (Exception ex)
					{
						// Reports any failure from ending or reading the response here with
						// downloadCancelled false. This includes an exception thrown by the
						// listener itself.
						m_listener.RequestTerminated(ex, false);
					}
					finally
					{
                        m_servingAsyncRequest = false;
					}
				}
			}
		}

		/// <summary>
		/// Starts a request without blocking and returns at once; results arrive through Listener.
		/// Both dictionaries must be non-null because the encoders enumerate them. The request, the
		/// body and the flags live in instance fields, so an instance serves one async request at a
		/// time.
		/// </summary>
		public void AsyncRequest(Uri u, Dictionary < string, string > textParams,
                                Dictionary < string, byte [] > binaryParams, Encoding e)
		{
            m_servingAsyncRequest = true;
			if (m_protocol == Protocol.POST)
			{
				m_servingAsyncRequestWithParams = true;
				m_request = (HttpWebRequest)HttpWebRequest.Create(u);

				// The body is encoded first so that ContentLength can be set from its byte count.
				m_data = EncodeInputParams(textParams, binaryParams, e);

				m_request.Method = "POST";
				m_request.ContentLength = m_data.Length;
				m_request.ContentType = "application/x-www-form-urlencoded";
			}
			else
			{
				string fullAddr = u + (u.Query.Length == 0 ? "?" : "&") + EncodeInputParamsToGET(textParams, binaryParams, e);

				if (fullAddr.Length > MAX_GET_LENGHT) throw new Exception("GET param length exceeded\n" + fullAddr);

				m_data = null;
				m_request = (HttpWebRequest)HttpWebRequest.Create(fullAddr);
				m_request.Method = "GET";
			}

            System.Net.IWebProxy systemWebProxy = WebRequest.GetSystemWebProxy();
            // The system proxy is given the current user's default credentials.
            systemWebProxy.Credentials = CredentialCache.DefaultCredentials;
            m_request.Proxy = systemWebProxy;
            m_request.CookieContainer = m_CookieContainer;
            // Turning off Expect100Continue sends a POST body immediately instead of first waiting
            // for a 100 Continue reply.
            m_request.ServicePoint.Expect100Continue = false;

            HandleHttpAuthorization(u);

			// A POST must first obtain the request stream to write its body, while a GET asks for
			// the response directly.
			if (m_protocol == Protocol.POST) {   //args in POST
				m_request.BeginGetRequestStream(new AsyncCallback(AsyncCB), m_request);
			}
			else //args in GET
			{
				m_request.BeginGetResponse(new AsyncCallback(AsyncCB), m_request);
			}
		}

		#endregion //Async

        #region Sync

		/// <summary>
		/// Builds m_request for the synchronous path. For POST it also writes the encoded body
		/// synchronously, so the caller only has to call GetResponse. A resumed download calls it
		/// again because a sent HttpWebRequest cannot be reused.
		/// </summary>
		private void CreateRequest( Uri u, Dictionary < string, string > textParams,
                                Dictionary < string, byte [] > binaryParams, Encoding e)
		{
			if (m_protocol == Protocol.POST)
			{
				m_request = (HttpWebRequest)HttpWebRequest.Create(u);
			}
			else //args in GET
			{
				// Unlike AsyncRequest, this checks no length limit, and a ? anywhere in the
				// address selects &.
				if (u.ToString().IndexOf("?") != -1)
				{
					m_request = (HttpWebRequest)HttpWebRequest.Create(u + "&" + EncodeInputParamsToGET(textParams, binaryParams, e));
				}
				else
				{
					m_request = (HttpWebRequest)HttpWebRequest.Create(
							u + "?" + EncodeInputParamsToGET(textParams, binaryParams, e));
				}
			}

            System.Net.IWebProxy systemWebProxy = WebRequest.GetSystemWebProxy();
            systemWebProxy.Credentials = CredentialCache.DefaultCredentials;
            m_request.Proxy = systemWebProxy;
            m_request.CookieContainer = m_CookieContainer;
            m_request.ServicePoint.Expect100Continue = false;

            HandleHttpAuthorization(u);

            if (m_protocol == Protocol.POST)
            {
                byte[] data = EncodeInputParams(textParams, binaryParams, e);

                m_request.Method = "POST";
                m_request.ContentLength = data.Length;
                m_request.ContentType = "application/x-www-form-urlencoded";

                using (Stream outputStream = m_request.GetRequestStream())
                {
                    outputStream.Write(data, 0, data.Length);
                }
            }
            else
            {
                m_request.Method = "GET";
            }
		}

		/// <summary>
		/// Passes no target file and no progress callback, so the whole body is returned as a byte
		/// array.
		/// </summary>
		public byte[] SyncRequest(Uri u, Dictionary < string, string > textParams,
            Dictionary < string, byte[] > binaryParams, Encoding e)
		{
            return SyncRequest(u, textParams, binaryParams, e, null, null);
		}

        /// <summary>
        /// Blocks until the response has been read. Without fileName, the body is collected in
        /// memory and returned. With fileName, the body is appended to that file, a partial file is
        /// resumed with a range request, and the returned array is empty. fileName may be a file
        /// path, or a directory that receives the name from the final response address. Null is
        /// returned when the local file already has the full length.
        /// </summary>
        public byte[] SyncRequest(Uri u, Dictionary<string, string> textParams, Dictionary<string, byte[]> binaryParams,
            Encoding e, string fileName, ProgressChangedEventHandler progressCallback)
        {
            try
            {
                CreateRequest(u, textParams, binaryParams, e);
                WebResponse response = m_request.GetResponse();

                if (response is HttpWebResponse)
                {
                    HttpWebResponse httpResponse = (HttpWebResponse)response;

                    // A 404 response that reaches this point is turned into an ArgumentException
                    // naming the address.
                    if (httpResponse.StatusCode == HttpStatusCode.NotFound)
                    {
                        throw new ArgumentException(string.Format("Could not download \"{0}\" - not found (404)", u));
                    }
                }

                // ContentLength is -1 when the server sends no length. Resuming a local file and
                // sending progress reports both need a known, non-zero length. This first
                // response's length stays the total used for percentages even after a ranged
                // retry.
                long totalDownloadSize = response.ContentLength;

                // use fileStream to resume download
                bool resumeDownload = totalDownloadSize != -1 && totalDownloadSize != 0;
                const int chunkSize = 65536;
                long oldLocalSize = 0;
                if (!string.IsNullOrEmpty(fileName) && Directory.Exists(fileName))
                {
                    // A directory gets the last segment of the final response address as the file
                    // name, for example setup.exe inside it.
                    fileName = Path.Combine(fileName, Path.GetFileName(response.ResponseUri.LocalPath));
                }
                if (!string.IsNullOrEmpty(fileName))
                {
                    // create directory if needed
                    string directory = Path.GetDirectoryName(fileName);
                    if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
                    {
                        Directory.CreateDirectory(directory);
                    }

                    // Without a usable length there is nothing to compare, so any earlier file is
                    // discarded and the download starts fresh.
                    if (!resumeDownload && File.Exists(fileName))
                    {
                        // delete
                        File.Delete(fileName);
                    }

                    // get local file size
                    long localFileSize = 0;

                    if (File.Exists(fileName))
                    {
                        localFileSize = new FileInfo(fileName).Length;

                        // new file or 0 size (error)
                        if (localFileSize == 0)
                        {
                            // An empty leftover file is removed and the download starts afresh.
                            File.Delete(fileName);
                        }
                    }

                    // file with same name exists
                    if (resumeDownload && File.Exists(fileName))
                    {
                        // Range requests need an HTTP response, so any other kind of response
                        // discards the partial file.
                        if (!(response is HttpWebResponse))
                        {
                            File.Delete(fileName);
                        }
                        else
                        {
                            // make sure it's not the same file already being downloaded
                            oldLocalSize = new FileInfo(fileName).Length;

                            // exactly equal
                            if (oldLocalSize == totalDownloadSize)
                            {
                                response.Close();
                                // The local file already has exactly the announced size, so
                                // nothing is downloaded. Callers must tell this null apart from an
                                // empty array.
                                return null;
                            }
                            else if (oldLocalSize > totalDownloadSize)
                            {
                                // weird - bad file
                                File.Delete(fileName);
                            }
                            else if (oldLocalSize < totalDownloadSize)
                            {
                                // if we have a fileName, then we can skip bytes over the wire
                                response.Close();

                                // allow progress resume
                                CreateRequest(u, textParams, binaryParams, e);
                                // Asks only for the bytes from the local size onward. For example,
                                // with 40000 of 100000 bytes present, it requests byte 40000 to
                                // the end, and these are appended below.
                                m_request.AddRange(oldLocalSize);
                                response = m_request.GetResponse();

                                // not supporting resume - this is for zero length responses that may have come back
                                if (((HttpWebResponse)response).StatusCode != HttpStatusCode.PartialContent)
                                {
                                    // Any status other than 206 Partial Content means the whole
                                    // body is coming, so the partial file is removed and the body
                                    // is written from its start.
                                    File.Delete(fileName);
                                }
                            }
                        }
                    }
                }

                List<byte> byteResponse = new List<byte>();

                FileStream fileStream = null;
                if (!string.IsNullOrEmpty(fileName))
                {
                    // Append mode creates a missing file and continues after existing bytes, which
                    // is what makes the resume work. FileShare.ReadWrite lets others open the file
                    // while it grows.
                    fileStream = new FileStream(fileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
                }

                Stream stream = response.GetResponseStream();
                try
                {
                    byte[] buffer = new byte[chunkSize];

                    int actualSize = 0;
                    long totalBytesDownloaded = 0;
                    do
                    {
                        actualSize = stream.Read(buffer, 0, chunkSize);
                        if (actualSize != 0)
                        {
                            byte[] actualBuffer = buffer;
                            // A read shorter than the buffer is copied to an exact-size array, so
                            // AddRange adds no stale bytes left over from an earlier read.
                            if (actualSize != buffer.Length)
                            {
                                actualBuffer = new byte[actualSize];
                                Array.Copy(buffer, actualBuffer, actualSize);
                            }

                            if (!string.IsNullOrEmpty(fileName))
                            {
                                fileStream.Write(actualBuffer, 0, actualSize);
                            }
                            else
                            {
                                byteResponse.AddRange(actualBuffer);
                            }

                            totalBytesDownloaded += actualSize;
                            if (resumeDownload && progressCallback != null)
                            {
                                // The percentage counts the bytes already on disk. For example,
                                // 40000 resumed plus 10000 read of 100000 gives 50. The
                                // multiplication by 100 is done in long before the conversion to
                                // double.
                                int progressPercentage = (int)((double)(100 * (totalBytesDownloaded + oldLocalSize)) / totalDownloadSize);
                                ProgressChangedEventArgs progressArgs = new ProgressChangedEventArgs(progressPercentage, null);
                                progressCallback(this, progressArgs);
                            }
                        }
                    } while (actualSize != 0);
                }
                catch (Exception)
                {
                    // On a read or write failure the file handle is released and the exception
                    // passed on. The partial file stays on disk for a later resume.
                    if (fileStream != null)
                    {
                        fileStream.Dispose();
                    }
                    throw;
                }
                finally
                {
                    // close the response stream
                    if (stream != null)
                    {
                        stream.Dispose();
                    }
                }

                // close the response
                response.Close();

                // Flushes and closes only when a file was opened. In that case the in-memory list
                // is empty, so an empty array is returned.
                if (!string.IsNullOrEmpty(fileName))
                {
                    fileStream.Flush();
                    fileStream.Close();
                    fileStream.Dispose();
                }

                return byteResponse.ToArray();
            }
            catch (WebException we)
            {
                // A ProtocolError carries the server's response, which is closed before rethrowing
                // so its connection is released.
                if (we.Status == WebExceptionStatus.ProtocolError)
                {
                    ((HttpWebResponse)we.Response).Close();
                }
                throw;
            }
        }
        #endregion

		/// <summary>
		/// Builds a query string with the text pairs first, then the binary pairs, joined with
		/// &amp;. Keys and text values are converted from their UTF-8 bytes to the target encoding
		/// before URL-encoding, so non-ASCII text is escaped in that encoding. For UTF-8, {name: a
		/// b} gives name=a+b. Binary values are sent as URL-encoded Base64, and both dictionaries
		/// must be non-null.
		/// </summary>
		public string EncodeInputParamsToGET(Dictionary < string, string > textParams,
                                                Dictionary < string, byte [] > binaryParams, Encoding e)
		{
			StringBuilder sb = new StringBuilder();

            bool first = true;

            byte[] buffer = null;
            foreach (var pair in textParams)
			{
                if (first)
				{
					first = false;
				}
                else
                {
                    sb.Append("&"); // jump to the new entry
                }
                buffer = null;
                // Compares by reference to Encoding.UTF8, so any other encoding instance goes
                // through Encoding.Convert.
                if (e != Encoding.UTF8)
                {
                    buffer =
                        Encoding.Convert(Encoding.UTF8, e, Encoding.UTF8.GetBytes(pair.Key));
                }
                else
                {
                    buffer = Encoding.UTF8.GetBytes(pair.Key);
                }
                
                sb.Append(HttpUtility.UrlEncode(buffer));

                sb.Append("=");

                if (e != Encoding.UTF8)
                {
                    buffer =
                        Encoding.Convert(Encoding.UTF8, e, Encoding.UTF8.GetBytes(pair.Value));
                }
                else
                {
                    buffer = Encoding.UTF8.GetBytes(pair.Value);
                }
                
                sb.Append(HttpUtility.UrlEncode(buffer));
			}

            // first is shared with the text loop, so the first binary pair gets an & only when
            // text pairs came before it.
            foreach (var pair in binaryParams)
			{
                if (first)
				{
					first = false;
				}
                else
                {
                    sb.Append("&"); // jump to the new entry
                }
                buffer = null;
                if (e != Encoding.UTF8)
                {
                    buffer =
                        Encoding.Convert(Encoding.UTF8, e, Encoding.UTF8.GetBytes(pair.Key));
                }
                else
                {
                    buffer = Encoding.UTF8.GetBytes(pair.Key);
                }
                
                sb.Append(HttpUtility.UrlEncode(buffer));

				sb.Append("=");

                // Base64 can contain +, / and =, which UrlEncode escapes so they survive query
                // parsing.
                sb.Append(HttpUtility.UrlEncode(Convert.ToBase64String(pair.Value)));
			}

			return sb.ToString();
		}

        /// <summary>
        /// Produces the same name=value&amp;name=value form as EncodeInputParamsToGET, but directly
        /// as bytes. It is used as the form-urlencoded POST body, and the request's length is taken
        /// from the result.
        /// </summary>
        protected byte[] EncodeInputParams(Dictionary<string, string> textParams,
                                        Dictionary<string, byte[]> binaryParams, Encoding e)
		{
			List<byte> buffer = new List<byte>();

            bool first = true;

            byte[] byteBuffer = null;
            foreach (var pair in textParams)
			{
				if (first)
				{
					first = false;
				}
                else
                {
                    buffer.AddRange(Encoding.ASCII.GetBytes("&")); // jump to the new entry
                }
                byteBuffer = null;
                if (e != Encoding.UTF8)
                {
                    byteBuffer =
                        Encoding.Convert(Encoding.UTF8, e, Encoding.UTF8.GetBytes(pair.Key));
                }
                else
                {
                    byteBuffer = Encoding.UTF8.GetBytes(pair.Key);
                }
                
                buffer.AddRange(HttpUtility.UrlEncodeToBytes(byteBuffer));

                buffer.AddRange(Encoding.ASCII.GetBytes("="));

                if (e != Encoding.UTF8)
                {
                    byteBuffer =
                        Encoding.Convert(Encoding.UTF8, e, Encoding.UTF8.GetBytes(pair.Value));
                }
                else
                {
                    byteBuffer = Encoding.UTF8.GetBytes(pair.Value);
                }
                
                buffer.AddRange(HttpUtility.UrlEncodeToBytes(byteBuffer));
			}

            foreach (var pair in binaryParams)
			{
				if (first)
				{
					first = false;
				}
                else
                {
                    buffer.AddRange(Encoding.ASCII.GetBytes("&")); // jump to the new entry
                }
                byteBuffer = null;
                if (e != Encoding.UTF8)
                {
                    byteBuffer =
                        Encoding.Convert(Encoding.UTF8, e, Encoding.UTF8.GetBytes(pair.Key));
                }
                else
                {
                    byteBuffer = Encoding.UTF8.GetBytes(pair.Key);
                }
                
                buffer.AddRange(HttpUtility.UrlEncodeToBytes(byteBuffer));

                buffer.AddRange(Encoding.ASCII.GetBytes("="));

                buffer.AddRange(HttpUtility.UrlEncodeToBytes(Convert.ToBase64String(pair.Value)));
			}

			return buffer.ToArray();
		}


        /// <summary>
        /// Reports whether a public host name can be resolved through DNS; any exception gives
        /// false. It blocks the caller during the lookup and checks name resolution only, not an
        /// HTTP connection.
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
	} //class
} //namespace
