/*
 * Covers the shared utility library area by area. The areas are the download session queue kept in
 * files, HTTP requests through WebOperations against a local TestServer, XML serialization,
 * validation and text helpers, zip archives, encryption, the settings database, file and system
 * helpers, rectangle arithmetic, and the library's dialogs answered by DialogCloser.
 * DownloadSession.Folder is static and is pointed at a fresh temporary folder at the start of each
 * session test. The settings database is written under the user's application data folder and
 * deleted afterwards. TestServer records each request as a string beginning with method and path,
 * which the web tests match.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using ManagedUtils;
using ManagedUtils.GUI;
using Xunit;

namespace Tests
{
    public class DownloadSessionTests
    {
        [Fact]
        public void QueueIsCreatedAppendedReadAndEmptied()
        {
            // DownloadSession.Folder is static, so each test first points it at its own empty
            // folder.
            DownloadSession.Folder = Temp.Folder();
            Guid a = Guid.NewGuid(), b = Guid.NewGuid(), c = Guid.NewGuid();
            Assert.True(DownloadSession.IsSessionEmpty());
            // Before any session exists, the queue reads as empty and GetFirstDownload returns
            // Guid.Empty.
            Assert.Equal(Guid.Empty, DownloadSession.GetFirstDownload());

            DownloadSession.CreateDownloadSession(new List<Guid> { a, b });
            // Appending [b, c] to [a, b] gives [a, b, c]: a GUID already queued is not added
            // twice.
            DownloadSession.AppendDownloadSession(new List<Guid> { b, c });
            Assert.Equal(new[] { a, b, c }, DownloadSession.LoadDownloadSession());
            // The queue file lives at Folder/.downloadSession/.downloadList.
            Assert.Equal(Path.Combine(DownloadSession.Folder, ".downloadSession", ".downloadList"), DownloadSession.DownloadList);

            // Dropping the head of [a, b, c] leaves b first.
            DownloadSession.DeleteFirstDownload();
            Assert.Equal(b, DownloadSession.GetFirstDownload());

            // WriteARS and ReadARS round-trip the bytes unchanged.
            DownloadSession.WriteARS(new byte[] { 1, 2, 3 });
            Assert.Equal(new byte[] { 1, 2, 3 }, DownloadSession.ReadARS());

            // Under Mono the WMI process query is Windows-only: it is logged and nothing is found.
            Assert.False(DownloadSession.IsDownloaderRunning());

            // DeleteSession removes the queue, so the session reads as empty again.
            DownloadSession.DeleteSession();
            Assert.True(DownloadSession.IsSessionEmpty());
        }

        [Fact]
        public void FinishedZipsAreTheGuidNamedOnesNoLongerQueued()
        {
            DownloadSession.Folder = Temp.Folder();
            Guid queued = Guid.NewGuid(), done = Guid.NewGuid();
            DownloadSession.CreateDownloadSession(new List<Guid> { queued });
            foreach (string name in new[] { queued.ToString(), done.ToString(), "other" })
                File.WriteAllText(Path.Combine(DownloadSession.SessionFolder, name + ".zip"), "");
            // Only done.zip counts as finished.
            Assert.Equal(new[] { done.ToString() + ".zip" }, DownloadSession.ZipFiles.Select(Path.GetFileName));
        }
    }

    public class WebOperationsTests
    {
        /// <summary>
        /// 200000 bytes following i * 7 truncated to a byte, so a download resumed from the wrong
        /// offset ends with different content.
        /// </summary>
        private static readonly byte[] s_file = Enumerable.Range(0, 200000).Select(i => (byte)(i * 7)).ToArray();

        /// <summary>
        /// Answers with the whole file, or with the part named by a "bytes=N-" Range header. N is
        /// read after the six characters of "bytes=", the status becomes 206, and Content-Range
        /// gives N to the last byte out of the total. For bytes=50000- it sends 150000 bytes with
        /// Content-Range bytes 50000-199999/200000.
        /// </summary>
        private static void ServeFile(HttpListenerContext context)
        {
            string range = context.Request.Headers["Range"];
            int from = range == null ? 0 : int.Parse(range.Substring(6).TrimEnd('-'));
            if (range != null)
            {
                context.Response.StatusCode = 206;
                context.Response.AddHeader("Content-Range", "bytes " + from + "-" + (s_file.Length - 1) + "/" + s_file.Length);
            }
            TestServer.Write(context, s_file.Skip(from).ToArray());
        }

        [Fact]
        public void GetKeepsTheParametersOfAUrlThatAlreadyHasAQuery()
        {
            using (TestServer server = new TestServer(c => TestServer.Write(c, Encoding.UTF8.GetBytes("answer"))))
            {
                WebOperations web = new WebOperations();
                byte[] answer = web.SyncRequest(new Uri(server.Url + "page?a=1"),
                    new Dictionary<string, string> { { "text", "x y" } },
                    new Dictionary<string, byte[]> { { "bin", new byte[] { 1, 2 } } }, Encoding.UTF8);
                Assert.Equal("answer", Encoding.UTF8.GetString(answer));
                web.SyncRequest(new Uri(server.Url + "plain"), new Dictionary<string, string> { { "k", "v" } },
                    new Dictionary<string, byte[]>(), Encoding.UTF8);
                // Text and binary parameters are URL-encoded and appended with & to the existing
                // query a=1; the space in "x y" becomes +, and the two bytes are written in an
                // encoded text form.
                Assert.StartsWith("GET /page?a=1&text=x+y&bin=AQI%3d ", server.Requests[0]);
                // Without an existing query, the parameters open one with ?.
                Assert.StartsWith("GET /plain?k=v ", server.Requests[1]);
            }
        }

        [Fact]
        public void PostSendsTheParametersInTheBodyWithBasicAuthorization()
        {
            using (TestServer server = new TestServer(c => TestServer.Write(c, new byte[] { 9 })))
            {
                WebOperations web = new WebOperations { HttpProtocol = WebOperations.Protocol.POST, Username = "u", Password = "p" };
                Assert.Equal(new byte[] { 9 }, web.SyncRequest(new Uri(server.Url + "post"),
                    new Dictionary<string, string> { { "name", "è" } }, new Dictionary<string, byte[]>(), Encoding.UTF8));
                // With POST the parameters go in the body, not the URL. è is sent as its UTF-8
                // bytes c3 a8, percent-encoded, and the username and password produce a Basic
                // authorization header.
                Assert.Equal("POST /post name=%c3%a8 Basic dTpw ", server.Requests[0]);
            }
        }

        [Fact]
        public void DownloadToAFileResumesWithARangeAndReportsProgress()
        {
            using (TestServer server = new TestServer(ServeFile))
            {
                string file = Path.Combine(Temp.Folder(), "sub", "data.bin");
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                // The first 50000 bytes are already on disk, so the download must continue from
                // there.
                File.WriteAllBytes(file, s_file.Take(50000).ToArray());
                List<int> progress = new List<int>();
                new WebOperations().SyncRequest(new Uri(server.Url + "data.bin"), new Dictionary<string, string>(),
                    new Dictionary<string, byte[]>(), Encoding.UTF8, file, (s, e) => progress.Add(e.ProgressPercentage));
                Assert.Equal(s_file, File.ReadAllBytes(file));
                // The second recorded request carries the Range that resumes at the existing file
                // length.
                Assert.EndsWith("bytes=50000-", server.Requests[1]);
                // The first report already exceeds 25 percent, the share (50000 of 200000) present
                // before any new data arrived.
                Assert.True(progress.First() > 25);
                Assert.Equal(100, progress.Last());

                // Into a folder, the file takes the name of the address without its query.
                new WebOperations().SyncRequest(new Uri(server.Url + "data.bin"), new Dictionary<string, string>(),
                    new Dictionary<string, byte[]>(), Encoding.UTF8, Path.GetDirectoryName(file), null);
                // The folder still holds just data.bin, so downloading into it made no second
                // file.
                Assert.Equal(new[] { file }, Directory.GetFiles(Path.GetDirectoryName(file)));

                // A download that breaks off leaves its file closed.
                string broken = Path.Combine(Temp.Folder(), "broken.bin");
                // The progress callback throws, which ends the download; the IOException reaches
                // the caller.
                Assert.Throws<IOException>(() => new WebOperations().SyncRequest(new Uri(server.Url + "data.bin"), new Dictionary<string, string>(),
                    new Dictionary<string, byte[]>(), Encoding.UTF8, broken, (s, e) => { throw new IOException("disk full"); }));
                // Opening with FileShare.None succeeds only if no other handle on the file is
                // still open.
                new FileStream(broken, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
            }
        }

        [Fact]
        public void AsyncRequestHandsTheDataToItsListener()
        {
            using (TestServer server = new TestServer(ServeFile))
            {
                AsyncListener listener = new AsyncListener();
                WebOperations web = new WebOperations { Listener = listener };
                web.AsyncRequest(new Uri(server.Url + "data.bin?x=1"), new Dictionary<string, string> { { "y", "2" } },
                    new Dictionary<string, byte[]>(), Encoding.UTF8);
                // AsyncRequest returns at once; the listener's Done is waited on for up to ten
                // seconds.
                Assert.True(listener.Done.WaitOne(10000));
                Assert.Null(listener.Error);
                Assert.Equal(s_file, listener.Data.ToArray());
                // Query parameters merge as in SyncRequest: y=2 follows x=1.
                Assert.StartsWith("GET /data.bin?x=1&y=2 ", server.Requests[0]);

                // A failure while the data is read ends the request with that error.
                listener = new AsyncListener { Failure = new IOException("disk full") };
                web.Listener = listener;
                web.AsyncRequest(new Uri(server.Url + "data.bin"), new Dictionary<string, string>(), new Dictionary<string, byte[]>(), Encoding.UTF8);
                Assert.True(listener.Done.WaitOne(10000));
                // The failure is passed to the listener as its error, not thrown from
                // AsyncRequest.
                Assert.IsType<IOException>(listener.Error);
            }
        }

        [Fact]
        public void ProtocolErrorIsThrown()
        {
            using (TestServer server = new TestServer(c => c.Response.StatusCode = 404))
            {
                // A 404 from the server surfaces as WebException.
                Assert.Throws<WebException>(() => new WebOperations().SyncRequest(new Uri(server.Url + "none"),
                    new Dictionary<string, string>(), new Dictionary<string, byte[]>(), Encoding.UTF8));
            }
        }
    }

    /// <summary>
    /// Public fields, so XmlSerializer writes them as Name and Age elements, the shape the Schema
    /// constant describes.
    /// </summary>
    public class Person
    {
        public string Name;
        public int Age;
    }

    /// <summary>
    /// Puts the dictionary before another member, so reading must stop at the dictionary's own end
    /// tag and leave After readable.
    /// </summary>
    public class Holder
    {
        public SerializableDictionary Entries;
        public string After;
    }

    public class XmlTests
    {
        /// <summary>
        /// Person holds Name as a string, then Age as an int, in that order.
        /// </summary>
        private const string Schema = "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema'><xs:element name='Person'><xs:complexType><xs:sequence>"
            + "<xs:element name='Name' type='xs:string'/><xs:element name='Age' type='xs:int'/></xs:sequence></xs:complexType></xs:element></xs:schema>";

        private static Stream Text(string text)
        {
            // Wraps a string as a UTF-8 stream for the APIs that take streams.
            return new MemoryStream(Encoding.UTF8.GetBytes(text));
        }

        [Fact]
        public void SerializedObjectReadsBackWithAndWithoutSchema()
        {
            MemoryStream xml = new MemoryStream();
            XmlUtils.SerializeToXml(xml, new Person { Name = "Ada", Age = 36 });
            // Serializing leaves the stream at its end, so it is rewound before each read.
            xml.Position = 0;
            Assert.Equal("Ada", XmlUtils.DeserializeFromXml<Person>(xml).Name);
            xml.Position = 0;
            Assert.Equal(36, XmlUtils.DeserializeFromXml<Person>(xml, Text(Schema)).Age);

            string file = Path.Combine(Temp.Folder(), "p.xml");
            // The file declares iso-8859-1 and is written in it, so the name with ë decodes
            // correctly. Age holds x, which is not an int, so only the schema check fails.
            File.WriteAllText(file, "<?xml version='1.0' encoding='iso-8859-1'?><Person><Name>Zoë</Name><Age>x</Age></Person>", Encoding.GetEncoding("iso-8859-1"));
            // With a schema, deserializing throws XmlException. XmlSchemaValidator instead returns
            // false and collects one error.
            Assert.Throws<XmlException>(() => XmlUtils.DeserializeFromXml<Person>(file, Text(Schema)));
            XmlSchemaValidator validator = new XmlSchemaValidator();
            Assert.False(validator.Validate(File.OpenRead(file), new[] { Text(Schema) }));
            Assert.Single(validator.GetErrors());
        }

        [Fact]
        public void EscapeAndUnescapeAreInverse()
        {
            // Both < and & are escaped, and unescaping the escaped text gives the input back.
            Assert.Equal("a&lt;b &amp; c", XmlUtils.XmlEscape("a<b & c"));
            Assert.Equal("a<b & c", XmlUtils.XmlUnescape(XmlUtils.XmlEscape("a<b & c")));
        }

        [Fact]
        public void HtmlBecomesPlainText()
        {
            string html = "<html><head>\n<title>T</title>\n</head><body><script type='x'>\nvar a;\n</script>Hello&nbsp;world"
                + "<style>\np {}\n</style><br>&#8221;done&#8221; &copy;<script>b()</script> end</body></html>";
            // head, script and style contents are dropped, &nbsp; becomes a space, <br> a newline,
            // &#8221; the character U+201D and &copy; the text (c).
            Assert.Equal("Hello world\n \u201ddone\u201d (c) end", XmlUtils.HTML2Text(html));
            // null input gives null.
            Assert.Null(XmlUtils.HTML2Text(null));
        }

        [Fact]
        public void WrapperCreatesUpdatesAndRemovesAChild()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<root xmlns='urn:x'><a/><a/></root>");
            // The prefix x is mapped to urn:x, so the x: names in the calls below resolve against
            // the document's default namespace.
            XmlDocumentWrapper wrapper = new XmlDocumentWrapper(doc, new[] { new KeyValuePair<string, string>("x", "urn:x") });
            wrapper.CreateOrUpdateChildElement(doc.DocumentElement, "urn:x", "x:name", "one");
            // A second call updates the existing name element instead of adding another.
            wrapper.CreateOrUpdateChildElement(doc.DocumentElement, "urn:x", "x:name", "two");
            Assert.Equal("two", wrapper.FindNodeAtFirstLevel(doc.DocumentElement, "x:name").InnerText);
            Assert.Equal(2, wrapper.FindNodesAtFirstLevel(doc.DocumentElement, "x:a").Count);
            // More than one matching child makes FindNodeAtFirstLevel throw; FindNodesAtFirstLevel
            // returns all of them.
            Assert.Throws<InvalidOperationException>(() => wrapper.FindNodeAtFirstLevel(doc.DocumentElement, "x:a"));
            // null as the value removes the element.
            wrapper.CreateOrUpdateChildElement(doc.DocumentElement, "urn:x", "x:name", null);
            Assert.Null(wrapper.FindNodeAtFirstLevel(doc.DocumentElement, "x:name"));
        }

        [Fact]
        public void SceneFileIsRead()
        {
            string file = Path.Combine(Temp.Folder(), "Scene.xml");
            File.WriteAllText(file, "<Scena><Name>Alps</Name><ModelPath>Model</ModelPath><Vertical_Exag>1.5</Vertical_Exag></Scena>");
            Scena scene = XmlUtils.DeserializeFromXml<Scena>(file);
            Assert.Equal("Alps", scene.Name);
            Assert.Equal("Model", scene.ModelPath);
            // Vertical_Exag comes back as the string "1.5", not as a number.
            Assert.Equal("1.5", scene.Vertical_Exag);
        }

        [Fact]
        public void DictionaryWritesAndReadsItsEntries()
        {
            SerializableDictionary dictionary = new SerializableDictionary { { "a", "1" }, { "b", "2" } };
            MemoryStream xml = new MemoryStream();
            XmlUtils.SerializeToXml(xml, dictionary);
            xml.Position = 0;
            // The entries round-trip by key, and the count stays 2.
            SerializableDictionary read = XmlUtils.DeserializeFromXml<SerializableDictionary>(xml);
            Assert.Equal("2", read["b"]);
            Assert.Equal(2, read.Count);

            // As a member, the members after it are read too.
            xml = new MemoryStream();
            XmlUtils.SerializeToXml(xml, new Holder { Entries = dictionary, After = "z" });
            xml.Position = 0;
            Holder holder = XmlUtils.DeserializeFromXml<Holder>(xml);
            Assert.Equal("1", holder.Entries["a"]);
            Assert.Equal("z", holder.After);
        }
    }

    public class ArchiveTests
    {
        [Fact]
        public void FolderWithAnEmptySubfolderZipsAndUnzips()
        {
            string folder = Temp.Folder();
            Directory.CreateDirectory(Path.Combine(folder, "sub", "empty"));
            File.WriteAllText(Path.Combine(folder, "a.txt"), "a");
            File.WriteAllText(Path.Combine(folder, "sub", "b.txt"), "b");
            string zip = Path.Combine(Temp.Folder(), "f.zip");
            Archive.ZipFolder(folder, zip);
            string output = Temp.Folder();
            // Entry names use forward slashes, and the empty subfolder is kept as an entry ending
            // in /.
            Assert.Equal(new[] { "a.txt", "sub/b.txt", "sub/empty/" }, Archive.UnZipFile(zip, output).OrderBy(n => n));
            Assert.Equal("b", File.ReadAllText(Path.Combine(output, "sub", "b.txt")));

            // Only the file name is stored, not its folders. Writing to the same zip path replaces
            // the earlier content, so b.txt is the only entry.
            Archive.ZipSingleFile(Path.Combine(folder, "sub", "b.txt"), zip);
            Assert.Equal(new[] { "b.txt" }, Archive.UnZipFile(zip, Temp.Folder()));
        }

        [Fact]
        public void FilesOutsideTheBaseAndEntriesOutsideTheTargetAreRefused()
        {
            string folder = Temp.Folder(), other = Temp.Folder();
            File.WriteAllText(Path.Combine(other, "x.txt"), "x");
            // A file outside the base folder is refused with InvalidDataException; a missing one
            // gives FileNotFoundException.
            Assert.Throws<InvalidDataException>(() => Archive.ZipFiles(new[] { Path.Combine(other, "x.txt") }, folder, Path.Combine(folder, "z.zip")));
            Assert.Throws<FileNotFoundException>(() => Archive.ZipFiles(new[] { Path.Combine(folder, "none.txt") }, folder, Path.Combine(folder, "z.zip")));

            string zip = Path.Combine(other, "evil.zip");
            using (Ionic.Zip.ZipFile z = new Ionic.Zip.ZipFile())
            {
                z.AddEntry("ok.txt", "fine");
                // The archive is built directly with Ionic.Zip so it can hold an entry whose name
                // leads out of the target with ../.
                z.AddEntry("../evil.txt", "bad");
                z.Save(zip);
            }
            string target = Path.Combine(folder, "out");
            // All entries are checked before anything is written: after the refusal, neither
            // evil.txt nor the earlier ok.txt exists.
            Assert.Throws<InvalidDataException>(() => Archive.UnZipFile(zip, target));
            Assert.False(File.Exists(Path.Combine(folder, "evil.txt")));
            Assert.False(File.Exists(Path.Combine(target, "ok.txt")));
        }
    }

    public class SystemTests
    {
        [Fact]
        public void EncryptedTextDecryptsBack()
        {
            string secret = Cryptography.R_Encrypt("pass wörd");
            Assert.NotEqual("pass wörd", secret);
            Assert.Equal("pass wörd", Cryptography.R_Decrypt(secret));
            // Input that cannot be decoded gives an empty string instead of an exception.
            Assert.Equal("", Cryptography.R_Decrypt("not base64!"));
        }

        [Fact]
        public void SceneFoldersComeFromTheUserSettingsDatabase()
        {
            // Without the settings database, the list of scene folders is empty.
            Assert.Empty(new UserSettings().GetSceneFolders());
            string db = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Zenrerix", "3D RTE", "Usersettings");
            Directory.CreateDirectory(Path.GetDirectoryName(db));
            // The database is created where UserSettings reads it, with the table and path column
            // it queries.
            using (Mono.Data.Sqlite.SqliteConnection connection = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + db))
            {
                connection.Open();
                Mono.Data.Sqlite.SqliteCommand command = connection.CreateCommand();
                command.CommandText = "CREATE TABLE StartupManager_ScenePath (path TEXT)";
                command.ExecuteNonQuery();
                command.CommandText = "INSERT INTO StartupManager_ScenePath VALUES (@path)";
                foreach (string path in new[] { "/s/one", "/s/two" })
                {
                    // Parameters are cleared before each insert so exactly one @path value is
                    // bound.
                    command.Parameters.Clear();
                    command.Parameters.AddWithValue("@path", path);
                    command.ExecuteNonQuery();
                }
            }
            try
            {
                Assert.Equal(new[] { "/s/one", "/s/two" }, new UserSettings().GetSceneFolders());
            }
            finally
            {
                // The database is removed even on failure, so the first assertion of this test
                // also holds on the next run.
                File.Delete(db);
            }
        }

        [Fact]
        public void RelativePathClimbsToTheCommonRoot()
        {
            // From /a/b/c to /a/d/e.txt the common root is /a: two steps up, then down into
            // d/e.txt.
            Assert.Equal(Path.Combine("..", "..", "d", "e.txt"), FileSystemUtils.RelativePathTo("/a/b/c", "/a/d/e.txt"));
            // Here the target comes back unchanged.
            Assert.Equal("x/y", FileSystemUtils.RelativePathTo("rel", "x/y"));
        }

        [Fact]
        public void TreeMovesIntoANewFolder()
        {
            string from = Temp.Folder(), to = Path.Combine(Temp.Folder(), "new");
            Directory.CreateDirectory(Path.Combine(from, "s"));
            File.WriteAllText(Path.Combine(from, "a"), "a");
            File.WriteAllText(Path.Combine(from, "s", "b"), "b");
            // The target folder does not exist yet. Files move with their subfolders and disappear
            // from the source.
            FileSystemUtils.RecurseMoveTree(from, to);
            Assert.Equal("b", File.ReadAllText(Path.Combine(to, "s", "b")));
            Assert.False(File.Exists(Path.Combine(from, "a")));
            Assert.Equal(2, FileSystemUtils.RecurseListAllFiles(to).Count);
            // The one-line file without a trailing newline counts as one line.
            Assert.Equal(1, FileSystemUtils.CountLinesInFile(Path.Combine(to, "a")));
        }

        [Fact]
        public void MachineInformationIsReadWhereMonoHasIt()
        {
            // The executable is expected beside the library assembly.
            Assert.Equal(Path.Combine(Path.GetDirectoryName(typeof(SystemInfo).Assembly.Location), "3DRTE.exe"), SystemInfo.Get3DRTEExecutableName());
            // No proxy is reported for a loopback address.
            Assert.Equal("", SystemInfo.GetProxy(new Uri("http://127.0.0.1/")));
            Assert.Empty(SystemUtils.Get3DRTEProcesses("/no/scene"));
            Assert.True(SystemUtils.GetFreeSpaceOnDrive("/") > 0);
            Assert.NotNull(SystemInfo.GetCOMPortsDevices());
            SystemInfo.SetupCultureInfo();
            // After SetupCultureInfo, 1.5 formats with a point in the current culture.
            Assert.Equal("1.5", 1.5.ToString());
        }

        [Fact]
        public void RectanglesJoinIntersectAndScale()
        {
            Rect a = new Rect(0, 10, 10, 0), b = new Rect(20, 30, 5, -5);
            // InverseRect is the start value for a union: adding it to a leaves a unchanged.
            Assert.True((Rect.InverseRect() + a) == a);
            // A union takes the smaller left and bottom and the larger top and right. With a (0,
            // 10, 10, 0) and b (20, 30, 5, -5) that gives 0, 30, 10, -5.
            Assert.True(a + b == new Rect(0, 30, 10, -5));
            Assert.False(a.Intersects(b));
            Assert.True(a.Intersects(new Rect(10, 12, 0, -1)));
            // Scale keeps the centre at (5, 5): 0.75 gives 2.5 to 7.5 on both axes, and 3 gives -5
            // to 15.
            Assert.True(a.Scale(0.75) == new Rect(2.5, 7.5, 7.5, 2.5));
            Assert.True(a.Scale(3) == new Rect(-5, 15, 15, -5));
            // Scaling the infinite rectangle leaves it unchanged.
            Assert.True(Rect.InfiniteRect().Scale(2) == Rect.InfiniteRect());
            Assert.Equal("1,2,3", Collections.ArrayToStringGeneric(new[] { 1, 2, 3 }, ","));
        }
    }

    public class DialogTests
    {
        [Fact]
        public void LongTaskRunsItsTaskAndCloses()
        {
            int ran = 0;
            LongTask task = new LongTask("Title", "Working");
            task.TaskDelegate = () => { ran++; task.ReportProgress(50); Thread.Sleep(200); };
            // Cancel is offered before the task starts.
            Assert.Contains("Cancel", DialogCloser.AllText(task));
            task.Run();
            // ShowDialog returns once the task has ended; by then the delegate has run exactly
            // once and TaskCompleted is set.
            task.ShowDialog();
            Assert.Equal(1, ran);
            Assert.True(task.TaskCompleted);
        }

        [Fact]
        public void InstanceManagerListsNoRunningSceneAndClosesWithCancel()
        {
            InstanceManagerGUI gui = new InstanceManagerGUI("/scenes/Alps");
            using (DialogCloser closer = new DialogCloser(DialogResult.Cancel))
                Assert.Equal(DialogResult.Cancel, gui.ShowDialog());
            Assert.Contains("Restart", DialogCloser.AllText(gui));
            // No instance runs for this scene path, so the list is empty, while the dialog still
            // offers Restart.
            Assert.Empty(((ListView)gui.Controls["listView"]).Items);
        }

        [Fact]
        public void MessageBoxesAndWaitForUserAnswer()
        {
            using (DialogCloser closer = new DialogCloser(DialogResult.Cancel))
            {
                Assert.Equal(DialogResult.Cancel, TopMostMessageBox.Show("Question?", "Title", MessageBoxButtons.OKCancel));
                // The condition already holds for 1, so WaitForUser returns true without showing
                // its dialog.
                Assert.True(UserInput.WaitForUser<int>("never shown", "", n => n == 1, 1));
                // 1 and 2 differ, so the wait dialog appears; cancelling it makes the call return
                // false.
                Assert.False(UserInput.WaitForUser<int, int>("Wait", "", (n, m) => n == m, 1, 2));
                // Two dialogs were seen, the message box and the wait dialog; the first one's
                // recorded text starts with its caption followed by |.
                Assert.Equal(2, closer.Seen.Count);
                Assert.StartsWith("Title|", closer.Seen[0]);
            }
        }
    }
}
