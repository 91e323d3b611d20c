/*
 * Draws one row of a file tree as a WinForms control: an expand glyph, an icon, a name link and a
 * block toggle. Clicking the icon or glyph on a folder swaps its images, records the path in
 * ctrlFileManager.Collapsed and raises Collapse. Clicking the name writes the row into the static
 * ctrlFileManager.SelectedNodePath and SelectedNode, then raises Selected. The toggle on an .html
 * page rewrites a small text file under an "info" folder beside the page and switches the editor's
 * design mode and toolbar. Handlers for Collapse and Selected must be attached before the first
 * click, because both events are raised without a null check; if none are attached, the exception
 * reaches the catch and is shown as an error.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;

using mshtml;


namespace MobileSiteEditor
{
	/// <summary>
	/// The row is 162 by 24 pixels, with the glyph at x 0, the icon at 9, the link at 33 and the
	/// toggle at 145. The link and toggle are anchored to the right, so widening the row stretches
	/// the name and keeps the toggle at the right edge.
	/// </summary>
	public class flatnode : System.Windows.Forms.UserControl
    {
        #region Private properties
        private string _name;
		private string _path;
		private bool _blocked;
		private bool _IsFolder;
		private bool _isRoot;
        private bool _isEdited;
		private bool _open;
		private string _templateName;
		private string _templatePath;
		private int _number;

		private flatnode _parentNode;

		public flatnode[] _subNodes;
		private int _indentLevel;
		/// <summary>
		/// Holds the following row in a chain of nodes; it is read and written through Next.
		/// </summary>
		private flatnode _next;
        #endregion

        #region Delegates
        public delegate void CollapseHandler(object sender,TemplateArgs ta);
		public event CollapseHandler Collapse;

		public delegate void SelectHandler(object sender, TemplateArgs ta2);
		public event SelectHandler Selected;
        #endregion

        #region Controls
        private System.Windows.Forms.Label lblIcon;
		private System.Windows.Forms.LinkLabel linkName;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.Label btnEnable;
		public System.Windows.Forms.ImageList imageList2;
		private System.Windows.Forms.Label lblPlusMinus;

		// Required designer variable.
		private System.ComponentModel.IContainer components = null;
        #endregion
        public flatnode()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			_name = "";
			_path = "";
			_blocked = false;
			// Nodes built with this constructor start as folders, while the two-argument
			// constructor leaves IsFolder false.
			_IsFolder = true;
			_isRoot = false;
            _isEdited = false;
			_templateName = "";
			_templatePath = "";
			_parentNode = null;
			_indentLevel = 0;
			_next = null;
		}
		public flatnode(string Tname,string Tpath,bool Tblocked,bool Tisedited,bool Tisroot,bool Tisfolder,string Ttemplatename,string Ttemplatepath, flatnode Tparent,int Tindentlevel,flatnode Tnext )
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			this._name = Tname;
			this._path = Tpath;
			this._blocked = Tblocked;
			this._IsFolder = Tisfolder;
			this._isRoot=Tisroot;
            this._isEdited = Tisedited;
			this._templateName = Ttemplatename;
			this._templatePath=Ttemplatepath;
			this._parentNode = Tparent;
			this._indentLevel = Tindentlevel;
			this._next = Tnext;
		}
        /// <summary>
        /// Only the name and path are set here, so the other fields keep their language defaults:
        /// IsFolder is false and the template strings are null rather than empty.
        /// </summary>
        public flatnode( string Tname,string Tpath)
        {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			this._name = Tname;
			this._path = Tpath;
        }
        public static string TempName;
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(flatnode));
            this.lblIcon = new System.Windows.Forms.Label();
            this.linkName = new System.Windows.Forms.LinkLabel();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnEnable = new System.Windows.Forms.Label();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.lblPlusMinus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblIcon
            // 
            this.lblIcon.BackColor = System.Drawing.Color.Transparent;
            this.lblIcon.Image = ((System.Drawing.Image)(resources.GetObject("lblIcon.Image")));
            this.lblIcon.Location = new System.Drawing.Point(9, 0);
            this.lblIcon.Name = "lblIcon";
            this.lblIcon.Size = new System.Drawing.Size(24, 24);
            this.lblIcon.TabIndex = 12;
            this.lblIcon.Click += new System.EventHandler(this.lblIcon_Click);
            // 
            // linkName
            // 
            this.linkName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.linkName.BackColor = System.Drawing.Color.Transparent;
            this.linkName.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkName.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.linkName.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkName.LinkColor = System.Drawing.Color.Black;
            this.linkName.Location = new System.Drawing.Point(33, 5);
            this.linkName.Name = "linkName";
            this.linkName.Size = new System.Drawing.Size(111, 19);
            this.linkName.TabIndex = 9;
            this.linkName.TabStop = true;
            this.linkName.Text = "Page Name";
            this.linkName.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.linkName.Click += new System.EventHandler(this.linkName_Click);
            this.linkName.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkName_LinkClicked);
            this.linkName.DoubleClick += new System.EventHandler(this.linkName_DoubleClick);
            // 
            // imageList1
            // 
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // btnEnable
            // 
            this.btnEnable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEnable.BackColor = System.Drawing.Color.Transparent;
            this.btnEnable.ImageIndex = 0;
            this.btnEnable.ImageList = this.imageList2;
            this.btnEnable.Location = new System.Drawing.Point(145, 5);
            this.btnEnable.Name = "btnEnable";
            this.btnEnable.Size = new System.Drawing.Size(16, 16);
            this.btnEnable.TabIndex = 11;
            this.btnEnable.Click += new System.EventHandler(this.btnEnable_Click);
            // 
            // imageList2
            // 
            this.imageList2.ImageSize = new System.Drawing.Size(11, 11);
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // lblPlusMinus
            // 
            this.lblPlusMinus.BackColor = System.Drawing.Color.Transparent;
            this.lblPlusMinus.Location = new System.Drawing.Point(0, 0);
            this.lblPlusMinus.Name = "lblPlusMinus";
            this.lblPlusMinus.Size = new System.Drawing.Size(9, 24);
            this.lblPlusMinus.TabIndex = 13;
            this.lblPlusMinus.Click += new System.EventHandler(this.lblPlusMinus_Click);
            // 
            // flatnode
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lblPlusMinus);
            this.Controls.Add(this.lblIcon);
            this.Controls.Add(this.btnEnable);
            this.Controls.Add(this.linkName);
            this.Name = "flatnode";
            this.Size = new System.Drawing.Size(162, 24);
            this.Load += new System.EventHandler(this.flatnode_Load);
            this.ResumeLayout(false);

		}
		#endregion
		
		private void lostfocus(object sender,EventArgs e)
		{
			makelight() ;
		}

		/// <summary>
		/// The getter returns false whatever the toggle shows; the setter only shows or hides the
		/// toggle.
		/// </summary>
		public bool ShowBlocked
		{
			get{return false;}
			set
			{
				btnEnable.Visible = value;
			}
		}
		public void makedark()
		{			
			// Highlight colour for the selected row; makelight restores plain white.
			this.BackColor = Color.FromArgb(241,245,250);
		}
		public void makelight()
		{
			this.BackColor = Color.White;
		}
		private void linkLabel2_LinkClicked(System.Object sender,System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			SetSelected(this);
		}
		/// <summary>
		/// Highlights this row and stores the full path as the shared selection before raising
		/// Selected on temp, with this row as sender. GetFullPath resolves a relative path against
		/// the working directory and throws on an empty path, and that exception is shown through
		/// MsgBox.
		/// </summary>
		private void SetSelected(flatnode temp)
		{
            try
            {
                this.makedark();

                ctrlFileManager.SelectedNodePath = System.IO.Path.GetFullPath(this.Path);
                TemplateArgs t = new TemplateArgs(System.IO.Path.GetFullPath(this.Path), LayoutType.TEXT);
                ctrlFileManager.SelectedNode = this;
                temp.Selected(this, t);
            }
            catch (Exception ex)
            {
                MsgBox.ShowError(ex.Message);
            }

        }
		/// <summary>
		/// Changes the editor only for files: a blocked file turns design mode "Off", an unblocked
		/// one "On". Folders leave the mode unchanged.
		/// </summary>
		public void SetDesignMode(flatnode temp)
		{
			if(!temp.IsFolder)
			{
				if(temp.Blocked)
					Global.app.docEdit.designMode = "Off" ;
				else
					Global.app.docEdit.designMode = "On" ;
			}
		}
		public bool Open
		{
			get
			{
				return _open;
			}
			set
			{
				_open = value;
			}
		}
		private void handlecheckclick(object sender,EventArgs e)
		{
			this.makedark() ;
		}
		private void handlechecklostfocus(object sender,EventArgs e)
		{
			this.makelight();
		}
		public int IndentLevel
		{
			get
			{
				return _indentLevel;
			}
			set
			{
				_indentLevel = value;
			}
		}
		/// <summary>
		/// For a folder, an open row gets icon 0 and glyph 3 and its path is added to Collapsed; a
		/// closed row gets icon 1 and glyph 2 and its path is removed. Open is flipped before
		/// Collapse is raised, so the handler sees the new state. Clicks on files do nothing.
		/// </summary>
		private void lblIcon_Click(object sender, System.EventArgs e)
		{
            try
            {
                if (this.IsFolder)
                {
                    if (this.Open)
                    {
                        this.linkimage = imageList1.Images[0];
                        this.plusminusimage = imageList1.Images[3];
                        ctrlFileManager.Collapsed.Add(this.Path);
                        this.Open = false;
                        TemplateArgs t = new TemplateArgs(this.Path, LayoutType.TEXT);
                        this.Collapse(this, t);
                    }
                    else
                    {
                        this.linkimage = imageList1.Images[1];
                        this.plusminusimage = imageList1.Images[2];
                        ctrlFileManager.Collapsed.Remove(this.Path);
                        this.Open = true;
                        TemplateArgs t2 = new TemplateArgs(this.Path, LayoutType.TEXT);
                        this.Collapse(this, t2);
                    }
                }
            }
            catch (Exception ex)
            {
                MsgBox.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// The row is selected, and Selected raised, before blocking is toggled, so handlers see
        /// the file in its old state. For example, clicking a blocked "a.html" shows toggle image
        /// 0, writes "NO", clears _blocked, enables the toolbar and turns design mode "On".
        /// </summary>
        private void btnEnable_Click(object sender, System.EventArgs e)
		{
            this.makedark();

            try
            {
                // The extension is compared in lower case, so ".HTML" counts but ".htm" does not.
                // Any other file is selected and the user is told it cannot be blocked.
                if (System.IO.Path.GetExtension(this.Path).ToLower() == ".html")
                {                   
                    ctrlFileManager.SelectedNodePath = System.IO.Path.GetFullPath(this.Path);
                    TemplateArgs t = new TemplateArgs(System.IO.Path.GetFullPath(this.Path),LayoutType.TEXT);
                    ctrlFileManager.SelectedNode = this;
                    Selected(this, t);
                    if (this._blocked)
                    {
                        this.btnEnable.Image = imageList2.Images[0];
                        this.BlockFile("NO");
                        this._blocked = false;
                        Global.app.SetToolBarStatus(true);
                        Global.app.docEdit.designMode = "On";
                    }
                    else
                    {
                        this.btnEnable.Image = imageList2.Images[1];
                        this.BlockFile("YES");
                        Global.app.docEdit.designMode = "Off";
                        Global.app.SetToolBarStatus(false);
                        this._blocked = true;
                    }
                }
                else
                {
                    ctrlFileManager.SelectedNodePath = System.IO.Path.GetFullPath(this.Path);
                    TemplateArgs t = new TemplateArgs(System.IO.Path.GetFullPath(this.Path), LayoutType.TEXT);
                    ctrlFileManager.SelectedNode = this;
                    MsgBox.ShowInformation("Image File, Can't be Blocked");
                    Selected(this, t);
                }
            }
            catch (Exception ex)
            {
                MsgBox.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Works on ctrlFileManager.SelectedNodePath, which the caller sets just before, not on
        /// this.Path. For "C:\site\index.html" the file is "C:\site\info\index\index.txt". Nothing
        /// is written unless the folder "info\index" already exists.
        /// </summary>
        private void BlockFile(string status)
        {
            // Runs before any file work: a selected path that is not .html marks this node
            // blocked.
            if (System.IO.Path.GetExtension(ctrlFileManager.SelectedNodePath).ToLower() != ".html")
                _blocked = true;
            string BlockFileName;
            string ReadLineStatus = "";
            string ReadLineLayout = "TEXT";

            BlockFileName = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(ctrlFileManager.SelectedNodePath), "info", System.IO.Path.GetFileNameWithoutExtension(ctrlFileManager.SelectedNodePath), System.IO.Path.GetFileNameWithoutExtension(ctrlFileManager.SelectedNodePath) + ".txt");

            if (System.IO.Directory.Exists(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(ctrlFileManager.SelectedNodePath), "info", System.IO.Path.GetFileNameWithoutExtension(ctrlFileManager.SelectedNodePath))))
            {
                if (System.IO.File.Exists(BlockFileName))
                {
                    System.IO.StreamReader srreader1 = new System.IO.StreamReader(BlockFileName);
                    // The first line holds the layout and is carried over unchanged; if the file
                    // is missing, "TEXT" is written instead. If the file is empty, ReadLine yields
                    // null and an empty first line is written.
                    ReadLineLayout = srreader1.ReadLine();
                    ReadLineStatus = srreader1.ReadLine();
                    srreader1.Close();
                }


                // The second line is written as the status asked for, "YES" or "NO", whatever
                // was stored before.
                if (status == "YES")
                {
                    System.IO.StreamWriter srCreate;
                    // CreateText replaces the whole file, so only the layout line and the new
                    // status line remain.
                    srCreate = System.IO.File.CreateText(BlockFileName);
                    srCreate.AutoFlush = true;
                    srCreate.WriteLine(ReadLineLayout);
                    srCreate.WriteLine("YES");
                    srCreate.Close();
                }
                else
                {
                    System.IO.StreamWriter srCreate;
                    srCreate = System.IO.File.CreateText(BlockFileName);
                    srCreate.AutoFlush = true;
                    srCreate.WriteLine(ReadLineLayout);
                    srCreate.WriteLine("NO");

                    srCreate.Close();


                }
            }

        }
        public flatnode Next
        {
            get
            {
                return _next;
            }
            set
            {
                _next = value;
            }
        }
        public int Number
		{
			get
			{
				return _number;
			}
			set
			{
				_number = value;
			}
		}
		
		public string linktext
		{
			get
			{
				return this.linkName.Text;
			}
			set
			{
				this.linkName.Text = value ;
			}
		}
		public Image linkimage
		{
			get
			{
				return this.lblIcon.Image ;
			}
			set
			{
				this.lblIcon.Image = value ;
			}
		}
		public Image plusminusimage
		{
			get
			{
				return this.lblPlusMinus.Image ;
			}
			set
			{
				this.lblPlusMinus.Image = value ;
			}
		}
		
		public Image BlockImage
		{
			get
			{
				return this.btnEnable.Image ;
			}
			set
			{
				this.btnEnable.Image = value ;
			}
		}

		/// <summary>
		/// Always reports true; the setter discards the value.
		/// </summary>
		public bool selected
		{
			get
			{
				return true;
			}
			set
			{
			}
		}

		/// <summary>
		/// Reads the colour from the link, but the setter paints the link, the toggle and the row
		/// together, so all three stay the same.
		/// </summary>
		public Color backcolor
		{
			get
			{
				return this.linkName.BackColor ;
			}
			set
			{
				this.linkName.BackColor = value ;
				this.btnEnable .BackColor=value ;
				this.BackColor = value ;
			}
		}

		/// <summary>
		/// This name is separate from the text shown by linktext; setting one does not change the
		/// other.
		/// </summary>
		public string GetSetName
		{
			get {return _name;}
			set{_name = value;}
		}
		public string Path
		{
			get {return _path;}
			set{_path = value;}
		}
		public bool Blocked
		{
			get {return _blocked;}
			set{_blocked = value;}	
		}
		public bool IsFolder
		{
			get {return _IsFolder;}
			set{_IsFolder = value;}
		}
		public bool IsRoot
		{
			get {return _isRoot;}
			set{_isRoot = value;}
		}

		public bool IsEdited
		{
			get {return _isEdited;}
			set{_isEdited = value;}
		}





		/// <summary>
		/// Clicking the bare row stores the raw path, not the full path, and neither highlights the
		/// row nor raises Selected.
		/// </summary>
		protected override void OnClick(System.EventArgs e)
		{
			ctrlFileManager.SelectedNodePath = _path;
			base.OnClick (e);   
		}

		private void linkName_Click(object sender, System.EventArgs e)
		{
			ctrlFileManager.SelectedNodePath = _path ;
		}

		/// <summary>
		/// Only the left button selects. The raw path stored first is then replaced by its full
		/// form in SetSelected.
		/// </summary>
		private void linkName_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
            if (e.Button != MouseButtons.Left) return;
            try
            {
                ctrlFileManager.SelectedNodePath = _path;
                this.SetSelected(this);

            }
            catch (Exception ex)
            {
                MsgBox.ShowError(ex.Message);
            }
        }

		/// <summary>
		/// Uses the shared SelectedNodePath, which the click on this link has just set to this
		/// row's path. Only .gif, .jpeg, .jpg and .png files are opened; other files do nothing.
		/// </summary>
		private void linkName_DoubleClick(object sender, System.EventArgs e)
		{
            string ImageExtension = System.IO.Path.GetExtension(ctrlFileManager.SelectedNodePath);
            ImageExtension = ImageExtension.ToLower();
            try
            {
                if (ImageExtension == ".gif" || ImageExtension == ".jpeg" || ImageExtension == ".jpg" || ImageExtension == ".png")
                {
                    Process MyProcess = new Process();
                    MyProcess.StartInfo.FileName = ctrlFileManager.SelectedNodePath;
                    // Off Windows the desktop's default viewer is reached through xdg-open.
                    if (Environment.OSVersion.Platform == PlatformID.Unix)
                    {
                        // The path is wrapped in quotes so that a path with spaces reaches
                        // xdg-open as one argument.
                        MyProcess.StartInfo.FileName = "xdg-open";
                        MyProcess.StartInfo.Arguments = "\"" + ctrlFileManager.SelectedNodePath + "\"";
                        MyProcess.StartInfo.UseShellExecute = false;
                    }
                    MyProcess.Start();
                }
            }
            catch (Exception ex)
            {
                MsgBox.ShowError(ex.Message);
            }
		}

		private void flatnode_Load(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// A click on the glyph behaves exactly like a click on the icon.
		/// </summary>
		private void lblPlusMinus_Click(object sender, System.EventArgs e)
		{
			lblIcon_Click(this,e);
		}
	}
}
