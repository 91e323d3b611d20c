/*
 * Opens the editor's main window and makes a new site through the layout manager's New Mobile Site
 * link, answering the folder name dialog with the site name and then the folder browser with a
 * fresh temporary folder. Rows and Nodes read the file manager's tree back from its panel, Select
 * and Menu click rows and items by name, and Info reads a page's info text. Dispose closes the
 * window and clears the file manager's static project path and collapsed set, so the next Site
 * starts empty.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MobileSiteEditor;

namespace Tests
{
    /// <summary>
    /// A main window with a new site made through "New Mobile Site ..." in a temporary folder.
    /// Runs on the UI thread.
    /// </summary>
    public class Site : IDisposable
    {
        public readonly MainEditor App;
        public readonly string Folder;
        public readonly string Root;

        public Site(string name = "demo")
        {
            Folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            Root = Path.Combine(Folder, name);
            Global.app = App = new MainEditor();
            App.Show();
            // Answers are consumed in order: the name dialog comes first, then the next window,
            // whose owner field is cast to FolderBrowserDialog and given the temporary folder.
            Ui.On<NewFolder>(f => { Ui.Type(f, "txtName", name); Ui.Click(f, "btnOK"); });
            Ui.On<Form>(f => { ((FolderBrowserDialog)Ui.Field(f, "owner")).SelectedPath = Folder; f.DialogResult = DialogResult.OK; });
            Ui.Click(Ui.Field(App, "layoutManager"), "linklblNewMobile");
        }

        public ctrlFileManager Files
        {
            get { return Ui.Field<ctrlFileManager>(App, "fileManager"); }
        }

        public string[] Rows
        {
            get { return Nodes.Select(n => n.linktext).ToArray(); }
        }

        public flatnode[] Nodes
        {
            get { return Ui.Field<Panel>(Files, "pnlTree").Controls.OfType<flatnode>().ToArray(); }
        }

        /// <summary>Clicks the row's name, as a user selects a page or folder.</summary>
        public flatnode Select(string row)
        {
            flatnode node = Nodes.Single(n => n.linktext == row);
            // The row is passed as sender with a left-click argument and no link.
            Ui.Call(node, "linkName_LinkClicked", node, new LinkLabelLinkClickedEventArgs(null, MouseButtons.Left));
            return node;
        }

        /// <summary>Clicks the file manager's menu item or button.</summary>
        public void Menu(string item)
        {
            Ui.Click(Files, item);
        }

        public string Info(string page)
        {
            string name = Path.GetFileNameWithoutExtension(page);
            // The info lies beside the page, in info/<name>/<name>.txt: for demo/index.html it is
            // demo/info/index/index.txt.
            return File.ReadAllText(Path.Combine(Path.GetDirectoryName(page), "info", name, name + ".txt"));
        }

        public void Dispose()
        {
            App.Close();
            ctrlFileManager.ProjectPath = "";
            ctrlFileManager.Collapsed.Clear();
        }
    }
}
