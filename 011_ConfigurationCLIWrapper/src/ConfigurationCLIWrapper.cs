/*
 * Exposes settings held by a native NativeSettings layer to managed code, keeping no state of its
 * own: every member calls straight into NativeSettings. Six classes of static string properties
 * hand out key names, and each read copies the key from NativeSettings into a new managed string.
 * Callers pass those names to ApplicationParametersI.Value, or to NativeSettings.Value directly,
 * to fetch the stored value. ApplicationParametersI also forwards reset, save and emptiness checks
 * on the whole parameter set. UserSettingsParams adds a few typed setters and a login lookup that
 * gives out the stored login only for the server address it was saved with.
 */
using System;

namespace ConfigurationCLIWrapper
{
    /// <summary>
    /// One group of key names. Each getter is marked unsafe and builds its result with new
    /// string(...) from a NativeSettings key field, so every call returns a fresh copy; compare
    /// keys with == or Equals, never by reference.
    /// </summary>
    public class VectorLayersParams
    {
        public static unsafe string globalMaxSplitDistance
        {
            // The copy means a string already handed out does not change even if the native key
            // field later does.
            get { return new string(NativeSettings.GlobalMaxSplitDistanceKey); }
        }

        public static unsafe string globalZOffset
        {
            get { return new string(NativeSettings.GlobalZOffsetKey); }
        }

        public static unsafe string hideCoeffGlobalVector
        {
            get { return new string(NativeSettings.HideCoeffGlobalVectorKey); }
        }

        public static unsafe string boxMaxSplitDistance
        {
            get { return new string(NativeSettings.BoxMaxSplitDistanceKey); }
        }

        public static unsafe string boxZOffset
        {
            get { return new string(NativeSettings.BoxZOffsetKey); }
        }

        public static unsafe string defaultTileLevel
        {
            get { return new string(NativeSettings.DefaultTileLevelKey); }
        }
    }

    /// <summary>
    /// Another group of key names, built the same way as in VectorLayersParams: one new string per
    /// read, no caching.
    /// </summary>
    public class PlaybackParams
    {
        public static unsafe string speedOfTimeFactor
        {
            get { return new string(NativeSettings.SpeedOfTimeFactorKey); }
        }

        public static unsafe string autoFollowIfSingle
        {
            get { return new string(NativeSettings.AutoFollowIfSingleKey); }
        }

        public static unsafe string objectToFollow
        {
            get { return new string(NativeSettings.ObjectToFollowKey); }
        }

        public static unsafe string objectToFollowMinDistance
        {
            get { return new string(NativeSettings.ObjectToFollowMinDistanceKey); }
        }

        public static unsafe string objectToFollowMaxDistance
        {
            get { return new string(NativeSettings.ObjectToFollowMaxDistanceKey); }
        }

        public static unsafe string objectToFollowMinAngle
        {
            get { return new string(NativeSettings.ObjectToFollowMinAngleKey); }
        }

        public static unsafe string objectToFollowMaxAngle
        {
            get { return new string(NativeSettings.ObjectToFollowMaxAngleKey); }
        }
    }

    /// <summary>
    /// A further group of key names with the same copy-per-read getters; the values are read
    /// through ApplicationParametersI.Value using these names.
    /// </summary>
    public class ZenrerixGPSParams
    {
        public static unsafe string gPSDataSimulation
        {
            get { return new string(NativeSettings.GpsDataSimulationKey); }
        }

        public static unsafe string cOMM_Name
        {
            get { return new string(NativeSettings.CommNameKey); }
        }

        public static unsafe string recPath
        {
            get { return new string(NativeSettings.RecPathKey); }
        }

        public static unsafe string deviceRawFormat
        {
            get { return new string(NativeSettings.DeviceRawFormatKey); }
        }

        public static unsafe string profileSamplingStep
        {
            get { return new string(NativeSettings.ProfileSamplingStepKey); }
        }

        public static unsafe string altErrQuota
        {
            get { return new string(NativeSettings.AltErrQuotaKey); }
        }

