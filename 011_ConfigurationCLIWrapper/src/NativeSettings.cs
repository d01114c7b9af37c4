/*
 * Keeps setting values in a process-wide string dictionary. The static initializer fills it once
 * from a Key=Value text file, and only SaveParameters writes it back, in full. Value and SetValue
 * work on that dictionary in memory only, so changes are lost unless SaveParameters runs
 * afterwards. ResetParameters replaces the whole content with the built-in defaults. The key
 * fields hold native, null-terminated UTF-16 copies of the key names, and the typed setters turn
 * them back into managed strings before storing. Booleans are stored as bool.ToString text, "True"
 * or "False".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace ConfigurationCLIWrapper
{
    /// <summary>
    /// The native half of the settings wrapper: the key names, and a store of their values kept in
    /// one plain "Key=Value" file (Settings.ini under the roaming application data folder,
    /// Zenrerix/3D RTE). The file is read at the first use in a process; SaveParameters writes it.
    /// </summary>
    public static unsafe class NativeSettings
    {
        /// <summary>
        /// Only ResetParameters uses these defaults. A key missing from the loaded file is not
        /// filled from here, so Value still gives "" for it until a reset.
        /// </summary>
        private static readonly Dictionary<string, string> s_defaults = new Dictionary<string, string>
        {
            { "EnableSoftwareUpdateCheck", "True" },
        };

        /// <summary>
        /// Static field initializers run in textual order, so s_defaults already exists when Load
        /// runs. Load reads only FileName and none of the key fields declared below, so their place
        /// after this line does not affect loading.
        /// </summary>
        private static readonly Dictionary<string, string> s_values = Load();

        /// <summary>
        /// Key names live for the whole process, as the native strings did.
        /// </summary>
        private static char* Name(string key)
        {
            // The trailing null character that StringToHGlobalUni writes is what lets new
            // string(char*) in the setters find the end of the name.
            return (char*)Marshal.StringToHGlobalUni(key);
        }

        /// <summary>
        /// Each text passed to Name is the exact key used in the settings file, and it can differ
        /// from the field name in spelling and case. For example GpsDataSimulationKey holds
        /// "GPSDataSimulation" and VerticalExagKey holds "Vertical_Exag".
        /// </summary>
        public static readonly char* GlobalMaxSplitDistanceKey = Name("GlobalMaxSplitDistance");
        public static readonly char* GlobalZOffsetKey = Name("GlobalZOffset");
        public static readonly char* HideCoeffGlobalVectorKey = Name("HideCoeffGlobalVector");
        public static readonly char* BoxMaxSplitDistanceKey = Name("BoxMaxSplitDistance");
        public static readonly char* BoxZOffsetKey = Name("BoxZOffset");
        public static readonly char* DefaultTileLevelKey = Name("DefaultTileLevel");
        public static readonly char* SpeedOfTimeFactorKey = Name("SpeedOfTimeFactor");
        public static readonly char* AutoFollowIfSingleKey = Name("AutoFollowIfSingle");
        public static readonly char* ObjectToFollowKey = Name("ObjectToFollow");
        public static readonly char* ObjectToFollowMinDistanceKey = Name("ObjectToFollowMinDistance");
        public static readonly char* ObjectToFollowMaxDistanceKey = Name("ObjectToFollowMaxDistance");
        public static readonly char* ObjectToFollowMinAngleKey = Name("ObjectToFollowMinAngle");
        public static readonly char* ObjectToFollowMaxAngleKey = Name("ObjectToFollowMaxAngle");
        public static readonly char* GpsDataSimulationKey = Name("GPSDataSimulation");
        public static readonly char* CommNameKey = Name("COMM_Name");
        public static readonly char* RecPathKey = Name("RecPath");
        public static readonly char* DeviceRawFormatKey = Name("DeviceRawFormat");
        public static readonly char* ProfileSamplingStepKey = Name("ProfileSamplingStep");
        public static readonly char* AltErrQuotaKey = Name("AltErrQuota");
        public static readonly char* DefaultCameraDistanceKey = Name("DefaultCameraDistance");
        public static readonly char* FixOnTargetDistanceKey = Name("FixOnTargetDistance");
        public static readonly char* FixCrossDiameterKey = Name("FixCrossDiameter");
        public static readonly char* UseMetricSystemKey = Name("UseMetricSystem");
        public static readonly char* EliFollowDefaultViewKey = Name("EliFollowDefaultView");
        public static readonly char* ModelPathKey = Name("ModelPath");
        public static readonly char* VerticalExagKey = Name("Vertical_Exag");
        public static readonly char* MinHeightKey = Name("Min_Height");
        public static readonly char* MinHeightHighResolutionKey = Name("Min_Height_HighResolution");
        public static readonly char* MaxHighResImagesKey = Name("MaxHighResImages");
        public static readonly char* ActivationBoxCoefficientKey = Name("ActivationBoxCoefficient");
        public static readonly char* AviOutputPathKey = Name("AVIOutputPath");
        public static readonly char* PhotoOutputPathKey = Name("PhotoOutputPath");
        public static readonly char* PlotOutputPathKey = Name("PlotOutputPath");
        public static readonly char* ReportOutputPathKey = Name("ReportOutputPath");
        public static readonly char* VectorImportDataPathKey = Name("VectorImportDataPath");
        public static readonly char* ZImageOutputPathKey = Name("ZImageOutputPath");
        public static readonly char* GridOutputPathKey = Name("GridOutputPath");
        public static readonly char* DeletePcnWmsCacheOnExitKey = Name("DeletePCNWMSCacheOnExit");
        public static readonly char* ModelHcKey = Name("ModelHC");
        public static readonly char* ModelSsKey = Name("ModelSS");
        public static readonly char* DefaultLevelHrOffsetKey = Name("DefaultLevelHROffset");
        public static readonly char* ServerCapabilitiesPageKey = Name("ServerCapabilitiesPage");
        public static readonly char* LoginPageAddressKey = Name("LoginPageAddress");
        public static readonly char* LoginPageVersionKey = Name("LoginPageVersion");
        public static readonly char* LoginPageUserKey = Name("LoginPageUser");
        public static readonly char* LoginPagePwdKey = Name("LoginPagePwd");
        public static readonly char* AvailableLayersPageAddressKey = Name("AvailableLayersPageAddress");
        public static readonly char* AvailableLayersVersionKey = Name("AvailableLayersVersion");
        public static readonly char* AvailableLayersAuthenticationKey = Name("AvailableLayersAuthentication");
        public static readonly char* ProfileSchemaPageAddressKey = Name("ProfileSchemaPageAddress");
        public static readonly char* ProfileSchemaVersionKey = Name("ProfileSchemaVersion");
        public static readonly char* ProfileSchemaAuthenticationKey = Name("ProfileSchemaAuthentication");
        public static readonly char* PageAddPageAddressKey = Name("PageAddPageAddress");
        public static readonly char* PageAddVersionKey = Name("PageAddVersion");
        public static readonly char* PageAddAuthenticationKey = Name("PageAddAuthentication");
        public static readonly char* ProfileUpdatePageAddressKey = Name("ProfileUpdatePageAddress");
        public static readonly char* ProfileUpdateVersionKey = Name("ProfileUpdateVersion");
        public static readonly char* ProfileUpdateAuthenticationKey = Name("ProfileUpdateAuthentication");
        public static readonly char* PageViewPageAddressKey = Name("PageViewPageAddress");
        public static readonly char* PageViewVersionKey = Name("PageViewVersion");
        public static readonly char* PageRegistrationPageAddressKey = Name("PageRegistrationPageAddress");
        public static readonly char* PageRegistrationVersionKey = Name("PageRegistrationVersion");
        public static readonly char* AvailableResourcesPageAddressKey = Name("AvailableResourcesPageAddress");
        public static readonly char* AvailableResourcesVersionKey = Name("AvailableResourcesVersion");
        public static readonly char* AvailableResourcesAuthenticationKey = Name("AvailableResourcesAuthentication");
        public static readonly char* DownloadResourcesPageAddressKey = Name("DownloadResourcesPageAddress");
        public static readonly char* DownloadResourcesVersionKey = Name("DownloadResourcesVersion");
        public static readonly char* DownloadResourcesAuthenticationKey = Name("DownloadResourcesAuthentication");
        public static readonly char* DownloadQuotaPageAddressKey = Name("DownloadQuotaPageAddress");
        public static readonly char* DownloadQuotaVersionKey = Name("DownloadQuotaVersion");
        public static readonly char* DownloadQuotaAuthenticationKey = Name("DownloadQuotaAuthentication");
        public static readonly char* LanguageVersionKey = Name("LanguageVersion");
        public static readonly char* LanguageParameterKey = Name("LanguageParameter");
        public static readonly char* HighResolutionEnabledKey = Name("HighResolutionEnabled");
        public static readonly char* SendLogEnabledKey = Name("SendLogEnabled");
        public static readonly char* StartupLauncherKey = Name("StartupLauncher");
        public static readonly char* ApplicationLogFileKey = Name("ApplicationLogFile");
        public static readonly char* ApplicationWatchdogFileKey = Name("ApplicationWatchdogFile");

        private static string FileName
        {
            get
            {
                // The path is rebuilt on every access from the current user's application data
                // folder. Load and SaveParameters both go through this property, so they read and
                // write the same path.
                return Path.Combine(Path.Combine(Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Zenrerix"), "3D RTE"), "Settings.ini");
            }
        }

        /// <summary>
        /// A line counts only if it has '=' after its first character. The key is the text before
        /// the first '=' and the value is everything after it, both trimmed, so the line " Key =
        /// a=b " gives key "Key" and value "a=b". If a key repeats, its last line wins. Keys are
        /// matched case-sensitively, because the dictionary uses the default string comparer.
        /// </summary>
        private static Dictionary<string, string> Load()
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            // A missing file is not an error: the store starts empty, and AreParametersVoid then
            // reports true.
            if (!File.Exists(FileName))
            {
                return values;
            }
            foreach (string line in File.ReadAllLines(FileName))
            {
                int separator = line.IndexOf('=');
                // The test separator > 0 rejects both a line with no '=' (IndexOf gives -1) and a
                // line starting with '=' (index 0), which would give an empty key.
                if (separator > 0)
                {
                    values[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
                }
            }
            return values;
        }

        /// <summary>
        /// An unset key gives "".
        /// </summary>
        public static string Value(string key)
        {
            string value;
            return s_values.TryGetValue(key, out value) ? value : "";
        }

        public static void SetValue(string key, string value)
        {
            // Adds or overwrites the value in memory only; the file changes only when
            // SaveParameters runs.
            s_values[key] = value;
        }

        public static void ResetParameters()
        {
            // Clearing first keeps keys that are not in s_defaults from surviving the reset.
            // Afterwards the store holds exactly the single default entry, so AreParametersVoid
            // returns false.
            s_values.Clear();
            foreach (KeyValuePair<string, string> pair in s_defaults)
            {
                s_values[pair.Key] = pair.Value;
            }
        }

        public static void SaveParameters()
        {
            // CreateDirectory also creates any missing parent folders and does nothing if the
            // folder exists, so the first save can write the file even when no settings folder
            // exists yet.
            Directory.CreateDirectory(Path.GetDirectoryName(FileName));
            List<string> lines = new List<string>();
            // Each entry becomes one Key=Value line, in the dictionary's enumeration order.
            // WriteAllLines replaces the whole file, so lines the loader skipped, such as lines
            // without '=', are gone after a save.
            foreach (KeyValuePair<string, string> pair in s_values)
            {
                lines.Add(pair.Key + "=" + pair.Value);
            }
            File.WriteAllLines(FileName, lines.ToArray());
        }

        public static bool AreParametersVoid()
        {
            // True when the store has no entries, which happens when the file was missing or had
            // no valid line and nothing has been set or reset since.
            return s_values.Count == 0;
        }

        public static ValueType GetEnableSoftwareUpdateCheck()
        {
            // Only the exact text "False" turns the check off. An unset key gives "", which is not
            // "False", so the result is true, and lowercase "false" also gives true. The bool is
            // returned boxed as a ValueType.
            return Value("EnableSoftwareUpdateCheck") != bool.FalseString;
        }

        public static void SetEnableSoftwareUpdateCheck(bool value)
        {
            // bool.ToString gives "True" or "False", the same spelling the getter compares against
            // bool.FalseString.
            SetValue("EnableSoftwareUpdateCheck", value.ToString());
        }

        public static void SetHighResolutionEnabled(bool value)
        {
            // new string(char*) copies the null-terminated native key name back into a managed
            // string, and that string is the dictionary key the value is stored under.
            SetValue(new string(HighResolutionEnabledKey), value.ToString());
        }

        public static void SetSendLogEnabled(bool value)
        {
            SetValue(new string(SendLogEnabledKey), value.ToString());
        }
    }
}
