/*
 * Checks the web side: the resize.aspx page of the test web app, plus the sign-in dialog and
 * directory service proxy, both on the same host. Get downloads an image through that page,
 * records its Content-Type, rejects a body that holds the same bytes twice, then decodes it. The
 * resize theory saves a 200 by 100 picture under a random name with the extension being tested,
 * then checks the type and sizes for given, zero and absent dimensions. The remaining tests cover
 * the fallback image, sign-in with an ID, and the directory service calls.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using MobileSiteEditor;
using MobileSiteEditor.TeldevoWebServices;
using Xunit;

namespace Tests
{
    public class WebTests
    {
        private static Image Get(string query, out string type)
        {
            using (WebClient client = new WebClient())
            {
                byte[] body = client.DownloadData(Services.Host + "/NewTest/resize.aspx?" + query);
                type = client.ResponseHeaders["Content-Type"];
                // If the body has even length and its first half equals its second, the image was
                // written twice; a 10-byte body, for example, is split at 5 and the two halves
                // compared.
                int half = body.Length / 2;
                Assert.False(body.Length % 2 == 0 && body.Take(half).SequenceEqual(body.Skip(half)), "the image twice");
                return Image.FromStream(new MemoryStream(body));
            }
        }

        [Theory]
        [InlineData(".tiff", "image/tiff")]
        [InlineData(".png", "image/png")]
        [InlineData(".bmp", "image/bmp")]
        public void ResizeServesTheImageResizedInItsOwnType(string extension, string expected)
        {
            string app = Services.WebApp();
            string name = Guid.NewGuid().ToString("N") + extension;
            // The picture is always saved in PNG format, so the expected Content-Type tracks the
            // file's extension rather than its contents, for example image/tiff for .tiff.
            using (Bitmap picture = new Bitmap(200, 100))
                picture.Save(Path.Combine(app, name), System.Drawing.Imaging.ImageFormat.Png);
            string type;
            Image resized = Get("FileName=" + name + "&width=40&height=30", out type);
            Assert.Equal(expected, type);
            Assert.Equal(new Size(40, 30), resized.Size);
            // A width and height of 0 are expected to give 100 by 100, and leaving them out the
            // original 200 by 100.
            Assert.Equal(new Size(100, 100), Get("FileName=" + name + "&width=0&height=0", out type).Size);
            Assert.Equal(new Size(200, 100), Get("FileName=" + name, out type).Size);
            File.Delete(Path.Combine(app, name));
        }

        [Fact]
        public void MissingOrOutsideFilesGiveTheFallbackImage()
        {
            string app = Services.WebApp();
            // Copies the fallback picture into the app's parent folder, overwriting any copy from
            // an earlier run.
            File.Copy(Path.Combine(app, "Images", "mobile.jpg"), Path.Combine(app, "..", "outside.jpg"), true);
            string type;
            // A missing file is answered with a 120 by 160 JPEG, and a path leading out of the app
            // folder is expected to get an image of the same size.
            Assert.Equal(new Size(120, 160), Get("FileName=missing.jpg", out type).Size);
            Assert.Equal("image/jpeg", type);
            Assert.Equal(new Size(120, 160), Get("FileName=../outside.gif", out type).Size);
        }

        [Fact]
        public void SignInWithAnIdIsCheckedByTheDirectoryService()
        {
            Services.WebApp();
            // The flag is cleared first, so the later assertion shows that signing in set it.
            Global.IsTeldevoClient = false;
            Ui.Run(() =>
            {
                Ui.On<Authentication>(f =>
                {
                    // With chkWithoutID cleared, the wrong password must leave the dialog open;
                    // the correct one then closes it with OK.
                    Ui.Field<CheckBox>(f, "chkWithoutID").Checked = false;
                    Ui.Type(f, "txtUser", "demo");
                    Ui.Type(f, "txtPass", "wrong");
                    Ui.Click(f, "btnSignIn");
                    Assert.True(f.Visible);
                    Ui.Type(f, "txtPass", "demo");
                    Ui.Click(f, "btnSignIn");
                });
                // Answers the invalid-credentials message raised by the first attempt.
                Ui.OnMessage(DialogResult.OK);
                Assert.Equal(DialogResult.OK, new Authentication().ShowDialog());
            });
            Assert.Equal("Invalid User Name or Password", Ui.Messages[Ui.Messages.Count - 1]);
            Assert.True(Global.IsTeldevoClient);
            Global.IsTeldevoClient = false;
            Assert.Equal("demo", Global.TeldevoUser);
            // The user name and the WithoutID choice are read back through ModifyRegistry, with
            // WithoutID stored as the string "false".
            Assert.Equal("demo", new ModifyRegistry().Read("UserName"));
            Assert.Equal("false", new ModifyRegistry().Read("WithoutID"));
        }

        [Fact]
        public void DirectoryServiceListsLoadsSearchesAndAdds()
        {
            Services.WebApp();
            WJLoadDirectory service = new WJLoadDirectory();
            Assert.StartsWith(Services.Host, service.Url);
            // The counts and titles match the data the web app is seeded with.
            Assert.Equal(2, service.ListCities("Australia").Tables[0].Rows.Count);
            Assert.Equal(1, service.LoadDirectories(1, "English").Tables[0].Rows.Count);
            Assert.Equal("Harbour News", service.LoadDirectory(5, 1, "English").Tables[0].Rows[0]["Title"]);
            Assert.Equal("Coast Stays", service.SearchByLocation("hotels", 1, "Chennai").Tables[0].Rows[0]["Title"]);
            Assert.Equal(0, service.SearchByLocation("hotels", 0, "Australia").Tables[0].Rows.Count);

            string tag = service.AddTag("bread");
            // AddTag returns ids as strings, and consecutive calls return consecutive numbers, for
            // example 7 then 8.
            Assert.Equal((int.Parse(tag) + 1).ToString(), service.AddTag("rolls"));
            // The tag id makes the site title and user name unique for each run.
            string site = service.SubmitSite("Test Bakery " + tag, "http://bakery.example/", "Bread", "bread", "a@example.com", "xhtml", "demo", "02", "0400");
            Assert.Equal(site, service.SearchKey("Test Bakery " + tag).Tables[0].Rows[0]["SiteID"]);
            // CheckIDExist answers with the strings "false" and "true"; registering the user
            // through GetTeldevoID changes the answer to "true".
            Assert.Equal("false", service.CheckIDExist("user" + tag, "pw"));
            service.GetTeldevoID("u@example.com", "user" + tag, "pw", "02", "0400");
            Assert.Equal("true", service.CheckIDExist("user" + tag, "pw"));
        }
    }
}
