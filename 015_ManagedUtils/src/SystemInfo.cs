/*
 * Static helpers that read machine settings. They locate 3DRTE.exe beside this assembly, report
 * the UTC offset and the system proxy, and set "." as the thread's decimal separator.
 * GetCOMPortsDevices builds a map from port name, such as COM3, to a description. It merges device
 * names read through WMI Plug and Play entries with the registry's serial port map, and both
 * sources are logged as they are read.
 */
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Globalization;
using System.Threading;
using System.Collections.Generic;
using System.Management;
using Microsoft.Win32;
using System.IO.Ports;
using LoggerCLIWrapper;

namespace ManagedUtils
{
    public class SystemInfo
    {
        /// <summary>
        /// Returns the full path to a file named "3DRTE.exe" in the same folder where exe file is located
        /// </summary>
        /// <returns>3DRTE executable file name (full path)</returns>
        public static string Get3DRTEExecutableName()
        {
            // Uses the first module of the assembly that holds this code, so the folder is that
            // file's folder and not the working directory.
            string executableFileName = Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName;
            string folder = Path.GetDirectoryName(executableFileName);
            return Path.Combine(folder, "3DRTE.exe");
        }

        /// <summary>
        /// Returns the current local timezone offset in hours
        /// </summary>
        /// <returns>The current local timezone offset in hours</returns>
        public static double GetUTCOffset()
        {
            TimeZone zone = TimeZone.CurrentTimeZone;
            DateTime now = DateTime.Now;
            // Taken for the current moment, so it includes daylight saving while in effect; a
            // UTC+1 zone in summer time returns 2.
            return zone.GetUtcOffset(now).TotalHours;
        }

        /// <summary>
        /// Returns system proxy setting.
        /// </summary>
        /// <param name="url">Url to woek with</param>
        /// <returns>Proxy uri or empty string if no proxy is set or wrro occurred</returns>
        public static string GetProxy(Uri url)
        {
            // The system proxy returns the destination itself when the URL bypasses the proxy, and
            // that case is mapped to an empty string.
            IWebProxy proxy = WebRequest.GetSystemWebProxy();
            string proxyAddress = proxy.GetProxy(url).ToString();
            if (url.ToString() == proxyAddress)
                return string.Empty;
            return proxyAddress;
        }

        public static void SetupCultureInfo()
        {
            // Works on a clone because the current culture may be read-only; only this thread's
            // number formatting changes.
            CultureInfo ci = (CultureInfo)CultureInfo.CurrentCulture.Clone();
            ci.NumberFormat.NumberDecimalSeparator = ".";
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;
        }

        /// <summary>
        /// Maps port name to the full device name for Plug and Play entities whose names contain
        /// "(COM"; any exception ends the scan and returns what was found so far.
        /// </summary>
        private static Dictionary<string, string> GetUSBCOMDevices()
        {
            Logger.Trace("SystemInfo", "GetUSBCOMDevices() - begin");
            Dictionary<string, string> result = new Dictionary<string, string>();
            try
            {
                ManagementObjectSearcher searcher =
                    new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity");
                if (searcher == null)
                {
                    Logger.Trace("SystemInfo", "ManagementObjectSearcher == null - end");
                    return result;
                }
                foreach (ManagementObject mo2 in searcher.Get())
                {
                    if (mo2 == null)
                    {
                        Logger.Trace("SystemInfo", "mo2 == null");
                        continue;
                    }
                    if (String.IsNullOrEmpty((string)mo2["Name"]))
                    {
                        Logger.Trace("SystemInfo", "mo2[Name] == null");
                        continue;
                    }
                    string name = mo2["Name"].ToString();
                    if (!String.IsNullOrEmpty(name))
                        if (name.Contains("(COM"))
                        {
                            Logger.Trace("SystemInfo", "name = " + name);
                            // start points past the parenthesis at the C, and end is the first ")"
                            // at least three characters on. For "USB Serial Port (COM3)", start is
                            // 17, end is 21 and port is "COM3".
                            int start = name.IndexOf("(COM") + 1;
                            if (start >= 0)
                            {
                                int end = name.IndexOf(")", start + 3);
                                if (end >= 0)
                                {
                                    string port = name.Substring(start, end - start);
                                    // A later device naming the same port replaces the earlier
                                    // one.
                                    result[port] = name;
                                }
                            }
                        }
                }
            }
            catch (Exception ex)
            {
                Logger.Warn("SystemInfo", "exception: " + ex.Message);
            }
            Logger.Trace("SystemInfo", "GetUSBCOMDevices() - end");
            return result;
        }

        /// <summary>
        /// Value names under SERIALCOMM name the devices and the values hold their port names; each
        /// result maps the port to "port (device)".
        /// </summary>
        private static Dictionary<string, string> GetRegistryCOMDevices()
        {
            Logger.Trace("SystemInfo", "GetRegistryCOMDevices() - begin");
            Dictionary<string, string> result = new Dictionary<string, string>();
            RegistryKey key = Registry.LocalMachine.OpenSubKey(@"HARDWARE\DEVICEMAP\SERIALCOMM");
            if (key == null)
            {
                Logger.Trace("SystemInfo", "key == null - end");
                return result;
            }
            string[] names = key.GetValueNames();
            key.Close();
            foreach (string name in names)
            {
                try
                {
                    // Any exception for a single value skips only that entry.
                    RegistryKey rk = Registry.LocalMachine.OpenSubKey(@"HARDWARE\DEVICEMAP\SERIALCOMM");
                    string port = rk.GetValue(name).ToString();
                    rk.Close();
                    string index = "";
                    // Keeps only the uppercase letters C, O, M and digits, since the default case
                    // continues the outer loop; the keys then line up with the WMI keys.
                    foreach (char ch in port)
                    {
                        switch (ch)
                        {
                            case 'C':
                                break;
                            case 'O':
                                break;
                            case 'M':
                                break;
                            default:
                                if (ch < '0' || ch > '9')
                                    continue;
                                break;
                        }
                        index += ch;
                    }
                    result[index] = index + " (" + name + ")";
                    Logger.Trace("SystemInfo", "output[" + index + "] = " + result[index]);
                }
                catch (Exception)
                {
                    // just ignore it
                }
            }
            Logger.Trace("SystemInfo", "found " + result.Count + " ports - end");
            return result;
        }

        /// <summary>
        /// Registry entries form the base and WMI entries overwrite them port by port, so a port
        /// found by both gets the WMI device name.
        /// </summary>
        public static Dictionary<string, string> GetCOMPortsDevices()
        {
            Logger.Trace("SystemInfo", "GetCOMPortsDevices() - begin");
            Dictionary<string, string> result = GetUSBCOMDevices();
            Logger.Trace("SystemInfo", "COMUSB.Count = " + result.Count);
            Dictionary<string, string> result2 = GetRegistryCOMDevices();
            Logger.Trace("SystemInfo", "GetRegistryCOMDevices().Count = " + result2.Count);
            foreach (string port in result.Keys)
            {
                result2[port] = result[port];
            }
            Logger.Trace("SystemInfo", "GetCOMPortsDevices(): found " + result2.Count + " devices - end");
            return result2;
        }
    }
}
