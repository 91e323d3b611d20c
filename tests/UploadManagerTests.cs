/*
 * Drives the UploadManager form against a test FTP server from a fresh temporary profile whose My
 * Documents folder the form's local pane lists, since USERPROFILE is pointed at that profile
 * before any form is built. Connect fills in the login and clicks Connect. Row selects a list row
 * and Names reads a list's texts. Transfer clicks a button and waits until a new message arrives.
 * Each test builds its form inside Ui.Run and closes it at the end, and Dispose puts back the
 * working directory that the form's local pane changes.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MobileSiteEditor;
using Xunit;

namespace Tests
{
    public class UploadManagerTests : IDisposable
    {
        /// <summary>
        /// Full path of the My Documents folder under the temporary profile; tests write local
        /// files here, and one test swaps it for a plain file.
        /// </summary>
        private readonly string documents;
        /// <summary>
        /// Captured when the test object is constructed, before any form runs, so Dispose can
        /// restore it.
        /// </summary>
        private readonly string cwd = Environment.CurrentDirectory;

        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own GUID-named profile
        /// folder ("N" gives 32 hex digits with no hyphens).
        /// </summary>
        public UploadManagerTests()
        {
            string profile = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            documents = Directory.CreateDirectory(Path.Combine(profile, "My Documents")).FullName;
            // USERPROFILE is process-wide; it is set here so that forms created later in the test
            // start from this profile.
            Environment.SetEnvironmentVariable("USERPROFILE", profile);
        }

        public void Dispose()
        {
            // The form's local pane moves the current directory along.
            Environment.CurrentDirectory = cwd;
        }

        /// <summary>
        /// Shows a new form and logs in with Services.User and the given password; the form comes
        /// back still open whether or not the login was accepted.
        /// </summary>
        private static UploadManager Connect(string password)
        {
            UploadManager form = new UploadManager();
            form.Show();
            Ui.Type(form, "textUser", Services.User);
            Ui.Type(form, "textPass", password);
            Ui.Click(form, "Connect");
            return form;
        }

        private static ListViewItem Row(UploadManager form, string list, string name)
        {
            // Single throws unless exactly one row carries that text, so a missing or duplicated
            // name fails the test here; the row is left selected for the button clicked next.
            ListViewItem row = Ui.Field<ListView>(form, list).Items.Cast<ListViewItem>().Single(i => i.Text == name);
            row.Selected = true;
            return row;
        }

        private static string[] Names(UploadManager form, string list)
        {
            // Texts are returned in display order, so array equality also checks their order.
            return Ui.Field<ListView>(form, list).Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        /// <summary>Clicks the transfer button and waits for the transfer's closing message.</summary>
        private static void Transfer(UploadManager form, string button)
        {
            // The count is taken before the click, so the wait ends only on a message added by
            // this transfer.
            int messages = Ui.Messages.Count;
            // The answer is set up before the click because the click itself can raise the message
            // box.
            Ui.OnMessage(DialogResult.OK);
            Ui.Click(form, button);
            Ui.WaitFor(() => Ui.Messages.Count > messages);
        }

        [Fact]
        public void ConnectsListsAndShowsTheTrace()
        {
            string root = Services.FtpRoot();
            Directory.CreateDirectory(Path.Combine(root, "site"));
            File.WriteAllText(Path.Combine(root, "a.txt"), "a");
            Ui.Run(() =>
            {
                UploadManager form = Connect(Services.Password);
                // Expects the parent entry, then the folder, then the file, in that order.
                Assert.Equal(new[] { "..", "site", "a.txt" }, Names(form, "listViewRemote"));
                Assert.False(Ui.Field<GroupBox>(form, "groupBoxConnect").Visible);
                // 230 is the FTP reply for a completed login, so the trace holds the server's side
                // of the exchange.
                Assert.Contains(Ui.Field<ListBox>(form, "listFTPTrace").Items.Cast<string>(), l => l.StartsWith("230"));

                Row(form, "listViewRemote", "site");
                // Calls the private double-click handler directly; it acts on the row selected
                // above, and the sender is null.
                Ui.Call(form, "listViewRemote_DoubleClick", null, EventArgs.Empty);
                Assert.Equal("/site", Ui.Field<TextBox>(form, "textRemotePath").Text);
                // Double-clicking ".." moves back up, from /site to /.
                Row(form, "listViewRemote", "..");
                Ui.Call(form, "listViewRemote_DoubleClick", null, EventArgs.Empty);
                Assert.Equal("/", Ui.Field<TextBox>(form, "textRemotePath").Text);
                form.Close();
            });
        }

        [Fact]
        public void WrongPasswordShowsTheServersAnswerAndKeepsTheLogin()
        {
            Services.FtpRoot();
            Ui.Run(() =>
            {
                // Two OK answers are set up before Connect, for the message boxes raised by the
                // refused login; the last message must contain 530, the FTP reply for a failed
                // login.
                Ui.OnMessage(DialogResult.OK);
                Ui.OnMessage(DialogResult.OK);
                UploadManager form = Connect("wrong");
                Assert.Contains("530", Ui.Messages[Ui.Messages.Count - 1]);
                Assert.True(Ui.Field<GroupBox>(form, "groupBoxConnect").Visible);
                form.Close();
            });
        }

        [Fact]
        public void LocalFolderThatCantBeListedIsReportedAndLeavesTheWindowOpen()
        {
            // The documents folder is a file here, as a folder that can't be listed.
            Directory.Delete(documents);
            File.WriteAllText(documents, "");
            Ui.Run(() =>
            {
                // Answers the error shown when the new form first lists the documents path.
                Ui.OnMessage(DialogResult.OK);
                UploadManager form = new UploadManager();
                form.Show();
                // When listing fails, only the parent entry is left in the pane.
                Assert.Equal(new[] { ".." }, Names(form, "listViewLocal"));

                Ui.Type(form, "textLocalPath", Path.Combine(documents, "missing"));
                // A path below a file cannot be listed either, so refreshing raises a second
                // error.
                Ui.OnMessage(DialogResult.OK);
                Ui.Click(form, "lblRefreshLocal");
                Assert.Equal(new[] { ".." }, Names(form, "listViewLocal"));
                // Both errors name the documents path, so exactly two messages contain it.
                Assert.Equal(2, Ui.Messages.FindAll(m => m.Contains(documents)).Count);
                form.Close();
            });
        }

        [Fact]
        public void UploadsDownloadsRenamesAndDeletes()
        {
            string root = Services.FtpRoot();
            File.WriteAllText(Path.Combine(documents, "page.html"), "<p>page</p>");
            File.WriteAllText(Path.Combine(root, "remote.txt"), "remote");
            Ui.Run(() =>
            {
                UploadManager form = Connect(Services.Password);

                Row(form, "listViewLocal", "page.html");
                // After an upload the remote list is expected to show the new file, and after a
                // download the local list is expected to show it.
                Transfer(form, "Upload");
                Assert.Equal("<p>page</p>", File.ReadAllText(Path.Combine(root, "page.html")));
                Assert.Contains("page.html", Names(form, "listViewRemote"));

                Row(form, "listViewRemote", "remote.txt");
                Transfer(form, "Download");
                Assert.Equal("remote", File.ReadAllText(Path.Combine(documents, "remote.txt")));
                Assert.Contains("remote.txt", Names(form, "listViewLocal"));

                Row(form, "listViewRemote", "page.html");
                // The rename dialog handler is registered before the click that opens it; it types
                // the new name and presses OK.
                Ui.On<NewFileNameForm>(f => { Ui.Type(f, "txtName", "renamed.html"); Ui.Click(f, "btnOK"); });
                Ui.Click(form, "Rename");
                Assert.True(File.Exists(Path.Combine(root, "renamed.html")));
                Assert.Contains("renamed.html", Names(form, "listViewRemote"));

                Row(form, "listViewRemote", "renamed.html");
                Ui.Click(form, "DeleteRemote");
                Assert.False(File.Exists(Path.Combine(root, "renamed.html")));
                Assert.DoesNotContain("renamed.html", Names(form, "listViewRemote"));

                Row(form, "listViewLocal", "remote.txt");
                Ui.Click(form, "DeleteLocal");
                Assert.False(File.Exists(Path.Combine(documents, "remote.txt")));
                Assert.DoesNotContain("remote.txt", Names(form, "listViewLocal"));
                form.Close();
            });
        }
    }
}
