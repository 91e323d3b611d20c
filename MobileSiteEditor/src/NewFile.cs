/*
 * Collects a page name and title. The OK handler checks the name and passes the results through
 * static fields, so the caller reads them there after ShowDialog returns OK, not from the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MobileSiteEditor
{
	/// <summary>
	/// Asks for a page's name and title. OK hands the name, with ".html", to
	/// ctrlFileManager.fileName and flatnode.TempName, and the title to Global.NewPageTitle.
	/// </summary>
	public class NewFile : GDIform
	{
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.TextBox txtTitle;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public NewFile()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblName = new System.Windows.Forms.Label();
			this.lblTitle = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.txtTitle = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblCaption
			// 
			this.lblCaption.Text = "New Page";
			// 
			// lblName
			// 
			this.lblName.BackColor = System.Drawing.Color.Transparent;
			this.lblName.Location = new System.Drawing.Point(16, 44);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(72, 20);
			this.lblName.Text = "Page Name";
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(96, 42);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(144, 20);
			this.txtName.TabIndex = 0;
			// 
			// lblTitle
			// 
			this.lblTitle.BackColor = System.Drawing.Color.Transparent;
			this.lblTitle.Location = new System.Drawing.Point(16, 76);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(72, 20);
			this.lblTitle.Text = "Page Title";
			// 
			// txtTitle
			// 
			this.txtTitle.Location = new System.Drawing.Point(96, 74);
			this.txtTitle.Name = "txtTitle";
			this.txtTitle.Size = new System.Drawing.Size(144, 20);
			this.txtTitle.TabIndex = 1;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(88, 112);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(72, 24);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "&OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(168, 112);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(72, 24);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "&Cancel";
			// 
			// NewFile
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(256, 152);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.txtTitle);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Name = "NewFile";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "New Page";
			this.ResumeLayout(false);
		}
		#endregion

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// A name with other characters than letters, digits and '_' is cleaned in the box and
			// the dialog stays open.
			if (!Global.validateAlphaNumeric(txtName))
				return;
			// "about" becomes "about.html". An empty name gives "" while the dialog still returns
			// OK, so callers must test for it.
			ctrlFileManager.fileName = txtName.Text == "" ? "" : txtName.Text + ".html";
			flatnode.TempName = ctrlFileManager.fileName;
			Global.NewPageTitle = txtTitle.Text;
			this.DialogResult = DialogResult.OK;
		}
	}
}
