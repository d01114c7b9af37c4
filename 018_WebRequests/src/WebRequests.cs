/*
 * Sends requests to the configured web pages and returns their bytes, saves them to a file, or
 * hands them to a listener. Each public request builds its parameters through Parameters (page
 * version, current hash, language), gets a WebOperations from Login and sends to the address from
 * Page, so the page, version and authentication keys must all be set. The hash, last user and
 * capability cache are static and shared by every instance, while AskForPassword is per instance.
 * Login may show a modal dialog, and it throws OperationCanceledException when that dialog is
 * cancelled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using ConfigurationCLIWrapper;
using ManagedUtils;

namespace WebRequests
{
    /// <summary>
    /// Client of the program's web server. Each page's address, version and authentication are
    /// settings (ConfigurationCLIWrapper.WebConnectionParams); every request carries the page
    /// version and the scene hash. A page whose authentication setting is "true" or "1" is asked
    /// with the stored login of the server, else the last login given, else the login dialog.
    /// </summary>
    public class WebRequests
    {
        /// <summary>
        /// Capabilities are checked by the member's name via ToString against the server's text, so
        /// each name must match that text exactly, case included.
        /// </summary>
        public enum ServerCapabilities
        {
            GetPoints,
            MakeNewPoints,
            AddTrackablePoints,
            QueryTrackablePoints,
            FetchRandomPoints,
            GetParams,
            GetFunction,
            GetPixel,
            SetPixel,
            LOGIN,
            SupportsDownloadQuota
        }

        private static string s_hash = "";
        private static bool s_serverIsGood = true;
        private static string s_lastUser = "";
        /// <summary>
        /// Starts null, so the first call with a set address always fetches the list.
        /// </summary>
        private static string s_capabilitiesUrl;
        private static List<string> s_capabilities = new List<string>();

        private bool m_askForPassword = true;

        public static string Hash
        {
            get { return s_hash; }
            set { s_hash = value; }
        }

        public static bool ServerIsGood
        {
            get { return s_serverIsGood; }
            set { s_serverIsGood = value; }
        }

        /// <summary>
        /// The user of the last request that needed a login.
        /// </summary>
        public static string LastUser
        {
            get { return s_lastUser; }
        }

        /// <summary>
        /// When false, a page that needs a login is asked without one rather than with the dialog.
        /// </summary>
        public bool AskForPassword
        {
            get { return m_askForPassword; }
            set { m_askForPassword = value; }
        }

        /// <summary>
        /// The capabilities page lists the server's capabilities as
        /// &lt;capabilities&gt;&lt;capability&gt;NAME&lt;/capability&gt;...&lt;/capabilities&gt;. It is read
        /// once per page address; a server that can't be read has none.
        /// </summary>
        public static bool IsCapabilityAvailable(ServerCapabilities capability)
        {
            string url = (string)ApplicationParametersI.Value(WebConnectionParams.serverCapabilitiesPage);
            // The list is fetched again only when the configured address changes. A failed read
            // leaves an empty list cached, and that address is not retried.
            if (url != s_capabilitiesUrl)
            {
                s_capabilitiesUrl = url;
                s_capabilities = new List<string>();
                try
                {
                    XmlDocument doc = new XmlDocument();
                    // This request is sent without Login, with the version left empty.
                    doc.Load(new MemoryStream(new WebOperations().SyncRequest(new Uri(url), Parameters(""),
                        new Dictionary<string, byte[]>(), Encoding.UTF8)));
                    foreach (XmlNode node in doc.SelectNodes("/capabilities/capability"))
                    {
                        // Trim makes whitespace around a capability name in the XML irrelevant.
                        s_capabilities.Add(node.InnerText.Trim());
                    }
                }
                catch (Exception e)
                {
                    LoggerCLIWrapper.Logger.Warn("WebRequests", "capabilities not read: " + e.Message);
                }
            }
            return s_capabilities.Contains(capability.ToString());
        }

        /// <summary>
        /// The server answers a request it can't serve with &lt;error&gt;message&lt;/error&gt;.
        /// </summary>
        public static bool TryParseErrorMessage(Stream data, out string message)
        {
            // When the result is false, message is left empty.
            message = "";
            try
            {
                XmlDocument doc = new XmlDocument();
                // Load consumes the stream, so a caller that wants to read the data again must
                // rewind it first. Text that is not XML ends in the catch and returns false.
                doc.Load(data);
                if (doc.DocumentElement.Name != "error")
                {
                    return false;
                }
                message = doc.DocumentElement.InnerText;
                return true;
            }
            catch (XmlException)
            {
                return false;
            }
        }

        public byte[] GetAvailableLayers()
        {
            return Request(WebConnectionParams.availableLayersPageAddress, WebConnectionParams.availableLayersAuthentication,
                Parameters(WebConnectionParams.availableLayersVersion));
        }

        public byte[] GetAvailableResources(Rect rect)
        {
            Dictionary<string, string> parameters = Parameters(WebConnectionParams.availableResourcesVersion);
            // The "R" format with the invariant culture always writes a '.' decimal point and
            // enough digits to read the same value back.
            parameters["left"] = rect.Left.ToString("R", CultureInfo.InvariantCulture);
            parameters["right"] = rect.Right.ToString("R", CultureInfo.InvariantCulture);
            parameters["top"] = rect.Top.ToString("R", CultureInfo.InvariantCulture);
            parameters["bottom"] = rect.Bottom.ToString("R", CultureInfo.InvariantCulture);
            return Request(WebConnectionParams.availableResourcesPageAddress, WebConnectionParams.availableResourcesAuthentication, parameters);
        }

        /// <summary>
        /// The layer comes from the layers page, asked with its uid; zip asks for the zipped form.
        /// </summary>
        public void AsyncDownloadLayer(string uid, bool zip, WebOperations.AsyncOperationListener listener)
        {
            Dictionary<string, string> parameters = Parameters(WebConnectionParams.availableLayersVersion);
            parameters["uid"] = uid;
            parameters["zip"] = zip ? "1" : "0";
            // Login runs first, so a cancelled login throws before the listener is set or any
            // request is sent.
            WebOperations web = Login(WebConnectionParams.availableLayersAuthentication);
            web.Listener = listener;
            // The call only starts the request, and the listener receives its outcome.
            web.AsyncRequest(Page(WebConnectionParams.availableLayersPageAddress), parameters, new Dictionary<string, byte[]>(), Encoding.UTF8);
        }

        public void DownloadResource(Guid uuid, DirectoryInfo folder, ProgressChangedEventHandler progress)
        {
            // The type string is the only difference between a resource and a mosaic download.
            Download(uuid, "resource", folder, progress);
        }

        public void DownloadMosaic(Guid uuid, DirectoryInfo folder, ProgressChangedEventHandler progress)
        {
            Download(uuid, "mosaic", folder, progress);
        }

        /// <summary>
        /// The quota page answers DownloadQuota for the logged-in user.
        /// </summary>
        public void GetUserQuota(ref long available, ref long max, ref string role)
        {
            byte[] data = Request(WebConnectionParams.downloadQuotaPageAddress, WebConnectionParams.downloadQuotaAuthentication,
                Parameters(WebConnectionParams.downloadQuotaVersion));
            // The ref arguments are assigned only after the reply has been deserialized, so if
            // this throws they keep the caller's values.
            DownloadQuota quota = XmlUtils.DeserializeFromXml<DownloadQuota>(new MemoryStream(data));
            available = quota.User.Availablequota;
            max = quota.User.Maxquota;
            role = quota.User.Role;
        }

        /// <summary>
        /// Opens the registration page in the system's browser.
        /// </summary>
        public void OpenRegistrationPage()
        {
            Dictionary<string, string> parameters = Parameters(WebConnectionParams.pageRegistrationVersion);
            // The parameters go into the query string, because the request is made by the browser
            // rather than by WebOperations.
            string url = Page(WebConnectionParams.pageRegistrationPageAddress) + "?"
                + new WebOperations().EncodeInputParamsToGET(parameters, new Dictionary<string, byte[]>(), Encoding.UTF8);
            Process.Start(url);
        }

        private void Download(Guid uuid, string type, DirectoryInfo folder, ProgressChangedEventHandler progress)
        {
            Dictionary<string, string> parameters = Parameters(WebConnectionParams.downloadResourcesVersion);
            parameters["uuid"] = uuid.ToString();
            parameters["type"] = type;
            // The reply is written to folder/uuid.zip, with the Guid in its default hyphenated
            // form, and progress is reported through the handler.
            Login(WebConnectionParams.downloadResourcesAuthentication).SyncRequest(Page(WebConnectionParams.downloadResourcesPageAddress),
                parameters, new Dictionary<string, byte[]>(), Encoding.UTF8, Path.Combine(folder.FullName, uuid + ".zip"), progress);
        }

        private byte[] Request(string pageKey, string authenticationKey, Dictionary<string, string> parameters)
        {
            return Login(authenticationKey).SyncRequest(Page(pageKey), parameters, new Dictionary<string, byte[]>(), Encoding.UTF8);
        }

        private static Uri Page(string pageKey)
        {
            // The setting must hold an absolute address, or the Uri constructor throws.
            return new Uri((string)ApplicationParametersI.Value(pageKey));
        }

        private static Dictionary<string, string> Parameters(string versionKey)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            // An empty key sends an empty version, which is what the capabilities request uses.
            parameters["version"] = versionKey.Length == 0 ? "" : (string)ApplicationParametersI.Value(versionKey);
            // The hash is read at call time, so a request built after Hash changes carries the new
            // value.
            parameters["hash"] = s_hash;
            parameters["language"] = (string)ApplicationParametersI.Value(WebConnectionParams.languageParameter);
            return parameters;
        }

        private WebOperations Login(string authenticationKey)
        {
            WebOperations web = new WebOperations();
            // Lowercasing first means "True" and "TRUE" also require a login. Any other value
            // sends the request without credentials.
            string authentication = ((string)ApplicationParametersI.Value(authenticationKey)).ToLower();
            if (authentication != "true" && authentication != "1")
            {
                return web;
            }
            string user = "";
            string password = "";
            // Stored logins are keyed by the capabilities page address, which stands for the
            // server.
            string server = (string)ApplicationParametersI.Value(WebConnectionParams.serverCapabilitiesPage);
            // The order of precedence is the stored login for this server, then the last login
            // from the dialog, then a new dialog, and the dialog is shown only if AskForPassword
            // allows it.
            if (UserSettingsParams.IsServerLoginAvailable(server))
            {
                UserSettingsParams.GetServerLoginData(server, ref user, ref password);
            }
            else if (LoginDialog.LastUser.Length != 0)
            {
                user = LoginDialog.LastUser;
                password = LoginDialog.LastPass;
            }
            else if (m_askForPassword)
            {
                using (LoginDialog dialog = new LoginDialog(false))
                {
                    if (dialog.ShowDialog() != DialogResult.OK)
                    {
                        throw new OperationCanceledException("Login cancelled");
                    }
                    user = dialog.Username;
                    password = dialog.Password;
                    // Checking the option saves the user and password in the settings and writes
                    // them at once.
                    if (dialog.StorePassword)
                    {
                        NativeSettings.SetValue(WebConnectionParams.loginPageUser, user);
                        NativeSettings.SetValue(WebConnectionParams.loginPagePwd, password);
                        ApplicationParametersI.Save();
                    }
                }
            }
            // LastUser changes only when credentials are actually sent, and otherwise it keeps the
            // previous user.
            if (user.Length != 0)
            {
                web.Username = user;
                web.Password = password;
                s_lastUser = user;
            }
            return web;
        }
    }
}
