// Stand-in for the web browser ActiveX control (AxSHDocVw.AxWebBrowser). A browser is a renderer
// and can't be had here: Navigate loads the file into a new mshtml.HTMLDocument and the control
// shows the page's HTML source in a text view, editable while the document's designMode is "On".
using System.IO;
using System.Windows.Forms;

namespace AxSHDocVw
{
    public class AxWebBrowser : UserControl
    {
        private readonly TextBox view;
        private mshtml.HTMLDocument document;

        public AxWebBrowser()
        {
            view = new TextBox();
            view.Multiline = true;
            view.ScrollBars = ScrollBars.Both;
            view.WordWrap = false;
            view.ReadOnly = true;
            view.HideSelection = false;
            view.Dock = DockStyle.Fill;
            Controls.Add(view);
        }

        /// <summary>The loaded page's mshtml.HTMLDocument, or null.</summary>
        public object Document
        {
            get { return document; }
        }

        /// <summary>Loads the file at URL; a null URL clears the control.</summary>
        public void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
        {
            document = null;
            view.ReadOnly = true;
            view.Text = URL == null ? "" : File.ReadAllText(URL);
            if (URL != null)
                document = new mshtml.HTMLDocument(view);
        }
    }
}
