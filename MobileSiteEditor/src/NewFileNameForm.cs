using System;
using System.Windows.Forms;

namespace MobileSiteEditor
{
	/// <summary>
	/// Asks for a file name, read back from FileName.
	/// </summary>
	public class NewFileNameForm : NameForm
	{
		public NewFileNameForm()
		{
			SetText("File Name", "File Name");
		}

		public string FileName
		{
			get { return txtName.Text; }
		}

		protected override void btnOK_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}
	}
}