        public static unsafe string defaultCameraDistance
        {
            get { return new string(NativeSettings.DefaultCameraDistanceKey); }
        }

        public static unsafe string fixOnTargetDistance
        {
            get { return new string(NativeSettings.FixOnTargetDistanceKey); }
        }

        public static unsafe string fixCrossDiameter
        {
            get { return new string(NativeSettings.FixCrossDiameterKey); }
        }

        public static unsafe string useMetricSystem
        {
            get { return new string(NativeSettings.UseMetricSystemKey); }
        }

        public static unsafe string eliFollowDefaultView
        {
            get { return new string(NativeSettings.EliFollowDefaultViewKey); }
        }
    }

    /// <summary>
    /// Key names for another settings group; the properties differ only in which NativeSettings key
    /// field they copy.
    /// </summary>
    public class SceneParams
    {
        public static unsafe string modelPath
        {
            get { return new string(NativeSettings.ModelPathKey); }
        }

        public static unsafe string vertical_Exag
        {
            get { return new string(NativeSettings.VerticalExagKey); }
        }

        public static unsafe string min_Height
        {
            get { return new string(NativeSettings.MinHeightKey); }
        }

        public static unsafe string min_Height_HighResolution
        {
            get { return new string(NativeSettings.MinHeightHighResolutionKey); }
        }

        public static unsafe string maxHighResImages
        {
            get { return new string(NativeSettings.MaxHighResImagesKey); }
        }

        public static unsafe string activationBoxCoefficient
        {
            get { return new string(NativeSettings.ActivationBoxCoefficientKey); }
        }

        public static unsafe string aVIOutputPath
        {
            get { return new string(NativeSettings.AviOutputPathKey); }
        }

        public static unsafe string photoOutputPath
        {
            get { return new string(NativeSettings.PhotoOutputPathKey); }
        }

        public static unsafe string plotOutputPath
        {
            get { return new string(NativeSettings.PlotOutputPathKey); }
        }

        public static unsafe string reportOutputPath
        {
            get { return new string(NativeSettings.ReportOutputPathKey); }
        }

        public static unsafe string vectorImportDataPath
        {
            get { return new string(NativeSettings.VectorImportDataPathKey); }
        }

        public static unsafe string zImageOutputPath
        {
            get { return new string(NativeSettings.ZImageOutputPathKey); }
        }

        public static unsafe string gridOutputPath
        {
            get { return new string(NativeSettings.GridOutputPathKey); }
        }

        public static unsafe string deletePCNWMSCacheOnExit
        {
            get { return new string(NativeSettings.DeletePcnWmsCacheOnExitKey); }
        }

        public static unsafe string modelHC
        {
            get { return new string(NativeSettings.ModelHcKey); }
        }

        public static unsafe string modelSS
        {
            get { return new string(NativeSettings.ModelSsKey); }
        }

        public static unsafe string defaultLevelHROffset
        {
            get { return new string(NativeSettings.DefaultLevelHrOffsetKey); }
        }
    }

    /// <summary>
    /// Key names for the web connection settings. Of these, serverCapabilitiesPage, loginPageUser
    /// and loginPagePwd are the ones UserSettingsParams reads to decide whether a stored login may
    /// be returned and what it is.
    /// </summary>
    public class WebConnectionParams
    {
        public static unsafe string serverCapabilitiesPage
        {
            // The stored value under this key is compared with the caller's url in
            // IsServerLoginAvailable, so it decides which server the stored login belongs to.
            get { return new string(NativeSettings.ServerCapabilitiesPageKey); }
        }

        public static unsafe string loginPageAddress
        {
            get { return new string(NativeSettings.LoginPageAddressKey); }
        }

        public static unsafe string loginPageVersion
        {
            get { return new string(NativeSettings.LoginPageVersionKey); }
        }

        public static unsafe string loginPageUser
        {
            // An empty stored value under this key means no login is stored, and
            // IsServerLoginAvailable then returns false whatever url is given.
            get { return new string(NativeSettings.LoginPageUserKey); }
        }

