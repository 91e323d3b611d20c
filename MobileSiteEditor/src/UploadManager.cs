/*
 * Runs an FTP client window with a login panel and a two-pane view: a local folder on one side and
 * the current directory of a single FTP session on the other. The constructor creates the session
 * and routes its command, response and progress events to the trace list and the progress bar.
 * Transfers start from the Upload and Download labels or from drag and drop between the panes.
 * Each transfer hands Callback to the session, and Callback relists both panes after a success.
 * The local path box, the local ".." row's Tag and Environment.CurrentDirectory are all set to the
 * same folder by the local navigation code, because paths are rebuilt from them. Remote rows carry
 * FtpDirectory or FtpFile tags, and the handlers choose what to do by those types.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Net.Mail; 
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Drawing.Printing;

namespace MobileSiteEditor
{
    /// <summary>
    /// Inherits from GDIform, whose lblClose, lblCaption, lblDummy and lblDummy2 labels are placed
    /// in InitializeComponent, and lblClose is moved again on load and on every resize of the form.
    /// </summary>
    public class UploadManager : GDIform
    {
        /// <summary>
        /// Every remote action in this form goes through this session. FillListView lists its
        /// CurrentDirectory, and uploads, downloads, deletes and refreshes all act on that same
        /// directory.
        /// </summary>
        private KCommon.Net.FTP.Session ftpSession = null;

        /// <summary>
        /// Read afresh on each Connect_Click. The designer fills it with "anonymous".
        /// </summary>
        private System.Windows.Forms.TextBox textUser;
        /// <summary>
        /// Passed to Connect together with textUser. The designer masks it with '*'.
        /// </summary>
        private System.Windows.Forms.TextBox textPass;

        /// <summary>
        /// Copied into ftpSession.Server before each connect. The designer default is "localhost".
        /// </summary>
        private System.Windows.Forms.TextBox textServer;
        /// <summary>
        /// Gets one line per command sent and per reply received, through OnFtpCommand and
        /// OnFtpResponse.
        /// </summary>
        private System.Windows.Forms.ListBox listFTPTrace;
        private System.Windows.Forms.ImageList imageList1;
        
        /// <summary>
        /// Reset to 0 before each transfer starts, then moved by OnFileProgress.
        /// </summary>
        private MobileSiteEditor.Controls.XpProgressBar transferProgressBar;

        /// <summary>
        /// The login panel. A successful connect hides it, and a failed connect or Reconnect shows
        /// it again.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBoxConnect;

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// Holds both panes and their action icons. showBackPanel and hideBackPanel toggle it
        /// together with the trace list and the progress bar.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBoxUpload;
        /// <summary>
        /// The base folder for local file paths in upload, drop, delete and the click-to-navigate
        /// test. It is updated whenever the local pane moves to another folder.
        /// </summary>
        private System.Windows.Forms.TextBox textLocalPath;
        /// <summary>
        /// Set from the session's FullName after connecting and after remote navigation. Nothing in
        /// this form reads it back.
        /// </summary>
        private System.Windows.Forms.TextBox textRemotePath;
        /// <summary>
        /// MultiSelect is off, so SelectedItems[0] is the only selected row.
        /// </summary>
        private System.Windows.Forms.ListView listViewLocal;
        private System.Windows.Forms.ColumnHeader columnLocalName;
        private System.Windows.Forms.ColumnHeader columnLocalSize;
        /// <summary>
        /// FillListView rebuilds this list from scratch, and each row's Tag type decides what the
        /// action handlers do with it.
        /// </summary>
        private System.Windows.Forms.ListView listViewRemote;
        private System.Windows.Forms.ColumnHeader columnName;
        private System.Windows.Forms.ColumnHeader columnSize;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label Connect;
        private System.Windows.Forms.Label Disconnect;
        public System.Windows.Forms.Label DeleteRemote;
        public System.Windows.Forms.Label Rename;
        public System.Windows.Forms.Label Download;
        public System.Windows.Forms.Label Upload;
        public System.Windows.Forms.Label Abort;
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.Label Reconnect;

        Control source = null;
        MouseButtons mouseButton = new MouseButtons();
        private string sourceData;
        public Label lblRefreshRemote;
        public Label lblRefreshLocal;
        public Label DeleteLocal;
        /// <summary>
        /// Set by listViewLocal_Click on a row that is not a folder, and cleared after either drop.
        /// listViewLocal_MouseMove starts a drag only while it is true.
        /// </summary>
        bool localMouseDown = false;
        /// <summary>
        /// Gates listViewRemote_MouseMove. Both drop handlers reset it to false.
        /// </summary>
        bool remoteMouseDown = false;

        /// <summary>
        /// InitializeComponent must run first, because the lines after it use the controls and the
        /// list view it creates.
        /// </summary>
        public UploadManager()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // One session object lives for the whole form. The trace and progress events are wired
            // once here, so reconnecting does not add duplicate handlers.
            ftpSession = new KCommon.Net.FTP.Session();
            // Port 21 is the standard FTP control port.
            ftpSession.Port = 21;

            ftpSession.CommandSent += new KCommon.Net.FTP.FtpCommandEventHandler(OnFtpCommand);
            ftpSession.ResponseReceived += new KCommon.Net.FTP.FtpResponseEventHandler(OnFtpResponse);
            ftpSession.FileTransferProgress += new KCommon.Net.FTP.FtpFileEventHandler(OnFileProgress);

            // The local pane starts in the user's My Documents folder. The path text is set
            // separately and must match the listed folder, because uploads and local deletes build
            // paths from it.
            FillLocalListView(Path.Combine(Environment.GetEnvironmentVariable("USERPROFILE"), "My Documents"));

            // For example, a USERPROFILE of C:\Profile gives C:\Profile\My Documents, both for the
            // listing and for the text box.
            textLocalPath.Text = Path.Combine(Environment.GetEnvironmentVariable("USERPROFILE"), "My Documents");
        }

        /// <summary>
        /// Returns the first selected item's columns joined by commas, for example
        /// "index.htm,2048". It returns "" when nothing is selected, and the MouseMove handlers use
        /// that to skip the drag.
        /// </summary>
        public string GetItemText(System.Windows.Forms.ListView LVIEW)
        {
            // The selection count is checked first, so the enumerator below always has a first
            // item to read.
            int j = LVIEW.SelectedIndices.Count;
            if (j <= 0) return "";
           
            IEnumerator myEnum = LVIEW.SelectedItems.GetEnumerator();
            // The result of MoveNext is not checked, because the count test above ensures that one
            // selected item exists.
            myEnum.MoveNext();
            ListViewItem Item = (ListViewItem)myEnum.Current;
            string data = "";
            // Sub-item 0 is the item's own text. A local row "a.htm" of 512 bytes therefore builds
            // "a.htm,512," here, and the trim below turns it into "a.htm,512".
            for (int i = 0; i < Item.SubItems.Count; i++)
                data += Item.SubItems[i].Text + ",";

            // Drops the trailing comma added after the last sub-item. There is always at least one
            // sub-item, so the string is never empty here.
            data = data.Substring(0, data.Length-1); //remove last comma
            return data;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed objects are released only on an explicit dispose. A finalizer call skips
            // straight to the base class.
            if (disposing)
            {
                // Runs whether or not Disconnect was clicked, so closing the form also closes the
                // session.
                ftpSession.Close();
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UploadManager));
            this.listFTPTrace = new System.Windows.Forms.ListBox();
            this.textUser = new System.Windows.Forms.TextBox();
            this.textPass = new System.Windows.Forms.TextBox();
            this.textServer = new System.Windows.Forms.TextBox();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.transferProgressBar = new MobileSiteEditor.Controls.XpProgressBar();
            this.groupBoxConnect = new System.Windows.Forms.GroupBox();
            this.Disconnect = new System.Windows.Forms.Label();
            this.Connect = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBoxUpload = new System.Windows.Forms.GroupBox();
            this.DeleteLocal = new System.Windows.Forms.Label();
            this.lblRefreshRemote = new System.Windows.Forms.Label();
            this.lblRefreshLocal = new System.Windows.Forms.Label();
            this.Reconnect = new System.Windows.Forms.Label();
            this.Abort = new System.Windows.Forms.Label();
            this.Upload = new System.Windows.Forms.Label();
            this.Download = new System.Windows.Forms.Label();
            this.Rename = new System.Windows.Forms.Label();
            this.DeleteRemote = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.textLocalPath = new System.Windows.Forms.TextBox();
            this.textRemotePath = new System.Windows.Forms.TextBox();
            this.listViewLocal = new System.Windows.Forms.ListView();
            this.columnLocalName = new System.Windows.Forms.ColumnHeader();
            this.columnLocalSize = new System.Windows.Forms.ColumnHeader();
            this.listViewRemote = new System.Windows.Forms.ListView();
            this.columnName = new System.Windows.Forms.ColumnHeader();
            this.columnSize = new System.Windows.Forms.ColumnHeader();
            this.groupBoxConnect.SuspendLayout();
            this.groupBoxUpload.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblClose
            // 
            this.lblClose.Location = new System.Drawing.Point(179, 5);
            this.lblClose.Name = "lblClose";
            // 
            // lblCaption
            // 
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Size = new System.Drawing.Size(99, 17);
            this.lblCaption.Text = "Upload Manager";
            // 
            // lblDummy2
            // 
            this.lblDummy2.Location = new System.Drawing.Point(141, 387);
            this.lblDummy2.Name = "lblDummy2";
            // 
            // lblDummy
            // 
            this.lblDummy.Location = new System.Drawing.Point(66, 381);
            this.lblDummy.Name = "lblDummy";
            // 
            // listFTPTrace
            // 
            this.listFTPTrace.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listFTPTrace.Location = new System.Drawing.Point(7, 330);
            this.listFTPTrace.Name = "listFTPTrace";
            this.listFTPTrace.Size = new System.Drawing.Size(530, 67);
            this.listFTPTrace.TabIndex = 1;
            // 
            // textUser
            // 
            this.textUser.BackColor = System.Drawing.Color.Ivory;
            this.textUser.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textUser.Location = new System.Drawing.Point(147, 90);
            this.textUser.Name = "textUser";
            this.textUser.Size = new System.Drawing.Size(228, 20);
            this.textUser.TabIndex = 5;
            this.textUser.Text = "anonymous";
            // 
            // textPass
            // 
            this.textPass.BackColor = System.Drawing.Color.Ivory;
            this.textPass.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textPass.Location = new System.Drawing.Point(147, 144);
            this.textPass.Name = "textPass";
            this.textPass.PasswordChar = '*';
            this.textPass.Size = new System.Drawing.Size(228, 20);
            this.textPass.TabIndex = 6;
            this.textPass.Text = "";
            // 
            // textServer
            // 
            this.textServer.BackColor = System.Drawing.Color.Ivory;
            this.textServer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textServer.Location = new System.Drawing.Point(147, 36);
            this.textServer.Name = "textServer";
            this.textServer.Size = new System.Drawing.Size(228, 20);
            this.textServer.TabIndex = 7;
            this.textServer.Text = "localhost";
            // 
            // imageList1
            // 
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // transferProgressBar
            // 
            this.transferProgressBar.ColorBackGround = System.Drawing.Color.White;
            this.transferProgressBar.ColorBarBorder = System.Drawing.Color.Moccasin;
            this.transferProgressBar.ColorBarCenter = System.Drawing.Color.DarkOrange;
            this.transferProgressBar.ColorText = System.Drawing.Color.Black;
            this.transferProgressBar.Location = new System.Drawing.Point(9, 402);
            this.transferProgressBar.Name = "transferProgressBar";
            this.transferProgressBar.Position = 0;
            this.transferProgressBar.PositionMax = 100;
            this.transferProgressBar.PositionMin = 0;
            this.transferProgressBar.Size = new System.Drawing.Size(526, 21);
            this.transferProgressBar.TabIndex = 19;
            // 
            // groupBoxConnect
            // 
            this.groupBoxConnect.BackColor = System.Drawing.Color.Transparent;
            this.groupBoxConnect.Controls.Add(this.Disconnect);
            this.groupBoxConnect.Controls.Add(this.Connect);
            this.groupBoxConnect.Controls.Add(this.label4);
            this.groupBoxConnect.Controls.Add(this.label2);
            this.groupBoxConnect.Controls.Add(this.label1);
            this.groupBoxConnect.Controls.Add(this.textServer);
            this.groupBoxConnect.Controls.Add(this.textUser);
            this.groupBoxConnect.Controls.Add(this.textPass);
            this.groupBoxConnect.Location = new System.Drawing.Point(16, 42);
            this.groupBoxConnect.Name = "groupBoxConnect";
            this.groupBoxConnect.Size = new System.Drawing.Size(405, 238);
            this.groupBoxConnect.TabIndex = 33;
            this.groupBoxConnect.TabStop = false;
            this.groupBoxConnect.Text = "FTP Manager";
            // 
            // Disconnect
            // 
            this.Disconnect.BackColor = System.Drawing.Color.Transparent;
            this.Disconnect.Image = ((System.Drawing.Image)(resources.GetObject("Disconnect.Image")));
            this.Disconnect.Location = new System.Drawing.Point(300, 192);
            this.Disconnect.Name = "Disconnect";
            this.Disconnect.Size = new System.Drawing.Size(75, 23);
            this.Disconnect.TabIndex = 30;
            this.Disconnect.Text = "Disconnect";
            this.Disconnect.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.Disconnect.Click += new System.EventHandler(this.Disconnect_Click);
            this.Disconnect.MouseEnter += new System.EventHandler(this.MouseEntered);
            this.Disconnect.MouseLeave += new System.EventHandler(this.MouseLeft);
            // 
            // Connect
            // 
            this.Connect.BackColor = System.Drawing.Color.Transparent;
            this.Connect.Image = ((System.Drawing.Image)(resources.GetObject("Connect.Image")));
            this.Connect.Location = new System.Drawing.Point(147, 192);
            this.Connect.Name = "Connect";
            this.Connect.Size = new System.Drawing.Size(75, 23);
            this.Connect.TabIndex = 29;
            this.Connect.Text = "Connect";
            this.Connect.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.Connect.Click += new System.EventHandler(this.Connect_Click);
            this.Connect.MouseEnter += new System.EventHandler(this.MouseEntered);
            this.Connect.MouseLeave += new System.EventHandler(this.MouseLeft);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(18, 147);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(54, 16);
            this.label4.TabIndex = 9;
            this.label4.Text = "Password";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 93);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(61, 16);
            this.label2.TabIndex = 8;
            this.label2.Text = "User Name";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 36);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "IP Address";
            // 
            // groupBoxUpload
            // 
            this.groupBoxUpload.BackColor = System.Drawing.Color.Transparent;
            this.groupBoxUpload.Controls.Add(this.DeleteLocal);
            this.groupBoxUpload.Controls.Add(this.lblRefreshRemote);
            this.groupBoxUpload.Controls.Add(this.lblRefreshLocal);
            this.groupBoxUpload.Controls.Add(this.Reconnect);
            this.groupBoxUpload.Controls.Add(this.Abort);
            this.groupBoxUpload.Controls.Add(this.Upload);
            this.groupBoxUpload.Controls.Add(this.Download);
            this.groupBoxUpload.Controls.Add(this.Rename);
            this.groupBoxUpload.Controls.Add(this.DeleteRemote);
            this.groupBoxUpload.Controls.Add(this.label6);
            this.groupBoxUpload.Controls.Add(this.label5);
            this.groupBoxUpload.Controls.Add(this.textLocalPath);
            this.groupBoxUpload.Controls.Add(this.textRemotePath);
            this.groupBoxUpload.Controls.Add(this.listViewLocal);
            this.groupBoxUpload.Controls.Add(this.listViewRemote);
            this.groupBoxUpload.Location = new System.Drawing.Point(8, 36);
            this.groupBoxUpload.Name = "groupBoxUpload";
            this.groupBoxUpload.Size = new System.Drawing.Size(530, 288);
            this.groupBoxUpload.TabIndex = 34;
            this.groupBoxUpload.TabStop = false;
            this.groupBoxUpload.Text = "FTP Manager";
            this.groupBoxUpload.Enter += new System.EventHandler(this.groupBoxUpload_Enter);
            // 
            // DeleteLocal
            // 
            this.DeleteLocal.BackColor = System.Drawing.Color.Transparent;
            this.DeleteLocal.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DeleteLocal.Image = ((System.Drawing.Image)(resources.GetObject("DeleteLocal.Image")));
            this.DeleteLocal.Location = new System.Drawing.Point(238, 39);
            this.DeleteLocal.Name = "DeleteLocal";
            this.DeleteLocal.Size = new System.Drawing.Size(15, 15);
            this.DeleteLocal.TabIndex = 40;
            this.DeleteLocal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.DeleteLocal.Click += new System.EventHandler(this.DeleteLocal_Click);
            this.DeleteLocal.MouseHover += new System.EventHandler(this.MouseHoverHand);
            this.DeleteLocal.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MouseUpHandler);
            this.DeleteLocal.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDownHandler);
            // 
            // lblRefreshRemote
            // 
            this.lblRefreshRemote.BackColor = System.Drawing.Color.Transparent;
            this.lblRefreshRemote.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRefreshRemote.Image = ((System.Drawing.Image)(resources.GetObject("lblRefreshRemote.Image")));
            this.lblRefreshRemote.Location = new System.Drawing.Point(487, 39);
            this.lblRefreshRemote.Name = "lblRefreshRemote";
            this.lblRefreshRemote.Size = new System.Drawing.Size(15, 15);
            this.lblRefreshRemote.TabIndex = 39;
            this.lblRefreshRemote.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblRefreshRemote.Click += new System.EventHandler(this.lblRefreshRemote_Click);
            this.lblRefreshRemote.MouseHover += new System.EventHandler(this.MouseHoverHand);
            this.lblRefreshRemote.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MouseUpHandler);
            this.lblRefreshRemote.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDownHandler);
            // 
            // lblRefreshLocal
            // 
            this.lblRefreshLocal.BackColor = System.Drawing.Color.Transparent;
            this.lblRefreshLocal.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRefreshLocal.Image = ((System.Drawing.Image)(resources.GetObject("lblRefreshLocal.Image")));
            this.lblRefreshLocal.Location = new System.Drawing.Point(219, 39);
            this.lblRefreshLocal.Name = "lblRefreshLocal";
            this.lblRefreshLocal.Size = new System.Drawing.Size(15, 15);
            this.lblRefreshLocal.TabIndex = 38;
            this.lblRefreshLocal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblRefreshLocal.Click += new System.EventHandler(this.lblRefreshLocal_Click);
            this.lblRefreshLocal.MouseHover += new System.EventHandler(this.MouseHoverHand);
            this.lblRefreshLocal.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MouseUpHandler);
            this.lblRefreshLocal.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDownHandler);
            // 
            // Reconnect
            // 
            this.Reconnect.BackColor = System.Drawing.Color.Transparent;
            this.Reconnect.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Reconnect.Image = ((System.Drawing.Image)(resources.GetObject("Reconnect.Image")));
            this.Reconnect.Location = new System.Drawing.Point(367, 257);
            this.Reconnect.Name = "Reconnect";
            this.Reconnect.Size = new System.Drawing.Size(72, 23);
            this.Reconnect.TabIndex = 37;
            this.Reconnect.Text = "Reconnect";
            this.Reconnect.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.Reconnect.Click += new System.EventHandler(this.Reconnect_Click);
            this.Reconnect.MouseEnter += new System.EventHandler(this.MouseEntered);
            this.Reconnect.MouseLeave += new System.EventHandler(this.MouseLeft);
            // 
            // Abort
            // 
            this.Abort.BackColor = System.Drawing.Color.Transparent;
            this.Abort.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Abort.Image = ((System.Drawing.Image)(resources.GetObject("Abort.Image")));
            this.Abort.Location = new System.Drawing.Point(284, 257);
            this.Abort.Name = "Abort";
            this.Abort.Size = new System.Drawing.Size(72, 23);
            this.Abort.TabIndex = 36;
            this.Abort.Text = "Abort";
            this.Abort.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.Abort.Click += new System.EventHandler(this.Abort_Click);
            this.Abort.MouseEnter += new System.EventHandler(this.MouseEntered);
            this.Abort.MouseLeave += new System.EventHandler(this.MouseLeft);
            // 
            // Upload
            // 
            this.Upload.BackColor = System.Drawing.Color.Transparent;
            this.Upload.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Upload.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Upload.Image = ((System.Drawing.Image)(resources.GetObject("Upload.Image")));
            this.Upload.Location = new System.Drawing.Point(258, 128);
            this.Upload.Name = "Upload";
            this.Upload.Size = new System.Drawing.Size(21, 23);
            this.Upload.TabIndex = 35;
            this.Upload.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.Upload.Click += new System.EventHandler(this.Upload_Click);
            this.Upload.MouseHover += new System.EventHandler(this.MouseHoverHand);
            this.Upload.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MouseUpFixedSingle);
            this.Upload.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDownHandler);
            // 
            // Download
            // 
            this.Download.BackColor = System.Drawing.Color.Transparent;
            this.Download.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Download.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Download.Image = ((System.Drawing.Image)(resources.GetObject("Download.Image")));
            this.Download.Location = new System.Drawing.Point(258, 88);
            this.Download.Name = "Download";
            this.Download.Size = new System.Drawing.Size(21, 23);
            this.Download.TabIndex = 34;
            this.Download.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.Download.Click += new System.EventHandler(this.Download_Click);
            this.Download.MouseHover += new System.EventHandler(this.MouseHoverHand);
            this.Download.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MouseUpFixedSingle);
            this.Download.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDownHandler);
            // 
            // Rename
            // 
            this.Rename.BackColor = System.Drawing.Color.Transparent;
            this.Rename.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Rename.Image = ((System.Drawing.Image)(resources.GetObject("Rename.Image")));
            this.Rename.Location = new System.Drawing.Point(449, 257);
            this.Rename.Name = "Rename";
            this.Rename.Size = new System.Drawing.Size(75, 23);
            this.Rename.TabIndex = 33;
            this.Rename.Text = "Rename";
            this.Rename.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.Rename.Click += new System.EventHandler(this.Rename_Click);
            this.Rename.MouseEnter += new System.EventHandler(this.MouseEntered);
            this.Rename.MouseLeave += new System.EventHandler(this.MouseLeft);
            // 
            // DeleteRemote
            // 
            this.DeleteRemote.BackColor = System.Drawing.Color.Transparent;
            this.DeleteRemote.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DeleteRemote.Image = ((System.Drawing.Image)(resources.GetObject("DeleteRemote.Image")));
            this.DeleteRemote.Location = new System.Drawing.Point(507, 39);
            this.DeleteRemote.Name = "DeleteRemote";
            this.DeleteRemote.Size = new System.Drawing.Size(15, 15);
            this.DeleteRemote.TabIndex = 32;
            this.DeleteRemote.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.DeleteRemote.Click += new System.EventHandler(this.DeleteRemote_Click);
            this.DeleteRemote.MouseHover += new System.EventHandler(this.MouseHoverHand);
            this.DeleteRemote.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MouseUpHandler);
            this.DeleteRemote.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDownHandler);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(285, 20);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(69, 16);
            this.label6.TabIndex = 31;
            this.label6.Text = "Remote Site";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(9, 20);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(56, 16);
            this.label5.TabIndex = 30;
            this.label5.Text = "Local Site";
            // 
            // textLocalPath
            // 
            this.textLocalPath.BackColor = System.Drawing.Color.Ivory;
            this.textLocalPath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textLocalPath.Location = new System.Drawing.Point(7, 37);
            this.textLocalPath.Name = "textLocalPath";
            this.textLocalPath.Size = new System.Drawing.Size(209, 20);
            this.textLocalPath.TabIndex = 25;
            this.textLocalPath.Text = "";
            // 
            // textRemotePath
            // 
            this.textRemotePath.BackColor = System.Drawing.Color.Ivory;
            this.textRemotePath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textRemotePath.Location = new System.Drawing.Point(282, 37);
            this.textRemotePath.Name = "textRemotePath";
            this.textRemotePath.Size = new System.Drawing.Size(204, 20);
            this.textRemotePath.TabIndex = 24;
            this.textRemotePath.Text = "";
            // 
            // listViewLocal
            // 
            this.listViewLocal.AllowDrop = true;
            this.listViewLocal.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listViewLocal.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnLocalName,
            this.columnLocalSize});
            this.listViewLocal.Location = new System.Drawing.Point(7, 60);
            this.listViewLocal.MultiSelect = false;
            this.listViewLocal.Name = "listViewLocal";
            this.listViewLocal.Size = new System.Drawing.Size(248, 219);
            this.listViewLocal.SmallImageList = this.imageList1;
            this.listViewLocal.TabIndex = 23;
            this.listViewLocal.View = System.Windows.Forms.View.Details;
            this.listViewLocal.Click += new System.EventHandler(this.listViewLocal_Click);
            this.listViewLocal.DoubleClick += new System.EventHandler(this.listViewLocal_DoubleClick);
            this.listViewLocal.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listViewLocal_MouseUp);
            this.listViewLocal.MouseMove += new System.Windows.Forms.MouseEventHandler(this.listViewLocal_MouseMove);
            // 
            // columnLocalName
            // 
            this.columnLocalName.Text = "Name";
            this.columnLocalName.Width = 165;
            // 
            // columnLocalSize
            // 
            this.columnLocalSize.Text = "Size";
            this.columnLocalSize.Width = 92;
            // 
            // listViewRemote
            // 
            this.listViewRemote.AllowDrop = true;
            this.listViewRemote.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listViewRemote.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnName,
            this.columnSize});
            this.listViewRemote.Location = new System.Drawing.Point(282, 60);
            this.listViewRemote.MultiSelect = false;
            this.listViewRemote.Name = "listViewRemote";
            this.listViewRemote.Size = new System.Drawing.Size(240, 192);
            this.listViewRemote.SmallImageList = this.imageList1;
            this.listViewRemote.TabIndex = 22;
            this.listViewRemote.View = System.Windows.Forms.View.Details;
            this.listViewRemote.DoubleClick += new System.EventHandler(this.listViewRemote_DoubleClick);
            this.listViewRemote.DragDrop += new System.Windows.Forms.DragEventHandler(this.listViewRemote_DragDrop);
            this.listViewRemote.DragEnter += new System.Windows.Forms.DragEventHandler(this.listViewRemote_DragEnter);
            // 
            // columnName
            // 
            this.columnName.Text = "Name";
            this.columnName.Width = 175;
            // 
            // columnSize
            // 
            this.columnSize.Text = "Size";
            this.columnSize.Width = 109;
            // 
            // UploadManager
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.DimGray;
            this.ClientSize = new System.Drawing.Size(546, 435);
            this.Controls.Add(this.groupBoxUpload);
            this.Controls.Add(this.transferProgressBar);
            this.Controls.Add(this.listFTPTrace);
            this.Controls.Add(this.groupBoxConnect);
            this.MaximumSize = new System.Drawing.Size(546, 435);
            this.Name = "UploadManager";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Upload Manager";
            this.TransparencyKey = System.Drawing.Color.DimGray;
            this.Load += new System.EventHandler(this.UploadManager_Load);
            this.Controls.SetChildIndex(this.groupBoxConnect, 0);
            this.Controls.SetChildIndex(this.lblDummy, 0);
            this.Controls.SetChildIndex(this.lblDummy2, 0);
            this.Controls.SetChildIndex(this.listFTPTrace, 0);
            this.Controls.SetChildIndex(this.transferProgressBar, 0);
            this.Controls.SetChildIndex(this.lblClose, 0);
            this.Controls.SetChildIndex(this.lblCaption, 0);
            this.Controls.SetChildIndex(this.groupBoxUpload, 0);
            this.groupBoxConnect.ResumeLayout(false);
            this.groupBoxUpload.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main() 
        {
            // Runs the upload manager as its own application window.
            Application.Run(new UploadManager());
        }

        /// <summary>
        /// Expands the form and shows the transfer panel before connecting, so the trace list is
        /// already visible while the session's command and response events fill it. The trace is
        /// cleared first, so it only shows the current attempt.
        /// </summary>
        private void Connect_Click(object sender, System.EventArgs e)
        {
            // Expanding comes first because the collapsed height of 304 cannot show the trace
            // list, which starts at y=330.
            expandForm();
            showBackPanel();

            listFTPTrace.Items.Clear();
            try
            {
                // The server and credentials are read from the text boxes on every attempt, so a
                // Reconnect can use changed values.
                ftpSession.Server = textServer.Text;
                // With the designer defaults, this logs in as "anonymous" to "localhost" on port
                // 21.
                ftpSession.Connect(textUser.Text, textPass.Text);
                // FillListView reads ftpSession.CurrentDirectory, so it must run after Connect has
                // succeeded.
                FillListView();
                // The path box starts with the root directory's name. Remote navigation later
                // replaces it with CurrentDirectory.FullName.
                textRemotePath.Text = ftpSession.RootDirectory.FullName;
                // The login panel is hidden only after the connect and the first listing succeed.
                // Both catch blocks show it again.
                groupBoxConnect.Visible = false;
            }
            catch (KCommon.Net.FTP.FtpException ex)
            {
                // The exception text is shown first. The server's reply, if there is one, follows
                // in a second box.
                MsgBox.ShowError(ex.Message);
                groupBoxConnect.Visible = true;
                // This only shows the server's reply text when the exception carries one.
                if (ex.ResponseMessage != null) MsgBox.ShowError(ex.ResponseMessage);
                
            }
            catch (Exception ex)
            {
                // Any other failure shows the login panel again, then the message and the stack
                // trace in two separate boxes.
                groupBoxConnect.Visible = true;
                MsgBox.ShowError(ex.Message);
                MsgBox.ShowError(ex.StackTrace);
            }
        }


        /// <summary>
        /// Draws a one-pixel dark border inside each flat control. The -1 keeps the right and
        /// bottom edges inside the client area, because DrawRectangle covers width + 1 pixels.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // The base paint runs first, and the borders below are then drawn on each child
            // control's own surface.
            base.OnPaint(e);


            Graphics g;

            // CreateGraphics returns a Graphics for the child control, so the border lands on the
            // text box rather than on the form. Each Graphics is disposed right after it is used.
            g = textServer.CreateGraphics();
            // For the 228 by 20 server box, this draws from (0,0) to (227,19).
            g.DrawRectangle(Pens.DarkGray, 0, 0, textServer.Width - 1, textServer.Height - 1);
            g.Dispose();

            g = textUser.CreateGraphics();
            g.DrawRectangle(Pens.DarkGray, 0, 0, textUser.Width - 1, textUser.Height - 1);
            g.Dispose();

            g = textPass.CreateGraphics();
            g.DrawRectangle(Pens.DarkGray, 0, 0, textPass.Width - 1, textPass.Height - 1);
            g.Dispose();

            g = textLocalPath.CreateGraphics();
            g.DrawRectangle(Pens.DarkGray, 0, 0, textLocalPath.Width - 1, textLocalPath.Height - 1);
            g.Dispose();


            g = textRemotePath.CreateGraphics();
            g.DrawRectangle(Pens.DarkGray, 0, 0, textRemotePath.Width - 1, textRemotePath.Height - 1);
            g.Dispose();

            // The progress bar gets the same border. At 526 by 21 it runs from (0,0) to (525,20).
            g = transferProgressBar.CreateGraphics();
            g.DrawRectangle(Pens.DarkGray, 0, 0, transferProgressBar.Width - 1, transferProgressBar.Height - 1);
            g.Dispose();
           



        }


        private void OnFtpCommand(object sender, KCommon.Net.FTP.FtpCommandEventArgs args)
        {
            // BeginUpdate and EndUpdate group the add and the selection into one redraw of the
            // trace list.
            listFTPTrace.BeginUpdate();
            listFTPTrace.Items.Add(args.CommandString);
            // Selecting the last line keeps the newest command or reply scrolled into view.
            listFTPTrace.SelectedIndex = listFTPTrace.Items.Count - 1;
            listFTPTrace.EndUpdate();
        }

        /// <summary>
        /// Works like OnFtpCommand but for server replies, so commands and replies appear in the
        /// order their events arrive.
        /// </summary>
        private void OnFtpResponse(object sender, KCommon.Net.FTP.FtpResponseEventArgs args)
        {
            listFTPTrace.BeginUpdate();
            listFTPTrace.Items.Add(args.ResponseString);
            listFTPTrace.SelectedIndex = listFTPTrace.Items.Count - 1;
            listFTPTrace.EndUpdate();
        }

        private void OnFileProgress(object sender, KCommon.Net.FTP.IFtpFileTransferArgs args)
        {
            // TransferedPercentage goes straight into Position, so it must stay in 0 to 100, the
            // PositionMin and PositionMax set in the designer.
            transferProgressBar.Position = args.TransferedPercentage;
        }

        /// <summary>
        /// Closes the session and does nothing else. The panels and lists stay as they are.
        /// </summary>
        private void Disconnect_Click(object sender, System.EventArgs e)
        {
            ftpSession.Close();
        }

        /// <summary>
        /// Rebuilds the local pane for one folder: first the ".." row, then the subfolders, then
        /// the files.
        /// </summary>
        private void FillLocalListView(string path)
        {

            

            // EndUpdate below still runs after a listing error, because the catch block does not
            // return.
            listViewLocal.BeginUpdate();

            listViewLocal.Items.Clear();
            
            ListViewItem item;
            // The ".." row's Tag holds the folder being listed, not its parent. The parent is
            // computed from it on double-click, and Callback reads Items[0].Tag to relist the
            // current folder.
            item = new ListViewItem(new string[] {"..", ""}, 0);
            item.Tag = path;
            listViewLocal.Items.Add(item);
            try
            {
                // Downloads are saved into the current directory, so it follows the listed folder.
                Environment.CurrentDirectory = path;

                foreach(string dir in Directory.GetDirectories(path))
                {
                    DirectoryInfo dinfo = new DirectoryInfo(dir);
                    // Folder rows use image 0, the same as "..", and leave the size column empty.
                    item = new ListViewItem(new string[] {dinfo.Name, ""}, 0);
                    item.Tag = dir;
                    listViewLocal.Items.Add(item);
                }

                // File rows use image 1 and show the byte length as text. For example, a 2048-byte
                // file shows "2048".
                foreach(string file in Directory.GetFiles(path))
                {
                    FileInfo finfo = new FileInfo(file);
                    // File rows get no Tag. Upload and drag-drop treat a null Tag as a file.
                    item = new ListViewItem(new string[] {finfo.Name, finfo.Length.ToString()}, 1);
                    listViewLocal.Items.Add(item);
                }
            }
            catch (Exception ex)
            {
                // A folder that can't be listed, or that isn't there, keeps only the ".." row.
                MsgBox.ShowError(ex.Message);
            }


            listViewLocal.EndUpdate();
        }

        /// <summary>
        /// Lists ftpSession.CurrentDirectory as it is and does not refresh it. DeleteRemote_Click,
        /// CreateRemoteFile_Click and Callback call Refresh before calling it.
        /// </summary>
        private void FillListView()
        {
            listViewRemote.BeginUpdate();

            listViewRemote.Items.Clear();
            // The remote ".." row gets no Tag. listViewRemote_DoubleClick relies on a null Tag to
            // mean "go to parent". Folders carry their FtpDirectory and files their FtpFile.
            listViewRemote.Items.Add(new ListViewItem(new string[] {"..", ""}, 0));

            ListViewItem item;
            // Subfolders use image 0 and an empty size column, the same as local folders.
            foreach(KCommon.Net.FTP.FtpDirectory dir in ftpSession.CurrentDirectory.SubDirectories)
            {
                item = new ListViewItem(new string[] {dir.Name, "" }, 0);
                item.Tag = dir;
                listViewRemote.Items.Add(item);
            }

            // Files use image 1 and show their Size as text.
            foreach(KCommon.Net.FTP.FtpFile file in ftpSession.CurrentDirectory.Files)
            {
                item = new ListViewItem(new string[] {file.Name, file.Size.ToString() }, 1);
                item.Tag = file;
                listViewRemote.Items.Add(item);
            }

            listViewRemote.EndUpdate();
        }

        /// <summary>
        /// The handler passed to every BeginGetFile and BeginPutFile call in this form.
        /// </summary>
        private void Callback(object sender, KCommon.Net.FTP.IFtpFileTransferArgs args)
        {
            if (args.TransferResult.IsSuccess)
            {
                // Items[0] is always the ".." row, whose Tag is the current local folder. Both
                // sides are relisted only when the transfer succeeded.
                FillLocalListView((string)listViewLocal.Items[0].Tag);
                // The remote directory is refreshed before the relisting, so a file that was just
                // uploaded shows up in the remote pane.
                ftpSession.CurrentDirectory.Refresh();
                FillListView();
            }
            // This runs whether or not the transfer succeeded, so the user sees the result message
            // either way.
            MsgBox.ShowError(args.TransferResult.Message + " " + args.RemoteFileName);

        }

        private void Download_Click(object sender, System.EventArgs e)
        {
            // Resetting the bar first keeps the end position of an earlier transfer from showing.
            transferProgressBar.Position = 0;

            try
            {
                // SelectedItems[0] throws when nothing is selected. The catch below turns that
                // into a message box.
                object o = listViewRemote.SelectedItems[0].Tag;

                // The exact type is compared, so only FtpFile rows start a download. A folder row
                // does nothing.
                if (o.GetType() == typeof(KCommon.Net.FTP.FtpFile))
                    ftpSession.CurrentDirectory.BeginGetFile(((KCommon.Net.FTP.FtpFile)o).Name,
                        new KCommon.Net.FTP.FtpFileEventHandler(Callback));
            }
            catch (Exception ex)
            {
                MsgBox.ShowError(ex.Message);
            }
        }



        private void Abort_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Any exception from aborting is ignored, including when no transfer is running.
                ftpSession.AbortTransfer();
            }
            catch {}        
        }

        private void Upload_Click(object sender, System.EventArgs e)
        {
            transferProgressBar.Position = 0;

            try
            {
                // Only the first selected row is used, and this list allows a single selection.
                object o = listViewLocal.SelectedItems[0].Tag;

                // FillLocalListView sets a Tag only on ".." and on folders, so a null Tag marks a
                // file. The upload path is built from textLocalPath plus the item text, not from
                // the Tag. For example, "C:\Site" and "a.htm" give "C:\Site\a.htm".
                if (o == null) //type is file
                    ftpSession.CurrentDirectory.BeginPutFile(Path.Combine(textLocalPath.Text, 
                        listViewLocal.SelectedItems[0].Text), new KCommon.Net.FTP.FtpFileEventHandler(Callback));
            }
            catch (Exception ex)
            {
                MsgBox.ShowError(ex.Message);
            }        
        }

        private void DeleteRemote_Click(object sender, System.EventArgs e)
        {
            try
            {
                object o = listViewRemote.SelectedItems[0].Tag;

                // Only file rows are removed. Selecting a folder row leaves the server unchanged.
                if (o.GetType() == typeof(KCommon.Net.FTP.FtpFile))
                {
                    ftpSession.CurrentDirectory.RemoveFile(((KCommon.Net.FTP.FtpFile)o).Name);
                    
                    // Refresh comes before the relisting, so the removed file drops out of the
                    // pane.
                    ftpSession.CurrentDirectory.Refresh();
                    FillListView();
                }
            }
            catch (KCommon.Net.FTP.FtpException exc)
            {
                // The exception text and the server's reply are shown together in one box.
                MsgBox.ShowError(exc.Message + " " + exc.ResponseMessage);
            }
            catch (Exception ex)
            {
                MsgBox.ShowError(ex.Message);
            } 

        }

        private void CreateRemoteFile_Click(object sender, System.EventArgs e)
        {
            try
            {
                NewFileNameForm newFileForm = new NewFileNameForm();

                // Only OK goes on with the name entered.
                if (newFileForm.ShowDialog() != DialogResult.OK)
                    return;

                // Creates a file with the entered name in the current remote directory. The
                // refresh and relist below make it appear in the pane.
                ftpSession.CurrentDirectory.CreateFile(newFileForm.FileName);

                ftpSession.CurrentDirectory.Refresh();
                FillListView();

            }
            catch (KCommon.Net.FTP.FtpException ex)
            {
                MsgBox.ShowError(ex.Message + " " + ex.ResponseMessage);
            }
        }

        private void Rename_Click(object sender, System.EventArgs e)
        {
            try
            {
                NewFileNameForm newFileForm = new NewFileNameForm();

                if (newFileForm.ShowDialog() != DialogResult.OK)
                    return;

                object o = listViewRemote.SelectedItems[0].Tag;

                KCommon.Net.FTP.IFtpItem ftpItem = (KCommon.Net.FTP.IFtpItem)o;
                // Setting Name on the item is what renames it on the server. The list is then
                // rebuilt.
                ftpItem.Name = newFileForm.FileName;

                // The list is rebuilt without calling Refresh first, unlike the delete and create
                // paths.
                FillListView();
            }
            catch (KCommon.Net.FTP.FtpException ex)
            {
                MsgBox.ShowError(ex.Message + " " + ex.ResponseMessage);
            }
            catch (Exception ex)
            {
                MsgBox.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// The form starts collapsed to the login panel and expands only on Connect.
        /// </summary>
        private void UploadManager_Load(object sender, System.EventArgs e)
        {
            // The close label is placed from the current width first, then collapseForm places it
            // again for the smaller size.
            lblClose.Left = this.Width - 30;
            hideBackPanel();
            collapseForm();
        }

        /// <summary>
        /// Shows the three parts of the transfer view together. hideBackPanel hides the same three
        /// controls.
        /// </summary>
        private void showBackPanel()
        {
            groupBoxUpload.Visible = true;
            listFTPTrace.Visible = true;
            transferProgressBar.Visible = true;
        }

        private void hideBackPanel()
        {
           
            groupBoxUpload.Visible = false;
            listFTPTrace.Visible = false;
            transferProgressBar.Visible = false;
        }

        private void collapseForm()
        {
            // This is the compact size that shows just the login group box. The close label stays
            // 30 pixels from the right edge.
            this.Width = 440;
            this.Height = 304;
            // At a width of 440, this puts the close label at x=410.
            lblClose.Left = this.Width - 30;
        }

        private void expandForm()
        {
            // This is the full size, equal to the MaximumSize set in the designer.
            this.Width = 546;
            this.Height = 435;
            // At a width of 546, the close label sits at x=516.
            lblClose.Left = this.Width - 30;
        }

        /// <summary>
        /// Reconnect returns to the login view. It closes the session, but the field values are
        /// kept.
        /// </summary>
        private void Reconnect_Click(object sender, System.EventArgs e)
        {
            // The form collapses before the session closes, so only the login panel stays on
            // screen.
            hideBackPanel();
            collapseForm();
            Disconnect_Click(this, e);
            // The login panel is shown again here, because a successful Connect_Click hid it.
            groupBoxConnect.Visible = true;
        }

        private void listViewRemote_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            transferProgressBar.Position = 0;

            try
            {
                object o = listViewLocal.SelectedItems[0].Tag;

                // This uses the same null-Tag-means-file rule as Upload_Click. A drop on the
                // remote list uploads whatever is selected in the local list, not the dragged
                // text.
                if (o == null) //type is file
                    ftpSession.CurrentDirectory.BeginPutFile(Path.Combine(textLocalPath.Text, 
                        listViewLocal.SelectedItems[0].Text), new KCommon.Net.FTP.FtpFileEventHandler(Callback));
            }
            catch (Exception ex)
            {
                MsgBox.ShowError(ex.Message);
            }
            // Both flags are cleared even when the upload failed to start.
            remoteMouseDown = false;
            localMouseDown = false;
        }

        private void groupBoxUpload_Enter(object sender, System.EventArgs e)
        {
        
        }

        private void listViewRemote_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Only text data is accepted, which matches the comma-joined string that GetItemText
            // hands to DoDragDrop.
            if (e.Data.GetDataPresent(DataFormats.Text))
                e.Effect = DragDropEffects.Move;
            else
                e.Effect = DragDropEffects.None;
        }

        private void listViewRemote_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Drags start only after the flag is armed by a mouse-down or a click.
            if (!remoteMouseDown) return; //dont do anything
            if (e.Button != MouseButtons.Left) return;
            string data = GetItemText(listViewRemote);
            if (data == "") return;
            // DoDragDrop does not return until the drag ends. The drop handler ignores this text
            // and acts on the current selection.
            listViewRemote.DoDragDrop(data, DragDropEffects.Copy | DragDropEffects.Move);
        }

        

        private void listViewLocal_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }

        private void listViewLocal_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {

            transferProgressBar.Position = 0;

            try
            {
                object o = listViewRemote.SelectedItems[0].Tag;

                // A drop on the local list downloads the item selected in the remote list. Only
                // FtpFile tags start a transfer, so folders and ".." are ignored.
                if (o.GetType() == typeof(KCommon.Net.FTP.FtpFile))
                    ftpSession.CurrentDirectory.BeginGetFile(((KCommon.Net.FTP.FtpFile)o).Name,
                        new KCommon.Net.FTP.FtpFileEventHandler(Callback));
            }
            catch (Exception ex)
            {
                MsgBox.ShowError(ex.Message);
            }
            // Both drag flags are cleared after a drop, so the next mouse move does not start a
            // new drag without a fresh press.
            localMouseDown = false;
            remoteMouseDown = false;
        }


        private void listViewLocal_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Uses the same rule as listViewRemote_DragEnter: text data allows a Move, and
            // anything else is refused.
            if (e.Data.GetDataPresent(DataFormats.Text))
                e.Effect = DragDropEffects.Move;
            else
                e.Effect = DragDropEffects.None;
        }


        private void listViewLocal_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            
            if (!localMouseDown) return; //dont do anything
            if (e.Button != MouseButtons.Left) return;
            string data = GetItemText(listViewLocal);
            if (data == "") return;
            // The drag carries the row text, for example "a.htm,512". listViewRemote_DragDrop
            // uploads the local selection, not this string.
            listViewLocal.DoDragDrop(data, DragDropEffects.Copy | DragDropEffects.Move);
        }

        private void listViewRemote_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            remoteMouseDown = true;
        }

        private void listViewRemote_DoubleClick(object sender, System.EventArgs e)
        {
            try
            {
                ListViewItem item = listViewRemote.SelectedItems[0];

                // This is the ".." row, the only remote row created without a Tag.
                if (listViewRemote.SelectedItems[0].Tag == null) // .. is clicked
                {
                    KCommon.Net.FTP.FtpDirectory parentDir;
                    parentDir = ftpSession.CurrentDirectory.Parent;

                    // At the root, Parent is null, so the listing just refreshes in place.
                    if (parentDir != null)
                        ftpSession.CurrentDirectory = parentDir;

                    FillListView();
                    // The path box shows CurrentDirectory afterwards, whether the directory
                    // changed or, at the root, stayed the same.
                    textRemotePath.Text = ftpSession.CurrentDirectory.FullName;

                }
                else if (item.Tag.GetType() == typeof(KCommon.Net.FTP.FtpDirectory))
                {
                    // Assigning CurrentDirectory changes the session's working folder, and
                    // FillListView then lists that folder.
                    ftpSession.CurrentDirectory = (KCommon.Net.FTP.FtpDirectory)item.Tag;
                    FillListView();
                    textRemotePath.Text = ftpSession.CurrentDirectory.FullName;
                }
            }
            catch (KCommon.Net.FTP.FtpException ex)
            {
                MsgBox.ShowError(ex.Message);
            }
            catch (System.IO.IOException ex)
            {
                MsgBox.ShowError(ex.Message);
            }
        }

        private void listViewLocal_DoubleClick(object sender, System.EventArgs e)
        {
            try
            {
                if (listViewLocal.SelectedItems[0].Text == "..")
                {
                    // The Tag is the folder currently shown, so GetParent moves one level up. Any
                    // failure, including a null parent at a drive root, is swallowed by the empty
                    // catch.
                    DirectoryInfo parent = Directory.GetParent((string)listViewLocal.SelectedItems[0].Tag);
                    FillLocalListView(parent.FullName);
                    // The text box is set after the listing so that both name the same folder. For
                    // example, a Tag of C:\Site\img leads to C:\Site.
                    textLocalPath.Text = parent.FullName;
                }
                else
                {
                    // A folder row's Tag is its full path, so it is used directly. A file row has
                    // a null Tag and ends in the empty catch, leaving the pane unchanged.
                    DirectoryInfo dinfo = new DirectoryInfo((string)listViewLocal.SelectedItems[0].Tag);
                    FillLocalListView(dinfo.FullName);
                    textLocalPath.Text = dinfo.FullName;
                }



            }
            catch {}
        }

        private void listViewLocal_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        
        }

        private void listViewLocal_Click(object sender, System.EventArgs e)
        {
            // A single click on a folder row navigates into it at once. Any other row arms the
            // local drag flag instead.
            if (Directory.Exists(Path.Combine(textLocalPath.Text,
                        listViewLocal.SelectedItems[0].Text)))
                listViewLocal_DoubleClick(sender, e);
            else
                localMouseDown = true;
        }

        private void lblRefreshRemote_Click(object sender, System.EventArgs e)
        {
            // The session listing is refreshed before the pane is rebuilt, so changes made on the
            // server show up.
            this.ftpSession.CurrentDirectory.Refresh();
            FillListView();
        }

        private void lblRefreshLocal_Click(object sender, System.EventArgs e)
        {
            // Lists whatever folder the path box names. FillLocalListView also points the ".." Tag
            // and the current directory at that folder.
            FillLocalListView(textLocalPath.Text);
        }

        private void DeleteLocal_Click(object sender, System.EventArgs e)
        {
            
            try
            {
                // Folders are never deleted here; only files in the current local folder are
                // removed.
                if (Directory.Exists(Path.Combine(textLocalPath.Text,
                            listViewLocal.SelectedItems[0].Text))) return;

                // For example, "C:\Site" and "a.htm" delete C:\Site\a.htm. The pane is relisted
                // only when the delete succeeds.
                File.Delete(Path.Combine(textLocalPath.Text,
                            listViewLocal.SelectedItems[0].Text));

                FillLocalListView(textLocalPath.Text);
            }
            catch (IOException ex)
            {
                MsgBox.ShowError(ex.Message);
            }
            catch (UnauthorizedAccessException ex)
            {
                MsgBox.ShowError(ex.Message);
            }
            catch {}
        }

        private void MouseDownHandler(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Label l = (Label)sender;
            // A pressed icon label shows a sunken border. On release, MouseUpHandler clears it and
            // MouseUpFixedSingle restores the flat single border of Upload and Download.
            l.BorderStyle = BorderStyle.Fixed3D;
        }

        private void MouseUpHandler(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Label l = (Label)sender;
            // Icon labels go back to having no border when the mouse button is released.
            l.BorderStyle = BorderStyle.None;
        }

        private void MouseUpFixedSingle(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Label l = (Label)sender;
            l.BorderStyle = BorderStyle.FixedSingle;
        }

        private void lblRefreshLocal_MouseHover(object sender, System.EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Hand;
        }

        private void MouseHoverHand(object sender, System.EventArgs e)
        {
            // This sets the cursor of the whole form, not just the label, and nothing here sets it
            // back.
            this.Cursor = System.Windows.Forms.Cursors.Hand;
        }

    }
}
