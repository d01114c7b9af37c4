/*
 * Shows layers in a checkbox list with their description, date and a coarse size class, and
 * returns the ones the user checked. The constructor fills the list from the given collection and
 * records each item's position in m_index, because the list view sorts its items and display order
 * no longer matches collection order. GetSelectedLayers uses that map to turn checked items back
 * into LayerInfo objects, while GetSelectedLayersIndexes returns raw list view positions. The
 * constructor also reads login settings and server capabilities to decide whether the fragmenter
 * button is usable.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WebRequests;

using LoggerCLIWrapper;

namespace LayerUpdater
{
	/// <summary>
	/// Form that allows to select the layers to install or update
	/// </summary>
	class LayerUpdateSelectorForm : Form
	{
		[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SetParent", SetLastError = true)]
		private static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

		/// <summary>
		/// Size class limits in bytes: under 100000 is small, under 1000000 is medium, and anything
		/// larger is large.
		/// </summary>
		private const decimal SMALL_SIZE = 100000;
		private const decimal MEDIUM_SIZE = 1000000;


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components holds designer-created resources and may be null.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_listView = new System.Windows.Forms.ListView();
			this.m_ok = new System.Windows.Forms.Button();
			this.m_cancel = new System.Windows.Forms.Button();
			this.selectAll = new System.Windows.Forms.Button();
			this.warningLabel = new System.Windows.Forms.Label();
			this.buttonFragmenter = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_listView
			// 
			this.m_listView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.m_listView.CheckBoxes = true;
			this.m_listView.FullRowSelect = true;
			this.m_listView.Location = new System.Drawing.Point(12, 12);
			this.m_listView.Name = "m_listView";
			this.m_listView.Size = new System.Drawing.Size(595, 258);
			this.m_listView.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.m_listView.TabIndex = 0;
			this.m_listView.UseCompatibleStateImageBehavior = false;
			this.m_listView.View = System.Windows.Forms.View.Details;
			// 
			// m_ok
			// 
			this.m_ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_ok.Location = new System.Drawing.Point(427, 332);
			this.m_ok.Name = "m_ok";
			this.m_ok.Size = new System.Drawing.Size(80, 23);
			this.m_ok.TabIndex = 1;
			this.m_ok.Text = "OK";
			this.m_ok.UseVisualStyleBackColor = true;
			this.m_ok.Click += new System.EventHandler(this.m_ok_Click);
			// 
			// m_cancel
			// 
			this.m_cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_cancel.Location = new System.Drawing.Point(527, 332);
			this.m_cancel.Name = "m_cancel";
			this.m_cancel.Size = new System.Drawing.Size(80, 23);
			this.m_cancel.TabIndex = 1;
			this.m_cancel.Text = "Cancel";
			this.m_cancel.UseVisualStyleBackColor = true;
			// 
			// selectAll
			// 
			this.selectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.selectAll.Location = new System.Drawing.Point(12, 276);
			this.selectAll.Name = "selectAll";
			this.selectAll.Size = new System.Drawing.Size(180, 23);
			this.selectAll.TabIndex = 2;
			this.selectAll.Text = "selectAll";
			this.selectAll.UseVisualStyleBackColor = true;
			this.selectAll.Click += new System.EventHandler(this.selectAll_Click);
			// 
			// warningLabel
			// 
			this.warningLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.warningLabel.AutoSize = true;
			this.warningLabel.Location = new System.Drawing.Point(13, 343);
			this.warningLabel.Name = "warningLabel";
			this.warningLabel.Size = new System.Drawing.Size(70, 13);
			this.warningLabel.TabIndex = 4;
			this.warningLabel.Text = "warningLabel";
			this.warningLabel.Visible = false;
			// 
			// buttonFragmenter
			// 
			this.buttonFragmenter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonFragmenter.Location = new System.Drawing.Point(427, 276);
			this.buttonFragmenter.Name = "buttonFragmenter";
			this.buttonFragmenter.Size = new System.Drawing.Size(180, 23);
			this.buttonFragmenter.TabIndex = 5;
			this.buttonFragmenter.Text = "buttonFragmenter";
			this.buttonFragmenter.UseVisualStyleBackColor = true;
			this.buttonFragmenter.Click += new System.EventHandler(this.buttonFragmenter_Click);
			// 
			// LayerUpdateSelectorForm
			// 
			this.AcceptButton = this.m_ok;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.m_cancel;
			this.ClientSize = new System.Drawing.Size(619, 369);
			this.Controls.Add(this.buttonFragmenter);
			this.Controls.Add(this.warningLabel);
			this.Controls.Add(this.selectAll);
			this.Controls.Add(this.m_cancel);
			this.Controls.Add(this.m_ok);
			this.Controls.Add(this.m_listView);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(620, 350);
			this.Name = "LayerUpdateSelectorForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.ComponentModel.IContainer components;

		private ListView m_listView;
		private Button m_ok;
		private Button m_cancel;
		private Button selectAll;
		private Label warningLabel;
		private Button buttonFragmenter;

		/// <summary>
		/// The caller's collection itself is kept, so changes to it after construction shift what
		/// GetSelectedLayers returns.
		/// </summary>
		private ICollection<LayerInfo> m_layers;
		/// <summary>
		/// Maps each list item to its layer's position in m_layers, independent of the sorted
		/// display order.
		/// </summary>
		private Dictionary<ListViewItem, int> m_index;
		string m_loginPage;

		/// <summary>
		/// Initializes a new instance of the <see cref="LayerUpdateSelectorForm"/> class.
		/// </summary>
		/// <param name="layers">The layers to show and select from.</param>
		public LayerUpdateSelectorForm(ICollection<LayerInfo> layers, bool hideMosaicButton)
		{
			m_loginPage = "";

            InitializeComponent();
            if (hideMosaicButton)
            {
                buttonFragmenter.Hide();
            }
            m_layers = layers;
            m_index = new Dictionary<ListViewItem, int>();

            warningLabel.Text = Messages.Messages.Instance.Get(Messages.Msg.ResSel_AddTagWarning);
            buttonFragmenter.Text = Messages.Messages.Instance.Get(Messages.Msg.ResSel_ButtonFragmenter);
            // Enabled only when the server reports the LOGIN capability; hideMosaicButton hides
            // the button altogether.
            buttonFragmenter.Enabled = WebRequests.WebRequests.IsCapabilityAvailable(WebRequests.WebRequests.ServerCapabilities.LOGIN);

            string capabilityUrl = (string)ConfigurationCLIWrapper.ApplicationParametersI.Value(ConfigurationCLIWrapper.WebConnectionParams.serverCapabilitiesPage);
            bool isValidLogin = false;
            // A failure in either configuration call is ignored, and m_loginPage keeps whatever
            // was read before it, possibly the empty string.
            try
            {
                m_loginPage = (string)ConfigurationCLIWrapper.ApplicationParametersI.Value(ConfigurationCLIWrapper.WebConnectionParams.loginPageAddress);
                isValidLogin = ConfigurationCLIWrapper.UserSettingsParams.IsServerLoginAvailable(capabilityUrl);
            }
            catch (Exception)
            {
            }

            if (m_loginPage.Length != 0)
            {
                string lastValidUserID = "";
                string lastValidUserPassword = "";

                // Stored credentials for the capabilities URL are read when a saved login is
                // valid; otherwise only the last user name from LoginDialog is taken.
                if(isValidLogin == true)
                {
                    ConfigurationCLIWrapper.UserSettingsParams.GetServerLoginData(capabilityUrl, ref lastValidUserID, ref lastValidUserPassword);
                }
                else
                {
                    lastValidUserID = LoginDialog.LastUser;
                }
            }

            UpdateWarningLabel();

            this.Text = Messages.Messages.Instance.Get(Messages.Msg.ResSel_Title);
            selectAll.Text = Messages.Messages.Instance.Get(Messages.Msg.ResSel_SelectAll);

            ColumnHeader header = new ColumnHeader();
            header.Text = Messages.Messages.Instance.Get(Messages.Msg.General_Layer);
            header.Width = 200;
            m_listView.Columns.Add(header);
            header = new ColumnHeader();
            header.Text = Messages.Messages.Instance.Get(Messages.Msg.ResSel_Date);
            // A width of -2 sizes the column to its header text, or makes the last column fill the
            // remaining width.
            header.Width = -2;
            m_listView.Columns.Add(header);
            header = new ColumnHeader();
            header.Text = Messages.Messages.Instance.Get(Messages.Msg.ResSel_Size);
            header.Width = -2;
            m_listView.Columns.Add(header);

            int index = 0;
            foreach (LayerInfo info in layers)
            {
                ListViewItem lwi = new ListViewItem(info.Description);
                // The default DateTime in UTC is the value LayerUpdateSelector assigns when the
                // catalogue gives no date, so such layers show the unspecified text.
                DateTime oneYearAgo = new DateTime();
                oneYearAgo = oneYearAgo.ToUniversalTime();
                if (info.ModificationDate == oneYearAgo)
                {
                    lwi.SubItems.Add(Messages.Messages.Instance.Get(Messages.Msg.ResSel_Date_Unspecified));
                }
                else
                {
                    lwi.SubItems.Add(info.ModificationDate.ToLocalTime().ToString());
                }

                // A size of 0 means unknown and shows the unspecified text instead of a size
                // class.
                if ((info.Size == 0) && (info.Size == 0))
                {
                    lwi.SubItems.Add(Messages.Messages.Instance.Get(Messages.Msg.ResSel_Date_Unspecified));
                }
                else
                {
                    decimal sizeToUse = new decimal(0);
                    if(info.Size!= 0)
                    {
                        sizeToUse = info.Size;
                    }
                    if (info.Size != 0)
                    {
                        sizeToUse = info.Size;
                    }
                    // Example: 250000 bytes is not under 100000 but is under 1000000, so it is
                    // shown as medium.
                    if (sizeToUse < SMALL_SIZE)
                    {
                        lwi.SubItems.Add(Messages.Messages.Instance.Get(Messages.Msg.ResSel_Size_Small));
                    }
                    else if (sizeToUse < MEDIUM_SIZE)
                    {
                        lwi.SubItems.Add(Messages.Messages.Instance.Get(Messages.Msg.ResSel_Size_Medium));
                    }
                    else
                    {
                        lwi.SubItems.Add(Messages.Messages.Instance.Get(Messages.Msg.ResSel_Size_Large));
                    }
                }


                // The position is recorded per item because sorting may place the item anywhere in
                // m_listView.Items.
                m_index[lwi] = index;
                index++;

                m_listView.Items.Add(lwi);
            }
		}

        /// <summary>
		/// Gets the indeces of the layers that should be downloaded from the serever.
		/// Indeces are 0-based.
		/// </summary>
		public ListView.CheckedIndexCollection GetSelectedLayersIndexes()
		{
			// These positions refer to the sorted list view, not to the layer collection;
			// GetSelectedLayers returns the layers themselves.
			return m_listView.CheckedIndices;
		}

		/// <summary>
		/// Gets the list of updated layers that should be downloaded from the serever.
		/// </summary>
		public List<LayerInfo> GetSelectedLayers()
		{
			List<LayerInfo> result = new List<LayerInfo>();
			// Results follow the list view's sorted order, not the collection order.
			foreach (ListViewItem item in m_listView.Items)
			{
				if (item.Checked)
				{
					int index = 0;
					// The collection has no indexer, so it is walked while counting until the
					// stored position is reached; each checked item costs a full pass.
					foreach (LayerInfo info in m_layers)
					{
						if (index == m_index[item])
							result.Add(info);
						++index;
					}
				}
			}
			return result;
		}

		#region -= Events handling =-

		// -------------------------------------------------------------------------------
		/// <summary>
		/// Selects all items in the listView control
		/// </summary>
		private void selectAll_Click(object sender, EventArgs e)
		{
			foreach (ListViewItem lvi in m_listView.Items)
			{
				lvi.Checked = true;
			}
		}

		// -------------------------------------------------------------------------------
		private void UpdateWarningLabel()
		{
			
		}


		private void m_ok_Click(object sender, EventArgs e)
		{
			
		}

		private void buttonFragmenter_Click(object sender, EventArgs e)
		{
			// Opens the resource selector of a separate LayerUpdater; this form's selection plays
			// no part in it.
			LayerUpdater lu = new LayerUpdater();
			lu.StartResourceSelector();
		}
		#endregion

    }
}
