using System;
using System.Windows.Forms;

namespace MobileSiteEditor
{
	/// <summary>
	/// The program's message boxes: one caption, and the icon that matches the kind of message.
	/// </summary>
	public class MsgBox
	{
		private const string Caption = "Mobile Site Editor";

		public static void ShowError(string text)
		{
			MessageBox.Show(text, Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		public static void ShowInformation(string text)
		{
			MessageBox.Show(text, Caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		public static void ShowWarning(string text)
		{
			MessageBox.Show(text, Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		public static DialogResult ShowQuestion(string text, MessageBoxButtons buttons)
		{
			return MessageBox.Show(text, Caption, buttons, MessageBoxIcon.Question);
		}
	}
}
