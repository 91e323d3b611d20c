using System;
using System.IO;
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
            bool panels = false;
            Ui.Run(() =>
            {
                ModifyRegistry reg = new ModifyRegistry();
                reg.Write("AutoSignIn", "false");
                reg.Write("WithoutID", "true");
                Ui.On<Authentication>(f => Ui.Click(f, "btnSignIn"));
                Ui.On<MainEditor>(f =>
                {
                    panels = Ui.Field<Control>(f, "fileManager").Visible && Ui.Field<Control>(f, "layoutManager").Visible
                        && Ui.Field<Control>(f, "displayHistory").Visible;
                    f.Close();
                });
                typeof(Global).GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            });
            Assert.True(panels);
            Assert.False(Global.WithTeldevoID);
        }
    }
}
