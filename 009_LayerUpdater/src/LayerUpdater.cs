using System;
using System.Collections.Generic;
using System.Timers;
using System.Windows.Forms;
using System.Diagnostics;

using WebRequests;
using CLIWrappers;
using ManagedUtils;
using ConfigurationCLIWrapper;
using ResourceManager;
using ResourceSelector;
using Messages;
using LoggerCLIWrapper;

namespace LayerUpdater
{
    /// <summary>
    /// Class that wraps the LayerDownloader to create langauge independent GUI
    /// </summary>
    class LayerDownloaderGUI : Form, LayerDownloaderListener
    {
        /// <summary>
        /// delegate with no parameters used to hide form from another thread
        /// </summary>
        public delegate void NoParamsDelegate();
        /// <summary>
        /// delegate to Start single download task so it can be invoked from another thread
        /// </summary>
        /// <param name="value">layer guid to be downloaded</param>
        public delegate void StringParamDelegate(string value);

        /// <summary>
        /// Byte total across every layer in the batch, used as the denominator for overall
        /// progress; if it arrives as zero, the first progress callback replaces it.
        /// </summary>
        private long m_totalDownloadSize;
        private long m_currentDownloadSize;
        /// <summary>
        /// Running byte count for the whole batch; unlike the per-layer count it is never reset
        /// between layers.
        /// </summary>
        private long m_currentDownloadSizeTot;
        /// <summary>
        /// Set only on the UI thread by the cancel button and read by the download callback; it is
        /// consulted on the next progress callback, so cancelling takes effect only after more data
        /// arrives.
        /// </summary>
        private bool m_scheduleCancel;

        int m_curSingle;
        int m_curOverall;

        /// <summary>
        /// Callback property to continuously tell progress on downloading single layer. Should return
        /// value between 0 and 100
        /// </summary>
        public int ProgressCurrentSingle
        {
            get
            {
                return m_curSingle;
            }
            set
            {
                // Clamped so assigning it straight to the progress bar cannot throw, since the
                // bar's range is 0 to 100.
                if (value < 0)
                {
                    m_curSingle = 0;
                }
                else if (value > 100)
                {
                    m_curSingle = 100;
                }
                else
                {
                    m_curSingle = value;
                }
            }
        }

        /// <summary>
        /// Callback property to continuously tell progress on downloading multiple layers. Should return
        /// value between 0 and 100
        /// </summary>
        public int ProgressCurrentOverall
        {
            get
            {
                return m_curOverall;
            }
            set
            {
                // Clamped for the same reason as the single-layer value, to stay within the
                // progress bar range.
                if (value < 0)
                {
                    m_curOverall = 0;
                }
                else if (value > 100)
                {
                    m_curOverall = 100;
                }
                else
                {
                    m_curOverall = value;
                }
            }
        }

        /// <summary>
        /// Callback property to continuously tell download speed
        /// </summary>
        public string DownloadSpeed
        {
            get
            {
                // Before any time has passed, ElapsedMilliseconds is zero and the double division
                // gives Infinity or NaN instead of throwing. Example: 512000 bytes after 2000 ms
                // gives 500 / 2 = 250.0 KByte/sec.
                double kbPerSec = (double)m_currentDownloadSize / 1024  / (m_timer.ElapsedMilliseconds / 1000d);
                return string.Format("{0:0.0}", kbPerSec) + " KByte/sec";
            }
        }

        private Stopwatch m_timer = new Stopwatch();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="totalDownloadSize">total size to be downloaded from all layers</param>
        public LayerDownloaderGUI(long totalDownloadSize)
        {
            ProgressCurrentSingle = 0;
            ProgressCurrentOverall = 0;

            m_totalDownloadSize = totalDownloadSize;

            InitializeComponent();
            // The download starts before the dialog is shown and reports from another thread, so
            // the window must exist for those reports to be marshalled to it.
            CreateHandle();
            m_downloadSpeedLabel.Text = "";
        }

        private void m_cancelButton_Click(object sender, EventArgs e)
        {
            Logger.Trace("LayerDownloaderGUI", "User pressed cancel");
            m_scheduleCancel = true;
        }

