/*
 * Tests for the ZallaRel update downloader. Run copies ZallaRel.exe into a temp folder and
 * rewrites its config so the vendor address points at the server. It then starts the copy under
 * mono, giving it its own data folder. The first test runs it three times and checks the
 * downloaded file, the marker and info files, and the server log. The second test calls
 * WebOperations in process against a TestServer for a folder download and a failing async read.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace Tests
{
    public class ZallaRelTests
    {
        /// <summary>
        /// Runs a copy of ZallaRel.exe whose settings point at the stand-in server, with its own
        /// local application data folder.
        /// </summary>
        private static void Run(ServerFolder server, string data, params string[] args)
        {
            string folder = Temp.Folder();
            string bin = Path.GetDirectoryName(typeof(ZallaRelTests).Assembly.Location);
            File.Copy(Path.Combine(bin, "ZallaRel.exe"), Path.Combine(folder, "ZallaRel.exe"));
            // Both the https and http forms of the address are replaced, so every configured URL
            // reaches the local server.
            File.WriteAllText(Path.Combine(folder, "ZallaRel.exe.config"), File.ReadAllText(Path.Combine(bin, "ZallaRel.exe.config"))
                .Replace("https://www.vendor.example", server.Server.Url.TrimEnd('/')).Replace("http://www.vendor.example", server.Server.Url.TrimEnd('/')));
            // Each argument is wrapped in quotes, so empty strings still count as arguments and
            // keep the positions of the ones after them.
            ProcessStartInfo start = new ProcessStartInfo("mono", Path.Combine(folder, "ZallaRel.exe") + " " + string.Join(" ", args.Select(a => "\"" + a + "\"")));
            start.UseShellExecute = false;
            // Under mono, the local application data folder follows XDG_DATA_HOME, so the
            // program's files land under data.
            start.EnvironmentVariables["XDG_DATA_HOME"] = data;
            Process zallarel = Process.Start(start);
            // Fails the test if the program has not exited within 60 seconds.
            Assert.True(zallarel.WaitForExit(60000));
        }

        /// <summary>
        /// Returns the Base64 text of the ASCII bytes, encrypted with RijndaelManaged's defaults of
        /// CBC mode and PKCS7 padding. The user and password arguments are passed in this form.
        /// </summary>
        private static string Encrypt(string text)
        {
            using (RijndaelManaged aes = new RijndaelManaged())
            {
                byte[] plain = Encoding.ASCII.GetBytes(text);
                return Convert.ToBase64String(aes.CreateEncryptor(new byte[32], new byte[16]).TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        [Fact]
        public void UpdateIsDownloadedAndKeptOnlyWhenItsChecksumMatches()
        {
            using (ServerFolder server = new ServerFolder())
            {
                byte[] setup = Enumerable.Range(0, 150000).Select(i => (byte)(i * 3)).ToArray();
                File.WriteAllBytes(server.Path("files", "setup.exe"), setup);
                // Lowercase hex SHA-1, 40 characters, which is the form the program compares
                // against its last argument.
                string sha1 = string.Concat(new SHA1Managed().ComputeHash(setup).Select(b => b.ToString("x2")));
                string data = Temp.Folder();
                string product = Path.Combine(data, "Zenrerix", "3D RTE");
                Directory.CreateDirectory(product);
                string url = server.Server.Url + "files/setup.exe";

                Run(server, data, url, "2.1");
                // With only an address and a version, nothing is written to the product folder and
                // the server logs nothing.
                Assert.Empty(Directory.GetFiles(product));

                Run(server, data, url, "2.1", "rte", Encrypt("anna"), Encrypt("secret"), sha1);
                Assert.Equal(setup, File.ReadAllBytes(Path.Combine(product, "setup.exe")));
                Assert.True(File.Exists(Path.Combine(product, "downloadcompletedrte")));
                // The file names carry the third argument as a suffix. The info file lists the
                // address, the version and the saved file name.
                Assert.Equal(new[] { url, "2.1", "setup.exe" }, File.ReadAllLines(Path.Combine(product, "downloadinforte")));

                Run(server, data, url, "2.2", "pro", "", "", "0badc0de");
                Assert.False(File.Exists(Path.Combine(product, "downloadcompletedpro")));
                Assert.False(File.Exists(Path.Combine(product, "downloadinfopro")));
                string[] log = File.ReadAllLines(server.Path("log.txt"));
                // The text after message= is compared (8 is the length of that prefix). The first
                // run logs nothing, the second logs begin and end, and the third logs begin and
                // then the checksum mismatch, giving four lines.
                Assert.Equal(new[] { "begin", "end", "begin", "checksum " + sha1 + " does not match to 0badc0de" },
                    log.Select(l => l.Substring(l.IndexOf("message=") + 8)));
            }
        }

        [Fact]
        public void DownloadIntoAFolderIsNamedAfterTheAddressAndAFailedReadEndsTheRequest()
        {
            // Every request is answered with 5000 zero bytes.
            using (TestServer server = new TestServer(c => TestServer.Write(c, new byte[5000])))
            {
                string folder = Temp.Folder();
                new ZallaRel.WebOperations().SyncRequest(new Uri(server.Url + "setup.exe"), new Dictionary<string, string>(),
                    new Dictionary<string, byte[]>(), Encoding.UTF8, folder, null);
                // With a folder as the target, the file is named after the last segment of the
                // address.
                Assert.Equal(new[] { Path.Combine(folder, "setup.exe") }, Directory.GetFiles(folder));

                // The listener is given an IOException as its Failure. The request is expected to
                // finish by signalling Done, with that exception type as Error.
                AsyncListener listener = new AsyncListener { Failure = new IOException("disk full") };
                new ZallaRel.WebOperations { Listener = listener }.AsyncRequest(new Uri(server.Url + "setup.exe"), new Dictionary<string, string>(),
                    new Dictionary<string, byte[]>(), Encoding.UTF8);
                Assert.True(listener.Done.WaitOne(10000));
                Assert.IsType<IOException>(listener.Error);
            }
        }
    }
}
