/*
 * Runs as a background downloader driven by command-line arguments. The constructor checks the
 * arguments and, if encrypted credentials are given, logs in to the configured login server. It
 * then writes the URL, version and file name to a per-product info file and starts the background
 * worker. The worker reports "begin" to the log server and downloads the URL into local
 * application data through WebOperations. It then checks an optional SHA-1: on a mismatch it
 * deletes the files, otherwise it creates a completion marker, and it logs the outcome. One
 * WebOperations instance serves every request, so cookies from the login travel with the later
 * requests. The worker's completion handler ends the process.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Text;
using System.Threading;

namespace ZallaRel
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// This single shared instance keeps the cookies set by the login requests for the log and
        /// download requests.
        /// </summary>
        private WebOperations _webOperations = new WebOperations();
        private Uri _url;
        private string _localAppData;
        private string _version;
        private string _filename;
        private string _product;

        /// <summary>
        /// The expected hex SHA-1 of the download, taken from the sixth argument. It stays null
        /// when that argument is absent, which skips verification.
        /// </summary>
        private string _sha1;

        private string _fullDownloadPath;
        private string _downloadInfo;
        private string _downloadCompleted;
        
        
        public Form1(string[] args)
        {
            // The argument "simulate" waits 30 seconds and exits without any network or file
            // access.
            if (args.Length >= 1 && args[0] == "simulate")
            {
                System.Threading.Thread.Sleep(30000);
                Environment.Exit(0);
            }

            // The expected argument order is URL, version, product, then optionally the encrypted
            // username, the encrypted password and the SHA-1. If any of the first three is missing
            // or empty, the process exits silently.
            if (args.Length < 3)
                Environment.Exit(0);
            if (string.IsNullOrEmpty(args[0]))
                Environment.Exit(0);
            if (string.IsNullOrEmpty(args[1]))
                Environment.Exit(0);
            if (string.IsNullOrEmpty(args[2]))
                Environment.Exit(0);

            if (args.Length >= 5 && !string.IsNullOrEmpty(args[3]) && !string.IsNullOrEmpty(args[4]))
            {
                byte[] key = new byte[32] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
                    0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
                byte[] iv = new byte[16] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
                // A value that fails to decrypt comes back as "". The login below still goes ahead
                // with it.
                string username = Cryptography.R_Decrypt(args[3], key, iv, Encoding.ASCII);
                string password = Cryptography.R_Decrypt(args[4], key, iv, Encoding.ASCII);

                // necessary for .net4 without protected CMS
                int method = 0;
                Encoding iso88591 = Encoding.GetEncoding("iso-8859-1");
                Uri tokenUri = new Uri(Properties.Settings.Default.LoginServer + "/services/session/token");

                string drupal7Token = "";
                try
                {
                    // This probe is sent as GET, because HttpProtocol still has its default value
                    // here. A successful reply becomes the CSRF header and selects method 7. Any
                    // exception selects the form login, method 6.
                    byte[] reply = _webOperations.SyncRequest(tokenUri, new Dictionary<string, string>(),
                        new Dictionary<string, byte[]>(), iso88591);
                    drupal7Token = System.Text.Encoding.Default.GetString(reply);
                    method = 7;
                }
                catch (Exception)
                {
                    method = 6;
                }

                // silent login to ensure nothing in the future breaks things.
                Uri url = null;
                // POST is set only now, after the token probe. The worker switches back to GET
                // before it sends the log and download requests.
                _webOperations.HttpProtocol = WebOperations.Protocol.POST;
                Dictionary<string, string> postData = new Dictionary<string, string>();
                Dictionary<string, string> headerData = new Dictionary<string, string>();
                if (method == 6)
                {
                    url = new Uri(Properties.Settings.Default.LoginServer + "/user/login");
                    postData.Add("name", username);
                    postData.Add("pass", password);
                    postData.Add("form_id", "user_login");
                }
                else if (method == 7)
                {
                    url = new Uri(Properties.Settings.Default.LoginServer + "/rest/user/login.json");
                    postData.Add("username", username);
                    postData.Add("password", password);
                    headerData.Add("X-CSRF-Token", drupal7Token);
                }
                // Login errors are ignored, so the download continues whether or not the login
                // succeeded.
                try
                {
                    _webOperations.SyncRequest(url, postData, new Dictionary<string, byte[]>(),
                        iso88591, headerData);
                }
                catch (Exception)
                {
                }
            }

            if (args.Length >= 6)
            {
                _sha1 = args[5];
            }
            _version = args[1];
            _product = args[2];
            _url = new Uri(args[0]);
            _localAppData = 
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            // The last URL path segment becomes the file name, so a path ending in /dl/setup.exe
            // gives "setup.exe". Every character that is invalid in a file name is replaced with
            // "_".
            _filename = _url.Segments[_url.Segments.Length-1];
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                _filename = _filename.Replace(c, '_');
            }
            _fullDownloadPath = _localAppData + "\\Zenrerix\\3D RTE\\" + _filename;
            // The info and completion-marker file names end with the product argument, so each
            // product has its own pair of files.
            _downloadInfo = _localAppData + "\\Zenrerix\\3D RTE\\downloadinfo" +
                _product;
            _downloadCompleted = _localAppData + "\\Zenrerix\\3D RTE\\downloadcompleted" +
                _product;

            List<string> download = new List<string>();
            download.Add(args[0]);
            download.Add(args[1]);
            download.Add(_filename);

            // The file holds three lines: URL, version and file name. An existing file with the
            // same product suffix is overwritten.
            File.WriteAllLines(_downloadInfo,
                download.ToArray());

            // This must run before RunWorkerAsync, because InitializeComponent creates
            // backgroundWorker and wires DoWork and RunWorkerCompleted.
            InitializeComponent();
            backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// No form is ever shown, so this exit is what ends the Application.Run loop in Program. It
        /// runs after every outcome, including an exception escaping DoWork.
        /// </summary>
        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Environment.Exit(0);
        }

        /// <summary>
        /// Passes on the percentage that SyncRequest computes. WorkerReportsProgress is enabled, so
        /// ReportProgress is allowed.
        /// </summary>
        private void downloader_ProgressCallback(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            backgroundWorker.ReportProgress(e.ProgressPercentage);
        }

        private void backgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // necessary for .net4 without protected CMS
            Encoding iso88591 = Encoding.GetEncoding("iso-8859-1");

            // log the attempt of a download
            Dictionary<string, string> postData = new Dictionary<string, string>();
            // These fields go out as a GET query string to the log page. The same dictionary is
            // reused for each later message, and only "message" changes.
            postData["version"] = _version;
            postData["product"] = _product;
            postData["url"] = _url.ToString();
            postData["message"] = "begin";
            Uri url = new Uri(Properties.Settings.Default.LogServer + "/zallarel.php");
            _webOperations.HttpProtocol = WebOperations.Protocol.GET;
            try
            {
                _webOperations.SyncRequest(url, postData, new Dictionary<string, byte[]>(), iso88591);
                // When the server reports a length, a partial file at the target path is resumed.
                // A file of exactly the reported length is treated as finished without downloading
                // again.
                _webOperations.SyncRequest(_url, new Dictionary<string, string>(), new Dictionary<string, byte[]>(), iso88591, _fullDownloadPath, downloader_ProgressCallback);
                if (!string.IsNullOrEmpty(_sha1))
                {
                    using (FileStream fs = new FileStream(_fullDownloadPath, FileMode.Open))
                    using (BufferedStream bs = new BufferedStream(fs))
                    {
                        using (SHA1Managed sha1 = new SHA1Managed())
                        {
                            byte[] hash = sha1.ComputeHash(bs);
                            StringBuilder formatted = new StringBuilder(2 * hash.Length);
                            foreach (byte b in hash)
                            {
                                // Two lowercase hex digits per byte give a 40-character string for
                                // the 20-byte SHA-1.
                                formatted.AppendFormat("{0:x2}", b);
                            }
                            // The hashes are compared case-insensitively, so an expected value in
                            // uppercase still matches.
                            if (formatted.ToString().ToLower() != _sha1.ToLower())
                            {
                                // The file is closed before it is deleted.
                                bs.Close();
                                // A failed delete is reported to the log page and does not stop
                                // the checksum message that follows.
                                try
                                {
                                    File.Delete(_fullDownloadPath);
                                    File.Delete(_downloadInfo);
                                }
                                catch (Exception ex)
                                {
                                    postData["message"] = "file delete exception: " + ex.Message;
                                    _webOperations.SyncRequest(url, postData, new Dictionary<string, byte[]>(), iso88591);
                                }

                                postData["message"] = "checksum " + formatted.ToString().ToLower() + " does not match to " + _sha1.ToLower();
                                _webOperations.SyncRequest(url, postData, new Dictionary<string, byte[]>(), iso88591);
                                // Returning here leaves no completion marker.
                                return;
                            }
                        }
                    }
                }

                // An empty marker file signals success. Dispose releases the handle that
                // File.Create opens.
                File.Create(_downloadCompleted).Dispose();

                postData["message"] = "end";
                _webOperations.SyncRequest(url, postData, new Dictionary<string, byte[]>(), iso88591);
            }
            catch (Exception ex)
            {
                // Any failure in the log calls, the download or the hashing is reported here. If
                // this report also throws, the exception reaches RunWorkerCompleted, which exits
                // the process anyway.
                postData["message"] = "exception: " + ex.Message;
                _webOperations.SyncRequest(url, postData, new Dictionary<string, byte[]>(), iso88591);
            }
        }
    }
}