        private void CloseDialog()
        {
            // Progress and end callbacks can run on a downloader thread, so work is marshalled to
            // the UI thread with a blocking Invoke.
            if (this.InvokeRequired)
            {
                NoParamsDelegate d = new NoParamsDelegate(this.CloseDialog);
                this.Invoke(d);
                return;
            }
            // The dialog result tells the caller whether the user cancelled or the batch finished.
            if (m_scheduleCancel)
            {
                DialogResult = DialogResult.Cancel;
            }
            else
            {
                DialogResult = DialogResult.OK;
            }
            Close();
        }

        private void UpdateProgress()
        {
            if (this.InvokeRequired)
            {
                NoParamsDelegate d = new NoParamsDelegate(this.UpdateProgress);
                this.Invoke(d);
                return;
            }
            
            m_progressFile.Value = ProgressCurrentSingle;
            m_progressOverall.Value = ProgressCurrentOverall;
            m_downloadSpeedLabel.Text = DownloadSpeed;
        }

        /// <summary>
        /// <see cref="LayerDownloaderListener.StartSingleDownload"/>
        /// </summary>
        public void StartSingleDownload(string layerUID)
        {
            Logger.Trace("LayerDownloaderGUI", "StartSingleDownload, layerUID = " + layerUID);
            if (this.InvokeRequired)
            {
                // When user choose to download layer directly from main application this method
                // is not called from same thread
                StringParamDelegate d = new StringParamDelegate(this.StartSingleDownload);
                this.Invoke(d, new object[] {layerUID});
                return;
            }
            
            m_currentDownloadSize = 0;
            ProgressCurrentSingle = 0;

            m_progressFile.Value = 0;
            m_downloadSpeedLabel.Text = "";

            m_currentFile.Text = layerUID;
            m_timer.Reset();
            m_timer.Start();
        }

