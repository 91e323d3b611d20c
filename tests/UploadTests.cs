/*
 * Exercises publishing from the editor: a single-page publish, a whole-site upload, a cancelled
 * site upload, one that fails, and the no-space refusal when the client flag is set. Server
 * answers the server-information dialog with the FTP login and a target path, then either lets the
 * Ftp upload dialog run or presses its abort button. UploadSite invokes the toolbar handler as if
 * its second button had been pressed. Each dialog and message box that a step raises is answered
 * before that step runs, and the last entries in Ui.Messages show the outcome.
 */
using System;
using System.IO;
using System.Windows.Forms;
using MobileSiteEditor;
using Xunit;

namespace Tests
{
    public class UploadTests
    {
        /// <summary>Answers the server dialog; the upload dialog then runs, or is cancelled at once.</summary>
        private static void Server(string path, bool ip, bool cancel = false)
        {
            Ui.On<ServerInfo>(f =>
            {
                Ui.Type(f, "txtServer", ip ? "127.0.0.1" : "localhost");
                Ui.Field<CheckBox>(f, "chkIP").Checked = ip;
                Ui.Type(f, "txtUser", Services.User);
                Ui.Type(f, "txtPass", Services.Password);
                Ui.Type(f, "txtPath", path);
                Ui.Click(f, "btnOK");
            });
            // With cancel, the abort button is pressed as soon as the upload dialog opens;
            // otherwise the dialog is left to run.
            if (cancel)
                Ui.On<Ftp>(f => Ui.Click(f, "btnAbort"));
            else
                Ui.Let<Ftp>();
        }

        /// <summary>Gives the site pics/a.gif and the web app's assembly to send.</summary>
        private static void AddPictureAndAssembly(Site site)
        {
            Directory.CreateDirectory(Path.Combine(site.Root, "pics"));
            // The file holds a short marker text that the site upload test reads back from the
            // server.
            File.WriteAllText(Path.Combine(site.Root, "pics", "a.gif"), "GIF89a");
            Directory.CreateDirectory(Path.Combine(site.Root, "info", "bin"));
            // The assembly sits under info/bin in the site, but the site upload test expects it
            // under bin directly below the target folder.
            File.WriteAllText(Path.Combine(site.Root, "info", "bin", "NewTest.dll"), "dll");
        }

        private static void UploadSite(Site site)
        {
            ToolBar bar = Ui.Field<ToolBar>(site.App, "toolBar1");
            // Passes the toolbar's second button, Buttons[1], to the private click handler, as a
            // real click on that button would.
            Ui.Call(site.App, "toolBar1_ButtonClick", bar, new ToolBarButtonClickEventArgs(bar.Buttons[1]));
        }

        [Fact]
        public void PageUploadSendsTheXhtmlCopyToTheSiteFolder()
        {
            string root = Services.FtpRoot();
            Ui.Run(() =>
            {
                using (Site site = new Site())
                {
                    Directory.CreateDirectory(Path.Combine(site.Root, "news"));
                    // Copies index.html into news/today.html, so the published page lives in a
                    // subfolder.
                    File.Copy(Path.Combine(site.Root, "index.html"), Path.Combine(site.Root, "news", "today.html"));
                    site.Menu("menuItem1");
                    site.Select("today.html");
                    Ui.OnMessage(DialogResult.Yes);   // save first
                    Ui.OnMessage(DialogResult.OK);    // saved
                    // With an empty path the page is expected under demo/news on the server,
                    // following its folder in the site.
                    Server("", true);
                    Ui.OnMessage(DialogResult.OK);
                    site.Menu("PublishPage");
                    Assert.Equal("File Uploaded Successfully", Ui.Messages[Ui.Messages.Count - 1]);
                    // The server copy must match the page's copy in the xhtml subfolder, not the
                    // edited page.
                    Assert.Equal(File.ReadAllText(Path.Combine(site.Root, "news", "xhtml", "today.html")), File.ReadAllText(Path.Combine(root, "demo", "news", "today.html")));

                    // A page the server refuses is reported as failed.
                    File.Delete(Path.Combine(root, "demo", "news", "today.html"));
                    // A folder with the page's name now stands where the file would go, so the
                    // second publish is expected to fail, with two OK answers set up for the
                    // messages it raises.
                    Directory.CreateDirectory(Path.Combine(root, "demo", "news", "today.html"));
                    Server("", true);
                    Ui.OnMessage(DialogResult.OK);
                    Ui.OnMessage(DialogResult.OK);
                    site.Menu("PublishPage");
                    Assert.Equal("Uploaded Failed !", Ui.Messages[Ui.Messages.Count - 1]);
                }
            });
        }

