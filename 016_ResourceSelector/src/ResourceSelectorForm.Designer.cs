namespace ResourceSelector
{
  partial class ResourceSelectorForm
  {
    private System.ComponentModel.IContainer components = null;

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
      this.tabControl = new System.Windows.Forms.TabControl();
      this.buttonOk = new System.Windows.Forms.Button();
      this.panel1 = new System.Windows.Forms.Panel();
      this.labelQuota = new System.Windows.Forms.Label();
      this.buttonDeleteSession = new System.Windows.Forms.Button();
      this.textLabel = new System.Windows.Forms.Label();
      this.panelRect = new System.Windows.Forms.Panel();
      this.labelCompressedSize = new System.Windows.Forms.Label();
      this.labelSize = new System.Windows.Forms.Label();
      this.buttonCancel = new System.Windows.Forms.Button();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // tabControl
      // 
      this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tabControl.Location = new System.Drawing.Point(554, 4);
      this.tabControl.Name = "tabControl";
      this.tabControl.SelectedIndex = 0;
      this.tabControl.Size = new System.Drawing.Size(238, 271);
      this.tabControl.TabIndex = 0;
      this.tabControl.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControl_TabIndexChanged);
      // 
      // buttonOk
      // 
      this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.buttonOk.Location = new System.Drawing.Point(688, 429);
      this.buttonOk.Name = "buttonOk";
      this.buttonOk.Size = new System.Drawing.Size(104, 26);
      this.buttonOk.TabIndex = 2;
      this.buttonOk.Text = "Ok";
      this.buttonOk.UseVisualStyleBackColor = true;
      this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
      // 
      // panel1
      // 
      this.panel1.AutoSize = true;
      this.panel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.panel1.Controls.Add(this.labelQuota);
      this.panel1.Controls.Add(this.buttonDeleteSession);
      this.panel1.Controls.Add(this.textLabel);
      this.panel1.Controls.Add(this.panelRect);
      this.panel1.Controls.Add(this.labelCompressedSize);
      this.panel1.Controls.Add(this.labelSize);
      this.panel1.Controls.Add(this.buttonCancel);
      this.panel1.Controls.Add(this.buttonOk);
      this.panel1.Controls.Add(this.tabControl);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel1.Location = new System.Drawing.Point(0, 0);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(800, 467);
      this.panel1.TabIndex = 3;
      // 
      // labelQuota
      // 
      this.labelQuota.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.labelQuota.AutoSize = true;
      this.labelQuota.Location = new System.Drawing.Point(554, 289);
      this.labelQuota.Name = "labelQuota";
      this.labelQuota.Size = new System.Drawing.Size(58, 13);
      this.labelQuota.TabIndex = 8;
      this.labelQuota.Text = "labelQuota";
      this.labelQuota.Visible = false;
      // 
      // buttonDeleteSession
      // 
      this.buttonDeleteSession.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonDeleteSession.Location = new System.Drawing.Point(557, 390);
      this.buttonDeleteSession.Name = "buttonDeleteSession";
      this.buttonDeleteSession.Size = new System.Drawing.Size(235, 23);
      this.buttonDeleteSession.TabIndex = 7;
      this.buttonDeleteSession.Text = "buttonDeleteSession";
      this.buttonDeleteSession.UseVisualStyleBackColor = true;
      this.buttonDeleteSession.Visible = false;
      this.buttonDeleteSession.Click += new System.EventHandler(this.buttonDeleteSession_Click);
      // 
      // textLabel
      // 
      this.textLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.textLabel.AutoSize = true;
      this.textLabel.Location = new System.Drawing.Point(554, 313);
      this.textLabel.Name = "textLabel";
      this.textLabel.Size = new System.Drawing.Size(50, 13);
      this.textLabel.TabIndex = 6;
      this.textLabel.Text = "textLabel";
      this.textLabel.Visible = false;
      // 
      // panelRect
      // 
      this.panelRect.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.panelRect.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.panelRect.Location = new System.Drawing.Point(4, 4);
      this.panelRect.Name = "panelRect";
      this.panelRect.Size = new System.Drawing.Size(544, 451);
      this.panelRect.TabIndex = 5;
      // 
      // labelCompressedSize
      // 
      this.labelCompressedSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.labelCompressedSize.AutoSize = true;
      this.labelCompressedSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labelCompressedSize.Location = new System.Drawing.Point(554, 363);
      this.labelCompressedSize.Name = "labelCompressedSize";
      this.labelCompressedSize.Size = new System.Drawing.Size(126, 13);
      this.labelCompressedSize.TabIndex = 4;
      this.labelCompressedSize.Text = "labelCompressedSize";
      // 
      // labelSize
      // 
      this.labelSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.labelSize.AutoSize = true;
      this.labelSize.Location = new System.Drawing.Point(554, 338);
      this.labelSize.Name = "labelSize";
      this.labelSize.Size = new System.Drawing.Size(49, 13);
      this.labelSize.TabIndex = 3;
      this.labelSize.Text = "labelSize";
      // 
      // buttonCancel
      // 
      this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonCancel.Location = new System.Drawing.Point(557, 429);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size(104, 26);
      this.buttonCancel.TabIndex = 2;
      this.buttonCancel.Text = "Cancel";
      this.buttonCancel.UseVisualStyleBackColor = true;
      this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
      // 
      // ResourceSelectorForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.buttonCancel;
      this.ClientSize = new System.Drawing.Size(800, 467);
      this.Controls.Add(this.panel1);
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(600, 440);
      this.Name = "ResourceSelectorForm";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.Text = "Resource Selector";
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private System.Windows.Forms.TabControl tabControl;
    private System.Windows.Forms.Button buttonOk;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Label labelCompressedSize;
    private System.Windows.Forms.Label labelSize;
    private System.Windows.Forms.Panel panelRect;
    private System.Windows.Forms.Label textLabel;
    private System.Windows.Forms.Button buttonCancel;
    private System.Windows.Forms.Button buttonDeleteSession;
    private System.Windows.Forms.Label labelQuota;
  }
}