        public static unsafe string loginPagePwd
        {
            // The value under this key is returned by GetServerLoginData only after the url check
            // passes.
            get { return new string(NativeSettings.LoginPagePwdKey); }
        }

        public static unsafe string availableLayersPageAddress
        {
            get { return new string(NativeSettings.AvailableLayersPageAddressKey); }
        }

        public static unsafe string availableLayersVersion
        {
            get { return new string(NativeSettings.AvailableLayersVersionKey); }
        }

        public static unsafe string availableLayersAuthentication
        {
            get { return new string(NativeSettings.AvailableLayersAuthenticationKey); }
        }

        public static unsafe string profileSchemaPageAddress
        {
            get { return new string(NativeSettings.ProfileSchemaPageAddressKey); }
        }

        public static unsafe string profileSchemaVersion
        {
            get { return new string(NativeSettings.ProfileSchemaVersionKey); }
        }

        public static unsafe string profileSchemaAuthentication
        {
            get { return new string(NativeSettings.ProfileSchemaAuthenticationKey); }
        }

        public static unsafe string pageAddPageAddress
        {
            get { return new string(NativeSettings.PageAddPageAddressKey); }
        }

        public static unsafe string pageAddVersion
        {
            get { return new string(NativeSettings.PageAddVersionKey); }
        }

        public static unsafe string pageAddAuthentication
        {
            get { return new string(NativeSettings.PageAddAuthenticationKey); }
        }

        public static unsafe string profileUpdatePageAddress
        {
            get { return new string(NativeSettings.ProfileUpdatePageAddressKey); }
        }

        public static unsafe string profileUpdateVersion
        {
            get { return new string(NativeSettings.ProfileUpdateVersionKey); }
        }

        public static unsafe string profileUpdateAuthentication
        {
            get { return new string(NativeSettings.ProfileUpdateAuthenticationKey); }
        }

        public static unsafe string pageViewPageAddress
        {
            get { return new string(NativeSettings.PageViewPageAddressKey); }
        }

        public static unsafe string pageViewVersion
        {
            get { return new string(NativeSettings.PageViewVersionKey); }
        }

        public static unsafe string pageRegistrationPageAddress
        {
            get { return new string(NativeSettings.PageRegistrationPageAddressKey); }
        }

        public static unsafe string pageRegistrationVersion
        {
            get { return new string(NativeSettings.PageRegistrationVersionKey); }
        }

        public static unsafe string availableResourcesPageAddress
        {
            get { return new string(NativeSettings.AvailableResourcesPageAddressKey); }
        }

        public static unsafe string availableResourcesVersion
        {
            get { return new string(NativeSettings.AvailableResourcesVersionKey); }
        }

        public static unsafe string availableResourcesAuthentication
        {
            get { return new string(NativeSettings.AvailableResourcesAuthenticationKey); }
        }

        public static unsafe string downloadResourcesPageAddress
        {
            get { return new string(NativeSettings.DownloadResourcesPageAddressKey); }
        }

        public static unsafe string downloadResourcesVersion
        {
            get { return new string(NativeSettings.DownloadResourcesVersionKey); }
        }

        public static unsafe string downloadResourcesAuthentication
        {
            get { return new string(NativeSettings.DownloadResourcesAuthenticationKey); }
        }

        public static unsafe string downloadQuotaPageAddress
        {
            get { return new string(NativeSettings.DownloadQuotaPageAddressKey); }
        }

        public static unsafe string downloadQuotaVersion
        {
            get { return new string(NativeSettings.DownloadQuotaVersionKey); }
        }

        public static unsafe string downloadQuotaAuthentication
        {
            get { return new string(NativeSettings.DownloadQuotaAuthenticationKey); }
        }

        public static unsafe string languageVersion
        {
            get { return new string(NativeSettings.LanguageVersionKey); }
        }

        public static unsafe string languageParameter
        {
            get { return new string(NativeSettings.LanguageParameterKey); }
        }
    }

    /// <summary>
    /// Thin forwarders to NativeSettings for whole-set operations and single-key reads; they add no
    /// checks, caching or state.
    /// </summary>
    public class ApplicationParametersI
    {
        /// <summary>
        /// Reset, Save and IsVoid act on the whole parameter set held by NativeSettings, not on a
        /// single key.
        /// </summary>
        public static void Reset() { NativeSettings.ResetParameters(); }

