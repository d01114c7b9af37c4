/*
 * Finds, starts and kills processes named 3DRTE and reports free disk space. The folder overloads
 * keep processes whose main window title contains the folder, compared case-insensitively.
 * Start3DRTE launches the executable located by SystemInfo and passes the folder as a startscene
 * argument.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.IO;

namespace ManagedUtils
{
    public class SystemUtils
    {
        public static Process[] Get3DRTEProcesses()
        {
            // Matches the process name without its extension; returns an empty array when none is
            // running.
            return Process.GetProcessesByName("3DRTE");
        }

        public static Process[] Get3DRTEProcesses(string folder)
        {
            List<Process> proc = new List<Process>();
            foreach (Process p in Get3DRTEProcesses())
            {
                // A process with no window has an empty title, so it matches only an empty folder.
                if (p.MainWindowTitle.ToLower().Contains(folder.ToLower()))
                    proc.Add(p);
            }
            return proc.ToArray();
        }

        public static List<int> Get3DRTEProcessIDs()
        {
            List<int> result = new List<int>();
            foreach (Process p in Get3DRTEProcesses())
            {
                result.Add(p.Id);
            }
            return result;
        }

        public static List<int> Get3DRTEProcessIDs(string folder)
        {
            List<int> result = new List<int>();
            foreach (Process p in Get3DRTEProcesses(folder))
            {
                result.Add(p.Id);
            }
            return result;
        }

        public static void KillProcesses(Process[] proc)
        {
            foreach (Process p in proc)
            {
                // Processes that have already exited are skipped rather than killed.
                if (!p.HasExited)
                    p.Kill();
            }
        }

        public static void KillProcesses(List<int> id)
        {
            foreach (int i in id)
            {
                // GetProcessById throws when no process has that ID, which stops the loop before
                // the remaining IDs.
                Process proc = Process.GetProcessById(i);
                proc.Kill();
            }
        }

        public static void Start3DRTE(string folder)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.FileName = SystemInfo.Get3DRTEExecutableName();
            // The whole argument is quoted so a folder path with spaces stays one argument; a
            // trailing backslash is doubled so that it does not escape the closing quote.
            startInfo.Arguments = "\"startscene=" + folder + (folder.EndsWith("\\") ? "\\" : "") + "\"";
            Process.Start(startInfo);
        }

        public static long GetFreeSpaceOnDrive(string driveLetter)
        {
            foreach (DriveInfo d in DriveInfo.GetDrives())
            {
                // Substring match on the root name, such as "C:\", so "c" or "C:" both select
                // drive C; 0 is returned when nothing matches.
                if (d.RootDirectory.Name.ToLower().Contains(driveLetter.ToLower()))
                    return d.AvailableFreeSpace;
            }
            return 0;
        }
    }
}
