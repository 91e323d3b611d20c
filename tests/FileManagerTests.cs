/*
 * Drives the editor's file manager the way a user would and checks the results on disk and in the
 * window. Each test runs on the UI thread through Ui.Run and opens a fresh Site, whose disposal
 * resets the file manager's static state. Handlers and menu items are reached by name through Ui's
 * reflection helpers. Answers to dialogs and message boxes are queued before the action that opens
 * them, because Ui's timer hands each window to the first queued answer in order. Results are read
 * from page files and from each page's info text, whose two lines are compared as a layout marker
 * and a lock flag (YES or NO).
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using MobileSiteEditor;
using Xunit;

namespace Tests
{
    public class FileManagerTests
    {
        [Fact]
        public void NewSiteIsMadeListedAndClosed()
        {
            Ui.Run(() =>
            {
                using (Site site = new Site())
                {
                    Assert.True(File.Exists(Path.Combine(site.Root, "index.html")));
                    // Carriage returns are stripped so the comparison holds whichever line ending
                    // the info file is written with; a new page starts as NOTEXT and unlocked
                    // (NO).
                    Assert.Equal("NOTEXT\nNO\n", site.Info(Path.Combine(site.Root, "index.html")).Replace("\r", ""));
                    // The check passes when the program folder has no NewTest.dll, so the copy
                    // into info/bin is only required where there is one to copy.
                    Assert.True(File.Exists(Path.Combine(site.Root, "info", "bin", "NewTest.dll")) || !File.Exists(Path.Combine(Application.StartupPath, "NewTest.dll")));
                    Assert.Equal(site.Root, ctrlFileManager.ProjectPath);
                    // Rows are the tree's link texts in panel order: the site's root folder "demo"
                    // first, then its page.
                    Assert.Equal(new[] { "demo", "index.html" }, site.Rows);

                    // Two answers for one click, consumed in order: Yes for the message box shown
                    // because a project is open, then Cancel for the folder dialog that follows,
                    // which leaves the project closed with no path, no rows and no document.
                    Ui.OnMessage(DialogResult.Yes);
                    Ui.On<NewFolder>(f => f.DialogResult = DialogResult.Cancel);
                    Ui.Click(Ui.Field(site.App, "layoutManager"), "linklblNewMobile");
                    Assert.Equal("", ctrlFileManager.ProjectPath);
                    Assert.Empty(site.Rows);
                    Assert.Null(site.App.docEdit);
                }
            });
        }

        [Fact]
        public void TreeHidesInfoAndXhtmlCollapsesAndOpensPages()
        {
            Ui.Run(() =>
            {
                using (Site site = new Site())
                {
                    Directory.CreateDirectory(Path.Combine(site.Root, "xhtml"));
                    Directory.CreateDirectory(Path.Combine(site.Root, "pics"));
                    File.WriteAllText(Path.Combine(site.Root, "pics", "a.gif"), "");
                    File.WriteAllText(Path.Combine(site.Root, "notes.txt"), "");
                    site.Menu("menuItem1");
                    // Only the page, the folder and the image are listed; the xhtml folder, the
                    // info folder and notes.txt get no row.
                    Assert.Equal(new[] { "demo", "index.html", "pics", "a.gif" }, site.Rows);

                    // Nodes[2] is the pics row; clicking its icon collapses it, so a.gif drops out
                    // of the rows, and the plus/minus button expands it back to four rows.
                    Ui.Call(site.Nodes[2], "lblIcon_Click", null, EventArgs.Empty);
                    Assert.Equal(new[] { "demo", "index.html", "pics" }, site.Rows);
                    Ui.Call(site.Nodes[2], "lblPlusMinus_Click", null, EventArgs.Empty);
                    Assert.Equal(4, site.Rows.Length);

                    // A double-clicked image goes to the desktop's viewer: here an xdg-open that records its argument.
                    string opened = Path.Combine(site.Folder, "opened");
                    // The script writes its first argument to the "opened" file, so the test can
                    // see which path the editor passed.
                    File.WriteAllText(Path.Combine(site.Folder, "xdg-open"), "#!/bin/sh\necho \"$1\" > " + opened + "\n");
                    System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(site.Folder, "xdg-open")).WaitForExit();
                    // Putting the temporary folder first on PATH makes this script the xdg-open
                    // that is found.
                    Environment.SetEnvironmentVariable("PATH", site.Folder + ":" + Environment.GetEnvironmentVariable("PATH"));
                    Ui.Call(site.Select("a.gif"), "linkName_DoubleClick", null, EventArgs.Empty);
                    // The script runs in another process, so messages are pumped until its file
                    // appears (at most 10 s).
                    Ui.WaitFor(() => File.Exists(opened));
                    Assert.Equal(Path.Combine(site.Root, "pics", "a.gif"), File.ReadAllText(opened).Trim());

                    // Selecting a page loads it into the address bar, the status bar and the
                    // editor, which is left in design mode.
                    site.Select("index.html");
                    string page = Path.Combine(site.Root, "index.html");
                    Assert.Equal(page, site.App.url1.Address);
                    Assert.Equal(page, site.App.stbStatus.Panels[0].Text);
                    Assert.Equal("On", site.App.docEdit.designMode);
                    Assert.Contains("<TITLE>", site.App.docEdit.documentElement.outerHTML);
                }
            });
        }

        [Fact]
        public void PagesAreAddedRenamedReplicatedTitledAndDeleted()
        {
            Ui.Run(() =>
            {
                using (Site site = new Site())
                {
                    // The name is typed without an extension; the page is saved as news.html, and
                    // the title typed here ends up inside its TITLE element.
                    Ui.On<NewFile>(f => { Ui.Type(f, "txtName", "news"); Ui.Type(f, "txtTitle", "Latest news"); Ui.Click(f, "btnOK"); });
                    site.Menu("lblNew");
                    string news = Path.Combine(site.Root, "news.html");
                    Assert.Contains("<TITLE>Latest news</TITLE>", File.ReadAllText(news));
                    Assert.Equal("NOTEXT\nNO\n", site.Info(news).Replace("\r", ""));

                    site.Select("news.html");
                    Ui.On<NewFile>(f => { Ui.Type(f, "txtName", "copy"); Ui.Click(f, "btnOK"); });
                    // Replicating copies both the page text and its info text under the new name.
                    site.Menu("mnuCopy");
                    Assert.Equal(File.ReadAllText(news), File.ReadAllText(Path.Combine(site.Root, "copy.html")));
                    Assert.Equal(site.Info(news), site.Info(Path.Combine(site.Root, "copy.html")));

                    site.Select("copy.html");
                    Ui.On<NewFile>(f => { Ui.Type(f, "txtName", "renamed"); Ui.Click(f, "btnOK"); });
                    // Renaming carries the info along: the new name has its info text and the old
                    // info/copy folder is gone.
                    site.Menu("RenamePage");
                    string renamed = Path.Combine(site.Root, "renamed.html");
                    Assert.True(File.Exists(renamed));
                    Assert.False(File.Exists(Path.Combine(site.Root, "copy.html")));
                    Assert.Equal("NOTEXT\nNO\n", site.Info(renamed).Replace("\r", ""));
                    Assert.False(Directory.Exists(Path.Combine(site.Root, "info", "copy")));

                    site.Select("renamed.html");
                    // The title dialog opens filled with the page's current title, which copy and
                    // rename kept from news.html.
                    Ui.On<EditPageTitle>(f => { Assert.Equal("Latest news", Ui.Field<TextBox>(f, "txtName").Text); Ui.Type(f, "txtName", "Old news"); Ui.Click(f, "btnOK"); });
                    site.Menu("AddTitle");
                    Assert.Equal("Old news", site.App.docEdit.title);

                    // Deleting asks first; Yes removes the page and its info folder, leaving the
                    // root, index.html and news.html.
                    Ui.OnMessage(DialogResult.Yes);
                    site.Menu("Delete");
                    Assert.False(File.Exists(renamed));
                    Assert.False(Directory.Exists(Path.Combine(site.Root, "info", "renamed")));
                    Assert.Equal(new[] { "demo", "index.html", "news.html" }, site.Rows);
                }
            });
        }

        [Fact]
        public void LockedPageIsReadOnlyAndRefusesChanges()
        {
            Ui.Run(() =>
            {
                using (Site site = new Site())
                {
                    string page = Path.Combine(site.Root, "index.html");
                    flatnode node = site.Select("index.html");
                    // The lock button flips the info's second line to YES, takes the editor out of
                    // design mode and disables the toolbar.
                    Ui.Call(node, "btnEnable_Click", null, EventArgs.Empty);
                    Assert.Equal("NOTEXT\nYES\n", site.Info(page).Replace("\r", ""));
                    Assert.Equal("Off", site.App.docEdit.designMode);
                    Assert.False(Ui.Field<ToolBar>(site.App, "toolBar1").Enabled);

                    // After a rebuild the row still knows it is locked: the next click unlocks.
                    site.Menu("menuItem1");
                    // Nodes are rebuilt by menuItem1, so the fresh index.html row is selected
                    // again and the editor stays off.
                    site.Select("index.html");
                    Assert.Equal("Off", site.App.docEdit.designMode);
                    foreach (string item in new[] { "Delete", "RenamePage", "mnuCopy", "menuItem2", "PublishPage" })
                    {
                        // Each refused action shows one message box, so an OK answer is queued
                        // just before each click.
                        Ui.OnMessage(DialogResult.OK);
                        site.Menu(item);
                    }
                    Assert.True(File.Exists(page));
                    // The five refusals are checked in the order of the loop, as the last five
                    // messages noted.
                    Assert.Equal(new[] { "File Blocked, UnBlock to Delete", "File Blocked, UnBlock to Rename", "File Blocked, UnBlock to Replicate !",
                        "File Blocked, Can't be Saved", "File Blocked, UnBlock to UpLoad !" }, Ui.Messages.GetRange(Ui.Messages.Count - 5, 5));

                    // After the rebuild, Nodes[1] is the index.html row; a second click unlocks
                    // and restores design mode and the toolbar.
                    Ui.Call(site.Nodes[1], "btnEnable_Click", null, EventArgs.Empty);
                    Assert.Equal("NOTEXT\nNO\n", site.Info(page).Replace("\r", ""));
                    Assert.Equal("On", site.App.docEdit.designMode);
                    Assert.True(Ui.Field<ToolBar>(site.App, "toolBar1").Enabled);

                    // Locking writes the lock, even where the page's info file was missing.
                    File.Delete(Path.Combine(site.Root, "info", "index", "index.txt"));
                    // With the info file gone, locking still writes it, but its first line is TEXT
                    // rather than NOTEXT.
                    Ui.Call(site.Nodes[1], "btnEnable_Click", null, EventArgs.Empty);
                    Assert.Equal("TEXT\nYES\n", site.Info(page).Replace("\r", ""));
                }
            });
        }

        [Fact]
        public void FoldersAreAddedRenamedAndDeleted()
        {
            Ui.Run(() =>
            {
                using (Site site = new Site())
                {
                    // The root row is selected so that the new folder is made directly under the
                    // site's root.
                    site.Select("demo");
                    Ui.On<NewFolder>(f => { Ui.Type(f, "txtName", "pics"); Ui.Click(f, "btnOK"); });
                    site.Menu("lblNewFolder");
                    Assert.True(Directory.Exists(Path.Combine(site.Root, "pics")));

                    site.Select("pics");
                    Ui.On<NewFolder>(f => { Ui.Type(f, "txtName", "sub"); Ui.Click(f, "btnOK"); });
                    // The file manager's own AddFolder handler, with pics selected, makes
                    // pics/sub, listed under pics.
                    Ui.Call(site.Files, "AddFolder_Click", null, EventArgs.Empty);
                    Assert.Equal(new[] { "demo", "index.html", "pics", "sub" }, site.Rows);

                    site.Select("sub");
                    Ui.On<NewFolder>(f => { Ui.Type(f, "txtName", "photos"); Ui.Click(f, "btnOK"); });
                    site.Menu("RenameFolder");
                    Assert.True(Directory.Exists(Path.Combine(site.Root, "pics", "photos")));
                    Assert.False(Directory.Exists(Path.Combine(site.Root, "pics", "sub")));

                    site.Select("photos");
                    // Cancelling the rename dialog leaves the folder under its current name.
                    Ui.On<NewFolder>(f => f.DialogResult = DialogResult.Cancel);
                    site.Menu("RenameFolder");
                    Assert.True(Directory.Exists(Path.Combine(site.Root, "pics", "photos")));

                    site.Select("pics");
                    // No answer is queued: any message box here would count as unexpected and fail
                    // the run, so the folder goes without a prompt, its subfolder with it.
                    site.Menu("DeleteFolder");
                    Assert.False(Directory.Exists(Path.Combine(site.Root, "pics")));
                    Assert.Equal(new[] { "demo", "index.html" }, site.Rows);
                }
            });
        }

        [Fact]
        public void SaveWritesThePageAndItsXhtmlCopy()
        {
            Ui.Run(() =>
            {
                using (Site site = new Site())
                {
                    site.Select("index.html");
                    // The body holds the entities &amp;, &copy; and &nbsp; and an IMG element, to
                    // see how they reach the saved page and its XHTML copy.
                    site.App.docEdit.body.innerHTML = "<P>Hello &amp; welcome &copy;&nbsp;2026<BR><IMG src=\"a.gif\"></P>";
                    Ui.OnMessage(DialogResult.OK);
                    // Saving reports success in a message box, answered OK and noted last in
                    // Messages.
                    site.Menu("menuItem2");
                    Assert.Equal("File Saved Successfully", Ui.Messages[Ui.Messages.Count - 1]);
                    Assert.Contains("Hello &amp; welcome", File.ReadAllText(Path.Combine(site.Root, "index.html")));

                    string xhtml = File.ReadAllText(Path.Combine(site.Root, "xhtml", "index.html"));
                    Assert.Contains("<!DOCTYPE html PUBLIC \"-//WAPFORUM//DTD XHTML Mobile 1.0//EN\"", xhtml);
                    // With no resolver and the DTD ignored, nothing is fetched for the WAP
                    // DOCTYPE; the copy still has to load as well-formed XML.
                    XmlDocument doc = new XmlDocument { XmlResolver = null };
                    doc.Load(new XmlTextReader(new StringReader(xhtml)) { DtdProcessing = DtdProcessing.Ignore });
                    Assert.Equal("http://www.w3.org/1999/xhtml", doc.DocumentElement.NamespaceURI);
                    Assert.Contains("Hello & welcome \u00a9\u00a02026", doc.DocumentElement.InnerText);
                    Assert.Equal("", doc.GetElementsByTagName("title")[0].InnerText.Trim());
                    // The second browser's first child control carries the saved text.
                    Assert.Contains("Hello", ((AxSHDocVw.AxWebBrowser)site.App.axWebBrowser2).Controls[0].Text);
                }
            });
        }
    }
}
