/*
 * Entry point of the downloader process. It reads name=value arguments and points the shared
 * session, web request, registry and scene state at the given scene folder and hash. It then
 * creates the GUI form, whose background worker runs the downloads, and keeps a message loop going
 * with no main window. It exits early with a message box when the folder does not exist, when
 * another downloader is running, or when the session has nothing queued. An exception thrown
 * during setup is written to the Application event log as a warning.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using ManagedUtils;
using WebRequests;
using ConfigurationCLIWrapper;
using CLIWrappers;
using Messages;
using TelviDor;

namespace Downloader {
  class DownloadMain {
    /// <summary>
    /// Arguments
    /// scenefolder=<Scene folder path>
    /// scenehash=<Scene hash code>
    /// action=<downloadResources | downloadMosaic>
    /// </summary>
    [STAThread]
    static void Main(string[] args) {
      try {
        Trace.WriteLine("Downloader.DownloadMain");
        string sceneFolder = Parse("scenefolder", args);
        string sceneHash = Parse("scenehash", args);
        string action = Parse("action", args);

        // Parse returns "" for an absent argument, and Directory.Exists("") is false, so a missing
        // scenefolder argument also exits here.
        if (!Directory.Exists(sceneFolder)) {
          TopMostMessageBox.Show(Messages.Messages.Instance.Get(978));
          Environment.Exit(0);
        }

        DownloadSession.Folder  = sceneFolder;
        DownloadSession.Hash    = sceneHash;

        // These four arguments are optional overrides; an empty result leaves the existing
        // DownloadConstants value unchanged.
        string list = Parse("list", args);
        if(list != "")
          DownloadConstants.downloadList = list;

        string errors = Parse("errors", args);
        if(errors != "")
          DownloadConstants.downloadErrors = errors;

        string lockFile = Parse("lockFile", args);
        if(lockFile != "")
          DownloadConstants.downloadLock = lockFile;

        string completed = Parse("completed", args);
        if( completed != "")
          DownloadConstants.completed = completed;

        WebRequests.WebRequests.Hash = sceneHash;
        CLIWrappers.Registry.SetSceneHash(sceneHash);
        SceneI.SetScenePath(DownloadSession.Folder);

        if (DownloadSession.IsDownloaderRunning()) {
          TopMostMessageBox.Show(Messages.Messages.Instance.Get(982));
          Environment.Exit(0);
        }

        // A download list file left over from an empty session is deleted before exiting.
        if (DownloadSession.IsSessionEmpty()) {
          if (File.Exists(DownloadSession.DownloadList))
            DownloadSession.DeleteSession();

          TopMostMessageBox.Show(Messages.Messages.Instance.Get(981));
          Environment.Exit(0);
        }

        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);

        GUI downloadGUI = new GUI(action);
        downloadGUI.ShowBaloon();

        // With no form passed, the loop runs until something calls Environment.Exit, which the GUI
        // does when the worker completes or Exit is chosen.
        Application.Run();

      } catch (Exception e) {
        using (EventLog eventLog = new EventLog("Application")) {
          eventLog.Source = "Application";
          eventLog.WriteEntry("TelviDor exception: " + e.Message
            + (e.InnerException == null ? "" : "\n\n"+e.InnerException.Message)+"\n\n"
            +e.StackTrace, EventLogEntryType.Warning, 0, 1);
        }

      }
    }

    /// <summary>
    /// The test is a substring test, and the value is the text after the last '=' of the last
    /// matching argument. For example, {"scenehash=1", "scenehash=2"} gives "2", and "a=b=c" gives
    /// "c".
    /// </summary>
    static string Parse(string paramName, string[] args) {
      string result = "";
      foreach(string a in args) {
        if (a.Contains(paramName+"=")) {
          string[] split = a.Split('=');
          result = split[split.Length-1];
        }
      }
      return result;
    }
  }
}
