/*
 * ServerFolder builds a temp folder with server.ini, layer files, resource zips and an ARS.xml
 * index. It starts a StandInServer on a free port and writes its page addresses into
 * NativeSettings, so WebRequests talks to it. The tests cover layer and resource lists, resource,
 * mosaic and async layer downloads, quota login, capabilities, the wrapper's capability check, and
 * the login dialog. Settings and several Web members (Hash, LastUser, ServerIsGood) are static, so
 * tests share state and reset the parts they change.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using ConfigurationCLIWrapper;
using ManagedUtils;
using WebServer;
using Xunit;
using Web = WebRequests.WebRequests;

namespace Tests
{
    /// <summary>
    /// A folder for the stand-in server, with the server started on a free port and the
    /// program's page settings pointing at it.
    /// </summary>
    public class ServerFolder : IDisposable
    {
        /// <summary>
        /// Each instance gets its own temp folder, so tests never see each other's server files.
        /// </summary>
        public readonly string Folder = Temp.Folder();
        /// <summary>
        /// Two ids, one for each resource zip, used by the resource, mosaic and downloader tests.
        /// </summary>
        public readonly Guid Near = Guid.NewGuid(), Far = Guid.NewGuid();
        public StandInServer Server;

        /// <summary>
        /// The capabilities string is written as a space-separated list into server.ini; tests pass
        /// other lists to check what the client reports.
        /// </summary>
        public ServerFolder(string capabilities = "LOGIN SupportsDownloadQuota GetPoints")
        {
            // server.ini holds the login the quota and dialog tests use, the role and the quota
            // numbers they expect (4000 available, 9000 max), plus one layer.name entry per layer
            // with its type and description.
            File.WriteAllText(Path("server.ini"), "user=anna\npassword=secret\nrole=editor\nmaxquota=9000\navailablequota=4000\ntoken=t0k\ncapabilities=" + capabilities
                + "\nlayer.roads=LINESTRING Main roads\nlayer.parcels=AREA Parcels & lots\n");
            Directory.CreateDirectory(Path("layers"));
            Directory.CreateDirectory(Path("resources"));
            Directory.CreateDirectory(Path("files"));
            File.WriteAllText(Path("layers", "roads.csv"), "id;name\n1;main\n");
            // 30000 bytes whose values wrap at 256 through the byte cast.
            File.WriteAllBytes(Path("layers", "parcels.zip"), Enumerable.Range(0, 30000).Select(i => (byte)i).ToArray());
            // A fixed UTC write time, which the layers test expects back as lastModificationTime
            // with a Z suffix.
            File.SetLastWriteTimeUtc(Path("layers", "roads.csv"), new DateTime(2024, 1, 2, 3, 4, 5, DateTimeKind.Utc));
            // The raster holds Near at coordinates 0 to 100 and Far at 5000 to 5100, and the model
            // sits at 9000 to 9100. A request rectangle whose values all lie between 50 and 150
            // therefore overlaps only the Near element.
            File.WriteAllText(Path("resources", "ARS.xml"),
                "<ARS version='1'><raster UUID='" + Guid.NewGuid() + "' description='Ortho'>"
                + Element(Near, 0, 100, 100, 0) + Element(Far, 5000, 5100, 5100, 5000) + "</raster>"
                + "<Model UUID='" + Guid.NewGuid() + "' description='Far model'>" + Element(Guid.NewGuid(), 9000, 9100, 9100, 9000).Replace("raster", "model") + "</Model></ARS>");
            File.WriteAllBytes(Path("resources", Near + ".zip"), Enumerable.Range(0, 100000).Select(i => (byte)(i % 251)).ToArray());
            // A 3-byte file, so the mosaic test can check the downloaded size exactly.
            File.WriteAllBytes(Path("resources", Far + ".zip"), new byte[] { 1, 2, 3 });
            Start();
        }

        /// <summary>
        /// Builds one element_raster with its Georef bounds, a Compressedfile whose UUID names the
        /// zip, and one tif listed under Images.
        /// </summary>
        private static string Element(Guid zip, int left, int right, int top, int bottom)
        {
            return "<element_raster bands='1'><Georef left='" + left + "' right='" + right + "' top='" + top + "' bottom='" + bottom + "'/>"
                + "<Compressedfile UUID='" + zip + "' size='100000'/><Files path='Images'><File name='" + zip + ".tif' size='5'/></Files></element_raster>";
        }

        /// <summary>
        /// Can be called again after Dispose, because it creates a new server and rewrites every
        /// page setting to the new port.
        /// </summary>
        public void Start()
        {
            Server = new StandInServer(Folder, TestServer.FreePort());
            Server.Start();
            Set(WebConnectionParams.serverCapabilitiesPage, "capabilities");
            Set(WebConnectionParams.loginPageAddress, "login");
            Set(WebConnectionParams.availableLayersPageAddress, "layers");
            Set(WebConnectionParams.availableResourcesPageAddress, "resources");
            Set(WebConnectionParams.downloadResourcesPageAddress, "download");
            Set(WebConnectionParams.downloadQuotaPageAddress, "quota");
            // Quota requests need a login, and the stored user is cleared so each test begins with
            // no saved login.
            NativeSettings.SetValue(WebConnectionParams.downloadQuotaAuthentication, "true");
            NativeSettings.SetValue(WebConnectionParams.loginPageUser, "");
        }

        private void Set(string key, string page)
        {
            // Page names are appended straight to Url, which is used with its trailing slash.
            NativeSettings.SetValue(key, Server.Url + page);
        }

        /// <summary>
        /// Roots the given parts in Folder. System.IO is written out because this method's own name
        /// hides the Path class.
        /// </summary>
        public string Path(params string[] parts)
        {
            return System.IO.Path.Combine(new[] { Folder }.Concat(parts).ToArray());
        }

        /// <summary>
        /// Only stops the server; the temp folder is left in place.
        /// </summary>
        public void Dispose()
        {
            Server.Dispose();
        }
    }

    public class WebRequestsTests
    {
        [Fact]
        public void LayersListComesFromTheServersLayerFiles()
        {
            using (ServerFolder server = new ServerFolder())
            {
                XmlDocument layers = new XmlDocument();
                layers.LoadXml(Encoding.UTF8.GetString(new Web().GetAvailableLayers()));
                // One layer per layer.* line in server.ini. The UIDs are sorted because the order
                // is not checked.
                Assert.Equal(new[] { "parcels", "roads" }, layers.SelectNodes("/layers/layer/@UID").Cast<XmlNode>().Select(n => n.Value).OrderBy(n => n));
                Assert.Equal("2024-01-02T03:04:05Z", layers.SelectSingleNode("/layers/layer[@UID='roads']/@lastModificationTime").Value);
                // Only the zip layer has a compression attribute on its format.
                Assert.Equal("zip", layers.SelectSingleNode("/layers/layer[@UID='parcels']/formats/format/@compression").Value);
            }
        }

        [Fact]
        public void ResourcesListHoldsOnlyWhatMeetsTheRectangle()
        {
            using (ServerFolder server = new ServerFolder())
            {
                // Hash is static, so it carries over to every later Web instance.
                Web.Hash = "h1";
                XmlDocument ars = new XmlDocument();
                ars.LoadXml(Encoding.UTF8.GetString(new Web().GetAvailableResources(new Rect(50, 150, 150, 50))));
                Assert.Equal(server.Near.ToString(), ars.SelectSingleNode("//Compressedfile/@UUID").Value);
                // Exactly one element is returned, and it is the Near one; the Far element and the
                // model lie outside the rectangle.
                Assert.Single(ars.SelectNodes("//element_raster"));
                Assert.Empty(ars.SelectNodes("//Model"));
            }
        }

        [Fact]
        public void ResourceAndMosaicDownloadIntoTheFolderWithProgress()
        {
            using (ServerFolder server = new ServerFolder())
            {
                DirectoryInfo folder = new DirectoryInfo(Temp.Folder());
                List<int> progress = new List<int>();
                // Records each reported percentage, and the final report must be 100.
                new Web().DownloadResource(server.Near, folder, (s, e) => progress.Add(e.ProgressPercentage));
                Assert.Equal(File.ReadAllBytes(server.Path("resources", server.Near + ".zip")), File.ReadAllBytes(Path.Combine(folder.FullName, server.Near + ".zip")));
                Assert.Equal(100, progress.Last());
                // Passing a null callback must be accepted.
                new Web().DownloadMosaic(server.Far, folder, null);
                Assert.Equal(3, new FileInfo(Path.Combine(folder.FullName, server.Far + ".zip")).Length);
                // An id the server has no zip for must throw rather than leave an empty file.
                Assert.ThrowsAny<Exception>(() => new Web().DownloadResource(Guid.NewGuid(), folder, null));
            }
        }

        [Fact]
        public void LayerDownloadsAsynchronouslyAndAnUnknownLayerGivesAnErrorMessage()
        {
            using (ServerFolder server = new ServerFolder())
            {
                AsyncListener listener = new AsyncListener();
                new Web().AsyncDownloadLayer("parcels", true, listener);
                // Done is signalled when the async download ends; the test allows up to 10
                // seconds.
                Assert.True(listener.Done.WaitOne(10000));
                Assert.Null(listener.Error);
                Assert.Equal(File.ReadAllBytes(server.Path("layers", "parcels.zip")), listener.Data.ToArray());

                listener = new AsyncListener();
                new Web().AsyncDownloadLayer("nothing", false, listener);
                Assert.True(listener.Done.WaitOne(10000));
                // Data was just written to, so it is rewound before being parsed.
                listener.Data.Position = 0;
                string message;
                // A request for an unknown layer produces an error body, not an exception, and
                // TryParseErrorMessage extracts its text.
                Assert.True(Web.TryParseErrorMessage(listener.Data, out message));
                Assert.Equal("Unknown layer nothing", message);
                // Well-formed XML that is not an error message and non-XML binary data both return
                // false.
                Assert.False(Web.TryParseErrorMessage(new MemoryStream(Encoding.UTF8.GetBytes("<layers/>")), out message));
                Assert.False(Web.TryParseErrorMessage(new MemoryStream(new byte[] { 80, 75, 3, 4 }), out message));
            }
        }

        [Fact]
        public void QuotaNeedsTheStoredLogin()
        {
            using (ServerFolder server = new ServerFolder())
            {
                long available = 0, max = 0;
                string role = "";
                // With AskForPassword off and no stored user, no dialog appears. The server
                // answers 401, and the WebException carries that response.
                Web web = new Web { AskForPassword = false };
                WebException refused = Assert.Throws<WebException>(() => web.GetUserQuota(ref available, ref max, ref role));
                Assert.Equal(HttpStatusCode.Unauthorized, ((HttpWebResponse)refused.Response).StatusCode);

                NativeSettings.SetValue(WebConnectionParams.loginPageUser, "anna");
                NativeSettings.SetValue(WebConnectionParams.loginPagePwd, "secret");
                web.GetUserQuota(ref available, ref max, ref role);
                // LastUser records the name the request logged in with.
                Assert.Equal(new object[] { 4000L, 9000L, "editor", "anna" }, new object[] { available, max, role, Web.LastUser });

                NativeSettings.SetValue(WebConnectionParams.loginPagePwd, "wrong");
                Assert.Throws<WebException>(() => web.GetUserQuota(ref available, ref max, ref role));
                // Clears the stored user again so later tests start without a login.
                NativeSettings.SetValue(WebConnectionParams.loginPageUser, "");
            }
        }

        [Fact]
        public void CapabilitiesAreThoseTheServerLists()
        {
            using (ServerFolder server = new ServerFolder("LOGIN GetPixel"))
            {
                Assert.True(Web.IsCapabilityAvailable(Web.ServerCapabilities.LOGIN));
                Assert.True(Web.IsCapabilityAvailable(Web.ServerCapabilities.GetPixel));
                Assert.False(Web.IsCapabilityAvailable(Web.ServerCapabilities.SupportsDownloadQuota));
            }
            // After the server is disposed, the page points at a free port with nothing started on
            // it, and the check must return false rather than throw.
            NativeSettings.SetValue(WebConnectionParams.serverCapabilitiesPage, "http://127.0.0.1:" + TestServer.FreePort() + "/none");
            Assert.False(Web.IsCapabilityAvailable(Web.ServerCapabilities.LOGIN));
        }

        [Fact]
        public void WrapperAsksTheServerOnlyWhenItIsGood()
        {
            // The wrapper's check is a private static method of Module1, so it is reached by
            // reflection.
            MethodInfo available = typeof(WebRequestsWrapper.ServerCapabilities).Assembly.GetType("Module1")
                .GetMethod("IsServerCapabilityAvailable", BindingFlags.NonPublic | BindingFlags.Static);
            using (ServerFolder server = new ServerFolder("GetPoints"))
            {
                Web.ServerIsGood = true;
                // When the server is marked good, the answer follows the server's list: GetPoints
                // is listed and SetPixel is not.
                Assert.True((bool)available.Invoke(null, new object[] { WebRequestsWrapper.ServerCapabilities.GetPoints }));
                Assert.False((bool)available.Invoke(null, new object[] { WebRequestsWrapper.ServerCapabilities.SetPixel }));
                Web.ServerIsGood = false;
                try
                {
                    // Between the tenth-call internet probes the answer is no without asking.
                    FieldInfo counter = available.DeclaringType.GetField("ConnectionCheckCounter", BindingFlags.NonPublic | BindingFlags.Static);
                    counter.SetValue(null, 1);
                    for (int i = 0; i < 9; i++)
                        Assert.False((bool)available.Invoke(null, new object[] { WebRequestsWrapper.ServerCapabilities.GetPoints }));
                    // Each of the nine calls adds one to the counter, taking it from 1 to 10.
                    Assert.Equal(10, counter.GetValue(null));
                }
                finally
                {
                    // Restores the static flag in the finally block so other tests are not left
                    // with a bad server.
                    Web.ServerIsGood = true;
                }
            }
        }

        [Fact]
        public void LoginDialogCancelStopsTheRequestAndOkLogsInAndRemembersTheLogin()
        {
            using (ServerFolder server = new ServerFolder())
            {
                long available = 0, max = 0;
                string role = "";
                // DialogCloser answers the first LoginDialog with Cancel. The request then throws
                // OperationCanceledException and no user is remembered.
                using (new DialogCloser(DialogResult.Cancel, f => f is WebRequests.LoginDialog))
                    Assert.Throws<OperationCanceledException>(() => new Web().GetUserQuota(ref available, ref max, ref role));
                Assert.Equal("", WebRequests.LoginDialog.LastUser);

                // The third argument fills in the dialog's controls before it is closed with OK.
                // Ticking the store box should write the login to the settings file read below.
                using (DialogCloser closer = new DialogCloser(DialogResult.OK, f => f is WebRequests.LoginDialog, f =>
                {
                    f.Controls["m_username"].Text = "anna";
                    f.Controls["m_password"].Text = "secret";
                    ((CheckBox)f.Controls["m_storeUsrPwd"]).Checked = true;
                }))
                    new Web().GetUserQuota(ref available, ref max, ref role);
                Assert.Equal(4000L, available);
                Assert.Equal("anna", WebRequests.LoginDialog.LastUser);
                string[] saved = File.ReadAllLines(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Zenrerix", "3D RTE", "Settings.ini"));
                Assert.Contains("LoginPageUser=anna", saved);
                Assert.Contains("LoginPagePwd=secret", saved);
            }
        }
    }
}
