// Stand-in for the program's web server (the maker's server can't be had): a small HTTP server
// on 127.0.0.1 answering the pages the program asks for, from a folder it is given:
//   server.ini        user, password (the one login it accepts), role, maxquota, availablequota,
//                     capabilities (names separated by spaces), token (for the updater's login),
//                     and layer.<UID>=<geometry type> <description>, one line per layer
//   layers/           each file is a layer: UID = file name without extension, format = extension
//                     (a .zip is the zipped layer)
//   resources/        ARS.xml (the catalogue) and the <uuid>.zip fragments it names
//   files/            plain files, served as they are (the updater's downloads)
// Pages: /capabilities, /layers, /resources, /download, /quota, /register, and the
// updater's /services/session/token, /user/login, /rest/user/login.json, /zallarel.php (each call
// is appended to log.txt). Sign-in is a plain stand-in: Basic authentication, or the form fields,
// must give the user and password of server.ini. Errors are answered <error>message</error>.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace WebServer
{
    public class StandInServer : IDisposable
    {
        private readonly HttpListener m_listener = new HttpListener();
        private readonly string m_folder;
        private readonly Dictionary<string, string> m_config = new Dictionary<string, string>();

        public readonly string Url;

        public StandInServer(string folder, int port)
        {
            m_folder = Path.GetFullPath(folder);
            Url = "http://127.0.0.1:" + port + "/";
            string ini = Path.Combine(m_folder, "server.ini");
            if (File.Exists(ini))
            {
                foreach (string line in File.ReadAllLines(ini))
                {
                    int separator = line.IndexOf('=');
                    if (separator > 0)
                        m_config[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
                }
            }
            m_listener.Prefixes.Add(Url);
        }

        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("usage: WebServer <folder> <port>");
                return 1;
            }
            using (StandInServer server = new StandInServer(args[0], int.Parse(args[1])))
            {
                server.Start();
                Console.WriteLine("serving " + args[0] + " on " + server.Url);
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }

        public void Start()
        {
            m_listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            m_listener.Close();
        }

        private string Config(string key)
        {
            string value;
            return m_config.TryGetValue(key, out value) ? value : "";
        }

        private void Listen()
        {
            while (m_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = m_listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(delegate { Serve(context); });
            }
        }

        private void Serve(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            Dictionary<string, string> query = new Dictionary<string, string>();
            foreach (string key in request.QueryString.AllKeys)
                if (key != null)
                    query[key] = request.QueryString[key];
            if (request.HttpMethod == "POST")
            {
                string body = new StreamReader(request.InputStream, Encoding.GetEncoding("iso-8859-1")).ReadToEnd();
                foreach (string pair in body.Split('&'))
                {
                    string[] parts = pair.Split(new[] { '=' }, 2);
                    if (parts.Length == 2)
                        query[System.Web.HttpUtility.UrlDecode(parts[0])] = System.Web.HttpUtility.UrlDecode(parts[1]);
                }
            }
            Console.WriteLine(request.HttpMethod + " " + request.RawUrl);
            try
            {
                string path = request.Url.AbsolutePath;
                if (path.StartsWith("/files/"))
                    SendFile(context, Path.Combine(m_folder, "files", Path.GetFileName(path)));
                else
                    switch (path)
                    {
                        case "/capabilities": Capabilities(context); break;
                        case "/layers": Layers(context, query); break;
                        case "/resources": Resources(context, query); break;
                        case "/download": Download(context, query); break;
                        case "/quota": Quota(context); break;
                        case "/register": Send(context, 200, "<html><body>Registration</body></html>"); break;
                        case "/services/session/token": Send(context, 200, Config("token")); break;
                        case "/user/login": FormLogin(context, query["name"], query["pass"]); break;
                        case "/rest/user/login.json":
                            if (request.Headers["X-CSRF-Token"] != Config("token"))
                                Error(context, 403, "Wrong token");
                            else
                                FormLogin(context, query["username"], query["password"]);
                            break;
                        case "/zallarel.php": Log(context, query); break;
                        default: Error(context, 404, "No page " + path); break;
                    }
            }
            catch (UnauthorizedAccessException e)
            {
                Error(context, 401, e.Message);
            }
            catch (Exception e)
            {
                Error(context, 500, e.Message);
            }
            context.Response.Close();
        }

        private static void Send(HttpListenerContext context, int status, string text)
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            context.Response.StatusCode = status;
            context.Response.ContentLength64 = data.Length;
            context.Response.OutputStream.Write(data, 0, data.Length);
        }

        private static void Error(HttpListenerContext context, int status, string message)
        {
            Send(context, status, "<error>" + System.Security.SecurityElement.Escape(message) + "</error>");
        }

        /// <summary>
        /// Streams a file, from the offset a "Range: bytes=N-" header asks for.
        /// </summary>
        private static void SendFile(HttpListenerContext context, string file)
        {
            if (!File.Exists(file))
            {
                Error(context, 404, "Not found: " + Path.GetFileName(file));
                return;
            }
            using (FileStream stream = File.OpenRead(file))
            {
                long from = 0;
                string range = context.Request.Headers["Range"];
                if (range != null && range.StartsWith("bytes="))
                {
                    from = long.Parse(range.Substring(6).Split('-')[0]);
                    context.Response.StatusCode = 206;
                    context.Response.AddHeader("Content-Range", "bytes " + from + "-" + (stream.Length - 1) + "/" + stream.Length);
                }
                stream.Seek(from, SeekOrigin.Begin);
                context.Response.ContentLength64 = stream.Length - from;
                stream.CopyTo(context.Response.OutputStream);
            }
        }

        /// <summary>
        /// The user of a request's Basic authentication when it matches server.ini; null when the
        /// request has none; throws when it doesn't match.
        /// </summary>
        private string User(HttpListenerContext context)
        {
            string header = context.Request.Headers["Authorization"];
            if (header == null || !header.StartsWith("Basic "))
                return null;
            string[] login = Encoding.ASCII.GetString(Convert.FromBase64String(header.Substring(6))).Split(new[] { ':' }, 2);
            if (login.Length != 2 || login[0] != Config("user") || login[1] != Config("password"))
                throw new UnauthorizedAccessException("Wrong user name or password");
            return login[0];
        }

        private void Capabilities(HttpListenerContext context)
        {
            StringBuilder xml = new StringBuilder("<capabilities>");
            foreach (string name in Config("capabilities").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                xml.Append("<capability>").Append(name).Append("</capability>");
            Send(context, 200, xml.Append("</capabilities>").ToString());
        }

        private void FormLogin(HttpListenerContext context, string user, string password)
        {
            if (user == Config("user") && password == Config("password"))
                Send(context, 200, "{\"user\":{\"name\":\"" + user + "\"}}");
            else
                Error(context, 403, "Wrong user name or password");
        }

        private void Quota(HttpListenerContext context)
        {
            if (User(context) == null)
            {
                Error(context, 401, "Login needed");
                return;
            }
            Send(context, 200, string.Format("<DownloadQuota version=\"1\"><user role=\"{0}\" maxquota=\"{1}\" availablequota=\"{2}\"/></DownloadQuota>",
                Config("role"), Config("maxquota"), Config("availablequota")));
        }

        /// <summary>
        /// Without uid: the list of layers, one per file of layers/, with the geometry type and
        /// description of its layer.<UID> line in server.ini. With uid: that layer's file;
        /// an unknown uid is answered with an error message, which the client looks for.
        /// </summary>
        private void Layers(HttpListenerContext context, Dictionary<string, string> query)
        {
            User(context);
            string folder = Path.Combine(m_folder, "layers");
            string uid;
            if (query.TryGetValue("uid", out uid))
            {
                foreach (string file in Directory.GetFiles(folder))
                    if (Path.GetFileNameWithoutExtension(file) == uid)
                    {
                        SendFile(context, file);
                        return;
                    }
                Error(context, 200, "Unknown layer " + uid);
                return;
            }
            StringBuilder xml = new StringBuilder("<layers version=\"1\">");
            foreach (string file in Directory.GetFiles(folder))
            {
                FileInfo info = new FileInfo(file);
                string name = Path.GetFileNameWithoutExtension(file);
                string[] layer = Config("layer." + name).Split(new[] { ' ' }, 2);
                xml.AppendFormat("<layer UID=\"{0}\" description=\"{1}\" lastModificationTime=\"{2:yyyy-MM-ddTHH:mm:ssZ}\" geometryType=\"{3}\">"
                    + "<formats><format {4}compression=\"{5}\" size=\"{6}\"/></formats></layer>",
                    name, System.Security.SecurityElement.Escape(layer.Length == 2 ? layer[1] : ""), info.LastWriteTimeUtc, layer[0],
                    info.Extension == ".zip" ? "" : "type=\"" + info.Extension.TrimStart('.') + "\" ", info.Extension == ".zip" ? "zip" : "none", info.Length);
            }
            Send(context, 200, xml.Append("</layers>").ToString());
        }

        /// <summary>
        /// The catalogue resources/ARS.xml with only the elements whose Georef meets the asked
        /// rectangle (left, right, top, bottom); resources left without elements are dropped.
        /// </summary>
        private void Resources(HttpListenerContext context, Dictionary<string, string> query)
        {
            User(context);
            double left = double.Parse(query["left"], CultureInfo.InvariantCulture);
            double right = double.Parse(query["right"], CultureInfo.InvariantCulture);
            double top = double.Parse(query["top"], CultureInfo.InvariantCulture);
            double bottom = double.Parse(query["bottom"], CultureInfo.InvariantCulture);
            XmlDocument ars = new XmlDocument();
            ars.Load(Path.Combine(m_folder, "resources", "ARS.xml"));
            foreach (XmlElement resource in new List<XmlElement>(Elements(ars.DocumentElement)))
            {
                foreach (XmlElement element in new List<XmlElement>(Elements(resource)))
                {
                    XmlElement georef = element["Georef"];
                    if (georef == null)
                        continue;
                    if (Number(georef, "left") > right || Number(georef, "right") < left
                        || Number(georef, "top") < bottom || Number(georef, "bottom") > top)
                        resource.RemoveChild(element);
                }
                if (resource.SelectNodes("*[starts-with(name(), 'element_')]").Count == 0)
                    ars.DocumentElement.RemoveChild(resource);
            }
            Send(context, 200, ars.OuterXml);
        }

        private static IEnumerable<XmlElement> Elements(XmlElement parent)
        {
            foreach (XmlNode node in parent.ChildNodes)
                if (node is XmlElement)
                    yield return (XmlElement)node;
        }

        private static double Number(XmlElement element, string attribute)
        {
            return double.Parse(element.GetAttribute(attribute), CultureInfo.InvariantCulture);
        }

        private void Download(HttpListenerContext context, Dictionary<string, string> query)
        {
            User(context);
            SendFile(context, Path.Combine(m_folder, "resources", new Guid(query["uuid"]) + ".zip"));
        }

        private void Log(HttpListenerContext context, Dictionary<string, string> query)
        {
            List<string> fields = new List<string>();
            foreach (KeyValuePair<string, string> pair in query)
                fields.Add(pair.Key + "=" + pair.Value);
            lock (m_config)
                File.AppendAllText(Path.Combine(m_folder, "log.txt"), string.Join(" ", fields.ToArray()) + "\n");
            Send(context, 200, "ok");
        }
    }
}
