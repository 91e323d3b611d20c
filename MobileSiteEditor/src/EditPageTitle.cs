using System;
using System.Windows.Forms;

namespace MobileSiteEditor
{
	/// <summary>
	/// Shows the open page's title; OK sets it on the editor's document.
	/// </summary>
	public class EditPageTitle : NameForm
	{
		public EditPageTitle()
		{
			SetText("Page Title", "Page Title");
		}

		public string SetOldTitle
		{
			set { txtName.Text = value; }
		}

		protected override void btnOK_Click(object sender, System.EventArgs e)
		{
			((mshtml.DispHTMLDocument)Global.app.docEdit).title = txtName.Text;
			this.DialogResult = DialogResult.OK;
		}
	}
}
