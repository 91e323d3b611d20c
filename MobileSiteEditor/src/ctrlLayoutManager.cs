/*
 * Shows a side panel with three template groups (text, image, and text-and-image) and links for
 * starting a new mobile site or a blank page. When a template is picked in any group, the other
 * two groups are cleared and ItemPath is set to that group's layout folder; a double-click is also
 * forwarded through DoubleSelectChange. LayoutFile then extends ItemPath to one template file, and
 * FindLayout turns its five-character code into a layout name. FindLayout then calls
 * ApplyLayoutToFile, which writes the page's info file and replaces the page with the template
 * through SetLayoutFile. DeselectOthers has to run before LayoutFile, because LayoutFile appends
 * to whatever ItemPath already holds.
 */
using System;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;

namespace MobileSiteEditor
{
	public class ctrlLayoutManager : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// The three groups are wired to the same two handlers, so any selection in any group is
		/// handled the same way.
		/// </summary>
		private TemplateGroup tTemplates, iTemplates, mTemplates;
		public   static  readonly string LayoutFolder = Path.Combine(Application.StartupPath, "Layouts");

		public delegate void CloseHandler(object sender, System.EventArgs e);
		public delegate void DoubleSelectedHandler(object sender, TemplateArgs Ta);
		public delegate void SelectedHandler(object sender, TemplateArgs Ta);

		public event CloseHandler CloseMe;
		public event DoubleSelectedHandler DoubleSelectChange;

		/// <summary>
		/// ItemPath first holds a group folder (set by DeselectOthers) and then a full template
		/// file path (set by LayoutFile); TrimName is the five-character template code.
		/// </summary>
		private string SelectedItem, SelectedItemName;
		private string ItemPath, TrimName;
		/// <summary>
		/// Holds the layout name from the last LayoutFile call, or an empty string if that call
		/// failed or was cancelled.
		/// </summary>
		public string LayoutConst;
		/// <summary>
		/// These names are written as the first line of a page's info file; FindLayout picks one by
		/// its five-character code.
		/// </summary>
		private const string txt00 = "NOTEXT";
		private const string txt01 = "TEXT";
		private const string txt02 = "TWO_TEXT";
		private const string txt03 = "HEADER_TEXT_FOOTER";
		private const string txt04 = "HEADER_TWO_TEXT_FOOTER";
		private const string img01 = "IMG";
		private const string img02 = "TWO_IMG";
		private const string img03 = "HEADER_IMG_FOOTER";
		private const string img04 = "HEADER_TWO_IMG_FOOTER";
		private const string mix01 = "TEXT_UP_IMG_DOWN";
		private const string mix02 = "IMG_UP_TEXT_DOWN";
		private const string mix03 = "TEXT_IMG";
		private const string mix04 = "IMG_TEXT";
		private const string mix05 = "HEADER_TEXT_UP_IMG_DOWN_FOOTER";
		private const string mix06 = "HEADER_IMG_UP_TEXT_DOWN_FOOTER";
		private const string mix07 = "HEADER_TEXT_IMG_FOOTER";
		private const string mix08 = "HEADER_IMG_TEXT_FOOTER";

		private System.Windows.Forms.Panel pnlUp;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel gradPnlBottom;
		private System.Windows.Forms.Label lblClose;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.LinkLabel linklblNewPage;
		private System.Windows.Forms.LinkLabel linklblNewMobile;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label lblNewPage;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label lblNewMobile;
		private System.ComponentModel.IContainer components = null;
	
		public static  readonly  int VERT_SPACING = 5;

