using System;
using System.IO;
using System.Windows.Forms;
using MobileSiteEditor;
using Xunit;

namespace Tests
{
    public class UploadTests
    {
        private static void Server(string path, bool ip)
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
            Ui.Let<Ftp>();
        }

        private static void UploadSite(Site site)
        {
            ToolBar bar = Ui.Field<ToolBar>(site.App, "toolBar1");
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
                    File.Copy(Path.Combine(site.Root, "index.html"), Path.Combine(site.Root, "news", "today.html"));
                    site.Menu("menuItem1");
                    site.Select("today.html");
                    Ui.OnMessage(DialogResult.Yes);   // save first
                    Ui.OnMessage(DialogResult.OK);    // saved
                    Server("", true);
                    Ui.OnMessage(DialogResult.OK);
                    site.Menu("PublishPage");
                    Assert.Equal("File Uploaded Successfully", Ui.Messages[Ui.Messages.Count - 1]);
                    Assert.Equal(File.ReadAllText(Path.Combine(site.Root, "news", "xhtml", "today.html")), File.ReadAllText(Path.Combine(root, "demo", "news", "today.html")));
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
                    Directory.CreateDirectory(Path.Combine(site.Root, "pics"));
                    File.WriteAllText(Path.Combine(site.Root, "pics", "a.gif"), "GIF89a");
                    Directory.CreateDirectory(Path.Combine(site.Root, "info", "bin"));
                    File.WriteAllText(Path.Combine(site.Root, "info", "bin", "NewTest.dll"), "dll");
                    site.Select("demo");
                    Ui.On<NewFile>(f => { Ui.Type(f, "txtName", "locked"); Ui.Click(f, "btnOK"); });
                    site.Menu("lblNew");
                    foreach (string name in new[] { "locked.html", "index.html" })
                    {
                        site.Select(name);
                        Ui.OnMessage(DialogResult.OK);
                        site.Menu("menuItem2");
                    }
                    Ui.Call(site.Select("locked.html"), "btnEnable_Click", null, EventArgs.Empty);

                    Server("srv", false);
                    Ui.OnMessage(DialogResult.OK);
                    UploadSite(site);
                    Assert.Equal("Site Uploaded Successfully", Ui.Messages[Ui.Messages.Count - 1]);
                }
            });
            Assert.True(File.Exists(Path.Combine(root, "srv", "index.html")));
            Assert.Equal("GIF89a", File.ReadAllText(Path.Combine(root, "srv", "pics", "a.gif")));
            Assert.Equal("dll", File.ReadAllText(Path.Combine(root, "srv", "bin", "NewTest.dll")));
            Assert.False(File.Exists(Path.Combine(root, "srv", "locked.html")));
        }

        [Fact]
        public void ClientSiteUploadIsRefusedWhenItsSpaceIsFull()
        {
            string root = Services.FtpRoot();
            Directory.CreateDirectory(Path.Combine(root, "www", "old"));
            using (FileStream full = File.Create(Path.Combine(root, "www", "old", "big.bin")))
                full.SetLength(10 * 1024 * 1024);
            Directory.CreateDirectory(Path.Combine(root, "demo"));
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
                        Assert.Equal(new[] { "Can't Upload, No Space Left", "Upload Failed !" }, Ui.Messages.GetRange(Ui.Messages.Count - 2, 2));
                    }
                });
            }
            finally
            {
                Global.IsTeldevoClient = false;
            }
            Assert.False(File.Exists(Path.Combine(root, "demo", "index.html")));
        }
    }
}
