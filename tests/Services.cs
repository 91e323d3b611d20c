using System;
using System.Configuration;
using System.Net;
using System.Reflection;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace Tests
{
    /// <summary>
    /// The servers the tests need, started once and stopped when the test process ends: the FTP
    /// server (Debian python3-pyftpdlib on 127.0.0.1:21, the port the code uses; user "user",
    /// password "pass", over a fresh temporary root), and the ASP.NET host of the README (nginx on
    /// 127.0.0.1:8080 before fastcgi-mono-server4) serving the web app and the directory service.
    /// </summary>
    public static class Services
    {
        public const string User = "user", Password = "pass";
        public const string Host = "http://127.0.0.1:8080";
        private static readonly string output = Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory);
        private static readonly string repository = Path.GetFullPath(Path.Combine(output, "..", "..", "..", ".."));
        private static string ftpRoot;
        private static bool web;
        private static readonly System.Collections.Generic.List<Process> running = new System.Collections.Generic.List<Process>();

        /// <summary>Starts the FTP server once, empties its root and returns the root.</summary>
        public static string FtpRoot()
        {
            if (ftpRoot == null)
            {
                ftpRoot = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ftp-" + Guid.NewGuid().ToString("N"))).FullName;
                Start("/usr/bin/python3 -m pyftpdlib -i 127.0.0.1 -p 21 -w -d " + ftpRoot + " -u " + User + " -P " + Password, 21);
            }
            foreach (string dir in Directory.GetDirectories(ftpRoot))
                Directory.Delete(dir, true);
            foreach (string file in Directory.GetFiles(ftpRoot))
                File.Delete(file);
            return ftpRoot;
        }

        /// <summary>Starts the ASP.NET host once; returns the web app's folder.</summary>
        public static string WebApp()
        {
            if (!web)
            {
                // Nothing here may leave this machine: other addresses go to a proxy that isn't there.
                WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:9", true, new[] { @"127\.0\.0\.1" });
                // The test host isn't the editor: the first web service client switches the
                // configuration to System.Web's, which reads the host program's own file. The
                // test's configuration, with the editor's service setting, is put back.
                object configuration = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                new MobileSiteEditor.TeldevoWebServices.WJLoadDirectory().Dispose();
                typeof(ConfigurationManager).GetMethod("ChangeConfigurationSystem", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new[] { configuration });
            }
            string app = Path.Combine(repository, "MobileSiteEditor", "bin", "Debug", "net48", "NewTest");
            if (!web)
            {
                string directory = Path.Combine(repository, "stubs", "bin", "Debug", "net48", "TeldevoDirectory");
                Start("fastcgi-mono-server4 /applications=/NewTest:" + app + "/,/TeldevoDirectory:" + directory + "/ /socket=tcp:127.0.0.1:9000", 9000);
                Start("nginx -p " + repository + " -c nginx.conf", 8080);
                web = true;
                // The first requests compile the page and the service.
                foreach (string page in new[] { "/NewTest/resize.aspx", "/TeldevoDirectory/Services/WJLoadDirectory.asmx?wsdl" })
                    for (int i = 0; i < 60; i++)
                        try
                        {
                            new WebClient().DownloadData(Host + page);
                            break;
                        }
                        catch (WebException)
                        {
                            Thread.Sleep(500);
                        }
            }
            return app;
        }

        /// <summary>Runs the command until the test process ends (its standard input closes).</summary>
        private static void Start(string command, int port)
        {
            if (Listening(port))
                throw new InvalidOperationException("Another server listens on port " + port + ": stop it before the tests.");
            running.Add(Process.Start(new ProcessStartInfo("/bin/sh", "-c \"" + command + " > /dev/null 2>&1 & child=$!; cat > /dev/null; kill $child\"")
                { UseShellExecute = false, RedirectStandardInput = true }));
            for (int i = 0; i < 150 && !Listening(port); i++)
                Thread.Sleep(100);
        }

        private static bool Listening(int port)
        {
            try
            {
                using (TcpClient client = new TcpClient("127.0.0.1", port))
                    return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }
    }
}
