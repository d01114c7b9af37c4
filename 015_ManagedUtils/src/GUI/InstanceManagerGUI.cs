/*
 * A modal dialog that lists one row per process returned by SystemUtils.Get3DRTEProcesses for a
 * folder; the user answers with Restart, which gives OK, or Cancel. The constructor builds the
 * controls, fills the list, then replaces the button captions with texts from the Messages table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

namespace ManagedUtils.GUI
{
    public class InstanceManagerGUI : Form
    {
        private String sceneFolder;
        public InstanceManagerGUI(String folder)
        {
            // InitializeComponent must run first. It creates listView, which BuildList fills, and
            // applies the designer resources that the caption lines then override.
            InitializeComponent();
            this.BuildList(folder);
            sceneFolder = folder;
            this.buttonCancel.Text = global::Messages.Messages.Instance.Get(157);
            this.buttonRestart.Text = global::Messages.Messages.Instance.Get(992);
        }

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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InstanceManagerGUI));
            this.buttonRestart = new System.Windows.Forms.Button();
            this.ColumnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.listView = new System.Windows.Forms.ListView();
            this.SuspendLayout();
            // 
            // buttonRestart
            // 
            this.buttonRestart.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.buttonRestart, "buttonRestart");
            this.buttonRestart.Name = "buttonRestart";
            this.buttonRestart.Click += new System.EventHandler(this.OnRestart);
            // 
            // ColumnHeader1
            // 
            resources.ApplyResources(this.ColumnHeader1, "ColumnHeader1");
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // listView
            // 
            resources.ApplyResources(this.listView, "listView");
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColumnHeader1});
            this.listView.MultiSelect = false;
            this.listView.Name = "listView";
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.Details;
            this.listView.SelectedIndexChanged += new System.EventHandler(this.listView_SelectedIndexChanged);
            // 
            // InstanceManagerGUI
            // 
            this.AcceptButton = this.buttonRestart;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.listView);
            this.Controls.Add(this.buttonRestart);
            this.MaximizeBox = false;
            this.Name = "InstanceManagerGUI";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.InstanceManagerGUI_Load);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Each row is a prefix from Messages followed by the folder's last backslash-separated
        /// segment, and a counter is appended from the second process on. For C:\scenes\demo and
        /// three processes the rows are "&lt;prefix&gt; demo", "&lt;prefix&gt; demo (2)" and
        /// "&lt;prefix&gt; demo (3)". A trailing backslash leaves an empty last segment, so the
        /// label is just the prefix.
        /// </summary>
        private void BuildList(String folder)
        {
            int number = 1;
            String[] split = folder.Split('\\');
            String limitToName = global::Messages.Messages.Instance.Get(902) + " ";
            if (split.Length == 0)
            {
                limitToName += folder;
            }
            else
            {
                limitToName += split[split.Length - 1];
            }
            this.listView.Items.Clear();
            foreach (Process p in SystemUtils.Get3DRTEProcesses(folder))
            {
                if (number == 1)
                {
                    this.listView.Items.Add(limitToName);
                }
                else
                {
                    this.listView.Items.Add(limitToName + String.Format(" ({0})", number));
                }
                number++;
            }
        }

        private void InstanceManagerGUI_Load(object sender, EventArgs e)
        {
            
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void listView_SelectedIndexChanged(object sender, EventArgs e)
        {
            
        }

        private void OnRestart(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        internal System.Windows.Forms.Button buttonCancel;
        internal System.Windows.Forms.ColumnHeader ColumnHeader1;
        internal System.Windows.Forms.ListView listView;
        internal System.Windows.Forms.Button buttonRestart;

        #region Variables Declaration
        private System.ComponentModel.Container components = null;
        #endregion
    }
}