		public ctrlLayoutManager()
		{

			tTemplates = new TemplateGroup("Text", "TextLayouts", LayoutType.TEXT);
			iTemplates = new TemplateGroup("Image", "ImageLayouts", LayoutType.IMAGE);
			mTemplates = new TemplateGroup("Text && Image", "TextnImageLayouts", LayoutType.MIX);

			tTemplates.TemplateSelected  += new TemplateGroup.SelectedHandler(template_Selected );
			tTemplates.TemplateRequested += new TemplateGroup.DoubleSelectedHandler(template_Requested);

			iTemplates.TemplateSelected  += new TemplateGroup.SelectedHandler(template_Selected );
			iTemplates.TemplateRequested += new TemplateGroup.DoubleSelectedHandler(template_Requested);

			mTemplates.TemplateSelected  += new TemplateGroup.SelectedHandler(template_Selected );
			mTemplates.TemplateRequested += new TemplateGroup.DoubleSelectedHandler(template_Requested);
			
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//broken into groups where needed
			gradPnlBottom.Controls.Add(tTemplates);
			// gradPnlBottom only exists after InitializeComponent, so the groups are added here;
			// their positions come from ctrlLayoutManager_Resize.
			gradPnlBottom.Controls.Add(iTemplates);
			gradPnlBottom.Controls.Add(mTemplates);
		}
		/// <summary>
		/// Returns the message of the template that was last selected or requested, as stored by
		/// DeselectOthers.
		/// </summary>
		public string selectedItemName
		{
			get{return SelectedItemName;}
		}
		/// <summary>
		/// SetLayoutFile reads the template from this path, so it must already have been completed
		/// by LayoutFile.
		/// </summary>
		public string itemPath
		{
			get{return ItemPath;}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ctrlLayoutManager));
            this.pnlUp = new System.Windows.Forms.Panel();
            this.lblClose = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.gradPnlBottom = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.linklblNewPage = new System.Windows.Forms.LinkLabel();
            this.linklblNewMobile = new System.Windows.Forms.LinkLabel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lblNewPage = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblNewMobile = new System.Windows.Forms.Label();
            this.pnlUp.SuspendLayout();
            this.gradPnlBottom.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlUp
            // 
            this.pnlUp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlUp.BackgroundImage")));
            this.pnlUp.Controls.Add(this.lblClose);
            this.pnlUp.Controls.Add(this.lblName);
            this.pnlUp.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlUp.Location = new System.Drawing.Point(0, 0);
            this.pnlUp.Name = "pnlUp";
            this.pnlUp.Size = new System.Drawing.Size(176, 21);
            this.pnlUp.TabIndex = 3;
            // 
            // lblClose
            // 
            this.lblClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblClose.BackColor = System.Drawing.Color.Transparent;
            this.lblClose.Font = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblClose.Location = new System.Drawing.Point(156, 5);
            this.lblClose.Name = "lblClose";
            this.lblClose.Size = new System.Drawing.Size(13, 13);
            this.lblClose.TabIndex = 10;
            this.lblClose.Text = "X";
            this.lblClose.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.lblClose.Click += new System.EventHandler(this.lblClose_Click);
            // 
            // lblName
            // 
            this.lblName.BackColor = System.Drawing.Color.Transparent;
            this.lblName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblName.Location = new System.Drawing.Point(0, 0);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(156, 22);
            this.lblName.TabIndex = 9;
            this.lblName.Text = "Layout Manager";
            this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // splitter1
            // 
            this.splitter1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(236)), ((System.Byte)(254)));
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Enabled = false;
            this.splitter1.Location = new System.Drawing.Point(0, 21);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(176, 3);
            this.splitter1.TabIndex = 5;
            this.splitter1.TabStop = false;
            // 
            // gradPnlBottom
            // 
            this.gradPnlBottom.AutoScroll = true;
            this.gradPnlBottom.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(236)), ((System.Byte)(254)));
            this.gradPnlBottom.Controls.Add(this.panel1);
            this.gradPnlBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gradPnlBottom.Location = new System.Drawing.Point(0, 24);
            this.gradPnlBottom.Name = "gradPnlBottom";
            this.gradPnlBottom.Size = new System.Drawing.Size(176, 462);
            this.gradPnlBottom.TabIndex = 6;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(241)), ((System.Byte)(240)), ((System.Byte)(237)));
            this.panel1.Controls.Add(this.linklblNewPage);
            this.panel1.Controls.Add(this.linklblNewMobile);
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Controls.Add(this.lblNewPage);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.lblNewMobile);
            this.panel1.Location = new System.Drawing.Point(6, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(165, 105);
            this.panel1.TabIndex = 12;
            // 
            // linklblNewPage
            // 
            this.linklblNewPage.Image = ((System.Drawing.Image)(resources.GetObject("linklblNewPage.Image")));
            this.linklblNewPage.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.linklblNewPage.Location = new System.Drawing.Point(0, 83);
            this.linklblNewPage.Name = "linklblNewPage";
            this.linklblNewPage.Size = new System.Drawing.Size(80, 19);
            this.linklblNewPage.TabIndex = 5;
            this.linklblNewPage.TabStop = true;
            this.linklblNewPage.Text = "Blank Page ";
            this.linklblNewPage.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.linklblNewPage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linklblNewPage_LinkClicked);
            // 
            // linklblNewMobile
            // 
            this.linklblNewMobile.Image = ((System.Drawing.Image)(resources.GetObject("linklblNewMobile.Image")));
            this.linklblNewMobile.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.linklblNewMobile.Location = new System.Drawing.Point(0, 37);
            this.linklblNewMobile.Name = "linklblNewMobile";
            this.linklblNewMobile.Size = new System.Drawing.Size(136, 19);
            this.linklblNewMobile.TabIndex = 4;
            this.linklblNewMobile.TabStop = true;
            this.linklblNewMobile.Text = "New Mobile Site ...";
            this.linklblNewMobile.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.linklblNewMobile.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linklblNewMobile_LinkClicked);
            // 
            // groupBox2
            // 
            this.groupBox2.Location = new System.Drawing.Point(0, 72);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(136, 8);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            // 
            // lblNewPage
            // 
            this.lblNewPage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblNewPage.Location = new System.Drawing.Point(0, 58);
            this.lblNewPage.Name = "lblNewPage";
            this.lblNewPage.Size = new System.Drawing.Size(112, 16);
            this.lblNewPage.TabIndex = 2;
            this.lblNewPage.Text = "New Page";
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(0, 22);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(136, 8);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            // 
            // lblNewMobile
            // 
            this.lblNewMobile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblNewMobile.Location = new System.Drawing.Point(0, 8);
            this.lblNewMobile.Name = "lblNewMobile";
            this.lblNewMobile.Size = new System.Drawing.Size(112, 17);
            this.lblNewMobile.TabIndex = 0;
            this.lblNewMobile.Text = "New Mobile";
            // 
            // ctrlLayoutManager
            // 
            this.AllowDrop = true;
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(236)), ((System.Byte)(254)));
            this.Controls.Add(this.gradPnlBottom);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.pnlUp);
            this.Name = "ctrlLayoutManager";
            this.Size = new System.Drawing.Size(176, 486);
            this.Resize += new System.EventHandler(this.ctrlLayoutManager_Resize);
            this.pnlUp.ResumeLayout(false);
            this.gradPnlBottom.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Only hides the control; unlike lblClose_Click, it does not raise CloseMe.
		/// </summary>
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			Visible = false;
		}
		private void ctrlLayoutManager_Resize(object sender, System.EventArgs e)
		{
			// Scrolling back to the top first makes the locations below relative to the panel's
			// unscrolled origin, not to the current view.
			gradPnlBottom.AutoScrollPosition = new Point(0,0);//scroll to the top
			// Leaves a 25-pixel margin; at the designer width of 176, each group is 151 pixels
			// wide.
			int width = ClientRectangle.Width - 25;

			// Starts at y=110, just below panel1, which ends at 3 + 105 = 108.
			tTemplates.Location = new System.Drawing.Point(5, 110);
			tTemplates.Width = width;

			// Each group is placed VERT_SPACING (5) pixels below the bottom of the one above, so a
			// group's own height pushes the next one down.
			iTemplates.Location = new System.Drawing.Point(5,tTemplates.Bottom+VERT_SPACING);
			iTemplates.Width = width;

			mTemplates.Location = new System.Drawing.Point(5,iTemplates.Bottom+VERT_SPACING);
			mTemplates.Width = width;

			// Sized to the last group's bottom plus 10 pixels of padding.
			gradPnlBottom.Height = mTemplates.Bottom+10;
		}




		private void template_Selected(object sender, TemplateArgs ta)
		{
			DeselectOthers(ta);
		}
		/// <summary>
		/// Clears the other groups before forwarding, so listeners see the same state as after a
		/// single click; the event is raised with this control as sender.
		/// </summary>
		private void template_Requested(object sender, TemplateArgs ta)
		{
			DeselectOthers(ta);
			DoubleSelectChange(this, ta);
		}
		/// <summary>
		/// Works by the type carried in the args, e.g. TEXT gives LayoutFolder\TextLayouts\ with a
		/// trailing separator. A type outside the three cases leaves ItemPath unchanged.
		/// </summary>
		public void DeselectOthers(TemplateArgs ta)
		{
			SelectedItemName = ta.Message();
			switch (ta.Type() ){
				case LayoutType.TEXT:	iTemplates.DeselectAll();
										mTemplates.DeselectAll();
										ItemPath = Path.Combine(LayoutFolder, "TextLayouts") + Path.DirectorySeparatorChar;
										break;
				case LayoutType.IMAGE:	tTemplates.DeselectAll();
										mTemplates.DeselectAll();
										ItemPath = Path.Combine(LayoutFolder, "ImageLayouts") + Path.DirectorySeparatorChar;
										break;
				case LayoutType.MIX:	tTemplates.DeselectAll();
										iTemplates.DeselectAll();
										ItemPath = Path.Combine(LayoutFolder, "TextnImageLayouts") + Path.DirectorySeparatorChar;
										break;
			}
		}
		/// <summary>
		/// Scans only the direct child controls for Template instances. Each selected one appends
		/// its name to SelectedItem, which starts as the text-layout folder. Returns true if at
		/// least one is selected.
		/// </summary>
		public bool IsAnySelected()
		{
			bool ret = false;
			SelectedItem = Path.Combine(LayoutFolder, "TextLayouts") + Path.DirectorySeparatorChar;
			// This instance is used only for its type in the comparison below.
			Template t = new Template();
			for(int i = 0; i < this.Controls.Count;i++)
				if (this.Controls[i].GetType()==t.GetType() ){
					t = (Template)this.Controls[i];
					if (t.isSelected){
						ret = true;
						SelectedItem += t.name;
					}
				}

			return ret;
		}

		/// <summary>
		/// Example: a page at site\home.html gets the folder site\info\home\ and the file home.txt.
		/// A missing page is written without asking; for an existing page, the user is asked only
		/// if home.txt exists, and otherwise nothing is written.
		/// </summary>
		bool ApplyLayoutToFile(string Layout)
		{
			string fileNameWOExt = Path.GetFileNameWithoutExtension(ctrlFileManager.SelectedNodePath);
			string fileNameWOExt_Txt = fileNameWOExt + ".txt";
			string newFilePath = Path.GetDirectoryName(ctrlFileManager.SelectedNodePath);
			newFilePath = Path.Combine(newFilePath, "info", fileNameWOExt);	       
			if(!Directory.Exists(newFilePath))
				Directory.CreateDirectory(newFilePath);
			newFilePath+= Path.DirectorySeparatorChar;

			if (!File.Exists(ctrlFileManager.SelectedNodePath)){
				SetLayoutFile(newFilePath,fileNameWOExt_Txt,Layout);
				return true;
			}
			if(File.Exists(newFilePath+fileNameWOExt_Txt))
			{
				DialogResult dr = MsgBox.ShowQuestion("Changing Layout will Loose Contents of the Page,"+ Environment.NewLine + "Press Yes to Proceed and No to Cancel", MessageBoxButtons.YesNo);
				if(dr == DialogResult.Yes){
					SetLayoutFile(newFilePath,fileNameWOExt_Txt,Layout);
					return true;
				}
				else return false;
			}else
				return false;
		}
		/// <summary>
		/// The info file gets two lines, the layout name and "NO". The current page is copied to
		/// temp.html in the working directory, and the page is then rebuilt from the template text.
		/// </summary>
		private void SetLayoutFile(string tempPath, string tempTxtFileName, string tempLayout)
		{
			// itemPath must already point at a template file, as set by LayoutFile. It is opened
			// first, so that a missing template leaves the page and its info file as they were.
			StreamReader sr = new StreamReader(this.itemPath);
			StreamWriter sw = File.CreateText(tempPath + tempTxtFileName);
			sw.AutoFlush = true;//Writes out not even calling close.
			sw.WriteLine(tempLayout);
			sw.WriteLine("NO");
			sw.Close();
			// temp.html is a relative path, so it lands in the process's current directory, not in
			// the project.
			if (File.Exists("temp.html"))
				File.Delete("temp.html");
			if(File.Exists(ctrlFileManager.SelectedNodePath))
				File.Copy(ctrlFileManager.SelectedNodePath, "temp.html",true);
			if(File.Exists(ctrlFileManager.SelectedNodePath))
					File.Delete(ctrlFileManager.SelectedNodePath);

			// The template reader stays open until its full text has been written to the new page.
			StreamWriter sw1 = File.CreateText(ctrlFileManager.SelectedNodePath);
			sw1.Write(sr.ReadToEnd());
			sr.Close();
			sw1.Close();

			// Reloads only after the page file is closed, so the load reads the finished content.
			MobileSiteEditor.Global.app.LoadTemplateFile();
		}

		/// <summary>
		/// Example: after a TEXT selection, the filename "txt03..." makes ItemPath
		/// ...\TextLayouts\templates\txt03.html. A filename shorter than five characters throws
		/// ArgumentOutOfRangeException from Substring.
		/// </summary>
		public bool LayoutFile(string filename)
		{
			LayoutConst = "";
			// This appends, so DeselectOthers must have reset ItemPath to a bare group folder
			// before each call.
			ItemPath += "templates" + Path.DirectorySeparatorChar;
			TrimName = filename.Substring(0,5);
			ItemPath = ItemPath + TrimName + ".html";

			LayoutConst = FindLayout(TrimName);
			if (LayoutConst == "") return false;
			else return true;
		}

		/// <summary>
		/// An unknown code leaves layout empty, but ApplyLayoutToFile still runs with it. Any
		/// exception from the file work is shown to the user and turns into an empty return.
		/// </summary>
		public string FindLayout(string temp)
		{
			bool ret=false;
			string layout="";
			switch (temp)
			{
				case "txt00": layout = txt00; break;
				case "txt01": layout = txt01; break;
				case "txt02": layout = txt02; break;
				case "txt03": layout = txt03; break;
				case "txt04": layout = txt04; break;
				case "img01": layout = img01; break;
				case "img02": layout = img02; break;
				case "img03": layout = img03; break;
				case "img04": layout = img04; break;
				case "mix01": layout = mix01; break;
				case "mix02": layout = mix02; break;
				case "mix03": layout = mix03; break;
				case "mix04": layout = mix04; break;
				case "mix05": layout = mix05; break;
				case "mix06": layout = mix06; break;
				case "mix07": layout = mix07; break;
				case "mix08": layout = mix08; break;
			}
			try
			{
				ret = ApplyLayoutToFile(layout);
			}
			catch (Exception exc)
			{
				MsgBox.ShowError(exc.Message);
			}
			if (ret)
				return layout;
			else return "";
		}

		/// <summary>
		/// Hiding or removing the control is left to whoever handles CloseMe.
		/// </summary>
		private void lblClose_Click(object sender, System.EventArgs e)
		{
			CloseMe(this,e);
		}

		/// <summary>
		/// With a project open, the user must confirm before it is closed and a new one started;
		/// answering No leaves everything as it was.
		/// </summary>
		private void linklblNewMobile_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			if(ctrlFileManager.ProjectPath!="")
			{
				if (MsgBox.ShowQuestion("Would You Like to Close this Project",MessageBoxButtons.YesNo)==DialogResult.Yes)
				{
					Global.app.CloseProject();
					Global.app.NewProject();
				}
			}
			else Global.app.NewProject();
		}

		/// <summary>
		/// The else on the "No Folder Selected" line binds to the Directory.Exists test, so that
		/// warning means SelectedNodePath is not a folder. An empty fileName does nothing.
		/// </summary>
		private void linklblNewPage_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			if(ctrlFileManager.ProjectPath!="")
			{
				NewFile nf = new NewFile();
				if(nf.ShowDialog()!=DialogResult.OK) return;
						
				if(ctrlFileManager.fileName!="")
					if(Directory.Exists(ctrlFileManager.SelectedNodePath))
						if(File.Exists(Path.Combine(ctrlFileManager.SelectedNodePath,ctrlFileManager.fileName)))
							MsgBox.ShowError("File Already Exists!");
						else 
						{			
							// A blank page is a copy of the txt00 template, plus an empty info
							// folder; no info .txt file is written here.
							File.Copy(Path.Combine(LayoutFolder, "TextLayouts", "templates", "txt00.html"),Path.Combine(ctrlFileManager.SelectedNodePath,ctrlFileManager.fileName),true);
							if(!Directory.Exists(Path.Combine(ctrlFileManager.SelectedNodePath,"info",Path.GetFileNameWithoutExtension(ctrlFileManager.fileName))))
								Directory.CreateDirectory(Path.Combine(ctrlFileManager.SelectedNodePath,"info",Path.GetFileNameWithoutExtension(ctrlFileManager.fileName)));
							MobileSiteEditor.Global.app.AddPage();
						}
				else  MsgBox.ShowWarning("No Folder Selected !");
				// Cleared whenever the dialog was accepted, so the next new page starts with no
				// file name.
				ctrlFileManager.fileName="";
			}
			else MsgBox.ShowInformation("No Project Specified");
		}
	}
}
