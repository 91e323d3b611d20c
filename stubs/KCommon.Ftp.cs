// Replacement for the KCommon.Net.FTP client library (not served by any registry here): the
// members the upload manager calls, doing the work with FluentFTP. Commands sent and replies
// received go to the trace events; transfers run in the background and their progress and
// callbacks come back on the thread that created the Session (the form's).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using FluentFTP;

namespace KCommon.Net.FTP
{
    /// <summary>
    /// Maps session, folder and file calls onto one FluentFTP client that Session.Connect creates,
    /// and Run rethrows FluentFTP errors as this FtpException. Each folder builds its full path
    /// from its parents and caches one listing until Refresh or a rename clears it; SubDirectories
    /// and Files make new objects from that listing on every read. A transfer runs on a thread-pool
    /// thread, checks the shared abort flag at each progress report and ends with one callback
    /// carrying success or the failure message. Trace lines starting with "Command:" or "Response:"
    /// become the two trace events. Events and callbacks are posted to the synchronization context
    /// captured when the Session was built, or run directly if there was none.
    /// </summary>
    public delegate void FtpCommandEventHandler(object sender, FtpCommandEventArgs args);
    public delegate void FtpResponseEventHandler(object sender, FtpResponseEventArgs args);
    public delegate void FtpFileEventHandler(object sender, IFtpFileTransferArgs args);

    public class FtpCommandEventArgs : EventArgs
    {
        public FtpCommandEventArgs(string command) { CommandString = command; }
        public string CommandString { get; private set; }
    }

    public class FtpResponseEventArgs : EventArgs
    {
        public FtpResponseEventArgs(string response) { ResponseString = response; }
        public string ResponseString { get; private set; }
    }

    public class FtpTransferResult
    {
        public bool IsSuccess { get; internal set; }
        public string Message { get; internal set; }
    }

    public interface IFtpFileTransferArgs
    {
        int TransferedPercentage { get; }
        FtpTransferResult TransferResult { get; }
        string RemoteFileName { get; }
    }

    public class FtpException : Exception
    {
        public FtpException(string message, string responseMessage, Exception inner) : base(message, inner)
        {
            ResponseMessage = responseMessage;
        }

        /// <summary>The server's reply, when there was one.</summary>
        public string ResponseMessage { get; private set; }

        internal static T Run<T>(Func<T> call)
        {
            try
            {
                return call();
            }
            catch (FluentFTP.Exceptions.FtpCommandException e)
            {
                throw new FtpException("The FTP server refused the command.", e.Message, e);
            }
            catch (FluentFTP.Exceptions.FtpException e)
            {
                throw new FtpException(e.Message, null, e);
            }
        }
    }

    public interface IFtpItem
    {
        /// <summary>Setting it renames the item on the server.</summary>
        string Name { get; set; }
    }

    public class FtpFile : IFtpItem
    {
        private readonly FtpDirectory directory;
        private string name;

        internal FtpFile(FtpDirectory directory, string name, long size)
        {
            this.directory = directory;
            this.name = name;
            Size = size;
        }

        public long Size { get; private set; }

        public string Name
        {
            get { return name; }
            set { directory.RenameItem(name, value); name = value; }
        }
    }

    public class FtpDirectory : IFtpItem
    {
        private readonly Session session;
        private string name;
        private FtpListItem[] listing;

        internal FtpDirectory(Session session, FtpDirectory parent, string name)
        {
            this.session = session;
            this.name = name;
            Parent = parent;
        }

        /// <summary>Null at the root.</summary>
        public FtpDirectory Parent { get; private set; }

        public string Name
        {
            get { return name; }
            set { Parent.RenameItem(name, value); name = value; }
        }

        public string FullName
        {
            get { return Parent == null ? name : Path(Parent.FullName, name); }
        }

        public FtpDirectory[] SubDirectories
        {
            get
            {
                List<FtpDirectory> dirs = new List<FtpDirectory>();
                foreach (FtpListItem item in Listing())
                    if (item.Type == FtpObjectType.Directory)
                        dirs.Add(new FtpDirectory(session, this, item.Name));
                return dirs.ToArray();
            }
        }

        public FtpFile[] Files
        {
            get
            {
                List<FtpFile> files = new List<FtpFile>();
                foreach (FtpListItem item in Listing())
                    if (item.Type == FtpObjectType.File)
                        files.Add(new FtpFile(this, item.Name, item.Size));
                return files.ToArray();
            }
        }

        public void Refresh()
        {
            listing = null;
        }

        public void RemoveFile(string fileName)
        {
            FtpException.Run(() => { session.Client.DeleteFile(Path(FullName, fileName)); return 0; });
        }

