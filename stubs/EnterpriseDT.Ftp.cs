// Replacement for the EnterpriseDT.Net.Ftp client library (not served by any registry here): the
// members the editor's Ftp dialog calls, doing the work with FluentFTP.
using System.Collections.Generic;
using System.Net;
using FluentFTP;

namespace EnterpriseDT.Net.Ftp
{
    /// <summary>
    /// Wraps a FluentFTP client on port 21 behind these calls: the constructors do not connect,
    /// Login sets the credentials and then connects, and MkDir and Put turn a false or failed
    /// FluentFTP result into an exception.
    /// </summary>
    public enum FTPConnectMode { PASV, ACTIVE }

    public enum FTPTransferType { ASCII, BINARY }

    public class FTPFile
    {
        public bool Dir { get; internal set; }
        public string Name { get; internal set; }
        public long Size { get; internal set; }
    }

    public class FTPClient
    {
        private readonly FtpClient client;

        public FTPClient(string host)
        {
            client = new FtpClient(host, 21);
        }

        public FTPClient(IPAddress ip) : this(ip.ToString())
        {
        }

        public void Login(string user, string password)
        {
            client.Credentials = new NetworkCredential(user, password);
            client.Connect();
        }

        public FTPConnectMode ConnectMode
        {
            get { return client.Config.DataConnectionType == FtpDataConnectionType.PORT ? FTPConnectMode.ACTIVE : FTPConnectMode.PASV; }
            set { client.Config.DataConnectionType = value == FTPConnectMode.PASV ? FtpDataConnectionType.PASV : FtpDataConnectionType.PORT; }
        }

        public FTPTransferType TransferType
        {
            get { return client.Config.UploadDataType == FtpDataType.ASCII ? FTPTransferType.ASCII : FTPTransferType.BINARY; }
            // Only uploads follow this setting here, unlike a TYPE command on a server, which
            // applies to every later transfer.
            set { client.Config.UploadDataType = value == FTPTransferType.ASCII ? FtpDataType.ASCII : FtpDataType.Binary; }
        }

        public void ChDir(string dir)
        {
            client.SetWorkingDirectory(dir);
        }

        public void MkDir(string dir)
        {
            if (!client.CreateDirectory(dir, false))
                throw new FluentFTP.Exceptions.FtpException("Directory exists: " + dir);
        }

        public void Put(string localPath, string remoteFile)
        {
            if (client.UploadFile(localPath, remoteFile) == FtpStatus.Failed)
                throw new FluentFTP.Exceptions.FtpException("Upload failed: " + localPath);
        }

        public FTPFile[] DirDetails(string dir)
        {
            List<FTPFile> files = new List<FTPFile>();
            foreach (FtpListItem item in client.GetListing(dir))
                files.Add(new FTPFile { Dir = item.Type == FtpObjectType.Directory, Name = item.Name, Size = item.Size });
            return files.ToArray();
        }

        public void Quit()
        {
            client.Disconnect();
        }
    }
}
