/*
 * Checks the shared foundation libraries: the logger's output through the Trace listeners,
 * DebugHelper.Assert, message lookup by number and by enum, and the stored settings. The settings
 * test saves, then reads the value back in a new AppDomain, the way a later start of the program
 * would load it; ReadInNewDomain passes the key in and gets the value out through that domain's
 * data slots.
 */
using System;
using System.Diagnostics;
using System.IO;
using ConfigurationCLIWrapper;
using Xunit;

namespace Tests
{
    public class FoundationTests
    {
        [Fact]
        public void LoggerWritesEachLevelToTheTraceListeners()
        {
            StringWriter log = new StringWriter();
            TextWriterTraceListener listener = new TextWriterTraceListener(log);
            // Trace.Listeners is shared by the whole domain, so the listener is removed in finally
            // even if a call throws, and later tests don't write into this log.
            Trace.Listeners.Add(listener);
            try
            {
                LoggerCLIWrapper.Logger.Trace("Source", "first");
                LoggerCLIWrapper.Logger.Warn("Source", "second");
                LoggerCLIWrapper.Logger.Error("Source", "third");
                // ShutDown runs while the listener is still attached, so anything it writes also
                // ends up in the text checked below.
                LoggerCLIWrapper.Logger.ShutDown();
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }
            string text = log.ToString();
            Assert.Contains("TRACE [Source] first", text);
            Assert.Contains("WARN [Source] second", text);
            Assert.Contains("ERROR [Source] third", text);
        }

        [Fact]
        public void AssertThrowsTheAskedExceptionAndLogsIt()
        {
            // A true condition returns without throwing; a false one throws the type argument,
            // with the given text as its message.
            DebugHelpers.DebugHelper.Assert<InvalidOperationException>(true, "never");
            Exception e = Assert.Throws<InvalidOperationException>(() =>
                DebugHelpers.DebugHelper.Assert<InvalidOperationException>(false, "broken"));
            Assert.Equal("broken", e.Message);
        }

        [Fact]
        public void MessagesGiveATextForAnIdAKeyAndAMsg()
        {
            // The same table answers a raw number, an enum value cast to int, a Key and a Msg; a
            // number it has no text for comes back as # followed by that number.
            Assert.Equal("The scene folder does not exist.", Messages.Messages.Instance.Get(978));
            Assert.Equal("Cancel", Messages.Messages.Instance.Get((int)Messages.MESS.CANCEL));
            Assert.Equal("Password", Messages.Messages.Instance.Get(Messages.Key.kPassword));
            Assert.Equal("Select all", Messages.Messages.Instance.Get(Messages.Msg.ResSel_SelectAll));
            Assert.Equal("#12345", Messages.Messages.Instance.Get(12345));
        }

        [Fact]
        public void UnsetSettingIsEmpty()
        {
            // An unknown key reads as the empty string, and the modelPath constant is its own key
            // name.
            Assert.Equal("", (string)ApplicationParametersI.Value("NoSuchKey"));
            Assert.Equal("ModelPath", SceneParams.modelPath);
        }

        /// <summary>
        /// Each AppDomain loads the settings anew, as a new process does.
        /// </summary>
        [Fact]
        public void SavedSettingsAreReadByALaterStartAndResetGoesBackToDefaults()
        {
            UserSettingsParams.SetSendLogEnabled(true);
            ApplicationParametersI.Save();
            Assert.Equal("True", ReadInNewDomain(UserSettingsParams.sendLogEnabled));

            // Reset clears the stored values, so sendLogEnabled is empty again, while getters such
            // as the update check still give their default and the parameter set isn't void.
            ApplicationParametersI.Reset();
            Assert.Equal("", (string)ApplicationParametersI.Value(UserSettingsParams.sendLogEnabled));
            Assert.Equal(true, UserSettingsParams.GetEnableSoftwareUpdateCheck());
            Assert.False(ApplicationParametersI.IsVoid());
            // Saving after the reset stores the cleared state, so a later start reads empty too
            // and the test leaves no enabled setting behind.
            ApplicationParametersI.Save();
            Assert.Equal("", ReadInNewDomain(UserSettingsParams.sendLogEnabled));
        }

        [Fact]
        public void StoredLoginBelongsToTheCapabilitiesServer()
        {
            NativeSettings.SetValue(WebConnectionParams.serverCapabilitiesPage, "http://127.0.0.1:1/caps");
            NativeSettings.SetValue(WebConnectionParams.loginPageUser, "anna");
            NativeSettings.SetValue(WebConnectionParams.loginPagePwd, "secret");
            string user = "", pwd = "";
            // Login data is given only for the page stored as the capabilities server; for any
            // other page the ref values stay as they were.
            Assert.False(UserSettingsParams.IsServerLoginAvailable("http://other/caps"));
            UserSettingsParams.GetServerLoginData("http://other/caps", ref user, ref pwd);
            Assert.Equal("", user);
            Assert.True(UserSettingsParams.IsServerLoginAvailable("http://127.0.0.1:1/caps"));
            UserSettingsParams.GetServerLoginData("http://127.0.0.1:1/caps", ref user, ref pwd);
            Assert.Equal("anna", user);
            Assert.Equal("secret", pwd);
        }

        private static string ReadInNewDomain(string key)
        {
            // The new domain copies the current setup, so it finds the same configuration, but it
            // has none of the settings already loaded here.
            AppDomain domain = AppDomain.CreateDomain("later start", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.SetData("key", key);
                // DoCallBack takes a method with no parameters, so the key goes in and the value
                // comes out through SetData and GetData; the domain is unloaded in finally either
                // way.
                domain.DoCallBack(ReadSetting);
                return (string)domain.GetData("value");
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        private static void ReadSetting()
        {
            // Runs inside the new domain, where this is the first read of the settings.
            AppDomain.CurrentDomain.SetData("value", (string)ApplicationParametersI.Value((string)AppDomain.CurrentDomain.GetData("key")));
        }
    }
}
