/*
 * Drives the editor's forms end to end: each test does its work inside Ui.Run, registers the
 * handler for a form before the step that opens it, stores what it finds in locals, and makes its
 * assertions after the run returns, either on those locals or on history.txt.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MobileSiteEditor;
using Xunit;

namespace Tests
{
    public class EditorTests
    {
        [Fact]
        public void SignInWithoutIdOpensTheMainWindowWithItsPanels()
        {
            // This is set inside the MainEditor handler and checked only after Ui.Run returns, so
            // it stays false if that form never opened.
            bool panels = false;
            Ui.Run(() =>
            {
                ModifyRegistry reg = new ModifyRegistry();
                // With automatic sign-in off, the sign-in form has to be clicked through;
                // WithoutID set to true is what the final assertion expects to leave Global's ID
                // flag false.
                reg.Write("AutoSignIn", "false");
                reg.Write("WithoutID", "true");
                Ui.On<Authentication>(f => Ui.Click(f, "btnSignIn"));
                Ui.On<MainEditor>(f =>
                {
                    panels = Ui.Field<Control>(f, "fileManager").Visible && Ui.Field<Control>(f, "layoutManager").Visible
                        && Ui.Field<Control>(f, "displayHistory").Visible;
                    f.Close();
                });
                // Main is static and not public, so it is found and invoked through reflection;
                // both handlers must be registered before it runs.
                typeof(Global).GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            });
            Assert.True(panels);
            Assert.False(Global.WithTeldevoID);
        }

        [Fact]
        public void OpenedPagesAreLoggedListedByTodayAndReopened()
        {
            string page = null;
            Ui.Run(() =>
            {
                using (Site site = new Site())
                {
                    site.Select("index.html");
                    // This address is what the reopened editor must show, and it must also be the
                    // first field of the last history line.
                    page = site.App.url1.Address;
                    site.App.Close();

                    // The next start lists the page under Today; a click opens it.
                    Global.app = new MainEditor();
                    Global.app.Show();
                    historynode today = Ui.Field<Panel>(Ui.Field(Global.app, "displayHistory"), "pnlContainer").Controls.OfType<historynode>().Single(n => n.LinkText == "Today");
                    // The Today link expands the node's panel. The last link with the page's
                    // address is taken because that address can be listed more than once.
                    Ui.Call(today, "linkLabel1_LinkClicked", null, null);
                    LinkLabel link = Ui.Field<Panel>(today, "panel1").Controls.OfType<LinkLabel>().Last(l => l.Text == page);
                    Ui.Call(today, "lb_LinkClicked", link, null);
                    Assert.Equal(page, Global.app.url1.Address);
                    // Checks that the page's source reached the editing document, not just the
                    // address bar.
                    Assert.Contains("<TITLE>", Global.app.docEdit.documentElement.outerHTML);
                    Global.app.Close();
                }
            });
            string[] entry = File.ReadAllLines("history.txt").Last().Split('|');
            Assert.Equal(page, entry[0]);
            Assert.Equal(DateTime.Today, DateTime.Parse(entry[1]).Date);
        }

        [Fact]
        public void HistoryDropsEntriesOlderThanTwoWeeks()
        {
            // Windows line endings, and a line that can't be dated, which is kept with those after it.
            File.WriteAllText("history.txt", "old.html|" + DateTime.Now.AddDays(-15) + "\r\nno date\r\nrecent.html|" + DateTime.Now.AddDays(-13) + "\r\n");
            // Just opening and closing the editor prunes the file: the 15-day-old entry goes,
            // while the 13-day-old one stays.
            Ui.Run(() =>
            {
                Global.app = new MainEditor();
                Global.app.Show();
                Global.app.Close();
            });
            Assert.Equal(new[] { "no date", "recent.html" }, File.ReadAllLines("history.txt").Select(l => l.Split('|')[0]));
            // The file is written back with bare newlines, so no carriage return survives.
            Assert.DoesNotContain("\r", File.ReadAllText("history.txt"));
        }

        [Fact]
        public void SpellCheckSuggestsAndChangesTheWordInThePage()
        {
            Ui.Run(() =>
            {
                using (Site site = new Site())
                {
                    site.Select("index.html");
                    site.App.docEdit.body.innerHTML = "<P>Helo wrld</P>";
                    TextBox view = (TextBox)site.App.axWebBrowser1.Controls[0];
                    // Selects the nine characters "Helo wrld", so the spell check starts from this
                    // selection.
                    view.Select(view.Text.IndexOf("Helo wrld"), 9);
                    Ui.On<SpellCheck>(f =>
                    {
                        ListBox suggestions = Ui.Field<ListBox>(f, "lstSuggestions");
                        Assert.Equal("Helo", Ui.Field<TextBox>(f, "txtText").SelectedText);
                        Assert.Contains("hello", suggestions.Items.Cast<string>());
                        suggestions.SelectedItem = "hello";
                        // Changing a word to the chosen suggestion moves on to the next misspelt
                        // word.
                        Ui.Click(f, "btnChange");
                        // The last word, however short, can be changed too; then nothing is left to change.
                        Assert.Equal("wrld", Ui.Field<TextBox>(f, "txtText").SelectedText);
                        suggestions.SelectedItem = "world";
                        Ui.Click(f, "btnChange");
                        Assert.False(Ui.Field<Button>(f, "btnChange").Enabled);
                        f.Close();
                    });
                    ToolBar bar = Ui.Field<ToolBar>(site.App, "toolBar1");
                    // Toolbar button 0 opens the spell check whose handler was registered above;
                    // once that form closes, both changes must be in the page.
                    Ui.Call(site.App, "toolBar1_ButtonClick", bar, new ToolBarButtonClickEventArgs(bar.Buttons[0]));
                    Assert.Contains(">hello world<", site.App.docEdit.documentElement.outerHTML);
                }
            });
        }
    }
}
