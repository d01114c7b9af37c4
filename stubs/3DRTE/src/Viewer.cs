// Stand-in for 3DRTE.exe, the engine's viewer, which can't be had: it only records that it was
// started, and with which arguments (e.g. "startscene=<folder>"), in 3DRTE.log beside itself.
using System;
using System.IO;

namespace Viewer
{
    static class Program
    {
        static void Main(string[] args)
        {
            string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "3DRTE.log");
            File.AppendAllText(log, DateTime.Now.ToString("s") + " started: " + string.Join(" ", args) + Environment.NewLine);
        }
    }
}
