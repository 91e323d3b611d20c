using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using mshtml;

namespace MobileSiteEditor
{
	/// <summary>
	/// The main window: file manager and history on the left, layout manager on the right, and
	/// between them the address of the open page, the editor and the preview of the page.
	/// </summary>
	public class MainEditor : System.Windows.Forms.Form
	{
		/// <summary>
		/// The document of the page open in the editor; null while no page is open.
		/// </summary>
		public HTMLDocument docEdit;
		/// <summary>
		/// The range the spell checker's replacements act on.
		/// </summary>
		public IHTMLTxtRange _findRange;
		public AddressBox url1;
		public System.Windows.Forms.StatusBar stbStatus;
		public AxSHDocVw.AxWebBrowser axWebBrowser1;
		public AxSHDocVw.AxWebBrowser axWebBrowser2;
		private System.Windows.Forms.StatusBarPanel stbPanel;
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.ToolBarButton tbbSpellCheck;
		private System.Windows.Forms.ToolBarButton tbbUploadSite;
		private System.Windows.Forms.Panel pnlLeft;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Splitter splitter2;
		private ctrlFileManager fileManager;
		private ctrlLayoutManager layoutManager;
		private DisplayHistory displayHistory;

		public MainEditor()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.url1 = new AddressBox();
			this.stbStatus = new System.Windows.Forms.StatusBar();
			this.stbPanel = new System.Windows.Forms.StatusBarPanel();
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.tbbSpellCheck = new System.Windows.Forms.ToolBarButton();
			this.tbbUploadSite = new System.Windows.Forms.ToolBarButton();
			this.axWebBrowser1 = new AxSHDocVw.AxWebBrowser();
			this.axWebBrowser2 = new AxSHDocVw.AxWebBrowser();
			this.pnlLeft = new System.Windows.Forms.Panel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.fileManager = new ctrlFileManager();
			this.layoutManager = new ctrlLayoutManager();
			this.displayHistory = new DisplayHistory();
			((System.ComponentModel.ISupportInitialize)(this.stbPanel)).BeginInit();
			this.pnlLeft.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolBar1
			// 
			this.toolBar1.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this.tbbSpellCheck,
																						this.tbbUploadSite});
			this.toolBar1.ButtonSize = new System.Drawing.Size(80, 22);
			this.toolBar1.Dock = System.Windows.Forms.DockStyle.Top;
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.TextAlign = System.Windows.Forms.ToolBarTextAlign.Right;
			this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			// 
			// tbbSpellCheck
			// 
			this.tbbSpellCheck.Text = "Spell Check";
			this.tbbSpellCheck.ToolTipText = "Spell check the selected text";
			// 
			// tbbUploadSite
			// 
			this.tbbUploadSite.Text = "Upload Site";
			this.tbbUploadSite.ToolTipText = "Upload the whole site";
			// 
			// stbStatus
			// 
			this.stbStatus.Name = "stbStatus";
			this.stbStatus.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																						 this.stbPanel});
			this.stbStatus.ShowPanels = true;
			this.stbStatus.Size = new System.Drawing.Size(1000, 22);
			// 
			// stbPanel
			// 
			this.stbPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			// 
			// pnlLeft
			// 
			this.pnlLeft.Controls.Add(this.fileManager);
			this.pnlLeft.Controls.Add(this.splitter2);
			this.pnlLeft.Controls.Add(this.displayHistory);
			this.pnlLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlLeft.Name = "pnlLeft";
			this.pnlLeft.Size = new System.Drawing.Size(220, 600);
			// 
			// fileManager
			// 
			this.fileManager.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fileManager.Name = "fileManager";
			this.fileManager.CloseMeFile += new ctrlFileManager.CloseHandlerFile(this.fileManager_CloseMeFile);
			// 
			// splitter2
			// 
			this.splitter2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter2.Name = "splitter2";
			// 
			// displayHistory
			// 
			this.displayHistory.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.displayHistory.Name = "displayHistory";
			this.displayHistory.Size = new System.Drawing.Size(220, 200);
			this.displayHistory.SelectedPage += new DisplayHistory.SelectHandler(this.displayHistory_SelectedPage);
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Left;
			this.splitter1.Name = "splitter1";
			// 
			// layoutManager
			// 
			this.layoutManager.Dock = System.Windows.Forms.DockStyle.Right;
			this.layoutManager.Name = "layoutManager";
			this.layoutManager.Size = new System.Drawing.Size(180, 600);
			this.layoutManager.CloseMe += new ctrlLayoutManager.CloseHandler(this.layoutManager_CloseMe);
			this.layoutManager.DoubleSelectChange += new ctrlLayoutManager.DoubleSelectedHandler(this.layoutManager_DoubleSelectChange);
			// 
			// url1
			// 
			this.url1.Dock = System.Windows.Forms.DockStyle.Top;
			this.url1.Name = "url1";
			this.url1.ReadOnly = true;
			// 
			// axWebBrowser2
			// 
			this.axWebBrowser2.Dock = System.Windows.Forms.DockStyle.Right;
			this.axWebBrowser2.Name = "axWebBrowser2";
			this.axWebBrowser2.Size = new System.Drawing.Size(240, 600);
			// 
			// axWebBrowser1
			// 
			this.axWebBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.axWebBrowser1.Name = "axWebBrowser1";
			// 
			// MainEditor
			// 
			this.ClientSize = new System.Drawing.Size(1000, 700);
			this.Controls.Add(this.axWebBrowser1);
			this.Controls.Add(this.axWebBrowser2);
			this.Controls.Add(this.url1);
			this.Controls.Add(this.layoutManager);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.pnlLeft);
			this.Controls.Add(this.toolBar1);
			this.Controls.Add(this.stbStatus);
			this.Name = "MainEditor";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Mobile Site Editor";
			((System.ComponentModel.ISupportInitialize)(this.stbPanel)).EndInit();
			this.pnlLeft.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private void fileManager_CloseMeFile(object sender, EventArgs e)
		{
			pnlLeft.Visible = false;
		}

		private void layoutManager_CloseMe(object sender, EventArgs e)
		{
			layoutManager.Visible = false;
		}

		/// <summary>
		/// A double-clicked layout is applied to the page selected in the file manager.
		/// </summary>
		private void layoutManager_DoubleSelectChange(object sender, TemplateArgs ta)
		{
			if (File.Exists(ctrlFileManager.SelectedNodePath) && Path.GetExtension(ctrlFileManager.SelectedNodePath).ToLower() == ".html")
				layoutManager.LayoutFile(ta.Message());
			else
				MsgBox.ShowInformation("Select a Page to Apply the Layout");
		}

		private void displayHistory_SelectedPage(object sender, TemplateArgs ta)
		{
			try
			{
				url1.Address = ta.Message();
				LoadTemplateFile();
			}
			catch (Exception ex)
			{
				MsgBox.ShowError(ex.Message);
			}
		}

		private void toolBar1_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			if (e.Button == tbbSpellCheck)
			{
				if (docEdit != null)
					new SpellCheck(docEdit).ShowDialog();
				else
					MsgBox.ShowInformation("No Page to Spell Check");
			}
			else if (e.Button == tbbUploadSite)
				UploadSite();
		}

		/// <summary>
		/// Asks for the server, then uploads the whole open site.
		/// </summary>
		private void UploadSite()
		{
			if (ctrlFileManager.ProjectPath == "")
			{
				MsgBox.ShowInformation("No Project Specified");
				return;
			}
			ServerInfo frm = new ServerInfo();
			if (frm.ShowDialog() == DialogResult.Cancel)
				return;
			if (!Global.FtpStatus)
			{
				MsgBox.ShowError("Site cannot be Uploaded !");
				return;
			}
			Global.UpLoadCancel = false;
			Ftp ftp;
			if (Global.isIP)
				ftp = new Ftp(IPAddress.Parse(Global.servername), Global.username, Global.pass, SrcType.PROJECT, ctrlFileManager.ProjectPath);
			else
				ftp = new Ftp(Global.servername, Global.username, Global.pass, SrcType.PROJECT, ctrlFileManager.ProjectPath);
			ftp.GetUploadSize(ctrlFileManager.ProjectPath);
			if (ftp.ShowDialog() == DialogResult.OK)
				MsgBox.ShowInformation(Global.UpLoadCancel ? "Upload Cancelled" : "Site Uploaded Successfully");
			else
				MsgBox.ShowInformation("Upload Failed !");
		}

		/// <summary>
		/// Opens the page url1.Address names in the editor, editable unless the page is locked,
		/// shows it in the preview and logs it in the history.
		/// </summary>
		public void LoadTemplateFile()
		{
			object missing = System.Type.Missing;
			string page = url1.Address;
			axWebBrowser1.Navigate(page, ref missing, ref missing, ref missing, ref missing);
			docEdit = (HTMLDocument)axWebBrowser1.Document;
			bool blocked = CheckBlockedUpload(page);
			docEdit.designMode = blocked ? "Off" : "On";
			SetToolBarStatus(!blocked);
			axWebBrowser2.Navigate(page, ref missing, ref missing, ref missing, ref missing);
			StreamWriter sw = File.AppendText("history.txt");
			sw.WriteLine(page + "|" + DateTime.Now.ToString());
			sw.Close();
		}

		/// <summary>
		/// Shows the editor's document in the preview.
		/// </summary>
		public void UpdatePreview()
		{
			HTMLDocument preview = (HTMLDocument)axWebBrowser2.Document;
			if (preview != null && docEdit != null)
				preview.body.innerHTML = docEdit.body.innerHTML;
		}

		/// <summary>
		/// Writes the editor's document to the page, and its XHTML Mobile Profile copy to the
		/// xhtml folder beside the page.
		/// </summary>
		public bool HtmlToXhtmlMP(string path)
		{
			try
			{
				string html = docEdit.documentElement.outerHTML;
				File.WriteAllText(path, html);

				// In XHTML the title holds text, not CDATA.
				HtmlAgilityPack.HtmlNode.ElementsFlags.Remove("title");
				HtmlAgilityPack.HtmlDocument page = new HtmlAgilityPack.HtmlDocument();
				page.OptionOutputAsXml = true;
				page.OptionWriteEmptyNodes = true;
				page.LoadHtml(html);
				HtmlAgilityPack.HtmlNode root = page.DocumentNode.SelectSingleNode("//html");
				root.SetAttributeValue("xmlns", "http://www.w3.org/1999/xhtml");
				// XML knows no named entities: text is written as its characters, with "&" escaped.
				foreach (HtmlAgilityPack.HtmlTextNode text in page.DocumentNode.Descendants("#text"))
					text.Text = HtmlAgilityPack.HtmlEntity.DeEntitize(text.Text).Replace("&", "&amp;");

				string folder = Path.Combine(Path.GetDirectoryName(path), "xhtml");
				Directory.CreateDirectory(folder);
				StreamWriter sw = File.CreateText(Path.Combine(folder, Path.GetFileName(path)));
				sw.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
				sw.WriteLine("<!DOCTYPE html PUBLIC \"-//WAPFORUM//DTD XHTML Mobile 1.0//EN\" \"http://www.wapforum.org/DTD/xhtml-mobile10.dtd\">");
				root.WriteTo(sw);
				sw.Close();
				return true;
			}
			catch (Exception ex)
			{
				MsgBox.ShowError(ex.Message);
				return false;
			}
		}

		/// <summary>
		/// Whether the page, or the page an xhtml copy was made from, is locked.
		/// </summary>
		public bool CheckBlockedUpload(string path)
		{
			string folder = Path.GetDirectoryName(path);
			if (Path.GetFileName(folder) == "xhtml")
				path = Path.Combine(Path.GetDirectoryName(folder), Path.GetFileName(path));
			return fileManager.CheckBlocked(path);
		}

		/// <summary>
		/// Compares a selection type with a name, ignoring case.
		/// </summary>
		public bool IsStatedTag(string type, string name)
		{
			return string.Compare(type, name, true) == 0;
		}

		/// <summary>
		/// Replaces the next match of find, from the start of _findRange on, with replace.
		/// </summary>
		public bool FindReplaceOne(string find, string replace, bool wholeWord, bool matchCase)
		{
			int flags = (wholeWord ? 2 : 0) | (matchCase ? 4 : 0);
			if (_findRange == null || !_findRange.findText(find, 1000000, flags))
				return false;
			_findRange.text = replace;
			return true;
		}

		public void SetToolBarStatus(bool enabled)
		{
			toolBar1.Enabled = enabled;
		}

		/// <summary>
		/// Makes a new site: its folder, with the index page and the web app's assembly for the
		/// server, in a folder the user picks; then lists it in the file manager.
		/// </summary>
		public void NewProject()
		{
			NewFolder nf = new NewFolder();
			if (nf.ShowDialog() != DialogResult.OK || ctrlFileManager.fileName == "")
				return;
			string name = ctrlFileManager.fileName;
			ctrlFileManager.fileName = "";
			FolderBrowserDialog fbd = new FolderBrowserDialog();
			fbd.Description = "Folder for the new site";
			if (fbd.ShowDialog() != DialogResult.OK)
				return;
			string site = Path.Combine(fbd.SelectedPath, name);
			if (Directory.Exists(site))
			{
				MsgBox.ShowError("Folder Already Exists !");
				return;
			}
			Global.ProjectName = name;
			Global.ProjectLocation = fbd.SelectedPath;
			Global.IndexPage = "index.html";
			string info = Path.Combine(site, "info", Path.GetFileNameWithoutExtension(Global.IndexPage));
			Directory.CreateDirectory(info);
			File.Copy(Path.Combine(ctrlLayoutManager.LayoutFolder, "TextLayouts", "templates", "txt00.html"), Path.Combine(site, Global.IndexPage));
			fileManager.SetLayoutFile(info, Path.GetFileNameWithoutExtension(Global.IndexPage), "NOTEXT");
			string dll = Path.Combine(Application.StartupPath, "NewTest.dll");
			if (File.Exists(dll))
			{
				Directory.CreateDirectory(Path.Combine(site, "info", "bin"));
				File.Copy(dll, Path.Combine(site, "info", "bin", "NewTest.dll"));
			}
			ctrlFileManager.ProjectPath = site;
			ctrlFileManager.SelectedNodePath = site;
			fileManager.CreateTree(site, 0, 0);
		}

		/// <summary>
		/// Closes the open site: the tree, the editor and the preview are cleared.
		/// </summary>
		public void CloseProject()
		{
			object missing = System.Type.Missing;
			fileManager.ClearTree();
			ctrlFileManager.ProjectPath = "";
			ctrlFileManager.SelectedNodePath = "";
			axWebBrowser1.Navigate(null, ref missing, ref missing, ref missing, ref missing);
			axWebBrowser2.Navigate(null, ref missing, ref missing, ref missing, ref missing);
			docEdit = null;
			url1.Address = "";
		}

		/// <summary>
		/// Lists a page the layout manager added.
		/// </summary>
		public void AddPage()
		{
			string name = Path.GetFileNameWithoutExtension(ctrlFileManager.fileName);
			fileManager.SetLayoutFile(Path.Combine(ctrlFileManager.SelectedNodePath, "info", name), name, "NOTEXT");
			fileManager.SetPageTitle(Path.Combine(ctrlFileManager.SelectedNodePath, ctrlFileManager.fileName), Global.NewPageTitle);
			fileManager.RefreshTree();
		}

		/// <summary>
		/// The address box above the editor: Address is the page to open.
		/// </summary>
		public class AddressBox : TextBox
		{
			public string Address
			{
				get { return Text; }
				set { Text = value; }
			}
		}
	}
}
