/*
 * Fills the boxes from the Global login values and, on Sign In, either checks the name and
 * password with the directory service or skips the check. It then copies the choice into the
 * Global flags and writes it to the registry through ModifyRegistry; nothing is stored when the
 * check fails.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MobileSiteEditor
{
	/// <summary>
	/// The login window. Sign In with an ID asks the directory service whether the ID and
	/// password exist. Sign In gives DialogResult.OK and stores the login info that
	/// Global.ReadLoginInfo reads at the next start; Cancel gives DialogResult.Cancel.
	/// </summary>
	public class Authentication : GDIform
	{
		private System.Windows.Forms.Label lblUser;
		private System.Windows.Forms.Label lblPass;
		private System.Windows.Forms.TextBox txtUser;
		private System.Windows.Forms.TextBox txtPass;
		private System.Windows.Forms.CheckBox chkWithoutID;
		private System.Windows.Forms.CheckBox chkAutoSignIn;
		private System.Windows.Forms.Button btnSignIn;
		private System.Windows.Forms.Button btnCancel;

		public Authentication()
		{
			InitializeComponent();
			txtUser.Text = Global.TeldevoUser;
			txtPass.Text = Global.TeldevoPass;
			// The box is the inverse of Global.WithTeldevoID, so the previous choice shows as it
			// was made.
			chkWithoutID.Checked = !Global.WithTeldevoID;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblUser = new System.Windows.Forms.Label();
			this.lblPass = new System.Windows.Forms.Label();
			this.txtUser = new System.Windows.Forms.TextBox();
			this.txtPass = new System.Windows.Forms.TextBox();
			this.chkWithoutID = new System.Windows.Forms.CheckBox();
			this.chkAutoSignIn = new System.Windows.Forms.CheckBox();
			this.btnSignIn = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblCaption
			// 
			this.lblCaption.Text = "Sign In";
			// 
			// lblUser
			// 
			this.lblUser.BackColor = System.Drawing.Color.Transparent;
			this.lblUser.Location = new System.Drawing.Point(16, 48);
			this.lblUser.Name = "lblUser";
			this.lblUser.Size = new System.Drawing.Size(72, 20);
			this.lblUser.Text = "User Name";
			// 
			// txtUser
			// 
			this.txtUser.Location = new System.Drawing.Point(96, 46);
			this.txtUser.Name = "txtUser";
			this.txtUser.Size = new System.Drawing.Size(144, 20);
			this.txtUser.TabIndex = 0;
			// 
			// lblPass
			// 
			this.lblPass.BackColor = System.Drawing.Color.Transparent;
			this.lblPass.Location = new System.Drawing.Point(16, 80);
			this.lblPass.Name = "lblPass";
			this.lblPass.Size = new System.Drawing.Size(72, 20);
			this.lblPass.Text = "Password";
			// 
			// txtPass
			// 
			this.txtPass.Location = new System.Drawing.Point(96, 78);
			this.txtPass.Name = "txtPass";
			this.txtPass.PasswordChar = '*';
			this.txtPass.Size = new System.Drawing.Size(144, 20);
			this.txtPass.TabIndex = 1;
			// 
			// chkWithoutID
			// 
			this.chkWithoutID.BackColor = System.Drawing.Color.Transparent;
			this.chkWithoutID.Location = new System.Drawing.Point(16, 112);
			this.chkWithoutID.Name = "chkWithoutID";
			this.chkWithoutID.Size = new System.Drawing.Size(224, 20);
			this.chkWithoutID.TabIndex = 2;
			this.chkWithoutID.Text = "Sign in without ID";
			// 
			// chkAutoSignIn
			// 
			this.chkAutoSignIn.BackColor = System.Drawing.Color.Transparent;
			this.chkAutoSignIn.Location = new System.Drawing.Point(16, 136);
			this.chkAutoSignIn.Name = "chkAutoSignIn";
			this.chkAutoSignIn.Size = new System.Drawing.Size(224, 20);
			this.chkAutoSignIn.TabIndex = 3;
			this.chkAutoSignIn.Text = "Sign in automatically";
			// 
			// btnSignIn
			// 
			this.btnSignIn.Location = new System.Drawing.Point(88, 176);
			this.btnSignIn.Name = "btnSignIn";
			this.btnSignIn.Size = new System.Drawing.Size(72, 24);
			this.btnSignIn.TabIndex = 4;
			this.btnSignIn.Text = "&Sign In";
			this.btnSignIn.Click += new System.EventHandler(this.btnSignIn_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(168, 176);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(72, 24);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// Authentication
			// 
			this.AcceptButton = this.btnSignIn;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(256, 216);
			this.Controls.Add(this.lblUser);
			this.Controls.Add(this.txtUser);
			this.Controls.Add(this.lblPass);
			this.Controls.Add(this.txtPass);
			this.Controls.Add(this.chkWithoutID);
			this.Controls.Add(this.chkAutoSignIn);
			this.Controls.Add(this.btnSignIn);
			this.Controls.Add(this.btnCancel);
			this.Name = "Authentication";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Sign In";
			this.ResumeLayout(false);
		}
		#endregion

		private void btnSignIn_Click(object sender, System.EventArgs e)
		{
			// With an ID, the directory service checks the user name and password first.
			if (!chkWithoutID.Checked)
			{
				// A name that is empty or only spaces is refused before any service call; an empty
				// password is still sent.
				if (txtUser.Text.Trim() == "")
				{
					MsgBox.ShowWarning("Please Enter the User Name");
					return;
				}
				try
				{
					// The reply must be exactly the string "true"; any other reply counts as a
					// failed login.
					if (new TeldevoWebServices.WJLoadDirectory().CheckIDExist(txtUser.Text, txtPass.Text) != "true")
					{
						MsgBox.ShowError("Invalid User Name or Password");
						return;
					}
				}
				catch (Exception ex)
				{
					// A failed call shows the exception text and keeps the dialog open with
					// nothing stored.
					MsgBox.ShowError(ex.Message);
					return;
				}
				Global.TeldevoUser = txtUser.Text;
				Global.TeldevoPass = txtPass.Text;
			}
			// Global.TeldevoUser and TeldevoPass change only on the ID path, but the registry
			// below gets the box text either way.
			Global.IsTeldevoClient = !chkWithoutID.Checked;
			Global.WithTeldevoID = !chkWithoutID.Checked;
			ModifyRegistry reg = new ModifyRegistry();
			reg.Write("UserName", txtUser.Text);
			reg.Write("LoginPass", txtPass.Text);
			reg.Write("AutoSignIn", chkAutoSignIn.Checked ? "true" : "false");
			reg.Write("WithoutID", chkWithoutID.Checked ? "true" : "false");
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}
	}
}
