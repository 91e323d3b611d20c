/*
 * Dialog that edits the FTP connection settings held in static fields of Global. It fills its
 * boxes from those fields when it is built and writes them back only when OK is pressed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MobileSiteEditor
{
	/// <summary>
	/// Asks for the FTP server of an upload. OK puts the values into Global's servername,
	/// username, pass, serverPath and isIP, and sets Global.FtpStatus when a server is given.
	/// </summary>
	public class ServerInfo : GDIform
	{
		private System.Windows.Forms.Label lblServer;
		private System.Windows.Forms.Label lblUser;
		private System.Windows.Forms.Label lblPass;
		private System.Windows.Forms.Label lblPath;
		private System.Windows.Forms.TextBox txtServer;
		private System.Windows.Forms.TextBox txtUser;
		private System.Windows.Forms.TextBox txtPass;
		private System.Windows.Forms.TextBox txtPath;
		private System.Windows.Forms.CheckBox chkIP;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public ServerInfo()
		{
			InitializeComponent();
			// The last server used is offered again.
			txtServer.Text = Global.servername;
			// The password box is not filled in here, so it starts empty each time the dialog
			// opens.
			txtUser.Text = Global.username;
			txtPath.Text = Global.serverPath;
			chkIP.Checked = Global.isIP;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblServer = new System.Windows.Forms.Label();
			this.lblUser = new System.Windows.Forms.Label();
			this.lblPass = new System.Windows.Forms.Label();
			this.lblPath = new System.Windows.Forms.Label();
			this.txtServer = new System.Windows.Forms.TextBox();
			this.txtUser = new System.Windows.Forms.TextBox();
			this.txtPass = new System.Windows.Forms.TextBox();
			this.txtPath = new System.Windows.Forms.TextBox();
			this.chkIP = new System.Windows.Forms.CheckBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblCaption
			// 
			this.lblCaption.Text = "FTP Server";
			// 
			// lblServer
			// 
			this.lblServer.BackColor = System.Drawing.Color.Transparent;
			this.lblServer.Location = new System.Drawing.Point(16, 44);
			this.lblServer.Name = "lblServer";
			this.lblServer.Size = new System.Drawing.Size(72, 20);
			this.lblServer.Text = "Server";
			// 
			// txtServer
			// 
			this.txtServer.Location = new System.Drawing.Point(96, 42);
			this.txtServer.Name = "txtServer";
			this.txtServer.Size = new System.Drawing.Size(144, 20);
			this.txtServer.TabIndex = 0;
			// 
			// chkIP
			// 
			this.chkIP.BackColor = System.Drawing.Color.Transparent;
			this.chkIP.Location = new System.Drawing.Point(96, 66);
			this.chkIP.Name = "chkIP";
			this.chkIP.Size = new System.Drawing.Size(144, 20);
			this.chkIP.TabIndex = 1;
			this.chkIP.Text = "IP address";
			// 
			// lblUser
			// 
			this.lblUser.BackColor = System.Drawing.Color.Transparent;
			this.lblUser.Location = new System.Drawing.Point(16, 94);
			this.lblUser.Name = "lblUser";
			this.lblUser.Size = new System.Drawing.Size(72, 20);
			this.lblUser.Text = "User Name";
			// 
			// txtUser
			// 
			this.txtUser.Location = new System.Drawing.Point(96, 92);
			this.txtUser.Name = "txtUser";
			this.txtUser.Size = new System.Drawing.Size(144, 20);
			this.txtUser.TabIndex = 2;
			// 
			// lblPass
			// 
			this.lblPass.BackColor = System.Drawing.Color.Transparent;
			this.lblPass.Location = new System.Drawing.Point(16, 122);
			this.lblPass.Name = "lblPass";
			this.lblPass.Size = new System.Drawing.Size(72, 20);
			this.lblPass.Text = "Password";
			// 
			// txtPass
			// 
			this.txtPass.Location = new System.Drawing.Point(96, 120);
			this.txtPass.Name = "txtPass";
			this.txtPass.PasswordChar = '*';
			this.txtPass.Size = new System.Drawing.Size(144, 20);
			this.txtPass.TabIndex = 3;
			// 
			// lblPath
			// 
			this.lblPath.BackColor = System.Drawing.Color.Transparent;
			this.lblPath.Location = new System.Drawing.Point(16, 150);
			this.lblPath.Name = "lblPath";
			this.lblPath.Size = new System.Drawing.Size(72, 20);
			this.lblPath.Text = "Server Path";
			// 
			// txtPath
			// 
			this.txtPath.Location = new System.Drawing.Point(96, 148);
			this.txtPath.Name = "txtPath";
			this.txtPath.Size = new System.Drawing.Size(144, 20);
			this.txtPath.TabIndex = 4;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(88, 184);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(72, 24);
			this.btnOK.TabIndex = 5;
			this.btnOK.Text = "&OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(168, 184);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(72, 24);
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "&Cancel";
			// 
			// ServerInfo
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(256, 224);
			this.Controls.Add(this.lblServer);
			this.Controls.Add(this.txtServer);
			this.Controls.Add(this.chkIP);
			this.Controls.Add(this.lblUser);
			this.Controls.Add(this.txtUser);
			this.Controls.Add(this.lblPass);
			this.Controls.Add(this.txtPass);
			this.Controls.Add(this.lblPath);
			this.Controls.Add(this.txtPath);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Name = "ServerInfo";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "FTP Server";
			this.ResumeLayout(false);
		}
		#endregion

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Server and path lose surrounding spaces, while user name and password are stored
			// exactly as typed.
			Global.servername = txtServer.Text.Trim();
			Global.username = txtUser.Text;
			Global.pass = txtPass.Text;
			Global.serverPath = txtPath.Text.Trim();
			Global.isIP = chkIP.Checked;
			// A server made only of spaces trims to empty, so the flag becomes false.
			Global.FtpStatus = Global.servername != "";
			this.DialogResult = DialogResult.OK;
		}
	}
}