        [Fact]
        public void SiteUploadSendsPagesMediaAndAssemblyButNotLockedPages()
        {
            string root = Services.FtpRoot();
            Directory.CreateDirectory(Path.Combine(root, "srv"));
            Ui.Run(() =>
            {
                using (Site site = new Site())
                {
                    string page = Path.Combine(site.Root, "index.html");
                    AddPictureAndAssembly(site);
                    site.Select("demo");
                    // Answers the new-file dialog with "locked", creating locked.html in the demo
                    // folder selected above.
                    Ui.On<NewFile>(f => { Ui.Type(f, "txtName", "locked"); Ui.Click(f, "btnOK"); });
                    site.Menu("lblNew");
                    // Runs menuItem2 on each page in turn, answering the one message box it raises
                    // each time.
                    foreach (string name in new[] { "locked.html", "index.html" })
                    {
                        site.Select(name);
                        Ui.OnMessage(DialogResult.OK);
                        site.Menu("menuItem2");
                    }
                    // Site.Select returns the object whose btnEnable_Click handler is invoked for
                    // locked.html; the final assertion expects that page to be missing from the
                    // server.
                    Ui.Call(site.Select("locked.html"), "btnEnable_Click", null, EventArgs.Empty);

                    // This run targets srv and uses the host name rather than the IP address.
                    Server("srv", false);
                    Ui.OnMessage(DialogResult.OK);
                    UploadSite(site);
                    Assert.Equal("Site Uploaded Successfully", Ui.Messages[Ui.Messages.Count - 1]);
                }
            });
            // Checked after Ui.Run returns, once the site and its dialogs are closed; the assembly
            // is expected at srv/bin, without the info folder.
            Assert.True(File.Exists(Path.Combine(root, "srv", "index.html")));
            Assert.Equal("GIF89a", File.ReadAllText(Path.Combine(root, "srv", "pics", "a.gif")));
            Assert.Equal("dll", File.ReadAllText(Path.Combine(root, "srv", "bin", "NewTest.dll")));
            Assert.False(File.Exists(Path.Combine(root, "srv", "locked.html")));
        }

        [Fact]
        public void SiteUploadThatFailsInAFolderOrIsCancelledSendsNoMorePages()
        {
            string root = Services.FtpRoot();
            Directory.CreateDirectory(Path.Combine(root, "srv"));
            Ui.Run(() =>
            {
                using (Site site = new Site())
                {
                    AddPictureAndAssembly(site);
                    site.Select("index.html");
                    Ui.OnMessage(DialogResult.OK);
                    site.Menu("menuItem2");

                    // Cancel on the upload dialog: the upload that still starts behind it sends no page.
                    Server("srv", false, true);
                    Ui.OnMessage(DialogResult.OK);
                    UploadSite(site);
                    // The assembly still reaches the server after the abort, so waiting for it
                    // ensures the upload has run before the page and picture are checked for
                    // absence.
                    Ui.WaitFor(() => File.Exists(Path.Combine(root, "srv", "bin", "NewTest.dll")));
                    Assert.False(File.Exists(Path.Combine(root, "srv", "index.html")));
                    Assert.False(File.Exists(Path.Combine(root, "srv", "pics", "a.gif")));

                    // The server holds a file where the site's folder "pics" should go.
                    Directory.Delete(Path.Combine(root, "srv", "pics"));
                    File.WriteAllText(Path.Combine(root, "srv", "pics"), "");
                    Server("srv", false);
                    // Two OK answers: one for the message the failing folder raises and one for
                    // the final failure notice.
                    Ui.OnMessage(DialogResult.OK);
                    Ui.OnMessage(DialogResult.OK);
                    UploadSite(site);
                    Assert.Equal("Upload Failed !", Ui.Messages[Ui.Messages.Count - 1]);
                    // Once the pics folder fails, the page is expected never to reach the server.
                    Assert.False(File.Exists(Path.Combine(root, "srv", "index.html")));
                }
            });
        }

        [Fact]
        public void ClientSiteUploadIsRefusedWhenItsSpaceIsFull()
        {
            string root = Services.FtpRoot();
            Directory.CreateDirectory(Path.Combine(root, "www", "old"));
            // Sets the file length to 10 * 1024 * 1024 = 10,485,760 bytes under www/old, so the
            // client's space already holds a large file.
            using (FileStream full = File.Create(Path.Combine(root, "www", "old", "big.bin")))
                full.SetLength(10 * 1024 * 1024);
            Directory.CreateDirectory(Path.Combine(root, "demo"));
            // IsTeldevoClient is static, so the finally block resets it and later tests start with
            // false even if this one fails.
            Global.IsTeldevoClient = true;
            try
            {
                Ui.Run(() =>
                {
                    using (Site site = new Site())
                    {
                        site.Select("index.html");
                        Ui.OnMessage(DialogResult.OK);
                        site.Menu("menuItem2");
                        Server("", true);
                        Ui.OnMessage(DialogResult.OK);
                        Ui.OnMessage(DialogResult.OK);
                        UploadSite(site);
                        // Both messages must appear in this order as the last two entries: first
                        // the space refusal, then the failure notice.
                        Assert.Equal(new[] { "Can't Upload, No Space Left", "Upload Failed !" }, Ui.Messages.GetRange(Ui.Messages.Count - 2, 2));
                    }
                });
            }
            finally
            {
                Global.IsTeldevoClient = false;
            }
            // Checked after the run, so the refused upload is known to have left no page under
            // demo.
            Assert.False(File.Exists(Path.Combine(root, "demo", "index.html")));
        }
    }
}
