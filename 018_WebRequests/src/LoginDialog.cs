/*
 * A modal login form that collects a user name and password, keeps the last accepted pair in
 * static fields shared by every instance, and offers a link to a registration page. The
 * constructor sets localized captions, reads the registration address only when autosave is off,
 * and hides the link when that address is empty or could not be read. Closing with OK copies the
 * typed values into the static fields, so the next dialog opens prefilled. Callers read the
 * current entries through the instance properties and the last accepted ones through LastUser and
 * LastPass.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WebRequests {
  public class LoginDialog : Form {
    private System.ComponentModel.IContainer components;

    private System.Windows.Forms.Button m_ok;
    private System.Windows.Forms.Button m_cancel;
    private System.Windows.Forms.Label m_labelUserName;
    private System.Windows.Forms.Label m_labelPassword;
    private System.Windows.Forms.TextBox m_username;
    private System.Windows.Forms.TextBox m_password;
    private System.Windows.Forms.CheckBox m_storeUsrPwd;
    private System.Windows.Forms.LinkLabel registrationLink;
    private WebRequests m_web;	



    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      this.m_ok = new System.Windows.Forms.Button();
      this.m_cancel = new System.Windows.Forms.Button();
      this.m_labelUserName = new System.Windows.Forms.Label();
      this.m_labelPassword = new System.Windows.Forms.Label();
      this.m_username = new System.Windows.Forms.TextBox();
      this.m_password = new System.Windows.Forms.TextBox();
      this.m_storeUsrPwd = new System.Windows.Forms.CheckBox();
      this.registrationLink = new System.Windows.Forms.LinkLabel();
      this.SuspendLayout();
      // 
      // m_ok
      // 
      this.m_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.m_ok.Location = new System.Drawing.Point(12, 119);
      this.m_ok.Name = "m_ok";
      this.m_ok.Size = new System.Drawing.Size(75, 23);
      this.m_ok.TabIndex = 4;
      this.m_ok.Text = "OK";
      this.m_ok.UseVisualStyleBackColor = true;
      // 
      // m_cancel
      // 
      this.m_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.m_cancel.Location = new System.Drawing.Point(151, 119);
      this.m_cancel.Name = "m_cancel";
      this.m_cancel.Size = new System.Drawing.Size(75, 23);
      this.m_cancel.TabIndex = 5;
      this.m_cancel.Text = "Cancel";
      this.m_cancel.UseVisualStyleBackColor = true;
      // 
      // m_labelUserName
      // 
      this.m_labelUserName.AutoSize = true;
      this.m_labelUserName.Location = new System.Drawing.Point(12, 13);
      this.m_labelUserName.Name = "m_labelUserName";
      this.m_labelUserName.Size = new System.Drawing.Size(61, 13);
      this.m_labelUserName.TabIndex = 2;
      this.m_labelUserName.Text = "User name:";
      this.m_labelUserName.Click += new System.EventHandler(this.m_labelUserName_Click);
      // 
      // m_labelPassword
      // 
      this.m_labelPassword.AutoSize = true;
      this.m_labelPassword.Location = new System.Drawing.Point(12, 40);
      this.m_labelPassword.Name = "m_labelPassword";
      this.m_labelPassword.Size = new System.Drawing.Size(56, 13);
      this.m_labelPassword.TabIndex = 3;
      this.m_labelPassword.Text = "Password:";
      // 
      // m_username
      // 
      this.m_username.Location = new System.Drawing.Point(100, 10);
      this.m_username.Name = "m_username";
      this.m_username.Size = new System.Drawing.Size(126, 20);
      this.m_username.TabIndex = 1;
      this.m_username.TextChanged += new System.EventHandler(this.m_username_TextChanged);
      // 
      // m_password
      // 
      this.m_password.Location = new System.Drawing.Point(100, 37);
      this.m_password.Name = "m_password";
      this.m_password.PasswordChar = '*';
      this.m_password.Size = new System.Drawing.Size(126, 20);
      this.m_password.TabIndex = 2;
      this.m_password.TextChanged += new System.EventHandler(this.m_password_TextChanged);
      // 
      // m_storeUsrPwd
      // 
      this.m_storeUsrPwd.AutoSize = true;
      this.m_storeUsrPwd.Location = new System.Drawing.Point(15, 68);
      this.m_storeUsrPwd.Name = "m_storeUsrPwd";
      this.m_storeUsrPwd.Size = new System.Drawing.Size(63, 17);
      this.m_storeUsrPwd.TabIndex = 3;
      this.m_storeUsrPwd.Text = "Ricorda";
      this.m_storeUsrPwd.UseVisualStyleBackColor = true;
      // 
      // registrationLink
      // 
      this.registrationLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.registrationLink.Location = new System.Drawing.Point(26, 88);
      this.registrationLink.Name = "registrationLink";
      this.registrationLink.Size = new System.Drawing.Size(200, 13);
      this.registrationLink.TabIndex = 8;
      this.registrationLink.TabStop = true;
      this.registrationLink.Text = "registrationLink";
      this.registrationLink.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.registrationLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.registrationLink_LinkClicked);
      // 
      // LoginDialog
      // 
      this.AcceptButton = this.m_ok;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.m_cancel;
      this.ClientSize = new System.Drawing.Size(238, 154);
      this.ControlBox = false;
      this.Controls.Add(this.registrationLink);
      this.Controls.Add(this.m_storeUsrPwd);
      this.Controls.Add(this.m_password);
      this.Controls.Add(this.m_username);
      this.Controls.Add(this.m_labelPassword);
      this.Controls.Add(this.m_labelUserName);
      this.Controls.Add(this.m_cancel);
      this.Controls.Add(this.m_ok);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.Name = "LoginDialog";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Login";
      this.Load += new System.EventHandler(this.LoginDialog_Load);
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.LoginDialog_FormClosed);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    /// <summary>
    /// Shared by all instances and written only by LoginDialog_FormClosed on an OK result; both
    /// start empty.
    /// </summary>
    static private string s_user = "";
    static private string s_pass = "";

    public static string LastUser {
      get { return s_user; }
    }

    public static string LastPass {
      get { return s_pass; }
    }

    public LoginDialog( bool autosave ) {
      InitializeComponent();
      m_web = new WebRequests();

      this.m_cancel.Text = Messages.Messages.Instance.Get(Messages.Key.kCancel);
      this.m_ok.Text = Messages.Messages.Instance.Get(Messages.Key.kOk);
      this.m_labelUserName.Text = Messages.Messages.Instance.Get(Messages.Key.kUsername);
      this.m_labelPassword.Text = Messages.Messages.Instance.Get(Messages.Key.kPassword);
      this.m_storeUsrPwd.Text = Messages.Messages.Instance.Get(Messages.Key.kRicorda);
      this.registrationLink.Text = Messages.Messages.Instance.Get(Messages.Key.kGoToRegistrationProc);

      // Stays empty when autosave is true or the configuration read throws, and an empty value
      // hides the link below.
      string pageRegistration = "";
      try {
        if (!autosave)
          pageRegistration = (string)ConfigurationCLIWrapper.ApplicationParametersI.Value(ConfigurationCLIWrapper.WebConnectionParams.pageRegistrationPageAddress);
      }
      catch (Exception) {
      }

      if (pageRegistration.Length == 0)
        this.registrationLink.Hide();
      else
        this.registrationLink.Show();

      this.m_username.Text = s_user;
      this.m_password.Text = s_pass;
      this.m_username.Focus();

      // In autosave mode the remember box is forced on and hidden, so StorePassword returns true.
      if (autosave) {
        this.m_storeUsrPwd.Checked = true;
        this.m_storeUsrPwd.Hide();
      }
    }

    public string Username {
      get { return this.m_username.Text; }
    }


    public string Password {
      get { return this.m_password.Text; }
    }


    public bool StorePassword {
      get { return this.m_storeUsrPwd.Checked; }
    }

    /// <summary>
    /// Any result other than OK leaves the stored pair unchanged.
    /// </summary>
    private void LoginDialog_FormClosed( object sender, FormClosedEventArgs e ) {
      if (this.DialogResult != DialogResult.OK)
        return;

      s_user = this.m_username.Text;
      s_pass = this.m_password.Text;
    }

    private void m_labelUserName_Click( object sender, EventArgs e ) {

    }

    private void m_username_TextChanged( object sender, EventArgs e ) {

    }

    private void LoginDialog_Load( object sender, EventArgs e ) {

    }



    private void m_password_TextChanged( object sender, EventArgs e ) {

    }

    private void linkLabelHelp_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e ) {

    }


    /// <summary>
    /// On failure, shows the localized not-found text followed by the exception message.
    /// </summary>
    private void registrationLink_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e ) {
      try {
        m_web.OpenRegistrationPage();
      }
      catch (Exception ex) {
        MessageBox.Show( Messages.Messages.Instance.Get(Messages.Key.kPageRegistrationNotFound) + "\n" + ex.Message,
          "", MessageBoxButtons.OK, MessageBoxIcon.Error );
      }
    }
  }
}
