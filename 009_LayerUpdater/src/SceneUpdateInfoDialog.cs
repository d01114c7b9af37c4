/*
 * Shows a read-only table with one row for each key of the resourceType map: the mapped type text,
 * the key itself, then that key's update size and remaining size from the other two maps. Column
 * titles and the window title come from the Messages catalogue. The single button only closes the
 * dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Messages;

namespace LayerUpdater
{
    public class SceneUpdateInfoDialog : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private ListView listView;
        private Button buttonOk;

        public SceneUpdateInfoDialog(Dictionary<string, string> resourceType,
            Dictionary<string, int> updateData, Dictionary<string, int> remainingData)
        {
            InitializeComponent();

            ColumnHeader type = new ColumnHeader();
            type.Text = Messages.Messages.Instance.Get(259);
            // A width of -2 makes the list view size the column to fit its header text; all four
            // columns use it.
            type.Width = -2; 
            listView.Columns.Add(type);

            ColumnHeader desc = new ColumnHeader();
            desc.Text = Messages.Messages.Instance.Get(430);
            desc.Width = -2;
            listView.Columns.Add(desc);

            ColumnHeader size = new ColumnHeader();
            size.Text = Messages.Messages.Instance.Get(881);
            size.Width = -2;
            listView.Columns.Add(size);

            ColumnHeader sizeLeft = new ColumnHeader();
            sizeLeft.Text = Messages.Messages.Instance.Get(880);
            sizeLeft.Width = -2;
            listView.Columns.Add(sizeLeft);

            // Rows follow resourceType only, so ids found only in updateData or remainingData are
            // not shown.
            foreach (string id in resourceType.Keys)
            {
                ListViewItem item = new ListViewItem(resourceType[id]);
                item.SubItems.Add(id);
                // A missing id or a value of zero or less leaves the cell blank; for example,
                // updateData[id] = 0 gives an empty cell, while 42 gives "42".
                if (updateData.ContainsKey(id) && updateData[id] > 0)
                {
                   item.SubItems.Add(updateData[id].ToString());
                }
                else
                {
                    item.SubItems.Add("");
                }
                if (remainingData.ContainsKey(id) && remainingData[id] > 0)
                {
                    item.SubItems.Add(remainingData[id].ToString());
                }
                else
                {
                    item.SubItems.Add("");
                }
                listView.Items.Add(item);
            }

            this.Text = Messages.Messages.Instance.Get(805);
            buttonOk.Focus();
        }

        /// <summary>
        /// The button's DialogResult is Cancel, and it is both AcceptButton and CancelButton, so
        /// Enter, Escape and a click all end the dialog with Cancel.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            Close();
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.listView = new System.Windows.Forms.ListView();
            this.buttonOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listView
            // 
            this.listView.Location = new System.Drawing.Point(12, 12);
            this.listView.Name = "listView";
            this.listView.Size = new System.Drawing.Size(419, 133);
            this.listView.TabIndex = 1;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.Details;
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonOk.Location = new System.Drawing.Point(290, 151);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(141, 23);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.button1_Click);
            // 
            // SceneUpdateInfoDialog
            // 
            this.AcceptButton = buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = buttonOk;
            this.ClientSize = new System.Drawing.Size(443, 180);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.listView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SceneUpdateInfoDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SceneUpdateInfoDialog";
            this.ResumeLayout(false);

        }
    }
}
