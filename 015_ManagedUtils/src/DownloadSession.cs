/*
 * Keeps a download queue for one scene folder as a text file of GUIDs, one per line, inside a
 * session folder under Folder. It also starts and detects the external downloader that works
 * through that queue. Folder and Hash are static state shared by every member. Session file paths
 * are rebuilt from Folder on each access, and StartDownloader and IsDownloaderRunning pass or
 * match Folder on a process command line. Queue edits load the list with LoadDownloadSession and
 * write it back through the private CreateDownloadSession, either rewriting the file or appending
 * to it.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

namespace ManagedUtils
{
    public class DownloadSession
    {
        /// <summary>
        /// Scene folder the session belongs to; null or empty puts the session folder relative to
        /// the current working directory.
        /// </summary>
        private static string s_folder = null;
        /// <summary>
        /// Passed to the downloader as scenehash, and sent even when empty.
        /// </summary>
        private static string s_hash = "";

        public static string Folder
        {
            get { return s_folder; }
            set { s_folder = value;}
        }

        public static string Hash
        {
            get { return s_hash; }
            set { s_hash = value; }
        }

        /// <summary>
        /// Each read checks for the folder and creates it if needed, so every path property below
        /// touches the file system. If creation fails, the system temp folder is returned instead,
        /// and session files then land there directly. Example: Folder C:\Scenes gives
        /// C:\Scenes\.downloadSession.
        /// </summary>
        public static string SessionFolder
        {
            get
            {
                string sessionFolder = DownloadConstants.sessionFolder;
                if (!string.IsNullOrEmpty(s_folder))
                {
                    sessionFolder = Path.Combine(s_folder, DownloadConstants.sessionFolder); 
                }
                if (!Directory.Exists(sessionFolder))
                {
                    try
                    {
                        Directory.CreateDirectory(sessionFolder);
                    }
                    catch (Exception)
                    {
                        sessionFolder = Path.GetTempPath();
                    }
                }
                return sessionFolder;
            }
        }
        // Download Session objects
        public static string DownloadList
        {
            // Queue file holding one GUID per line; the first valid line is the next download.
            get
            {
                if (!string.IsNullOrEmpty(SessionFolder))
                {
                    return Path.Combine(SessionFolder, DownloadConstants.downloadList);
                }
                return DownloadConstants.downloadList;
            }
        }

        /// <summary>
        /// Holds the bytes written by WriteARS and read by ReadARS; each write replaces the whole
        /// file.
        /// </summary>
        public static string ARSFilename
        {
            get
            {
                if (!string.IsNullOrEmpty(SessionFolder))
                {
                    return Path.Combine(SessionFolder, DownloadConstants.resourcesARS);
                }
                return DownloadConstants.resourcesARS;
            }
        }

        public static string DownloadLock
        {
            get
            {
                if (!string.IsNullOrEmpty(SessionFolder))
                {
                    return Path.Combine(SessionFolder, DownloadConstants.downloadLock);
                }
                return DownloadConstants.downloadLock;
            }
        }
        public static string DownloadErrors
        {
            get
            {
                if (!string.IsNullOrEmpty(SessionFolder))
                {
                    return Path.Combine(SessionFolder, DownloadConstants.downloadErrors);
                }
                return DownloadConstants.downloadErrors;
            }
        }
        /// <summary>
        /// Resolved beside the first module of the executing assembly rather than the working
        /// directory, so the downloader must sit next to this library's file.
        /// </summary>
        public static string ExeDownloader
        {
            get
            {
                string managedFile = Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName;
                string executionFolder = Path.GetDirectoryName(managedFile);
                return Path.Combine(executionFolder, DownloadConstants.exeDownloader);
            }
        }

        /// <summary>
        /// Lists the .zip files in the session folder whose name is a GUID that is no longer
        /// queued. A name that is not a GUID makes the Guid constructor throw, and that file is
        /// skipped. Example: queue [A] and files A.zip, B.zip, notes.zip give only B.zip.
        /// </summary>
        public static List<string> ZipFiles
        {
            get
            {
                IList<Guid> ids = LoadDownloadSession();
                List<string> zipFiles = new List<string>();
                Guid id;
                foreach (string zipFile in Directory.GetFiles(SessionFolder, "*.zip"))
                {
                    try
                    {
                        id = new Guid(Path.GetFileNameWithoutExtension(zipFile));
                        if (ids.Contains(id))
                        {
                            continue;
                        }
                        zipFiles.Add(zipFile);
                    }
                    catch (Exception)
                    {
                    }
                }
                return zipFiles;
            }
        }

        public static List<string> RasterIndexFiles
        {
            get
            {
                List<string> rasterIndexFiles = new List<string>();
                // Scans the Data subfolder of Folder for files ending in _index.cfg. Folder must
                // be set, and a missing Data folder makes Directory.GetFiles throw to the caller.
                string onlineData = Path.Combine(Folder, "Data");
                foreach (string rasterIndexFile in Directory.GetFiles(onlineData, "*_index.cfg"))
                {
                    rasterIndexFiles.Add(rasterIndexFile);
                }
                return rasterIndexFiles;
            }
        }

        public static bool IsSessionEmpty()
        {
            // Counts only lines that parse as GUIDs, so a missing or unreadable list, or one
            // holding only unparseable lines, counts as empty.
            return (LoadDownloadSession().Count == 0);
        }
        public static bool IsDownloaderRunning()
        {
            // A match needs Folder to appear in the downloader's command line, ignoring case,
            // which StartDownloader supplies through the scenefolder argument. A downloader
            // started for another folder is not counted. Folder must be set here.
            IEnumerable<string> processes = GetCommandLines(DownloadConstants.exeDownloader);
            foreach (string process in processes)
            {
                // CommandLine may come back null, so such entries are skipped.
                if (process != null && process.ToLower().Contains(Folder.ToLower()))
                {
                    return true;
                }
            }
            return false;
        }
        public static void CreateDownloadSession(IList<Guid> uuid)
        {
            // Replaces the whole queue with the given ids, in their order.
            CreateDownloadSession(uuid, false);
        }
        public static void AppendDownloadSession(IList<Guid> uuid)
        {
            // An empty queue is rewritten instead of appended to, which also clears any
            // unparseable lines left in the file.
            if (IsSessionEmpty())
            {
                CreateDownloadSession(uuid);
                return;
            }
            IList<Guid> session = LoadDownloadSession();
            // Drops ids that are already queued from the caller's own list, so the argument is
            // modified. Example: queue [A, B] and argument [B, C] leave the argument as [C] and
            // the file as A, B, C. Duplicates inside the argument are kept, because Remove deletes
            // only one occurrence.
            foreach (Guid id in session)
            {
                if (uuid.Contains(id))
                {
                    uuid.Remove(id);
                }
            }
            CreateDownloadSession(uuid, true);
        }
        private static void CreateDownloadSession(IList<Guid> uuid, bool append)
        {
            if (!append)
            {
                File.Delete(DownloadSession.DownloadList);
            }
            // With append false the file starts empty, so an empty id list leaves an empty file,
            // and that file counts as an empty session.
            using (TextWriter streamWriter = new StreamWriter(DownloadSession.DownloadList, append))
            {
                foreach (Guid id in uuid)
                {
                    streamWriter.WriteLine(id.ToString());
                }
            }
        }

        public static Guid GetFirstDownload()
        {
            Guid id = Guid.Empty;
            if (IsSessionEmpty())
            {
                return id;
            }

            // Reads just the first line instead of the whole list; a blank first line leaves
            // Guid.Empty.
            using (TextReader streamReader = new StreamReader(DownloadSession.DownloadList, Encoding.UTF8))
            {
                string sid = streamReader.ReadLine();
                if (!string.IsNullOrEmpty(sid))
                {
                    id = new Guid(sid);
                }
            }
            return id;
        }

        public static void DeleteFirstDownload()
        {
            if (IsSessionEmpty())
            {
                return;
            }
            // Rewrites the queue from the parsed list minus its head, so lines that did not parse
            // are also dropped from the file. Paired with GetFirstDownload to pop the head of the
            // queue.
            IList<Guid> session = LoadDownloadSession();
            if (session.Count != 0)
            {
                session.RemoveAt(0);
            }
            CreateDownloadSession(session);
        }
        /// <summary>
        /// Removes only the queue file; the ARS file and other session files stay.
        /// </summary>
        public static void DeleteSession()
        {
            if (File.Exists(DownloadList))
            {
                File.Delete(DownloadList);
            }
        }

        public static void WriteARS(byte[] data)
        {
            File.WriteAllBytes(DownloadSession.ARSFilename, data);
        }

        public static byte[]  ReadARS()
        {
            return File.ReadAllBytes(DownloadSession.ARSFilename);
        }

        public static IList<Guid> LoadDownloadSession()
        {
            // Keeps file order, which is the queue order, and skips lines that are not GUIDs. Any
            // error opening or reading the file returns what was read so far, possibly an empty
            // list.
            List<Guid> session = new List<Guid>();
            try
            {
                if (File.Exists(DownloadList))
                {
                    using (TextReader streamReader = new StreamReader(DownloadList, Encoding.UTF8))
                    {
                        string id;
                        while ((id = streamReader.ReadLine()) != null)
                        {
                            try
                            {
                                session.Add(new Guid(id));
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return session;
        }

        public static void StartDownloader()
        {
            // Does nothing when the executable is absent. Start failures, including a null Folder,
            // are swallowed, and the call does not wait for the process.
            if (!File.Exists(DownloadSession.ExeDownloader))
            {
                return;
            }
            try
            {
                Process process = new Process();
                process.StartInfo.FileName = DownloadSession.ExeDownloader;
                // The whole scenefolder=... pair is quoted so a path with spaces arrives as one
                // argument (a trailing backslash doubled so that it does not escape the quote);
                // the hash is passed unquoted.
                process.StartInfo.Arguments = string.Format(
                    "\"scenefolder={0}{1}\" scenehash={2}", DownloadSession.Folder, DownloadSession.Folder.EndsWith("\\") ? "\\" : "", DownloadSession.Hash);
                process.Start();
            }
            catch (Exception)
            {
            }
        }
        private static IEnumerable<string> GetCommandLines(string processName)
        {
            // Only the first entry whose command line equals this process's own, ignoring case, is
            // skipped, so the caller is not counted when it is itself the downloader.
            bool currentProcessFlag = false;
            string currentProcessCommandLine = Environment.CommandLine;
            List<string> processes = new List<string>();
            // Backslashes and single quotes are escaped so the name fits inside the quoted WQL
            // string literal.
            string safeName = (processName ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'");
            string sqlSelect = string.Format("select CommandLine from Win32_Process where Name='{0}'", safeName);
            try
            {
                // Queries Windows Management Instrumentation, collecting the raw CommandLine of
                // every process with that executable name.
                using (System.Management.ManagementObjectSearcher searcher = new System.Management.ManagementObjectSearcher(sqlSelect))
                {
                    using (System.Management.ManagementObjectCollection retObjectCollection = searcher.Get())
                    {
                        foreach (System.Management.ManagementObject retObject in retObjectCollection)
                        {
                            string commandLine = (string)retObject["CommandLine"];
                            if (!currentProcessFlag && string.Compare(commandLine, currentProcessCommandLine, true) == 0)
                            {
                                currentProcessFlag = true;
                                continue;
                            }
                            processes.Add(commandLine);
                        }   
                    }
                }
            }
            catch (Exception e)
            {
                // On a WMI failure the warning is logged and the command lines gathered so far are
                // returned. In that case IsDownloaderRunning reports false unless one of them
                // already matched.
                LoggerCLIWrapper.Logger.Warn("DownloadSession", "GetCommandLines exception: " + e.Message);
            }
            return processes;
        }
    }
}
