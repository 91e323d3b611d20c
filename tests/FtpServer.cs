using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace Tests
{
    /// <summary>
    /// The FTP server the uploads go to: Debian's python3-pyftpdlib on 127.0.0.1, port 21 (the
    /// port the code uses), user "user", password "pass", over a fresh temporary root.
    /// </summary>
    public static class FtpServer
    {
        public const string User = "user", Password = "pass";
        private static string root;
        private static Process server;

        /// <summary>Starts the server once, empties its root and returns the root.</summary>
        public static string Root()
        {
            if (root == null)
            {
                if (Listening())
                    throw new InvalidOperationException("Another server listens on port 21: stop it before the tests.");
                root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ftp-" + Guid.NewGuid().ToString("N"))).FullName;
                // The server runs until its standard input closes, that is until this process ends.
                server = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-c \"import sys, threading; from pyftpdlib.__main__ import main; "
                    + "sys.argv = ['pyftpdlib', '-i', '127.0.0.1', '-p', '21', '-w', '-d', '" + root + "', '-u', '" + User + "', '-P', '" + Password + "']; "
                    + "threading.Thread(target=main, daemon=True).start(); sys.stdin.read()\"")
                    { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardError = true });
                server.ErrorDataReceived += (s, e) => { };
                server.BeginErrorReadLine();
                for (int i = 0; i < 100 && !Listening(); i++)
                    Thread.Sleep(100);
            }
            foreach (string dir in Directory.GetDirectories(root))
                Directory.Delete(dir, true);
            foreach (string file in Directory.GetFiles(root))
                File.Delete(file);
            return root;
        }

        private static bool Listening()
        {
            try
            {
                using (TcpClient client = new TcpClient("127.0.0.1", 21))
                    return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }
    }
}
