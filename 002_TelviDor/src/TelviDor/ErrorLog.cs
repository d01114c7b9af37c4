/*
 * Shows logged download errors and records new ones through a shared errors file. Write appends
 * two lines per failure: the item's GUID, then a timestamp and the message with its newlines
 * turned into spaces. The constructor reads that file back and shows only every second line, so
 * only the messages appear. I/O exceptions in both are caught and discarded.
 */
using System;
using System.Windows.Forms;
using System.IO;
using ManagedUtils;

namespace TelviDor {
  public class ErrorLog : Form {
    #region Designer
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.TextBox textBox;
    private System.Windows.Forms.Button buttonOk;

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      this.textBox = new System.Windows.Forms.TextBox();
      this.buttonOk = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // textBox
      // 
      this.textBox.Location = new System.Drawing.Point(12, 12);
      this.textBox.Multiline = true;
      this.textBox.Name = "textBox";
      this.textBox.ReadOnly = true;
      this.textBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.textBox.Size = new System.Drawing.Size(506, 138);
      this.textBox.TabIndex = 0;
      // 
      // buttonOk
      // 
      this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonOk.Location = new System.Drawing.Point(317, 156);
      this.buttonOk.Name = "buttonOk";
      this.buttonOk.Size = new System.Drawing.Size(201, 23);
      this.buttonOk.TabIndex = 1;
      this.buttonOk.Text = "OK";
      this.buttonOk.UseVisualStyleBackColor = true;
      this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
      // 
      // ErrorLog
      // 
      this.AcceptButton = this.buttonOk;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.buttonOk;
      this.ClientSize = new System.Drawing.Size(530, 183);
      this.Controls.Add(this.buttonOk);
      this.Controls.Add(this.textBox);
      this.Name = "ErrorLog";
      this.ShowIcon = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "3D RTE Download";
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

    #region Post designer
    public ErrorLog() {
      InitializeComponent();
      try {
        using(TextReader tr = new StreamReader(DownloadSession.DownloadErrors, true)) {
          string errors = tr.ReadToEnd();
          int count = 0;
          foreach(string line in errors.Split('\n')) {
            if(count++%2==1)
              textBox.Text += line + "\n";
          }
        }
        // Moves the caret to the end so the newest errors are visible.
        textBox.SelectionStart = textBox.Text.Length;
        textBox.ScrollToCaret();
        textBox.Refresh();
      } catch (Exception) { }
    }
    #endregion
    #region Static methods
    public static void Write(Guid uuid, string message) {
      try {
        using (TextWriter tw = new StreamWriter(DownloadSession.DownloadErrors, true)) {
          tw.WriteLine(uuid.ToString());
          tw.WriteLine(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + " - " + message.Replace("\n", " "));
        }
      } catch (Exception) { }
    }
    #endregion
    #region Event handlers
    void buttonOk_Click(object sender, EventArgs e) {
      Close();
    }
    #endregion
  }
}
