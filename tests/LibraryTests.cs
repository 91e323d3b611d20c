/*
 * Tests two libraries apart from the editor's windows: the spell checker's dictionary lookup and
 * suggestions, and the multicaster that turns preview control events into the AxPreview wrapper's
 * .NET events.
 */
using System;
using System.IO;
using Xunit;

namespace Tests
{
    public class LibraryTests
    {
        [Fact]
        public void SpellCheckerFindsWordsAndSuggests()
        {
            var sc = new spellcheckvb.spellcheck();
            // LoadDictArray reads dict-large.txt from the current directory, as the next test
            // relies on.
            sc.LoadDictArray();
            Assert.True(sc.SpellCheck("aardvark"));
            Assert.False(sc.SpellCheck("helo"));
            Assert.Contains("hello", sc.Suggest("helo"));
        }

        [Fact]
        public void SpellCheckerFindsTheFirstWordOfItsDictionary()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            string cwd = Environment.CurrentDirectory;
            // A three-word dictionary with CRLF endings, so its first and last words can be looked
            // up.
            File.WriteAllText(Path.Combine(dir, "dict-large.txt"), "aardvark\r\nbee\r\ncat\r\n");
            try
            {
                Environment.CurrentDirectory = dir;
                var sc = new spellcheckvb.spellcheck();
                sc.LoadDictArray();
                Assert.True(sc.SpellCheck("aardvark"));
                Assert.True(sc.SpellCheck("cat"));
                // A near-miss of the first word must not match.
                Assert.False(sc.SpellCheck("ardvark"));
            }
            finally
            {
                // The current directory is process-wide, so it is put back for later tests.
                Environment.CurrentDirectory = cwd;
            }
        }

        [Fact]
        public void MulticasterRaisesTheAxPreviewEvents()
        {
            // The first control made sets the process's marshalling thread, so it is made on the UI thread.
            Ui.Run(() =>
            {
                var preview = new AxPREVIEWLib.AxPreview();
                string fired = "";
                preview.OnClose += (s, e) => fired += "close,";
                preview.OnPreviewReady += (s, e) => fired += "ready,";
                preview.OnError += (s, e) => fired += "error,";
                preview.OnBestFitPress += (s, e) => fired += "bestfit,";
                // This handler checks that the wrapper is passed as sender and adds nothing to
                // fired, so the expected string stops at bestfit.
                preview.OnActualSizePress += (s, e) => Assert.Same(preview, s);
                PREVIEWLib.DPreviewEvents sink = new AxPREVIEWLib.AxPreviewEventMulticaster(preview);
                sink.OnClose();
                sink.OnPreviewReady();
                sink.OnError();
                sink.OnBestFitPress();
                sink.OnActualSizePress();
                Assert.Equal("close,ready,error,bestfit,", fired);
            });
        }
    }
}
