/*
 * Lays out one label, one text box and OK and Cancel on the GDIform base. Subclasses call SetText
 * to relabel it and override btnOK_Click, which the OK button is wired to, to act on txtName.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MobileSiteEditor
{
	/// <summary>
	/// A dialog that asks for one name, laid out once for NewFolder, EditPageTitle and
	/// NewFileNameForm; each sets its caption and label and says what OK does.
	/// </summary>
	public class NameForm : GDIform
	{
		protected System.Windows.Forms.Label lblName;
		protected System.Windows.Forms.TextBox txtName;
		protected System.Windows.Forms.Button btnOK;
		protected System.Windows.Forms.Button btnCancel;

		public NameForm()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblName = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblCaption
			// 
			this.lblCaption.Text = "Name";
			// 
			// lblName
			// 
			this.lblName.BackColor = System.Drawing.Color.Transparent;
			this.lblName.Location = new System.Drawing.Point(16, 44);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(72, 20);
			this.lblName.Text = "Name";
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(96, 42);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(144, 20);
			this.txtName.TabIndex = 0;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(88, 80);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(72, 24);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "&OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(168, 80);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(72, 24);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "&Cancel";
			// 
			// NameForm
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(256, 120);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Name = "NameForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Name";
			this.ResumeLayout(false);
		}
		#endregion

		protected void SetText(string caption, string label)
		{
			// The caption goes to both the drawn caption label and the window title.
			lblCaption.Text = Text = caption;
			lblName.Text = label;
		}

		/// <summary>
		/// The base only sets OK, which ends a modal dialog; Cancel gets its result from the
		/// button's DialogResult, without a handler.
		/// </summary>
		protected virtual void btnOK_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}
	}
}
