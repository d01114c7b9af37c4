using System;
using System.Diagnostics;

namespace LoggerCLIWrapper
{
    /// <summary>
    /// The application log: one line per entry, "time level [source] message", written to the
    /// System.Diagnostics trace listeners.
    /// </summary>
    public static class Logger
    {
        public static void Trace(string source, string message)
        {
            Write("TRACE", source, message);
        }

        public static void Warn(string source, string message)
        {
            Write("WARN", source, message);
        }

        public static void Error(string source, string message)
        {
            Write("ERROR", source, message);
        }

        public static void ShutDown()
        {
            System.Diagnostics.Trace.Flush();
        }

        private static void Write(string level, string source, string message)
        {
            System.Diagnostics.Trace.WriteLine(string.Format("{0:yyyy-MM-dd HH:mm:ss} {1} [{2}] {3}", DateTime.Now, level, source, message));
        }
    }
}
