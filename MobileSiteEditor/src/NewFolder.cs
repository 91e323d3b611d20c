using System;
using System.Windows.Forms;

namespace MobileSiteEditor
{
	/// <summary>
	/// Asks for a folder name; OK hands it to ctrlFileManager.fileName.
	/// </summary>
	public class NewFolder : NameForm
	{
		public NewFolder()
		{
			SetText("New Folder", "Folder Name");
		}

		protected override void btnOK_Click(object sender, System.EventArgs e)
		{
			if (!Global.validateAlphaNumeric(txtName))
				return;
			ctrlFileManager.fileName = txtName.Text;
			this.DialogResult = DialogResult.OK;
		}
	}
}
