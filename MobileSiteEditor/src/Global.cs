/*
 * Starts the application and holds the static state its forms share: project details, the saved
 * login, FTP server settings with temporary copies, and the login result. Main reads the saved
 * login settings from the registry, then shows the login form unless auto sign-in is on, and runs
 * the main editor only when the result is OK. The constructor's defaults reach the static fields
 * only when an instance is created, and doing that after ReadLoginInfo puts WithTeldevoID back to
 * true. validateAlphaNumeric is a shared check that strips non-word characters from a text box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;


namespace MobileSiteEditor
{
	public class Global
	{
	
		#region  Globals
		public static  MainEditor app;
		public static  Authentication login;
		public static string ProjectName;
		public static string ProjectLocation;
		public static string ProjectURL;
		public static string ProjectCountry;
		public static string ProjectCity;
		public static string ProjectLang;
		public static string ProjectCategory;
		public static string ProjectSubCategory;
		public static string ProjectMetaKeyWord;
		public static string ProjectMetaDesc;
		public static string TeldevoUser;
        public static string TeldevoPass;
		public static string ApplicationPath;
		public static string NewPageTitle;		
		public static string browsedPath;
        public static string MediaFilePath;
		public static bool IsTeldevoClient;
		public static bool UpLoadCancel;
        public static string servername;
        public static string username;
        public static string pass;
        public static string serverPath;
        public static bool isIP;
        public static bool FtpStatus;
        public static bool WithTeldevoID;
        public static bool doAutoSign;

        public static DisplayHistory tempDH;
        public static ListBox tempList;

        public static string tempservername;
        public static string tempusername;
        public static string temppass;
        public static string tempserverPath;
        public static bool tempisIP;

        public static DialogResult loginResult;
        public static string IndexPage;
		public static int cnt=0;
		#endregion //Globals

		public Global()
		{
            FtpStatus = true;
            WithTeldevoID = true;
			UpLoadCancel = false;
		}

		#region  Application Entry Point
		[STAThread]
		static void Main() 
	        {
            // Must run before the login decision, since it sets doAutoSign and WithTeldevoID from
            // the registry.
            ReadLoginInfo();
            if (!doAutoSign)
            {
                // Application.Run blocks until the login form closes, so DialogResult is read only
                // after the user has finished with it.
                using (Authentication login = new Authentication())
                {
                    Application.Run(login);
                    loginResult = login.DialogResult;
                    login.Close();
                }
            }
            else
                loginResult = DialogResult.OK;

            // Any result other than OK, such as a cancelled login, ends Main without creating the
            // editor.
            if (loginResult == DialogResult.OK)
            {
                app = new MainEditor();
                try
                {
                    // An exception that escapes the editor's message loop is shown as an error,
                    // and then Main returns, which ends the process.
                    Application.Run(app);
                }
                catch (Exception ex)
                {
                    MsgBox.ShowError(ex.Message);
                }
            }
		}

        public static void ReadLoginInfo() 
        {
            ModifyRegistry TempReg = new ModifyRegistry();
            TeldevoUser=TempReg.Read("UserName");
            TeldevoPass = TempReg.Read("LoginPass");
            // Only the exact string "true" turns auto sign-in on; any other stored value leaves it
            // off.
            if (TempReg.Read("AutoSignIn") == "true")
                Global.doAutoSign = true;
            else
                Global.doAutoSign = false;
            // "WithoutID" is stored inverted: "true" means sign in without an ID, so WithTeldevoID
            // becomes false.
            if (TempReg.Read("WithoutID") == "true")
               WithTeldevoID = false;
            else
               WithTeldevoID = true;
        }

        /// <summary>
        /// Returns true when the text is empty or holds only word characters. Otherwise it strips
        /// the offending characters, refocuses the box, shows a notice and returns false. For
        /// example, "ab-c 1" becomes "abc1" and the method returns false.
        /// </summary>
        public static bool validateAlphaNumeric(TextBox textBox)
        {
            if (textBox.Text != "")
            {
                // In .NET, [^\w] matches any character that is not a Unicode letter, digit or
                // underscore.
                Regex objAlphaPattern = new Regex(@"[^\w]");

                if (objAlphaPattern.IsMatch(textBox.Text))
                {
                    textBox.Focus();
                    // The caret is set from the length before the replacement, which only matters
                    // while the old text is still in place.
                    textBox.SelectionStart = textBox.Text.Length;
                    textBox.Text = objAlphaPattern.Replace(textBox.Text, "");
                    MsgBox.ShowInformation("Only Alphabets and Numerals Are Allowed !");
                    return false;
                }
            }

            return true;
        }


		#endregion //Application Entry Point
	}
}