        public void CreateFile(string fileName)
        {
            FtpException.Run(() => session.Client.UploadBytes(new byte[0], Path(FullName, fileName)));
        }

        /// <summary>Uploads the local file into this folder.</summary>
        public void BeginPutFile(string localPath, FtpFileEventHandler callback)
        {
            string remote = Path(FullName, System.IO.Path.GetFileName(localPath));
            session.Transfer(remote, callback, progress => session.Client.UploadFile(localPath, remote, FtpRemoteExists.Overwrite, false, FtpVerify.None, progress));
        }

        /// <summary>Downloads the file of this folder into the process's current directory.</summary>
        public void BeginGetFile(string fileName, FtpFileEventHandler callback)
        {
            string local = System.IO.Path.Combine(Environment.CurrentDirectory, fileName);
            string remote = Path(FullName, fileName);
            session.Transfer(remote, callback, progress => session.Client.DownloadFile(local, remote, FtpLocalExists.Overwrite, FtpVerify.None, progress));
        }

        internal void RenameItem(string oldName, string newName)
        {
            FtpException.Run(() => { session.Client.Rename(Path(FullName, oldName), Path(FullName, newName)); return 0; });
            Refresh();
        }

        private FtpListItem[] Listing()
        {
            if (listing == null)
                listing = FtpException.Run(() => session.Client.GetListing(FullName));
            return listing;
        }

        private static string Path(string folder, string item)
        {
            return folder.TrimEnd('/') + "/" + item;
        }
    }

    public class Session
    {
        private readonly SynchronizationContext context = SynchronizationContext.Current;
        private FtpDirectory current;
        private volatile bool abort;

        public event FtpCommandEventHandler CommandSent;
        public event FtpResponseEventHandler ResponseReceived;
        public event FtpFileEventHandler FileTransferProgress;

        public int Port { get; set; }
        public string Server { get; set; }
        public FtpDirectory RootDirectory { get; private set; }
        internal FtpClient Client { get; private set; }

        public FtpDirectory CurrentDirectory
        {
            get { return current; }
            set
            {
                FtpException.Run(() => { Client.SetWorkingDirectory(value.FullName); return 0; });
                current = value;
            }
        }

        public void Connect(string user, string password)
        {
            Close();
            Client = new FtpClient(Server, new NetworkCredential(user, password), Port);
            Client.LegacyLogger = Log;
            FtpException.Run(() => { Client.Connect(); return 0; });
            RootDirectory = current = new FtpDirectory(this, null, Client.GetWorkingDirectory());
        }

        public void Close()
        {
            if (Client != null)
                Client.Dispose();
            Client = null;
        }

        /// <summary>Stops the transfer under way; its callback reports the failure.</summary>
        public void AbortTransfer()
        {
            abort = true;
        }

        internal void Transfer(string remote, FtpFileEventHandler callback, Func<Action<FtpProgress>, FtpStatus> transfer)
        {
            abort = false;
            ThreadPool.QueueUserWorkItem(delegate
            {
                Args result = new Args { RemoteFileName = remote, TransferResult = new FtpTransferResult() };
                try
                {
                    FtpStatus status = transfer(progress =>
                    {
                        if (abort)
                            throw new OperationCanceledException("Transfer aborted");
                        Args args = new Args { RemoteFileName = remote, TransferedPercentage = (int)Math.Max(0, Math.Min(100, progress.Progress)) };
                        Raise(() => { if (FileTransferProgress != null) FileTransferProgress(this, args); });
                    });
                    result.TransferResult.IsSuccess = status != FtpStatus.Failed;
                    result.TransferResult.Message = result.TransferResult.IsSuccess ? "Transfer complete" : "Transfer failed";
                }
                catch (Exception e)
                {
                    result.TransferResult.Message = "Transfer failed: " + (e.InnerException ?? e).Message;
                }
                Raise(() => callback(this, result));
            });
        }

        private void Log(FtpTraceLevel level, string message)
        {
            if (message.StartsWith("Command:"))
                Raise(() => { if (CommandSent != null) CommandSent(this, new FtpCommandEventArgs(message.Substring(8).Trim())); });
            else if (message.StartsWith("Response:"))
                Raise(() => { if (ResponseReceived != null) ResponseReceived(this, new FtpResponseEventArgs(message.Substring(9).Trim())); });
        }

        private void Raise(Action action)
        {
            if (context == null || SynchronizationContext.Current == context)
                action();
            else
                context.Post(delegate { action(); }, null);
        }

        private class Args : IFtpFileTransferArgs
        {
            public int TransferedPercentage { get; set; }
            public FtpTransferResult TransferResult { get; set; }
            public string RemoteFileName { get; set; }
        }
    }
}
