// Stand-in for the MSHTML editing engine (the mshtml interop types). MSHTML is a renderer and
// can't be had here: the document holds the page's HTML source, shown and edited as text in the
// AxWebBrowser stand-in's view; its selection is that view's selection. Title and body are read
// and written with HtmlAgilityPack.
using System;
using System.Windows.Forms;

namespace mshtml
{
    public interface DispHTMLDocument
    {
        string title { get; set; }
    }

    public interface IHTMLSelectionObject
    {
        /// <summary>"None" or "Text".</summary>
        string type { get; }
        object createRange();
    }

    public interface IHTMLTxtRange
    {
        string text { get; set; }
        /// <summary>Searches count characters on from the range's start; on a match the range
        /// becomes the match. Flags: 2 whole word, 4 match case.</summary>
        bool findText(string String, int count, int Flags);
    }

    public interface IHTMLElement
    {
        string innerHTML { get; set; }
        string outerHTML { get; }
    }

    public class HTMLDocument : DispHTMLDocument
    {
        internal readonly TextBox view;
        private string mode = "Off";

        internal HTMLDocument(TextBox view)
        {
            this.view = view;
            view.ReadOnly = true;
        }

        /// <summary>"On" makes the page editable in the view.</summary>
        public string designMode
        {
            get { return mode; }
            set { mode = value; view.ReadOnly = mode != "On"; }
        }

        public IHTMLSelectionObject selection
        {
            get { return new Selection(this); }
        }

        public IHTMLElement documentElement
        {
            get { return new Element(this, "html"); }
        }

        public IHTMLElement body
        {
            get { return new Element(this, "body"); }
        }

        public string title
        {
            get
            {
                HtmlAgilityPack.HtmlNode node = Parse().DocumentNode.SelectSingleNode("//title");
                return node == null ? "" : HtmlAgilityPack.HtmlEntity.DeEntitize(node.InnerText);
            }
            set
            {
                HtmlAgilityPack.HtmlDocument page = Parse();
                HtmlAgilityPack.HtmlNode node = page.DocumentNode.SelectSingleNode("//title");
                HtmlAgilityPack.HtmlNode head = page.DocumentNode.SelectSingleNode("//head");
                if (node == null && head != null)
                    node = head.AppendChild(page.CreateElement("title"));
                if (node == null)
                    return;
                node.InnerHtml = HtmlAgilityPack.HtmlEntity.Entitize(value);
                view.Text = page.DocumentNode.OuterHtml;
            }
        }

        internal HtmlAgilityPack.HtmlDocument Parse()
        {
            HtmlAgilityPack.HtmlDocument page = new HtmlAgilityPack.HtmlDocument();
            page.OptionOutputOriginalCase = true;
            page.LoadHtml(view.Text);
            return page;
        }

        private class Element : IHTMLElement
        {
            private readonly HTMLDocument doc;
            private readonly string tag;

            public Element(HTMLDocument doc, string tag)
            {
                this.doc = doc;
                this.tag = tag;
            }

            public string innerHTML
            {
                get { HtmlAgilityPack.HtmlNode node = Find(doc.Parse()); return node == null ? "" : node.InnerHtml; }
                set
                {
                    HtmlAgilityPack.HtmlDocument page = doc.Parse();
                    HtmlAgilityPack.HtmlNode node = Find(page);
                    if (node == null)
                        return;
                    node.InnerHtml = value;
                    doc.view.Text = page.DocumentNode.OuterHtml;
                }
            }

            public string outerHTML
            {
                get { HtmlAgilityPack.HtmlNode node = Find(doc.Parse()); return node == null ? doc.view.Text : node.OuterHtml; }
            }

            private HtmlAgilityPack.HtmlNode Find(HtmlAgilityPack.HtmlDocument page)
            {
                return page.DocumentNode.SelectSingleNode("//" + tag);
            }
        }

        private class Selection : IHTMLSelectionObject
        {
            private readonly HTMLDocument doc;

            public Selection(HTMLDocument doc)
            {
                this.doc = doc;
            }

            public string type
            {
                // Never gives "Control", which MSHTML returns when a control is selected.
                get { return doc.view.SelectionLength > 0 ? "Text" : "None"; }
            }

            public object createRange()
            {
                return new TextRange(doc, doc.view.SelectionStart, doc.view.SelectionLength);
            }
        }

        private class TextRange : IHTMLTxtRange
        {
            private readonly HTMLDocument doc;
            private int start, length;

            public TextRange(HTMLDocument doc, int start, int length)
            {
                this.doc = doc;
                this.start = start;
                this.length = length;
            }

            public string text
            {
                get { return doc.view.Text.Substring(start, length); }
                set
                {
                    doc.view.Text = doc.view.Text.Remove(start, length).Insert(start, value);
                    // Like MSHTML, the range collapses to the end of the text put in.
                    start += value.Length;
                    length = 0;
                }
            }

            public bool findText(string String, int count, int Flags)
            {
                string page = doc.view.Text;
                // A negative count, which MSHTML takes as a backward search, here searches forward
                // over the range's own length only.
                int end = Math.Min(page.Length, start + Math.Max(count, length));
                StringComparison how = (Flags & 4) != 0 ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
                for (int at = start; at + String.Length <= end; at++)
                {
                    if (String.Length == 0 || string.Compare(page, at, String, 0, String.Length, how) != 0)
                        continue;
                    bool whole = (at == 0 || !char.IsLetterOrDigit(page[at - 1]))
                        && (at + String.Length == page.Length || !char.IsLetterOrDigit(page[at + String.Length]));
                    if ((Flags & 2) == 0 || whole)
                    {
                        start = at;
                        length = String.Length;
                        return true;
                    }
                }
                return false;
            }
        }
    }
}
