/*
 * Tests for the download queue of a scene session, run against a StandInServer. The first test
 * starts the downloader through DownloadSession and the second starts TelviDor.exe directly with a
 * missing item in the queue. Both wait for files the program writes, then check the session
 * folder, the queue and the error log. Each ends by killing the process, because the program does
 * not exit on its own.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using ConfigurationCLIWrapper;
using ManagedUtils;
using Xunit;

namespace Tests
{
    public class TelviDorTests
    {
        /// <summary>
        /// Waits for a file; the downloader stays open after its work, on its last question.
        /// </summary>
        internal static bool WaitFor(string file)
        {
            // Polls 120 times at 250 ms, so it gives up after about 30 seconds.
            for (int i = 0; i < 120 && !File.Exists(file); i++)
                Thread.Sleep(250);
            // A last check after the loop returns false on a timeout, so the caller's assertion
            // fails instead of hanging.
            return File.Exists(file);
        }

        /// <summary>
        /// Kills every process whose command line contains the given text, found by reading the
        /// per-process folders under /proc.
        /// </summary>
        internal static void KillProcessesWith(string text)
        {
            // Some entries under /proc, such as self, have no numeric name. Others have no cmdline
            // file, or belong to a process that exits while the loop runs. These throw from
            // int.Parse, the read or Kill, and the empty catch skips them.
            foreach (string folder in Directory.GetDirectories("/proc"))
            {
                try
                {
                    if (File.ReadAllText(Path.Combine(folder, "cmdline")).Contains(text))
                        Process.GetProcessById(int.Parse(Path.GetFileName(folder))).Kill();
                }
                catch (Exception)
                {
                }
            }
        }

        [Fact]
        public void DownloaderStartedForTheSessionDownloadsItsQueue()
        {
            using (ServerFolder server = new ServerFolder())
            {
                DownloadSession.Folder = Temp.Folder();
                DownloadSession.Hash = "scenehash";
                // Queues both resources the server holds. Near is 100000 bytes and Far is 3 bytes,
                // so the download covers a large and a tiny file.
                DownloadSession.CreateDownloadSession(new List<Guid> { server.Near, server.Far });
                ApplicationParametersI.Save();
                DownloadSession.StartDownloader();
                try
                {
                    // The completion marker in the session folder is the only sign that the work
                    // is done, since the process keeps running.
                    Assert.True(WaitFor(Path.Combine(DownloadSession.SessionFolder, ".downloadCompleted")));
                    Assert.True(DownloadSession.IsSessionEmpty());
                    foreach (Guid id in new[] { server.Near, server.Far })
                        Assert.Equal(File.ReadAllBytes(server.Path("resources", id + ".zip")), File.ReadAllBytes(Path.Combine(DownloadSession.SessionFolder, id + ".zip")));
                    // Both sides are sorted because only the set of names matters, not the order
                    // in which ZipFiles lists them.
                    Assert.Equal(new[] { server.Near, server.Far }.Select(g => g + ".zip").OrderBy(n => n), DownloadSession.ZipFiles.Select(Path.GetFileName).OrderBy(n => n));
                }
                finally
                {
                    // Matches on the temp session folder path, which is unique to this test, so
                    // only processes started for this session are killed.
                    KillProcessesWith(DownloadSession.Folder);
                }
            }
        }

        [Fact]
        public void ItemsTheServerLacksStayQueuedAndAreLogged()
        {
            using (ServerFolder server = new ServerFolder())
            {
                string scene = Temp.Folder();
                Guid missing = Guid.NewGuid();
                DownloadSession.Folder = scene;
                DownloadSession.CreateDownloadSession(new List<Guid> { missing, server.Far });
                ApplicationParametersI.Save();
                // Starts the executable next to the test assembly, passing the folder, hash and
                // action as key=value arguments.
                Process telvidor = Process.Start(Path.Combine(Path.GetDirectoryName(typeof(DownloadSession).Assembly.Location), "TelviDor.exe"),
                    "scenefolder=" + scene + " scenehash=h action=downloadResources");
                try
                {
                    Assert.True(WaitFor(DownloadSession.DownloadErrors));
                    // Gives the program time to finish writing the error lines after the file
                    // first appears.
                    Thread.Sleep(500);
                    string[] errors = File.ReadAllLines(DownloadSession.DownloadErrors);
                    // The error log has the missing id on its first line and a line with the HTTP
                    // 404 status on the next.
                    Assert.Equal(missing.ToString(), errors[0]);
                    Assert.Contains("404", errors[1]);
                    // Only the failed item stays queued; Far left the queue once it downloaded.
                    Assert.Equal(new[] { missing }, DownloadSession.LoadDownloadSession());
                    Assert.True(File.Exists(Path.Combine(DownloadSession.SessionFolder, server.Far + ".zip")));
                    // With an item still queued, no completion marker is written.
                    Assert.False(File.Exists(Path.Combine(DownloadSession.SessionFolder, ".downloadCompleted")));
                }
                finally
                {
                    telvidor.Kill();
                }
            }
        }
    }
}
