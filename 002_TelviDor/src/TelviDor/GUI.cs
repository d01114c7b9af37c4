/*
 * Tray window that runs the download session on a BackgroundWorker. The constructor records the
 * queue length and starts the worker. The worker takes GUIDs from the head of the session queue
 * and downloads each one as a resource or a mosaic, depending on the action string. Download
 * progress goes through ReportProgress to the UI thread, which updates the progress bar and the
 * tray text. On completion, an empty queue creates the completed marker file and may offer to
 * start 3D RTE; a non-empty queue shows the error dialog. The worker then saves application
 * parameters and exits the process.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections.Generic;
using Microsoft.Win32;
using ManagedUtils;
using WebRequests;

namespace TelviDor {
  public class GUI : Form {
    #region Designer
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ProgressBar progressBar;
    private System.ComponentModel.BackgroundWorker backgroundWorker;
    private System.Windows.Forms.NotifyIcon notifyIcon;
    private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
    private System.Windows.Forms.ToolStripMenuItem contextMenuExit;

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GUI));
      this.progressBar = new System.Windows.Forms.ProgressBar();
      this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
      this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
      this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.contextMenuExit = new System.Windows.Forms.ToolStripMenuItem();
      this.contextMenuStrip.SuspendLayout();
      this.SuspendLayout();
      // 
      // progressBar
      // 
      this.progressBar.AccessibleDescription = null;
      this.progressBar.AccessibleName = null;
      resources.ApplyResources(this.progressBar, "progressBar");
      this.progressBar.BackgroundImage = null;
      this.progressBar.Font = null;
      this.progressBar.Name = "progressBar";
      // 
      // backgroundWorker
      // 
      this.backgroundWorker.WorkerReportsProgress = true;
      this.backgroundWorker.WorkerSupportsCancellation = true;
      this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
      this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
      this.backgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker_ProgressChanged);
      // 
      // notifyIcon
      // 
      this.notifyIcon.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
      resources.ApplyResources(this.notifyIcon, "notifyIcon");
      this.notifyIcon.ContextMenuStrip = this.contextMenuStrip;
      this.notifyIcon.MouseMove += new System.Windows.Forms.MouseEventHandler(this.notifyIcon_MouseMove);
      this.notifyIcon.Click += new System.EventHandler(this.notifyIcon_Click);
      // 
      // contextMenuStrip
      // 
      this.contextMenuStrip.AccessibleDescription = null;
      this.contextMenuStrip.AccessibleName = null;
      resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
      this.contextMenuStrip.BackgroundImage = null;
      this.contextMenuStrip.Font = null;
      this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenuExit});
      this.contextMenuStrip.Name = "contextMenuStrip";
      // 
      // contextMenuExit
      // 
      this.contextMenuExit.AccessibleDescription = null;
      this.contextMenuExit.AccessibleName = null;
      resources.ApplyResources(this.contextMenuExit, "contextMenuExit");
      this.contextMenuExit.BackgroundImage = null;
      this.contextMenuExit.Name = "contextMenuExit";
      this.contextMenuExit.ShortcutKeyDisplayString = null;
      this.contextMenuExit.Click += new System.EventHandler(this.contextMenuExit_Click);
      // 
      // GUI
      // 
      this.AccessibleDescription = null;
      this.AccessibleName = null;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackgroundImage = null;
      this.Controls.Add(this.progressBar);
      this.Font = null;
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.Icon = null;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "GUI";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.MouseEnter += new System.EventHandler(this.GUI_MouseEnter);
      this.Resize += new System.EventHandler(this.GUI_Resize);
      this.contextMenuStrip.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

    /// <summary>
    /// numberOfDownloads is set once from the initial queue size. currentDownload counts attempts,
    /// not successes; the worker thread writes it and the UI handlers read it.
    /// </summary>
    public long numberOfDownloads;
    public long currentDownload;
    private string m_action = "";

    public GUI(string action) {
      m_action = action;
      InitializeComponent();
      ShowInTaskbar       = false;
      WindowState         = FormWindowState.Minimized;
      numberOfDownloads   = DownloadSession.LoadDownloadSession().Count;
      currentDownload     = 0;
      // This call comes last because DoWork is attached in InitializeComponent and the loop reads
      // numberOfDownloads.
      this.backgroundWorker.RunWorkerAsync();            // Start download thread
    }
    #region Background worker thread
    void backgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e) {
      WebRequests.WebRequests dl = new WebRequests.WebRequests();
      Guid uuid;
      // The loop stops after that many attempts or when the queue returns Guid.Empty. An item
      // leaves the queue only after its download succeeds; a failed one goes to its end, so each
      // item is tried once and the attempt count is what ends the loop when items keep failing.
      while (currentDownload < numberOfDownloads && Guid.Empty != (uuid = DownloadSession.GetFirstDownload())) {
        try {
          if(m_action=="downloadResources") {
            dl.DownloadResource(uuid, new DirectoryInfo(DownloadSession.SessionFolder), this.downloader_ProgressCallback);
          } else {
            dl.DownloadMosaic(uuid, new DirectoryInfo(DownloadSession.SessionFolder), this.downloader_ProgressCallback);
          }
          // On success the item is removed from the head of the queue.
          DownloadSession.DeleteFirstDownload();
        } catch (Exception ex) {
          ErrorLog.Write(uuid, ex.Message);
          // On failure the error is logged under the item's GUID, and the item moves from the head
          // to the tail. For example, [A,B] with A failing becomes [B,A].
          DownloadSession.DeleteFirstDownload();
          DownloadSession.AppendDownloadSession(new List<Guid> { uuid });
        }
        currentDownload++;
      }
    }
    /// <summary>
    /// Runs on the download thread. ReportProgress raises ProgressChanged on the UI thread, where
    /// the controls may be changed.
    /// </summary>
    void downloader_ProgressCallback(object sender, System.ComponentModel.ProgressChangedEventArgs e) {
      backgroundWorker.ReportProgress(e.ProgressPercentage);
    }
    void backgroundWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e) {
      progressBar.Value = Math.Min(e.ProgressPercentage, 100);
      // The counter is 1-based, so while the first of five items is at 40 percent the text reads
      // "1/5 (40 %)".
      notifyIcon.Text   = "3D RTE Downloader " + (currentDownload + 1) + "/" + numberOfDownloads + " (" + progressBar.Value.ToString() + " %)";
    }
    void backgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e) {
      notifyIcon.Visible = false;
      // Failed items stay in the queue, so any failure leads to the error dialog branch.
      if (DownloadSession.IsSessionEmpty()) {
        File.Create(Path.Combine(DownloadSession.SessionFolder, DownloadConstants.completed)).Dispose();

        // The scene name is the last backslash-separated segment, so "C:\Scenes\Town\" gives
        // "Town".
        string scenePath = DownloadSession.Folder.Trim('\\');
        string sceneName = scenePath;
        string[] name = sceneName.Split('\\');
        if (name.Length > 0) sceneName = name[name.Length - 1];

        // The offer to start 3D RTE appears only when no 3D RTE process is found for this scene
        // path.
        Process[] p = SystemUtils.Get3DRTEProcesses(scenePath);
        if (p.Length == 0) {
          using (EventLog eventLog = new EventLog("Application")) {
            eventLog.Source = "Application";
            eventLog.WriteEntry("TelviDor, start 3D RTE in: " + scenePath, EventLogEntryType.Warning, 0, 1);
          }
          string message = sceneName + "\n\n" + Messages.Messages.Instance.Get(980);
          if (TopMostMessageBox.Show(message, "3D RTE Downloader", MessageBoxButtons.YesNo) == DialogResult.Yes)
            SystemUtils.Start3DRTE(DownloadSession.Folder);
        }
      } else {
        ErrorLog el = new ErrorLog();
        el.ShowDialog();
        // The errors file is deleted after the dialog closes, so the next session's dialog starts
        // with an empty file.
        File.Delete(DownloadSession.DownloadErrors);
      }

      // Save and Reset ApplicationParameters
      if(!ConfigurationCLIWrapper.ApplicationParametersI.IsVoid()){
        ConfigurationCLIWrapper.ApplicationParametersI.Save();
        ConfigurationCLIWrapper.ApplicationParametersI.Reset();
      }

      // Ends the process, including the loop that Main started with Application.Run.
      Environment.Exit(0);
    }
    #endregion
    #region Menu bar event handlers
    /// <summary>
    /// Because ShowInTaskbar is off, a minimized window is hidden and can be reached only through
    /// the tray icon.
    /// </summary>
    private void GUI_Resize(object sender, EventArgs e) {
      if (this.WindowState == FormWindowState.Minimized)
        this.Hide();
    }
    private void contextMenuExit_Click(object sender, EventArgs e) {
      Environment.Exit(0);
    }
    void notifyIcon_MouseMove(object sender, MouseEventArgs e) { }
    private void GUI_MouseEnter(object sender, EventArgs e) { }
    private void notifyIcon_Click(object sender, EventArgs e) {
      ShowBaloon();
    }
    #endregion
    /// <summary>
    /// The title uses the process's current directory, not DownloadSession.Folder. Main calls this
    /// before any progress has been reported, so the first balloon shows 1/N at the bar's starting
    /// value.
    /// </summary>
    public void ShowBaloon() {
      string title = "Downloading: " + Environment.CurrentDirectory;
      string message = (currentDownload + 1).ToString() + "/" + numberOfDownloads +
        " (" + progressBar.Value.ToString() + " %)";
      notifyIcon.ShowBalloonTip(500, title, message, ToolTipIcon.Info);
    }
  }
}
