/*
 * Tests the layout manager's thumbnails against a fresh Site. Thumbnail finds a named Template
 * inside one of the manager's TemplateGroup fields, so its click handlers can be called directly.
 * Double-clicking a layout asks for confirmation, then replaces the selected page with the
 * layout's template file and records the layout's marker as the first line of the page's info.
 * Selecting thumbnails is exclusive. The New Page link builds a page from txt00.html with the
 * typed title. Templates are read from ctrlLayoutManager.LayoutFolder, which Ui points at the
 * Layouts copy in the test output folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MobileSiteEditor;
using Xunit;

namespace Tests
{
    public class LayoutTests
    {
        private static Template Thumbnail(Site site, string group, string name)
        {
            TemplateGroup templates = Ui.Field<TemplateGroup>(Ui.Field(site.App, "layoutManager"), group);
            // Single throws when no template, or more than one, has the name, so a renamed
            // thumbnail fails here.
            return templates.templates.Single(t => t.name == name);
        }

        [Fact]
        public void DoubleClickedLayoutRewritesTheSelectedPageUnlessDeclined()
        {
            Ui.Run(() =>
            {
                using (Site site = new Site())
                {
                    string page = Path.Combine(site.Root, "index.html");
                    site.Select("index.html");

                    // Declining the confirmation leaves the page without an image and its info
                    // unchanged.
                    Ui.OnMessage(DialogResult.No);
                    Ui.Call(Thumbnail(site, "iTemplates", "img03"), "picTemplate_DoubleClick", null, EventArgs.Empty);
                    Assert.DoesNotContain("<IMG", File.ReadAllText(page));
                    Assert.Equal("NOTEXT\nNO\n", site.Info(page).Replace("\r", ""));

                    Ui.OnMessage(DialogResult.Yes);
                    Ui.Call(Thumbnail(site, "iTemplates", "img03"), "picTemplate_DoubleClick", null, EventArgs.Empty);
                    // Accepting makes the page text equal to the template file and sets the info's
                    // first line to HEADER_IMG_FOOTER.
                    Assert.Equal(File.ReadAllText(Path.Combine(ctrlLayoutManager.LayoutFolder, "ImageLayouts", "templates", "img03.html")), File.ReadAllText(page));
                    Assert.Equal("HEADER_IMG_FOOTER\nNO\n", site.Info(page).Replace("\r", ""));
                    Assert.Contains("<IMG", site.App.docEdit.documentElement.outerHTML);

                    // A layout whose template is missing leaves the page and its info as they were.
                    string template = Path.Combine(ctrlLayoutManager.LayoutFolder, "ImageLayouts", "templates", "img04.html");
                    // The template file is moved aside so that applying img04 finds nothing to
                    // copy; the finally block moves it back for the other tests.
                    File.Move(template, template + ".off");
                    try
                    {
                        string before = File.ReadAllText(page);
                        Ui.OnMessage(DialogResult.Yes);
                        // Two answers in order: Yes to confirm, then OK to the message that
                        // follows; the page and its info keep the img03 state.
                        Ui.OnMessage(DialogResult.OK);
                        Ui.Call(Thumbnail(site, "iTemplates", "img04"), "picTemplate_DoubleClick", null, EventArgs.Empty);
                        Assert.Equal(before, File.ReadAllText(page));
                        Assert.Equal("HEADER_IMG_FOOTER\nNO\n", site.Info(page).Replace("\r", ""));
                    }
                    finally
                    {
                        File.Move(template + ".off", template);
                    }
                }
            });
        }

        [Fact]
        public void SelectingAThumbnailDeselectsTheOthersAndBlankPageAddsAPage()
        {
            Ui.Run(() =>
            {
                using (Site site = new Site())
                {
                    Template text = Thumbnail(site, "tTemplates", "txt01"), mix = Thumbnail(site, "mTemplates", "mix05");
                    Ui.Call(text, "picTemplate_Click", null, EventArgs.Empty);
                    Ui.Call(mix, "picTemplate_Click", null, EventArgs.Empty);
                    // Clicking mix05 after txt01 leaves only mix05 selected, across groups.
                    Assert.False(text.isSelected);
                    Assert.True(mix.isSelected);

                    site.Select("demo");
                    Ui.On<NewFile>(f => { Ui.Type(f, "txtName", "blank"); Ui.Type(f, "txtTitle", "Our story"); Ui.Click(f, "btnOK"); });
                    Ui.Click(Ui.Field(site.App, "layoutManager"), "linklblNewPage");
                    string page = Path.Combine(site.Root, "blank.html");
                    // The title is inserted just after "<TITLE>", so a template holding
                    // "<TITLE></TITLE>" gives "<TITLE>Our story</TITLE>".
                    Assert.Equal(File.ReadAllText(Path.Combine(ctrlLayoutManager.LayoutFolder, "TextLayouts", "templates", "txt00.html")).Replace("<TITLE>", "<TITLE>Our story"),
                        File.ReadAllText(page));
                    Assert.Equal("NOTEXT\nNO\n", site.Info(page).Replace("\r", ""));
                    Assert.Contains("blank.html", site.Rows);

                    site.Select("demo");
                    Ui.On<NewFile>(f => { Ui.Type(f, "txtName", "blank"); Ui.Click(f, "btnOK"); });
                    // A second page with the same name is refused with "File Already Exists!", and
                    // the first page keeps its title.
                    Ui.OnMessage(DialogResult.OK);
                    Ui.Click(Ui.Field(site.App, "layoutManager"), "linklblNewPage");
                    Assert.Equal("File Already Exists!", Ui.Messages[Ui.Messages.Count - 1]);
                    Assert.Contains("<TITLE>Our story</TITLE>", File.ReadAllText(page));
                }
            });
        }
    }
}
