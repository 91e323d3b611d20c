/*
 * A WinForms user control that shows a project folder as an indented list of flatnode rows and
 * lets the user add, rename, delete, copy, save and upload pages and folders. Static fields carry
 * state between handlers and the dialogs they open: SelectedNodePath and SelectedNode name the
 * current row, and fileName is read once a NewFile or NewFolder dialog returns OK. Each page
 * X.html can own an info/X folder holding X.txt, whose first line is a layout name and second line
 * is the block flag "YES" or "NO", plus an optional xhtml/X.html copy made on save. Rename, delete
 * and copy keep these companions in step with the page. Almost every change ends by rebuilding the
 * whole list through CreateTree(ProjectPath,0,0).
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Collections.Generic;
using System.Net;
using mshtml;

namespace MobileSiteEditor
{
	public class ctrlFileManager : System.Windows.Forms.UserControl
	{
		public static string SelectedNodePath="";
		public static string fileName="";
		/// <summary>
		/// Current row; SelectNode reads this rather than its event argument, so it must already
		/// point at the clicked node when the Selected event fires.
		/// </summary>
		public static flatnode SelectedNode=new flatnode();
		/// <summary>
		/// Folder paths whose contents CreateTree leaves out; each is drawn with a "+" sign.
		/// </summary>
		public static ArrayList Collapsed=new ArrayList();
		/// <summary>
		/// Row counter shared by every level of the CreateTree recursion; after a call returns it
		/// holds the last row that the call used.
		/// </summary>
		public static int count;
		public static int SelectCount=0;
		/// <summary>
		/// Reset to empty on Load, so nothing can be added until the project path is set from
		/// outside this control.
		/// </summary>
		public static string ProjectPath="";
		private ContextMenu FolderMenu;
		private ContextMenu FileManagerMenu;
		private MenuItem AddFolder;
		private MenuItem DeleteFolder;
		private MenuItem RenameFolder;
		private MenuItem Delete;
		private MenuItem PublishPage;
		private MenuItem RenamePage;
		private MenuItem menuItem1;
		private MenuItem mnuAddFile;
		private ContextMenu mnuUnblock;
		private MenuItem menuItem2;
		private MenuItem mnuCopy;
		private Lybra.Forms.Controls.HoverGradientButton lblNew;
		private System.Windows.Forms.Panel pnlTree;
		public event CloseHandlerFile CloseMeFile;
		private System.Windows.Forms.Panel pnlUp;
		private System.Windows.Forms.Label lblFileManager;
		private System.Windows.Forms.Label lblClose;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.Label label1;
		private Lybra.Forms.Controls.HoverGradientButton lblNewFolder;
		private System.Windows.Forms.ImageList imageListPlusMinus;
		private MenuItem AddTitle;
		private System.ComponentModel.IContainer components;

		public delegate void CloseHandlerFile(object sender, EventArgs e);

		public ctrlFileManager()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows generated code
		/// <summary>
		/// Designer setup; the AddTitle item is built last but takes Index 2, which places "Page
		/// Title" between "Upload" and "Rename" in the page menu.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ctrlFileManager));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.label1 = new System.Windows.Forms.Label();
			this.FolderMenu = new System.Windows.Forms.ContextMenu();
			this.AddFolder = new System.Windows.Forms.MenuItem();
			this.DeleteFolder = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.RenameFolder = new System.Windows.Forms.MenuItem();
			this.mnuAddFile = new System.Windows.Forms.MenuItem();
			this.FileManagerMenu = new System.Windows.Forms.ContextMenu();
			this.Delete = new System.Windows.Forms.MenuItem();
			this.PublishPage = new System.Windows.Forms.MenuItem();
			this.RenamePage = new System.Windows.Forms.MenuItem();
			this.mnuCopy = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.mnuUnblock = new System.Windows.Forms.ContextMenu();
			this.lblNew = new Lybra.Forms.Controls.HoverGradientButton();
			this.pnlTree = new System.Windows.Forms.Panel();
			this.lblFileManager = new System.Windows.Forms.Label();
			this.pnlUp = new System.Windows.Forms.Panel();
			this.lblClose = new System.Windows.Forms.Label();
			this.lblNewFolder = new Lybra.Forms.Controls.HoverGradientButton();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.imageListPlusMinus = new System.Windows.Forms.ImageList(this.components);
			this.AddTitle = new System.Windows.Forms.MenuItem();
			this.pnlUp.SuspendLayout();
			this.SuspendLayout();
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 14);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// label1
			// 
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.TabIndex = 0;
			this.label1.Text = "sadsdf";
			// 
			// FolderMenu
			// 
			this.FolderMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.AddFolder,
																					   this.DeleteFolder,
																					   this.menuItem1,
																					   this.RenameFolder,
																					   this.mnuAddFile});
			// 
			// AddFolder
			// 
			this.AddFolder.Index = 0;
			this.AddFolder.Text = "Add Subfolder";
			this.AddFolder.Click += new System.EventHandler(this.AddFolder_Click);
			// 
			// DeleteFolder
			// 
			this.DeleteFolder.Index = 1;
			this.DeleteFolder.Text = "Delete";
			this.DeleteFolder.Click += new System.EventHandler(this.DeleteFolder_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 2;
			this.menuItem1.Text = "Refresh";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// RenameFolder
			// 
			this.RenameFolder.Index = 3;
			this.RenameFolder.Text = "Rename";
			this.RenameFolder.Click += new System.EventHandler(this.RenameFolder_Click);
			// 
			// mnuAddFile
			// 
			this.mnuAddFile.Index = 4;
			this.mnuAddFile.Text = "Add File";
			this.mnuAddFile.Click += new System.EventHandler(this.mnuAddFile_Click);
			// 
			// FileManagerMenu
			// 
			this.FileManagerMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							this.Delete,
																							this.PublishPage,
																							this.AddTitle,
																							this.RenamePage,
																							this.mnuCopy,
																							this.menuItem2});
			this.FileManagerMenu.Popup += new System.EventHandler(this.FileManagerMenu_Popup);
			// 
			// Delete
			// 
			this.Delete.Index = 0;
			this.Delete.Text = "Delete";
			this.Delete.Click += new System.EventHandler(this.Delete_Click);
			// 
			// PublishPage
			// 
			this.PublishPage.Index = 1;
			this.PublishPage.Text = "Upload";
			this.PublishPage.Click += new System.EventHandler(this.PublishPage_Click);
			// 
			// RenamePage
			// 
			this.RenamePage.Index = 3;
			this.RenamePage.Text = "Rename";
			this.RenamePage.Click += new System.EventHandler(this.RenamePage_Click);
			// 
			// mnuCopy
			// 
			this.mnuCopy.Index = 4;
			this.mnuCopy.Text = "Replicate";
			this.mnuCopy.Click += new System.EventHandler(this.mnuCopy_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 5;
			this.menuItem2.Text = "Save";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// lblNew
			// 
			this.lblNew.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblNew.BackColor = System.Drawing.Color.Transparent;
			this.lblNew.BackColor1 = System.Drawing.Color.Transparent;
			this.lblNew.BackColor2 = System.Drawing.Color.Transparent;
			this.lblNew.HoverColor1 = System.Drawing.Color.Transparent;
			this.lblNew.HoverColor2 = System.Drawing.Color.Transparent;
			this.lblNew.Image = ((System.Drawing.Image)(resources.GetObject("lblNew.Image")));
			this.lblNew.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblNew.Location = new System.Drawing.Point(123, 2);
			this.lblNew.Name = "lblNew";
			this.lblNew.Size = new System.Drawing.Size(21, 22);
			this.lblNew.TabIndex = 8;
			this.lblNew.ToolTipText = "New Page";
			this.lblNew.Click += new System.EventHandler(this.lblNew_Click);
			// 
			// pnlTree
			// 
			this.pnlTree.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.pnlTree.AutoScroll = true;
			this.pnlTree.BackColor = System.Drawing.Color.White;
			this.pnlTree.Location = new System.Drawing.Point(0, 24);
			this.pnlTree.Name = "pnlTree";
			this.pnlTree.Size = new System.Drawing.Size(192, 336);
			this.pnlTree.TabIndex = 6;
			this.pnlTree.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlTree_Paint);
			// 
			// lblFileManager
			// 
			this.lblFileManager.BackColor = System.Drawing.Color.Transparent;
			this.lblFileManager.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblFileManager.Location = new System.Drawing.Point(0, 0);
			this.lblFileManager.Name = "lblFileManager";
			this.lblFileManager.Size = new System.Drawing.Size(87, 21);
			this.lblFileManager.TabIndex = 8;
			this.lblFileManager.Text = "File Manager";
			this.lblFileManager.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pnlUp
			// 
			this.pnlUp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlUp.BackgroundImage")));
			this.pnlUp.Controls.Add(this.lblClose);
			this.pnlUp.Controls.Add(this.lblFileManager);
			this.pnlUp.Controls.Add(this.lblNewFolder);
			this.pnlUp.Controls.Add(this.lblNew);
			this.pnlUp.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlUp.Location = new System.Drawing.Point(0, 0);
			this.pnlUp.Name = "pnlUp";
			this.pnlUp.Size = new System.Drawing.Size(192, 24);
			this.pnlUp.TabIndex = 7;
			// 
			// lblClose
			// 
			this.lblClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblClose.BackColor = System.Drawing.Color.Transparent;
			this.lblClose.Font = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblClose.Location = new System.Drawing.Point(172, 2);
			this.lblClose.Name = "lblClose";
			this.lblClose.Size = new System.Drawing.Size(17, 18);
			this.lblClose.TabIndex = 11;
			this.lblClose.Text = "X";
			this.lblClose.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.lblClose.Click += new System.EventHandler(this.lblClose_Click);
			// 
			// lblNewFolder
			// 
			this.lblNewFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblNewFolder.BackColor = System.Drawing.Color.Transparent;
			this.lblNewFolder.BackColor1 = System.Drawing.Color.Transparent;
			this.lblNewFolder.BackColor2 = System.Drawing.Color.Transparent;
			this.lblNewFolder.HoverColor1 = System.Drawing.Color.Transparent;
			this.lblNewFolder.HoverColor2 = System.Drawing.Color.Transparent;
			this.lblNewFolder.Image = ((System.Drawing.Image)(resources.GetObject("lblNewFolder.Image")));
			this.lblNewFolder.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblNewFolder.Location = new System.Drawing.Point(147, 2);
			this.lblNewFolder.Name = "lblNewFolder";
			this.lblNewFolder.Size = new System.Drawing.Size(21, 22);
			this.lblNewFolder.TabIndex = 9;
			this.lblNewFolder.ToolTipText = "New Folder";
			this.lblNewFolder.Click += new System.EventHandler(this.lblNewFolder_Click);
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point(0, 24);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(192, 3);
			this.splitter1.TabIndex = 9;
			this.splitter1.TabStop = false;
			// 
			// imageListPlusMinus
			// 
			this.imageListPlusMinus.ImageSize = new System.Drawing.Size(9, 11);
			this.imageListPlusMinus.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListPlusMinus.ImageStream")));
			this.imageListPlusMinus.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// AddTitle
			// 
			this.AddTitle.Index = 2;
			this.AddTitle.Text = "Page Title";
			this.AddTitle.Click += new System.EventHandler(this.AddTitle_Click);
			// 
			// ctrlFileManager
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(236)), ((System.Byte)(254)));
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.pnlUp);
			this.Controls.Add(this.pnlTree);
			this.Name = "ctrlFileManager";
			this.Size = new System.Drawing.Size(192, 360);
			this.Load += new System.EventHandler(this.ctrlFileManager_Load);
			this.pnlUp.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void lblClose_Click(object sender, System.EventArgs e)
		{
			// A handler must be attached to CloseMeFile, since the event is raised without a null
			// check and would throw otherwise.
			CloseMeFile(this,e);
		}

		private void ctrlFileManager_Load(object sender, System.EventArgs e)
		{
			string _path="";
			ProjectPath=_path;
			count=0;
		}

		private void lblNew_Click(object sender, System.EventArgs e)
		{
			AddNewFile();			
		}

		/// <summary>
		/// Creates a page in the selected folder by copying the txt00.html template from the layout
		/// folder. It then writes info/&lt;name&gt;/&lt;name&gt;.txt with layout "NOTEXT" and the
		/// unblocked flag, puts the pending title in, and rebuilds the list.
		/// </summary>
		public void AddNewFile()
		{
			if(ProjectPath!="")
			{
				NewFile nf=new NewFile();
				if(nf.ShowDialog()==DialogResult.OK)
				{
					if(fileName!="")
					{
						if(Directory.Exists(SelectedNodePath))
						{
							if(!File.Exists(Path.Combine(SelectedNodePath,fileName)))
							{
								// Overwrite is allowed here only because the existence check above
								// has already ruled out a clash.
								File.Copy(Path.Combine(ctrlLayoutManager.LayoutFolder,"TextLayouts","templates","txt00.html"),Path.Combine(SelectedNodePath,fileName),true);

								if(!Directory.Exists(Path.Combine(SelectedNodePath,"info",Path.GetFileNameWithoutExtension(fileName))))
									Directory.CreateDirectory(Path.Combine(SelectedNodePath,"info",Path.GetFileNameWithoutExtension(fileName)));
								SetLayoutFile(Path.Combine(SelectedNodePath,"info",Path.GetFileNameWithoutExtension(fileName)),Path.GetFileNameWithoutExtension(fileName),"NOTEXT");
								SetPageTitle(Path.Combine(SelectedNodePath,fileName),Global.NewPageTitle);
								CreateTree(ProjectPath,0,0);
							}
							else
								MsgBox.ShowError("File Already Exists!");
						}
						else
							MsgBox.ShowWarning("No Folder Selected!");
					}
					// Cleared after any OK result so a later dialog cannot reuse a stale name.
					fileName="";
				}
			}
			else
				MsgBox.ShowInformation("No Project Specified");
		}

		/// <summary>
		/// Inserts Global.NewPageTitle right after the last "&lt;TITLE&gt;" (the match is
		/// case-sensitive) and then empties it, so a title is used only once. If the tag is
		/// missing, LastIndexOf gives -1 and the text goes in at index 6.
		/// </summary>
		public void SetPageTitle(string filename,string Title)
		{
			StreamReader sr=new StreamReader(filename);
			string Page=sr.ReadToEnd();
			int pos=Page.LastIndexOf("<TITLE>");
			pos=pos+7;
			Page=Page.Insert(pos,Global.NewPageTitle);
			Global.NewPageTitle="";
			// The reader must be closed before File.CreateText truncates the same file.
			sr.Close();
			sr=null;

			StreamWriter sw=File.CreateText(filename);
			sw.AutoFlush=true;
			sw.Write(Page);
			sw.Close();
			sw=null;
		}

		/// <summary>
		/// Writes the companion file in the two-line format that CheckBlocked reads: the layout
		/// name, then "NO" so the new page starts unblocked.
		/// </summary>
		public void SetLayoutFile(string tempPath,string tempTxtFileName,string tempLayout)
		{
			StreamWriter sw=File.CreateText(Path.Combine(tempPath,tempTxtFileName+".txt"));
			sw.AutoFlush=true;
			sw.WriteLine(tempLayout);
			sw.WriteLine("NO");
			sw.Close();
			sw=null;
		}

		private void DeleteFolder_Click(object sender, System.EventArgs e)
		{
			if(Directory.Exists(SelectedNodePath))
			{
				try
				{
					// The folder is removed with all its contents, including its pages' info and
					// xhtml folders.
					Directory.Delete(SelectedNodePath,true);
					ClearTree();
				}
				catch(Exception ex)
				{
					MsgBox.ShowInformation(ex.Message);
				}
				// If the deleted folder was the project root, the panel stays empty because
				// ClearTree has already run.
				if(Directory.Exists(ProjectPath))
					CreateTree(ProjectPath,0,0);
			}
		}

		private void AddNewFolder_Click(object sender, System.EventArgs e)
		{
			NewFolder nf=new NewFolder();
			if(nf.ShowDialog()==DialogResult.OK)
			{
				if(fileName!="")
				{
					if(Directory.Exists(Path.Combine(SelectedNodePath,fileName)))
						MsgBox.ShowWarning("Folder Already Exist");
					else
					{
						// The new folder goes inside SelectedNodePath.
						Directory.CreateDirectory(Path.Combine(SelectedNodePath,fileName));
						CreateTree(ProjectPath,0,0);
					}
					fileName="";
				}
				else
					MsgBox.ShowError("FolderName Not Specified !");
			}
		}

		private void AddFolder_Click(object sender, System.EventArgs e)
		{
			this.AddNewFolder_Click(this,e);
		}

		/// <summary>
		/// Recursive: num is the row for _path and level is its indent depth, 10 pixels per level.
		/// For example, if the root is on row 0 and has two pages, the pages take rows 1 and 2, and
		/// its first subfolder is passed num 3. Its own rows follow from there, and the next
		/// sibling starts one row after the last row that subtree used.
		/// </summary>
		public void CreateTree(string _path,int num,int level)
		{
			flatnode fileNode;

			if(_path!="")
			{
				// Only the outermost call empties the panel; the recursive calls add to it.
				if(level==0)
					pnlTree.Controls.Clear();
				// info and xhtml folders hold page companions and are never listed.
				if(Path.GetFileName(_path)!="info" && Path.GetFileName(_path)!="xhtml")
				{
					if(Directory.Exists(_path))
					{
						count=num;
						flatnode anode=new flatnode(_path,_path);
						// Each row is placed absolutely at count times the row height, so the
						// static count fixes the vertical order.
						anode.Location=new Point(level*10,count*anode.Height);
						anode.Width=this.Width-(level*10);
						anode.linktext=Path.GetFileName(_path);
						anode.linkimage=imageList1.Images[3];
						anode.IsFolder=true;
						// Membership in Collapsed decides both the +/- sign and, further down,
						// whether the folder's contents are listed at all.
						if(Collapsed.Contains(_path))
						{
							anode.Open=false;
							anode.plusminusimage=imageListPlusMinus.Images[0];//"+";
						}
						else
						{
							anode.Open=true;
							anode.plusminusimage=imageListPlusMinus.Images[1];//"-";
						}
						anode.Path=_path;
						anode.Anchor=AnchorStyles.Left|AnchorStyles.Top|AnchorStyles.Right;
						anode.Collapse+=new flatnode.CollapseHandler(this.CollapseFolder);
						anode.Selected+=new flatnode.SelectHandler(this.SelectNode);
						anode.ContextMenu=FolderMenu;
						anode.Blocked=false;
						anode.ShowBlocked=false;
						pnlTree.Controls.Add(anode);
						anode.Select();
						if(!Collapsed.Contains(anode.Path))
						{
							string[] list=Directory.GetFiles(_path,"*.*");
							level++;
							foreach(string path in list)
							{
								// Files named Project with any extension stay hidden.
								if(Path.GetFileNameWithoutExtension(path)!="Project")
								{
									string ext=Path.GetExtension(path).ToLower();

									// Only these extensions get a row; anything else in the folder
									// is not listed.
									if(ext==".html" || ext==".gif" || ext==".jpeg" || ext==".jpg" || ext==".bmp" || ext==".mp3" || ext == ".mpeg" || ext == ".mpg" || ext == ".mpeg4" || ext == ".swf" || ext == ".wmv" || ext == ".3gp" || ext == ".m4a" || ext == ".m4v" || ext == ".mp4" || ext == ".mov")
									{
										count++;
										fileNode=new flatnode(path,path);
										fileNode.Location=new Point(level*10,count*anode.Height);
										fileNode.linktext=Path.GetFileName(path);
										// The index page and the image files get their own icons;
										// other files keep the icon flatnode assigns by default.
										if(Path.GetFileName(path)==Global.IndexPage)
											fileNode.linkimage=imageList1.Images[9];
										if(ext==".gif" || ext ==".jpg" || ext ==".jpeg" || ext ==".bmp")
											fileNode.linkimage=imageList1.Images[10];
										fileNode.Width=this.Width-(level*10)-10;
										fileNode.Path=Path.Combine(_path,fileNode.linktext);
										fileNode.Anchor=AnchorStyles.Left|AnchorStyles.Top|AnchorStyles.Right;
										fileNode.Selected+=new flatnode.SelectHandler(this.SelectNode);
										fileNode.ContextMenu=FileManagerMenu;
										// Blocked is read from the page's info file; files without
										// one count as unblocked.
										fileNode.Blocked=CheckBlocked(Path.Combine(_path,fileNode.linktext));
										if(fileNode.Blocked)
											fileNode.BlockImage=fileNode.imageList2.Images[1];
										else
											fileNode.BlockImage=fileNode.imageList2.Images[0];
										pnlTree.Controls.Add(fileNode);
									}
								}
							}

							string[] list2=Directory.GetDirectories(anode.Path);
							if(list2.Length>0)
							{
								foreach(string path in list2)
								{
									// The row is advanced before recursing so the subfolder starts
									// on a fresh row.
									count++;
									CreateTree(path,count,level);
								}
								level++;
							}
						}
						else
						{
							// A collapsed folder gets the closed-folder icon in place of the open
							// one set above.
							anode.linkimage=imageList1.Images[4];
						}
					}
				}
				else
				{
					// The caller already advanced count for this skipped info or xhtml folder, so
					// stepping back keeps the next row from leaving a gap.
					count--;
				}
				pnlTree.Refresh();
			}
		}

		private void SelectNode(object sender, TemplateArgs ta)
		{
			try
			{
				// Only .html pages are loaded into the editor; an image row is just marked
				// selected.
				if(File.Exists(ta.Message()) && Path.GetExtension(ta.Message()).ToLower()==".html")
				{
					Global.app.url1.Address=SelectedNodePath;
					Global.app.LoadTemplateFile();
					SelectedNode.SetDesignMode(SelectedNode);
					SelectedNode.ContextMenu=FileManagerMenu;
				}
				if(Directory.Exists(ta.Message()))
				{
					SelectedNode.ContextMenu=FolderMenu;
				}
				// Dims every other row so only the current one stays highlighted.
				DeselectOthers();
				Global.app.stbStatus.Panels[0].Text=SelectedNodePath;
			}
			catch(Exception ex)
			{
				MsgBox.ShowError(ex.Message);
			}
		}

		private void DeselectOthers()
		{
			// This instance is used only as the type to compare against; each matching control
			// then replaces it.
			flatnode anode=new flatnode();
			string path;
			foreach(Control cont in pnlTree.Controls)
			{
				if(cont.GetType()==anode.GetType())
				{
					anode=(flatnode)cont;
					path=anode.Path;
					if(!path.Equals(SelectedNodePath))
					{
						anode.makelight();
					}
				}
			}
		}

		/// <summary>
		/// Reads the second line of info/&lt;name&gt;/&lt;name&gt;.txt beside the file. Only the
		/// exact text "YES" counts as blocked. A missing or unreadable file, or a folder path,
		/// gives false through the catch.
		/// </summary>
		public bool CheckBlocked(string FilePath)
		{
			string blocked;
			try
			{
				StreamReader sr=new StreamReader(Path.Combine(Path.GetDirectoryName(FilePath),"info",Path.GetFileNameWithoutExtension(FilePath),Path.GetFileNameWithoutExtension(FilePath)+".txt"));
				sr.ReadLine();
				blocked=sr.ReadLine();
				sr.Close();
				if(blocked=="YES")
					return true;
				else
					return false;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// A collapse toggle needs no local work; the full rebuild reads the updated Collapsed
		/// list.
		/// </summary>
		private void CollapseFolder(object sender, TemplateArgs ta)
		{
			CreateTree(ProjectPath,0,0);
		}

		/// <summary>
		/// Renames the selected .html page to flatnode.TempName as read once the NewFile dialog
		/// returns OK. Blocked pages and non-html files are refused.
		/// </summary>
		private void RenamePage_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(File.Exists(SelectedNodePath))
				{
					if(Path.GetExtension(SelectedNodePath).ToLower()==".html")
					{
						if(!CheckBlocked(SelectedNodePath))
						{
							NewFile nf=new NewFile();
							DialogResult dr=nf.ShowDialog();
							if(dr==DialogResult.OK)
							{
								try
								{
									RenameFile(this.Text,flatnode.TempName);
								}
								catch(Exception ex)
								{
									MsgBox.ShowError(ex.Message);
								}
								// These run even when RenameFile failed, and the rebuild then
								// shows whatever is on disk.
								this.Text=flatnode.TempName;
								SelectedNode.linktext = flatnode.TempName;
								CreateTree(ProjectPath,0,0);
							}
							else
							{
								MsgBox.ShowError("File Name Not Specified !");
							}
						}
						else
							MsgBox.ShowInformation("File Blocked, UnBlock to Rename");
					}
					else
						MsgBox.ShowInformation("Can't Rename Image Files");
				}
			}
			catch(Exception ex)
			{
				MsgBox.ShowError(ex.Message);
			}
		}

		/// <summary>
		/// For a.html renamed to b.html, the steps are: info/a/a.txt becomes info/a/b.txt,
		/// xhtml/a.html is deleted, info/a moves through the temp folder to info/b, and finally
		/// a.html is moved to b.html. The oldname argument is not read; every step works from
		/// SelectedNodePath.
		/// </summary>
		private void RenameFile(string oldname,string newname)
		{
			if(SelectedNodePath!="")
			{
				string path;
				FileInfo fi=new FileInfo(SelectedNodePath);
				path=Path.GetDirectoryName(SelectedNodePath);
				if(newname!="")
				{
					if(!File.Exists(Path.Combine(path,newname)))
					{
						string oldfile=Path.Combine(path,"info",Path.GetFileNameWithoutExtension(SelectedNodePath),Path.GetFileNameWithoutExtension(SelectedNodePath)+".txt");
						string newfile=Path.Combine(path,"info",Path.GetFileNameWithoutExtension(SelectedNodePath),Path.GetFileNameWithoutExtension(newname)+".txt");

						// Each group has its own try, so a failure in the first group still lets
						// the folder and page renames go ahead.
						try
						{
							RenameDirectory(oldfile,newfile,true);
							
							// The xhtml copy is dropped rather than renamed, so the page must be
							// saved again before it can be uploaded.
							File.Delete(Path.GetFullPath(Path.Combine(path,"xhtml",Path.GetFileName(SelectedNodePath))));
						}
						catch(Exception ex)
						{
							MsgBox.ShowError(ex.Message);
						}
						oldfile=Path.Combine(path,"info",Path.GetFileNameWithoutExtension(SelectedNodePath));
						newfile=Path.GetFileNameWithoutExtension(newname);
						try
						{
							RenameDirectory(oldfile,newfile,true);

							fi.MoveTo(Path.Combine(path,newname));
						}
						catch(Exception ex)
						{
							MsgBox.ShowError(ex.Message);
						}
					}
					else
						MsgBox.ShowError("File Already Exist");
				}
			}
			else
				MsgBox.ShowInformation("Please Select File To Rename");
		}

		private void Delete_Click(object sender, System.EventArgs e)
		{
			// Folders are not handled here; this branch works only on file rows.
			if(File.Exists(SelectedNodePath))
			{
				if(!CheckBlocked(SelectedNodePath))
				{
					if(MsgBox.ShowQuestion("Sure to Delete "+Path.GetFileName(SelectedNodePath),MessageBoxButtons.YesNo)==DialogResult.Yes)
					{
						try
						{
							File.Delete(SelectedNodePath);
							object extype=System.Type.Missing;
							// The preview is navigated away from the page before the page's
							// companions are removed.
							Global.app.axWebBrowser2.Navigate(null,ref extype,ref extype,ref extype,ref extype);
						}
						catch(Exception ex)
						{
							// A page that could not be deleted keeps its info folder and XHTML copy.
							MsgBox.ShowError(ex.Message);
							return;
						}
						// After the page itself is gone, its info folder and its xhtml copy are
						// removed too.
						string path=Path.Combine(Path.GetDirectoryName(SelectedNodePath),"info",Path.GetFileNameWithoutExtension(SelectedNodePath));
						if(Directory.Exists(path))
							Directory.Delete(path,true);
						if(File.Exists(Path.GetFullPath(Path.Combine(Path.GetDirectoryName(SelectedNodePath),"xhtml",Path.GetFileName(SelectedNodePath)))))
							File.Delete(Path.GetFullPath(Path.Combine(Path.GetDirectoryName(SelectedNodePath),"xhtml",Path.GetFileName(SelectedNodePath))));

						try
						{
							// Errors during the rebuild are ignored because the delete itself has
							// already succeeded.
							CreateTree(ProjectPath,0,0);
						}
						catch
						{}
					}
				}
				else
					MsgBox.ShowInformation("File Blocked, UnBlock to Delete");
			}
		}

		/// <summary>
		/// If source is not a directory, it is treated as a file: its text is copied to destination
		/// and the original deleted. A directory is moved in two steps through a temp folder at the
		/// root of ProjectPath's drive. For example, C:\proj\sub renamed to "new" goes to
		/// C:\temp\new and then to C:\proj\new. With isFile true, the second move lands in the info
		/// folder beside the selected page.
		/// </summary>
		private void RenameDirectory(string source,string destination,bool isFile)
		{
			if(!Directory.Exists(Path.GetFullPath(Path.Combine(Path.GetPathRoot(ProjectPath),"temp"))))
				Directory.CreateDirectory(Path.GetFullPath(Path.Combine(Path.GetPathRoot(ProjectPath),"temp")));
			if(!Directory.Exists(source))
			{
				StreamReader sr=new StreamReader(source);
				StreamWriter sw=File.CreateText(destination);
				sw.Write(sr.ReadToEnd());
				sr.Close();
				sw.Close();
				File.Delete(source);
			}
			else
			{
				if(isFile)
				{
					Directory.Move(Path.GetFullPath(source),Path.GetFullPath(Path.Combine(Path.GetPathRoot(ProjectPath),"temp",Path.GetFileName(destination))));
					Directory.Move(Path.GetFullPath(Path.Combine(Path.GetPathRoot(ProjectPath),"temp",destination)),Path.GetFullPath(Path.Combine(Path.GetDirectoryName(SelectedNodePath),"info",destination)));
				}
				else
				{
					Directory.Move(Path.GetFullPath(source),Path.GetFullPath(Path.Combine(Path.GetPathRoot(ProjectPath),"temp",Path.GetFileName(destination))));
					Directory.Move(Path.GetFullPath(Path.Combine(Path.GetPathRoot(ProjectPath),"temp",destination)),Path.GetFullPath(Path.Combine(Path.GetDirectoryName(SelectedNodePath),destination)));
				}
				// Renaming the project root itself also repoints ProjectPath and SelectedNodePath,
				// so the rebuild that follows finds the renamed folder.
				if(ProjectPath==source)
				{
					ProjectPath=Path.Combine(Path.GetDirectoryName(source),destination);
					SelectedNodePath=Path.Combine(Path.GetDirectoryName(source),destination);
				}
			}
		}

		private void RenameFolder_Click(object sender, System.EventArgs e)
		{
			if(Directory.Exists(SelectedNodePath))
			{
				NewFolder nf=new NewFolder();
				DialogResult dr=nf.ShowDialog();
				// The new name is taken from the static fileName once the dialog returns OK.
				if(dr!=DialogResult.OK) return;
				if(Directory.Exists(Path.Combine(Path.GetDirectoryName(SelectedNodePath),fileName)))
					MsgBox.ShowError("Folder Already Exists !");
				else
				{
					try
					{
						RenameDirectory(SelectedNodePath,fileName,false);
					}
					catch(Exception ex)
					{
						MsgBox.ShowError(ex.Message);
					}
					CreateTree(ProjectPath,0,0);
				}
			}
			else
				MsgBox.ShowError("No Folder Selected to Rename");
		}

		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			RefreshTree();
		}

		public void RefreshTree()
		{
			CreateTree(ProjectPath,0,0);
		}

		private void mnuAddFile_Click(object sender, System.EventArgs e)
		{
			AddNewFile();
		}

		/// <summary>
		/// Save: navigates the second browser away and back to the file, refreshes the preview, and
		/// converts the page with HtmlToXhtmlMP. The success message appears only when that
		/// conversion returns true.
		/// </summary>
		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			if(!CheckBlocked(SelectedNodePath))
			{
				object extype=System.Type.Missing;
				Global.app.axWebBrowser2.Navigate(null,ref extype,ref extype,ref extype,ref extype);
				
				Global.app.axWebBrowser2.Navigate(Path.GetFullPath(SelectedNodePath),ref extype,ref extype,ref extype,ref extype);
				Global.app.UpdatePreview();
				if(Global.app.HtmlToXhtmlMP(Path.GetFullPath(SelectedNodePath)))
					MsgBox.ShowInformation("File Saved Successfully");
			}
			else
				MsgBox.ShowError("File Blocked, Can't be Saved");
		}

		private void PublishPage_Click(object sender, System.EventArgs e)
		{
			if(!CheckBlocked(SelectedNodePath))
			{
				// An .html page can be uploaded only after an xhtml copy exists, so it offers to
				// save first; other file types go straight to the server dialog.
				if(Path.GetExtension(SelectedNodePath).ToLower()==".html")
				{
					if(File.Exists(Path.Combine(Path.GetDirectoryName(SelectedNodePath),"xhtml",Path.GetFileName(SelectedNodePath))))
					{
						UploadDialogShow();
					}
					else
					{
						DialogResult dr=MsgBox.ShowQuestion("You Have To Save File, Before Uploading",MessageBoxButtons.YesNo);
						if(dr==DialogResult.Yes)
						{
							this.menuItem2_Click(this,e);
							UploadDialogShow();
						}
					}
				}
				else
				{
					UploadDialogShow();
				}
			}
			else
				MsgBox.ShowWarning("File Blocked, UnBlock to UpLoad !");
		}

		private void UploadDialogShow()
		{
			ServerInfo frm=new ServerInfo();
			frm.ShowDialog();
			// Any result other than Cancel goes on to the upload, provided Global.FtpStatus allows
			// it.
			if(frm.DialogResult!=DialogResult.Cancel)
			{
				if(Global.FtpStatus)
					PublishFile(SelectedNodePath);
				else
					MsgBox.ShowError("File cannot be Uploaded !");
			}
		}

		/// <summary>
		/// Image files, .png included, are sent without a block check. Other files are checked
		/// again and sent using SelectedNodePath rather than the file argument.
		/// </summary>
		private void PublishFile(string file)
		{
			bool isImage=false;

			try
			{
				if(Path.GetExtension(file).ToLower()==".gif" || Path.GetExtension(file).ToLower()==".jpg" || Path.GetExtension(file).ToLower()==".jpeg" || Path.GetExtension(file).ToLower()==".bmp" || Path.GetExtension(file).ToLower()==".png")
					isImage=true;
				if(!isImage)
				{
					if(!CheckBlocked(file))
					{
						Ftp ftp;
						// With Global.isIP the server name is parsed as an address; a malformed
						// one throws, and the outer catch reports it.
						if(Global.isIP)						
							ftp=new Ftp(IPAddress.Parse(Global.servername),Global.username,Global.pass,SrcType.FILE,SelectedNodePath);
						else						
							ftp=new Ftp(Global.servername,Global.username,Global.pass,SrcType.FILE,SelectedNodePath);
						if	(ftp.ShowDialog()==DialogResult.OK)
						{
							// An OK result can still be a user cancel, which Global.UpLoadCancel
							// tells apart.
							if(!Global.UpLoadCancel)
								MsgBox.ShowInformation("File Uploaded Successfully");
							else
								MsgBox.ShowInformation("Upload Cancelled");
						}
						else
							MsgBox.ShowInformation("Uploaded Failed !");
					}
					else
					{
						MsgBox.ShowError("File Blocked To Upload");
						return;
					}
				}
				else
				{
					Ftp ftp;
					if(Global.isIP)
						ftp=new Ftp(IPAddress.Parse(Global.servername),Global.username,Global.pass,SrcType.FILE,file);
					else
						ftp=new Ftp(Global.servername,Global.username,Global.pass,SrcType.FILE,file);
					if	(ftp.ShowDialog()==DialogResult.OK)
						MsgBox.ShowInformation("File Uploaded Successfully");
					else
						MsgBox.ShowInformation("Uploaded Failed !");
					return;
				}
			}
			catch(Exception ex)
			{
				MsgBox.ShowError(ex.Message);
			}
		}

		/// <summary>
		/// Replicate copies the selected page under a new name in the same folder. When the page
		/// has an info file, it also copies that into a new info folder named after the copy. No
		/// xhtml copy is made, so the duplicate has to be saved before upload.
		/// </summary>
		private void mnuCopy_Click(object sender, System.EventArgs e)
		{
			if(File.Exists(SelectedNodePath))
			{
				if(!CheckBlocked(SelectedNodePath))
				{
					string fullpath=SelectedNodePath;
					string path=Path.GetDirectoryName(SelectedNodePath);
					string filenamenoext=Path.GetFileNameWithoutExtension(SelectedNodePath);
					NewFile nf=new NewFile();
					nf.ShowDialog();
					// If the dialog is not OK or no name was given, nothing is copied.
					if(nf.DialogResult==DialogResult.OK && fileName!="")
					if(File.Exists(Path.Combine(path,fileName)))
						MsgBox.ShowWarning("File Already Exist !");
					else
					{
						string newfilenamenoext=Path.GetFileNameWithoutExtension(fileName);
						File.Copy(SelectedNodePath,Path.Combine(path,fileName));
						if(File.Exists(Path.Combine(path,"info",filenamenoext,filenamenoext+".txt")))
						{
							Directory.CreateDirectory(Path.Combine(path,"info",newfilenamenoext));
							File.Copy(Path.Combine(path,"info",filenamenoext,filenamenoext+".txt"),Path.Combine(path,"info",newfilenamenoext,newfilenamenoext+".txt"));
						}
						RefreshTree();
					}
				}
				else
					MsgBox.ShowError("File Blocked, UnBlock to Replicate !");
			}
			else
				MsgBox.ShowError("File Does Not Exist !");
		}

		public void ClearTree()
		{
			pnlTree.Controls.Clear();
			pnlTree.Refresh();
		}

		private void lblNewFolder_Click(object sender, System.EventArgs e)
		{
			// A folder can be added only once a project path is set.
			if(ProjectPath=="")
				MsgBox.ShowError("No Project Opened");
			else
				AddNewFolder_Click(this,e);		
		}

		private void FileManagerMenu_Popup(object sender, System.EventArgs e)
		{
		}

		private void pnlTree_Paint(object sender, PaintEventArgs e)
		{
		
		}

		private void AddTitle_Click(object sender, EventArgs e)
		{
			// The title dialog is opened only when an edited document exists, and it is seeded
			// with that document's current title through the MSHTML interface.
			if(Global.app.docEdit!=null)
			{
				EditPageTitle ept=new EditPageTitle();
				ept.SetOldTitle=((DispHTMLDocument)Global.app.docEdit).title;
				ept.ShowDialog();
			}
			else
				MsgBox.ShowInformation("No Page to Edit Title");
		}
	}
}