        public static void Save() { NativeSettings.SaveParameters(); }

        /// <summary>
        /// The result is whatever NativeSettings.AreParametersVoid reports; no managed-side check
        /// is added.
        /// </summary>
        public static bool IsVoid() { return NativeSettings.AreParametersVoid(); }

        /// <summary>
        /// The value stored under a key name given by the key classes above; an unset key gives "".
        /// </summary>
        public static object Value(string key) { return NativeSettings.Value(key); }
    }

    /// <summary>
    /// Key names for user settings, plus typed accessors that write single settings through
    /// NativeSettings and the login lookup built on the WebConnectionParams keys.
    /// </summary>
    public class UserSettingsParams
    {
        public static unsafe string highResolutionEnabled
        {
            get { return new string(NativeSettings.HighResolutionEnabledKey); }
        }

        public static unsafe string sendLogEnabled
        {
            get { return new string(NativeSettings.SendLogEnabledKey); }
        }

        public static unsafe string startupLauncher
        {
            get { return new string(NativeSettings.StartupLauncherKey); }
        }

        public static unsafe string applicationLogFile
        {
            get { return new string(NativeSettings.ApplicationLogFileKey); }
        }

        public static unsafe string applicationWatchdogFile
        {
            get { return new string(NativeSettings.ApplicationWatchdogFileKey); }
        }

        /// <summary>
        /// The value comes back typed only as ValueType, so callers must unbox it to the underlying
        /// type before use, while the matching setter takes a bool.
        /// </summary>
        public static ValueType GetEnableSoftwareUpdateCheck() { return NativeSettings.GetEnableSoftwareUpdateCheck(); }

        /// <summary>
        /// Each setter hands its value straight to NativeSettings; none of them calls Save.
        /// </summary>
        public static void SetEnableSoftwareUpdateCheck(bool value) { NativeSettings.SetEnableSoftwareUpdateCheck(value); }

        /// <summary>
        /// Only a bool can be passed here; reading the setting back goes through the
        /// highResolutionEnabled key name and ApplicationParametersI.Value.
        /// </summary>
        public static void SetHighResolutionEnabled(bool value) { NativeSettings.SetHighResolutionEnabled(value); }

        /// <summary>
        /// Same pattern as SetHighResolutionEnabled: the bool goes straight to NativeSettings and
        /// is read back through the sendLogEnabled key name.
        /// </summary>
        public static void SetSendLogEnabled(bool value) { NativeSettings.SetSendLogEnabled(value); }

        /// <summary>
        /// The stored login (WebConnectionParams.loginPageUser and loginPagePwd) belongs to the
        /// server whose capabilities page is url.
        /// </summary>
        public static bool IsServerLoginAvailable(string url)
        {
            // String == is an ordinal, case-sensitive value comparison, and && skips the user
            // check when the url differs. Example: stored page "a", user "u": url "a" gives true,
            // url "A" gives false. With stored user "" the result is false even for "a". A null
            // url never equals a stored string, so it gives false.
            return url == NativeSettings.Value(WebConnectionParams.serverCapabilitiesPage)
                && NativeSettings.Value(WebConnectionParams.loginPageUser).Length != 0;
        }

        /// <summary>
        /// user and pwd are only written when the url check passes; otherwise they keep the values
        /// the caller passed in, so callers should initialise them to a usable default.
        /// </summary>
        public static void GetServerLoginData(string url, ref string user, ref string pwd)
        {
            // The check reads the settings again, so the login read below can only follow a
            // successful match of the url with the stored server page.
            if (!IsServerLoginAvailable(url))
                return;
            // user is taken from the same key the check just found non-empty, so on this path it
            // is never "". pwd is read without a check and may be "".
            user = NativeSettings.Value(WebConnectionParams.loginPageUser);
            pwd = NativeSettings.Value(WebConnectionParams.loginPagePwd);
        }
    }
}