        /// <summary>
        /// <see cref="LayerDownloaderListener.DownloadProgress"/>
        /// </summary>
        public bool DownloadProgress(byte[] data, long bytesTotal)
        {
            // data.Length is the number of bytes received in this chunk, so the sum is the bytes
            // downloaded so far for this layer.
            m_currentDownloadSize += data.Length; // == bytesDownloaded
            m_currentDownloadSizeTot += data.Length;

            // A zero total would divide by zero; the chunk size, or 1024 for an empty chunk, is
            // used instead, which makes the bar jump to 100%.
            if (bytesTotal == 0)
            {
                bytesTotal = (data.Length != 0) ? data.Length : 1024;
            }
            if (m_totalDownloadSize == 0)
            {
                m_totalDownloadSize = (m_currentDownloadSizeTot != 0) ? m_currentDownloadSizeTot : 1024;
            }
            
            // Example: 300 KB of a 1200 KB layer gives 0.25 * 100 = 25. It is capped at 100 when
            // the server's total undercounts.
            int progressSingle = (int)(((double)m_currentDownloadSize / bytesTotal) * 100);
            if (progressSingle > 100)
            {
                progressSingle = 100;
            }
            int progressOverall = (int)(((double)m_currentDownloadSizeTot / m_totalDownloadSize) * 100);
            if (progressOverall > 100)
            {
                progressOverall = 100;
            }
            ProgressCurrentSingle = progressSingle;
            ProgressCurrentOverall = progressOverall;
            UpdateProgress();

            // Returning false tells the downloader to stop; true means continue.
            if (m_scheduleCancel)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// <see cref="LayerDownloaderListener.EndSingleDownload"/>
        /// </summary>
        public void EndSingleDownload()
        {
            m_timer.Stop();
            Logger.Trace("LayerDownloaderGUI", "EndSingleDownload()");
        }

        /// <summary>
        /// <see cref="LayerDownloaderListener.EndMultipleDownload"/>
        /// </summary>
        public void EndMultipleDownload()
        {
            m_timer.Stop();
            Logger.Trace("LayerDownloaderGUI", "EndMultipleDownload(), close dialog");
            // Closing the dialog returns control from ShowDialog to the caller with OK or Cancel.
            CloseDialog();
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label m_currentFile;
        private System.Windows.Forms.Label m_downloadSpeedLabel;
        private System.Windows.Forms.ProgressBar m_progressFile;
        private System.Windows.Forms.ProgressBar m_progressOverall;
        private System.Windows.Forms.Button m_cancelButton;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_currentFile = new System.Windows.Forms.Label();
            this.m_progressFile = new System.Windows.Forms.ProgressBar();
            this.m_progressOverall = new System.Windows.Forms.ProgressBar();
            this.m_cancelButton = new System.Windows.Forms.Button();
            this.m_downloadSpeedLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_currentFile
            // 
            this.m_currentFile.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_currentFile.Location = new System.Drawing.Point(12, 9);
            this.m_currentFile.Name = "m_currentFile";
            this.m_currentFile.Size = new System.Drawing.Size(260, 23);
            this.m_currentFile.TabIndex = 0;
            // 
            // m_progressFile
            // 
            this.m_progressFile.Location = new System.Drawing.Point(12, 35);
            this.m_progressFile.Name = "m_progressFile";
            this.m_progressFile.Size = new System.Drawing.Size(260, 23);
            this.m_progressFile.TabIndex = 1;
            // 
            // m_progressOverall
            // 
            this.m_progressOverall.Location = new System.Drawing.Point(12, 64);
            this.m_progressOverall.Name = "m_progressOverall";
            this.m_progressOverall.Size = new System.Drawing.Size(260, 23);
            this.m_progressOverall.TabIndex = 2;
            // 
            // m_cancelButton
            // 
            this.m_cancelButton.Location = new System.Drawing.Point(197, 97);
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.Size = new System.Drawing.Size(75, 23);
            this.m_cancelButton.TabIndex = 3;
            this.m_cancelButton.Text = "Cancel";
            this.m_cancelButton.UseVisualStyleBackColor = true;
            this.m_cancelButton.Click += new System.EventHandler(this.m_cancelButton_Click);
            // 
            // m_downloadSpeedLabel
            // 
            this.m_downloadSpeedLabel.AutoSize = true;
            this.m_downloadSpeedLabel.Location = new System.Drawing.Point(9, 107);
            this.m_downloadSpeedLabel.Name = "m_downloadSpeedLabel";
            this.m_downloadSpeedLabel.Size = new System.Drawing.Size(124, 13);
            this.m_downloadSpeedLabel.TabIndex = 4;
            this.m_downloadSpeedLabel.Text = "m_downloadSpeedLabel";
            // 
            // LayerDownloaderGUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 132);
            this.ControlBox = false;
            this.Controls.Add(this.m_downloadSpeedLabel);
            this.Controls.Add(this.m_cancelButton);
            this.Controls.Add(this.m_progressOverall);
            this.Controls.Add(this.m_progressFile);
            this.Controls.Add(this.m_currentFile);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LayerDownloaderGUI";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Download";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }

    /// <summary>
    /// Class that wraps the LayerUpdateSelectorForm to create langauge independent GUI
    /// </summary>
    class LayerUpdateSelectorGUI
    {
        private bool m_hideMosaicButton;
        /// <summary>
        /// Left empty unless the user confirms with OK, so a cancelled selection yields an empty
        /// list.
        /// </summary>
        private List<LayerInfo> m_selectedLayers = new List<LayerInfo>();
        private List<LayerInfo> m_modifiedLayerList = new List<LayerInfo>();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="updatedLayers">list of existing layers that needs to be updated</param>
        /// <param name="hideMosaicButton">true to hide mosaic layers, false to show them</param>
        public LayerUpdateSelectorGUI(List<LayerInfo> updatedLayers, bool hideMosaicButton)
        {
            m_modifiedLayerList = updatedLayers;
            m_hideMosaicButton = hideMosaicButton;
        }

        /// <summary>
        /// Shows layer selector GUI
        /// </summary>
        public void Show()
        {
            // This call is modal and blocks until the user closes the selector.
            LayerUpdateSelectorForm luf = new LayerUpdateSelectorForm(m_modifiedLayerList, m_hideMosaicButton);
            DialogResult res = luf.ShowDialog();
            if (res == DialogResult.OK)
            {
                m_selectedLayers = luf.GetSelectedLayers();
            }
            luf.Dispose();
        }

        /// <summary>
        /// List with selected layers to be downloaded and updated, empty if user cancel dialog.
        /// </summary>
        public List<LayerInfo> SelectedLayers
        {
            get
            {
                return m_selectedLayers;
            }
        }

        /// <summary>
        /// List with modified layers that needs to be downloaded and updated
        /// </summary>
        public ICollection<LayerInfo> ModifiedLayers
        {
            get
            {
                return m_modifiedLayerList;
            }
        }
    }
}
