/*
 * Collects warnings from KML parsing in one static list shared by all documents, and also sends
 * each warning to the logger. The list grows until ResetWarnings clears it. GetWarnings hands out
 * the live list, so callers see later additions and can change it.
 */
using System.Collections.Generic;

namespace Kml
{
    public class Warnings
    {
        static List<string> m_warnings = new List<string>();

        public static List<string> GetWarnings()
        {
            return m_warnings;
        }

        public static void AddWarning(string w)
        {
            m_warnings.Add(w);
            LoggerCLIWrapper.Logger.Warn("KML", w);
        }

        public static void ResetWarnings()
        {
            m_warnings.Clear();
        }
    }
}
