/*
 * Borderless modal dialog that uploads either a whole project folder tree or a single file to an
 * FTP server with the EnterpriseDT FTPClient. Loading the form starts a one-shot timer. Its tick
 * connects, logs in and runs the whole transfer on the UI thread, calling Application.DoEvents so
 * that Cancel clicks are handled through the shared Global.UpLoadCancel flag. For a project,
 * createRemoteDirs first mirrors the folder tree remotely, CreateBinAndFill sends two bin files,
 * and uploadProject then sends files from "xhtml" folders and media files from other folders.
 * GetUploadSize uses the same selection to total the bytes that uploadProject uses as the progress
 * maximum. The outcome is returned through DialogResult as OK, Cancel or Abort.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using EnterpriseDT.Net.Ftp;
using MobileSiteEditor.Controls;
using System.Drawing.Drawing2D;
using System.Net;

namespace MobileSiteEditor
{
	/// <summary>
	/// The dialog that uploads a page or the whole site over FTP and shows the progress.
	/// </summary>
	public class Ftp : System.Windows.Forms.Form
	{
		/// <summary>
		/// Window message and hit-test codes that WndProc uses to let the borderless form be
		/// dragged by its client area.
		/// </summary>
		private const int WM_NCHITTEST = 0x84;  
		private const int HTCAPTION = 2;
		private const int HTCLIENT = 1;
		/// <summary>
		/// The matching constructor sets only one of m_host and m_ip; timer_Tick picks between them
		/// from Global.isIP, not from which one is set.
		/// </summary>
		private string m_host;
        private System.Net.IPAddress m_ip;
		private string m_user;
		private string m_password;
        private SrcType m_srcType;
		/// <summary>
		/// Project root folder when m_srcType is PROJECT, or one file's path when it is FILE;
		/// remote paths are cut from it.
		/// </summary>
		private string m_src;
        /// <summary>
        /// Bytes selected by GetUploadSize, used by uploadProject as the progress maximum; m_size
        /// counts the bytes already sent.
        /// </summary>
        public long m_UploadSize = 0;
        public int m_size = 0;
        /// <summary>
        /// Static, so shared by every Ftp instance: RemoteDirSize is the byte total built by
        /// GetRemoteDirSize, and countLevel tells createRemoteDirs whether it is at the project
        /// root (0) or below it.
        /// </summary>
        public static long  RemoteDirSize = 0;
        public static int countLevel = 0;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Timer timer;
		private MobileSiteEditor.Controls.XpProgressBar progressBar1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button btnAbort;


		 /// <summary>
		 /// Reporting a client-area hit as a caption hit makes Windows drag the window, since the
		 /// form has no border or title bar; base.WndProc must run first so m.Result holds the real
		 /// hit-test code.
		 /// </summary>
		 protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_NCHITTEST)
                 if(m.Result.ToInt32() == HTCLIENT)
                      m.Result = new IntPtr(HTCAPTION);
        }


		public Ftp()
		{
			InitializeComponent();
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Ftp));
			this.label1 = new System.Windows.Forms.Label();
			this.timer = new System.Windows.Forms.Timer(this.components);
			this.progressBar1 = new MobileSiteEditor.Controls.XpProgressBar();
			this.btnAbort = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Image = ((System.Drawing.Image)(resources.GetObject("label1.Image")));
			this.label1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label1.Location = new System.Drawing.Point(16, 21);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(272, 32);
			this.label1.TabIndex = 0;
			this.label1.Text = "Uploading,  Please Wait . . . . . . . . . .";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// timer
			// 
			this.timer.Interval = 500;
			this.timer.Tick += new System.EventHandler(this.timer_Tick);
			// 
			// progressBar1
			// 
			this.progressBar1.ColorBackGround = System.Drawing.Color.White;
			this.progressBar1.ColorBarBorder = System.Drawing.Color.NavajoWhite;
			this.progressBar1.ColorBarCenter = System.Drawing.Color.DarkOrange;
            this.progressBar1.ColorText = System.Drawing.Color.Black;
			this.progressBar1.GradientStyle = MobileSiteEditor.Controls.GradientMode.Horizontal;
			this.progressBar1.Location = new System.Drawing.Point(16, 56);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Position = 0;
			this.progressBar1.PositionMax = 100;
			this.progressBar1.PositionMin = 0;
			this.progressBar1.Size = new System.Drawing.Size(228, 24);
			this.progressBar1.SteepDistance = ((System.Byte)(0));
			this.progressBar1.TabIndex = 1;
			// 
			// btnAbort
			// 
			this.btnAbort.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnAbort.Location = new System.Drawing.Point(248, 56);
			this.btnAbort.Name = "btnAbort";
			this.btnAbort.Size = new System.Drawing.Size(104, 24);
			this.btnAbort.TabIndex = 2;
			this.btnAbort.Text = "Cancel";
			this.btnAbort.Click += new System.EventHandler(this.btnAbort_Click);
			// 
			// Ftp
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(241)), ((System.Byte)(240)), ((System.Byte)(237)));
			this.ClientSize = new System.Drawing.Size(368, 104);
			this.ControlBox = false;
			this.Controls.Add(this.btnAbort);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "Ftp";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "BusyUploading";
			this.Load += new System.EventHandler(this.Ftp_Load);
			this.ResumeLayout(false);
		}
		#endregion

#region Rounded border
        /// <summary>
        /// Clips painting to the form's rectangle with corners rounded by 10-pixel arcs, built
        /// clockwise from the top-left, so the borderless form looks rounded.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {

            Graphics g = e.Graphics;

            g.SmoothingMode = SmoothingMode.Default;
            System.Drawing.Drawing2D.GraphicsPath RoundedRect = 
                            new System.Drawing.Drawing2D.GraphicsPath();
            int xPos=0;
            int yPos=0;
            int dWidth=this.Width;
            int dHeight=this.Height;
            int arcSize=10;

            RectangleF Rec = new RectangleF(xPos, yPos, 
                                    dWidth, dHeight);
            RectangleF Arc = new RectangleF(Rec.Location, 
                                     new SizeF(arcSize, arcSize));

            RoundedRect.AddArc(Arc, 180, 90);
            RoundedRect.AddLine(xPos+arcSize/2, 
                                                yPos, xPos+dWidth - arcSize/2, yPos);

            Arc.X = Rec.Right - arcSize;
            RoundedRect.AddArc(Arc, 270, 90);
            RoundedRect.AddLine(xPos+dWidth, 
                            yPos+arcSize/2, xPos+dWidth, yPos+dHeight - arcSize/2);

            Arc.Y = Rec.Bottom - arcSize;
            RoundedRect.AddArc(Arc, 0, 90);
            RoundedRect.AddLine(xPos+arcSize/2, yPos+dHeight, xPos+dWidth - arcSize/2, yPos+dHeight);

            Arc.X = Rec.Left;
            RoundedRect.AddArc(Arc, 90, 90);
            RoundedRect.AddLine(xPos, 
                                 yPos+arcSize/2, xPos, yPos+dHeight - arcSize/2);

            g.SetClip(RoundedRect, CombineMode.Replace);
            RoundedRect.Dispose();
            base.OnPaint(e);
        }
#endregion

 
        /// <summary>
        /// Byte total gathered by GetUploadSize; it stays 0 until that method runs.
        /// </summary>
        public long TotalSize
        {
			get { return m_UploadSize; }
		}


		/// <summary>
		/// Starting the timer from Load lets the form appear before the blocking upload begins in
		/// timer_Tick 500 ms later.
		/// </summary>
		private void Ftp_Load(object sender, EventArgs e)
		{
			timer.Enabled = true;
		}//Ftp_Load

        /// <summary>
        /// Stores the server, credentials and source for timer_Tick; the parameterless constructor
        /// leaves them null.
        /// </summary>
        public Ftp(string host, string user, string pwd, SrcType srcType, string src)
        {
            m_host = host;
            m_user = user;
            m_password = pwd;
            m_srcType = srcType;
            m_src = src;
            InitializeComponent();
        }

        /// <summary>
        /// Same as the host-name constructor but stores an IP address, used when Global.isIP is
        /// true.
        /// </summary>
        public Ftp(System.Net.IPAddress ip, string user, string pwd, SrcType srcType, string src)
        {
            m_ip = ip;
            m_user = user;
            m_password = pwd;
            m_srcType = srcType;
            m_src = src;
            InitializeComponent();
        }
    

		/// <summary>
		/// Depth-first: subfolders other than "info" are uploaded before this folder's files. Any
		/// exception is shown, cancels and closes the dialog and returns false, which ends the
		/// whole walk. After Cancel is clicked no further file is sent, and true is returned.
		/// </summary>
		public bool uploadProject(FTPClient ftp, string prjDir)
		{
			try
			{
				string name;
				string[] dsArr = System.IO.Directory.GetDirectories(prjDir);
				foreach(string ds in dsArr)
				{
					// Takes the last path segment, so a folder such as C:\Sites\MySite\info is
					// never uploaded.
					name = ds.Substring(ds.LastIndexOf(Path.DirectorySeparatorChar)+1);
                    if (name != "info")
                        if (!uploadProject(ftp, ds))
                            return false;
				}
				name = prjDir.Substring(prjDir.LastIndexOf(Path.DirectorySeparatorChar)+1);
                if (name == "xhtml")
                {
                      string[] filesxml = System.IO.Directory.GetFiles(prjDir);
                      foreach (string fileName in filesxml)
                   {
                       // With m_src C:\Sites\MySite and file C:\Sites\MySite\pages\xhtml\a.htm,
                       // the cut starts at the separator before MySite, giving
                       // \MySite\pages\xhtml\a.htm. The next line drops everything from \xhtml,
                       // giving \MySite\pages, so xhtml files land in their parent's remote
                       // folder.
                       string ftppath = fileName.Substring(m_src.LastIndexOf(Path.DirectorySeparatorChar));
                       ftppath = ftppath.Substring(0, ftppath.LastIndexOf(Path.DirectorySeparatorChar + "xhtml"));
                       // Replace swaps the first segment, the project name, for the server folder:
                       // \MySite\pages becomes \srv\pages. One more separator is then prepended.
                       if (Global.serverPath != "")
                           ftppath = Replace(ftppath, Global.serverPath);
                       ftppath = Path.DirectorySeparatorChar + ftppath;

                       // DoEvents lets a pending Cancel click run btnAbort_Click before the flag
                       // is read; returning true stops the walk without taking the error path.
                       Application.DoEvents();
                       if (Global.UpLoadCancel)
                           return true;
                       ftp.ChDir(ftppath);
                       // Files for which CheckBlockedUpload returns true are skipped, as
                       // GetUploadSize also leaves them out of the total.
                       if (!Global.app.CheckBlockedUpload(fileName))
                       {
                               Application.DoEvents();
                               if (Global.UpLoadCancel)
                                   return true;
                               ftp.Put(fileName, Path.GetFileName(fileName));
                               progressBar1.PositionMax = (int)m_UploadSize;
                               FileInfo file = new FileInfo(fileName);
                               // The bar advances by bytes sent: with a total of 100,000, files of
                               // 40,000 and 60,000 bytes put it at 40,000 and then at its maximum.
                               m_size += (int)file.Length;
                               progressBar1.Position = m_size;
                               this.Refresh();
                       }
                   }
                }
                else
                {

                    string[] filesxml = System.IO.Directory.GetFiles(prjDir);
                    foreach (string fileName in filesxml)
                    {
                        // Only the extension of this cut is used, and it equals fileName's
                        // extension.
                        string path = fileName.Substring(ctrlFileManager.ProjectPath.LastIndexOf(Path.DirectorySeparatorChar) + 1);
                        string ext = System.IO.Path.GetExtension(path).ToLower();
                        // Outside xhtml folders only these media types are sent. GetUploadSize and
                        // uploadFile use the same list, and all three must stay in step for the
                        // progress total to match.
                        if (ext == ".jpg" || ext == ".gif" || ext == ".jpeg" || ext == ".png" || ext == ".bmp" || ext == ".mp3" || ext == ".mpeg" || ext == ".mpg" || ext == ".wmv" || ext == ".avi" || ext == ".rmi" || ext == ".wav" || ext == ".swf" || ext == ".mpeg4" || ext == ".3gp" || ext == ".m4a" || ext == ".m4v" || ext == ".mp4" || ext == ".mov")
                        {
                            string ftppath = fileName.Substring(m_src.LastIndexOf(Path.DirectorySeparatorChar));
                            // Media files keep their own folder: \MySite\images\b.png gives
                            // \MySite\images.
                            ftppath = ftppath.Substring(0, ftppath.LastIndexOf(Path.DirectorySeparatorChar));
                            if (Global.serverPath != "")
                                ftppath = Replace(ftppath, Global.serverPath);
                            ftppath = Path.DirectorySeparatorChar + ftppath;
                            ftp.ChDir(ftppath);

                            Application.DoEvents();
                            if (Global.UpLoadCancel)
                                return true;
                            ftp.Put(fileName, Path.GetFileName(fileName));
                            progressBar1.PositionMax = (int)m_UploadSize;
                            FileInfo file = new FileInfo(fileName);
                            m_size += (int)file.Length;
                            progressBar1.Position = m_size;
                        }
                    }
                }
				return true;
			}
			catch(Exception exp)
			{
                // Shows the error and closes with Cancel; the false result makes every recursive
                // caller return false at once.
                MsgBox.ShowInformation(exp.Message);
				progressBar1.Position = m_size;
                this.DialogResult = DialogResult.Cancel;
				this.Close();
				return false;
			}
		}//uploadProject

		public bool uploadFile(FTPClient ftp, string srcFile)
		{
			string prjDir = ctrlFileManager.ProjectPath;
			string ftppath = srcFile.Substring(prjDir.LastIndexOf(Path.DirectorySeparatorChar));

			if( Global.serverPath != "")
				ftppath = Replace(ftppath, Global.serverPath);
           
			string ext = System.IO.Path.GetExtension(srcFile).ToLower();
            if (ext == ".gif" || ext == ".jpg" || ext == ".jpeg" || ext == ".png" || ext == ".bmp" || ext == ".mp3" || ext == ".mpeg" || ext == ".mpg" || ext == ".wmv" || ext == ".avi" || ext == ".rmi" || ext == ".wav" || ext == ".swf" || ext == ".mpeg4" || ext == ".3gp" || ext == ".m4a" || ext == ".m4v" || ext == ".mp4" || ext == ".mov")
                ftppath = ftppath.Substring(0, ftppath.LastIndexOf(Path.DirectorySeparatorChar));
            else
            {
                // Blocked pages are skipped and still count as success. For other non-media files,
                // the copy in the sibling xhtml folder is sent under the same name: pages\a.htm
                // becomes pages\xhtml\a.htm.
                if (Global.app.CheckBlockedUpload(srcFile))
                    return true;
                ftppath = ftppath.Substring(0, ftppath.LastIndexOf(Path.DirectorySeparatorChar));
                srcFile = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(srcFile), "xhtml", System.IO.Path.GetFileName(srcFile));
            }
			// This ChDir is outside the try, so a missing remote folder throws to timer_Tick,
			// which ends with Abort instead of Cancel.
			ftp.ChDir(ftppath);
			try
			{
				ftp.Put(srcFile, Path.GetFileName(srcFile));
				FileInfo fi = new FileInfo(srcFile);
				// With one file the bar jumps from empty to full; Global.UpLoadCancel is not
				// checked here.
				progressBar1.PositionMax = (int)fi.Length;
				progressBar1.Position = (int)fi.Length;
                return true;
			}
			catch(Exception exp)
			{
                MsgBox.ShowInformation(exp.Message);
                this.DialogResult = DialogResult.Cancel;
				this.Close();
				return false;
			}//end catch
		}//uploadFile




		/// <summary>
		/// Adds the bytes of the files uploadProject would send (non-blocked files in xhtml folders
		/// and media files elsewhere, skipping info folders) without resetting m_UploadSize, so
		/// calling it twice doubles the total.
		/// </summary>
		public void  GetUploadSize(string dir)
		{
			string name;
			string[] dsArr = System.IO.Directory.GetDirectories(dir);
			foreach (string ds in dsArr)
			{
				name = ds.Substring(ds.LastIndexOf(Path.DirectorySeparatorChar) + 1);
                if (name != "info")
                    GetUploadSize(ds);
			}

			name = dir.Substring(dir.LastIndexOf(Path.DirectorySeparatorChar) + 1);
            if (name == "xhtml")
            {
			    string[] filesxml = System.IO.Directory.GetFiles(dir);
			    foreach(string fileName in filesxml)
                {
                    if (!Global.app.CheckBlockedUpload(fileName))
                    {
                        FileInfo file = new FileInfo(fileName);
                        m_UploadSize += file.Length;
                    }
			    }
            }
            else
            {
                string[] filesxml = System.IO.Directory.GetFiles(dir);
                foreach (string fileName in filesxml)
                {
                    string path = fileName.Substring(ctrlFileManager.ProjectPath.LastIndexOf(Path.DirectorySeparatorChar) + 1);
                    string ext = System.IO.Path.GetExtension(path).ToLower();
                    if (ext == ".jpg" || ext == ".gif" || ext == ".jpeg" || ext == ".png" || ext == ".bmp" || ext == ".mp3" || ext == ".mpeg" || ext == ".mpg" || ext == ".wmv" || ext == ".avi" || ext == ".rmi" || ext == ".wav" || ext == ".3gp" || ext == ".swf" || ext == ".mpeg4" || ext == ".m4a" || ext == ".m4v" || ext == ".mp4" || ext == ".mov")
                    {
                        FileInfo file = new FileInfo(fileName);
                        m_UploadSize += file.Length;
                    }
                }
            }
		}
        
        /// <summary>
        /// Lists the folder under \www on the server, adds each file's size to the static
        /// RemoteDirSize and recurses into subfolders; the caller resets RemoteDirSize to 0 first,
        /// as timer_Tick does.
        /// </summary>
        public  void GetRemoteDirSize(string dir, FTPClient ftp)
        {
            FTPFile[] remoteFileList = ftp.DirDetails(Path.DirectorySeparatorChar + "www" + Path.DirectorySeparatorChar + dir);
            foreach (FTPFile remoteFile in remoteFileList)
            {
                if (remoteFile.Dir)
                    GetRemoteDirSize(Path.DirectorySeparatorChar + dir + Path.DirectorySeparatorChar + remoteFile.Name, ftp);
                else
                    RemoteDirSize = RemoteDirSize + remoteFile.Size;
            }
        }


		private void timer_Tick(object sender, EventArgs e)
		{
			// Disabling the timer first makes the upload run once; otherwise the DoEvents calls
			// inside it would let later ticks start a second upload inside this one.
			timer.Enabled = false;
			bool uploaded = true;
			try
			{
				FTPClient ftp; 
                if (Global.isIP)
                    ftp = new FTPClient(m_ip);  
                else
				    ftp = new FTPClient(m_host);
				ftp.Login(m_user, m_password);
                // Passive mode and binary transfer are set after login and before any transfer, so
                // media and dll files are sent byte for byte.
                ftp.ConnectMode = FTPConnectMode.PASV;
                ftp.TransferType = FTPTransferType.BINARY;

				if(m_srcType == SrcType.PROJECT)
				{
                    Application.DoEvents();
					// The remote folders must exist before uploadProject changes into them, so
					// createRemoteDirs runs first.
					createRemoteDirs(ftp, m_src);

                    if (CreateBinAndFill(ftp, Path.Combine(ctrlFileManager.ProjectPath, "bin")))
                    {
                        Application.DoEvents();
                        if (Global.IsTeldevoClient)
                        {
                            RemoteDirSize = 0;
                            GetRemoteDirSize("", ftp);
                            // Integer division gives whole mebibytes: 12,000,000 bytes gives 11
                            // and is refused, while 10,485,759 gives 9 and is allowed. The check
                            // is on space already used under \www, not on the size of this upload.
                            long size = RemoteDirSize / 1024 / 1024;

                            if (size < 10)
                                uploaded = uploadProject(ftp, m_src);
                            else
                            {
                                MsgBox.ShowError("Can't Upload, No Space Left");
                                this.DialogResult = DialogResult.Cancel;
                                ftp.Quit();
                                return;
                            }
                        }
                        else
                            uploaded = uploadProject(ftp, m_src);
                    }
                    else
                    {
                        this.DialogResult = DialogResult.Cancel;
                        ftp.Quit();
                        
                        return;
                    }
				}
				else if(m_srcType == SrcType.FILE)
				{
					// For one file only its own folder chain is created, not the whole project
					// tree.
					createRemoteDir(ftp, Path.GetDirectoryName(m_src));
					uploaded = uploadFile(ftp, m_src);
				}
				// A failed upload has already set Cancel and closed the dialog.
				if (uploaded)
					this.DialogResult = DialogResult.OK;

				// A cancelled walk also returns true and so gets OK; only Global.UpLoadCancel
				// tells it apart from a finished upload.
				this.Close();
				ftp.Quit();
            }
			catch(Exception exp)
			{
                // Connection, login and folder errors end here with Abort, which is distinct from
                // the Cancel of a failed transfer.
                MsgBox.ShowError(exp.Message);
                this.DialogResult = DialogResult.Abort;
				this.Close();
			}//cacth


		}//timer_Tick

        
        private bool CreateBinAndFill(FTPClient ftp, string prj)
        {
            // Strips m_src's parent folder from the bin path: with m_src C:\Sites\MySite and prj
            // C:\Sites\MySite\bin this leaves \MySite\bin, and the next line leaves \MySite. The
            // length comes from m_src, so prj is expected to start with that same parent.
            string remoteDir = prj.Remove(0, m_src.Substring(0, m_src.LastIndexOf(Path.DirectorySeparatorChar)).Length);
            
            remoteDir = remoteDir.Substring(0, remoteDir.LastIndexOf(Path.DirectorySeparatorChar));
            // A non-blank server path replaces the whole remote folder, for example with \srv.
            if (Global.serverPath.Trim() != "")
                remoteDir = Path.DirectorySeparatorChar + Global.serverPath;
            try
            {
                Application.DoEvents();
                // A failed change of folder is only reported; the MkDir and Put calls below use
                // full remote paths.
                ftp.ChDir(Path.GetDirectoryName(remoteDir));
            }
            catch (Exception exp)
            {
                MsgBox.ShowError(exp.Message);
            }

            string dir;
            dir = prj.Substring(prj.LastIndexOf(Path.DirectorySeparatorChar) + 1);

            try
            {
                // A MkDir failure, for example when bin already exists, is ignored, as are
                // failures of the two Put calls.
                ftp.MkDir(Path.Combine(remoteDir, dir));
            }
            catch { }

                try
                {
                    // Copies both files from the local info\bin folder to the remote bin folder
                    // under the same names.
                    ftp.Put(Path.GetFullPath(Path.Combine(ctrlFileManager.ProjectPath, "info", "bin", "NewTest.dll")), Path.Combine(remoteDir, "bin", "NewTest.dll"));
                    ftp.Put(Path.GetFullPath(Path.Combine(ctrlFileManager.ProjectPath, "info", "bin", "NewTest.pdb")), Path.Combine(remoteDir, "bin", "NewTest.pdb"));
                }
                catch { }

            return true;
        }//CreateBinAndFill

		private bool createRemoteDirs(FTPClient ftp, string srcDir)
		{
            string remoteDir;

            // The project root maps to the server path, or to \ when none is set. A deeper folder
            // maps to its remote parent: C:\Sites\MySite\pages becomes \MySite\pages, then
            // \srv\pages after Replace, then \srv.
            if (srcDir == m_src)
                remoteDir = Path.DirectorySeparatorChar + Global.serverPath;
            else
            {
                remoteDir = srcDir.Remove(0, m_src.Substring(0, m_src.LastIndexOf(Path.DirectorySeparatorChar)).Length);
                if (Global.serverPath != "")
                    remoteDir = Replace(remoteDir, Global.serverPath);
                remoteDir = remoteDir.Substring(0, remoteDir.LastIndexOf(Path.DirectorySeparatorChar));
            }

                Application.DoEvents();
                // This ChDir is outside the try, so a missing parent folder throws to timer_Tick.
                ftp.ChDir(remoteDir);
			string dir = srcDir.Substring(srcDir.LastIndexOf(Path.DirectorySeparatorChar) + 1);

			try
			{
                // At the root (countLevel 0) nothing is created: with no server path the client
                // enters the project-named folder; otherwise the server path itself is the root.
                // Each deeper folder is created, and a failure such as an existing folder is
                // ignored.
                if (countLevel > 0)
                {
                    Application.DoEvents();
                    ftp.MkDir(dir);
                }
                else if (Global.serverPath == ""){
                    Application.DoEvents();
                    ftp.ChDir(dir);
                }
                countLevel++;
			}
            catch { }
			string[] dirsArr = System.IO.Directory.GetDirectories(srcDir);
			string name;
			foreach (string subDir in dirsArr)
			{
				name = subDir.Substring(subDir.LastIndexOf(Path.DirectorySeparatorChar) + 1);
                // info is never uploaded and xhtml files go to their parent's remote folder, so
                // neither folder gets a remote copy.
                if (name != "info" && name != "xhtml")
                {
                    createRemoteDirs(ftp, subDir);
                }
			}
			return true;
		}//createRemoteDirs
		
		
		// Replaces the first folder of a relative path
		private string Replace(string old, string with)
		{
			string[] parts = old.Split(new char[] {Path.DirectorySeparatorChar});
			parts[1] = with;
			string path = "";
			for(int i=0; i<parts.Length ;i++)
				path += parts[i] + Path.DirectorySeparatorChar;

			return path.Substring(0 ,path.LastIndexOf(Path.DirectorySeparatorChar));
		}

		private bool createRemoteDir(FTPClient ftp, string srcDir)
		{
            string prjDir = ctrlFileManager.ProjectPath;
			// With ProjectPath C:\Sites\MySite and srcDir C:\Sites\MySite\pages this leaves
			// \MySite\pages. Each segment is then created if needed and entered in turn, starting
			// from the current remote folder.
			string remoteDir = srcDir.Remove(0, prjDir.Substring(0, prjDir.LastIndexOf(Path.DirectorySeparatorChar)).Length); 
			if (Global.serverPath != "")
				remoteDir = Replace(remoteDir, Global.serverPath);
			string[] parts = remoteDir.Split(new char[]{Path.DirectorySeparatorChar});
			for(int i = 0; i< parts.Length ; i++)
			{if (parts[i] != "")
			{
			 try{	
				 // Creation errors, such as an existing folder, are ignored, but a failed ChDir
				 // throws to timer_Tick.
				 ftp.MkDir(parts[i]);}catch{}
               ftp.ChDir(parts[i]);
				 }
			    }
			return true;
		}//createRemoteDir





		/// <summary>
		/// A click can only be handled during a DoEvents call in uploadProject, so it takes effect
		/// between files; that method reads the flag right after each DoEvents.
		/// </summary>
		private void btnAbort_Click(object sender, System.EventArgs e)
		{
			btnAbort.Text = "Cancelling...";
			Global.UpLoadCancel = true;
			
			this.Close();
		}
	}//class 
}//namespace
