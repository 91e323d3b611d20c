/*
 * Shows one collapsible group of history entries as a header link with a panel beneath it. On load
 * it reads history.txt from the working directory into lines. Clicking the header raises
 * SelectNode. When the group is collapsed, that click also fills the panel with one link for each
 * "name|date" line whose date falls between StartDate and EndDate inclusive. Clicking again, or
 * setting collapse to true, disposes those links. Clicking an entry raises SelectPage with its
 * name, and every resize raises Expand so the host can lay the nodes out again. Each event needs a
 * subscriber before it fires, because the delegates are invoked without a null check.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
namespace MobileSiteEditor
{
	public class historynode : System.Windows.Forms.UserControl
	{
        private String[] historyLines;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolTip toolTip1;
        private DateTime stdt;
        private DateTime enddt;
        private System.ComponentModel.IContainer components;
		public delegate void ExpandHandler(object sender,System.EventArgs e);
		public delegate void SelectHandler(object sender,TemplateArgs ta);
        public delegate void SelectPageHandler(object sender, TemplateArgs ta);
        private ExpandHandler expandHandler;
		private SelectHandler selectHandler;
        private SelectPageHandler selectPageHandler;

		/// <summary>
		/// Explicit add and remove accessors store subscribers in the private delegate fields,
		/// which the handlers below invoke directly.
		/// </summary>
		public event ExpandHandler Expand {add {expandHandler+=value;} remove {expandHandler-=value;}}
		public event SelectHandler SelectNode {add {selectHandler+=value;} remove {selectHandler-=value;}}
        public event SelectPageHandler SelectPage { add { selectPageHandler+=value; } remove { selectPageHandler-=value; } }
        
        public bool expanded = false;

		public historynode()
		{
			InitializeComponent();
		}

    	protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}


		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// linkLabel1
			// 
			this.linkLabel1.Location = new System.Drawing.Point(3, 3);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(177, 18);
			this.linkLabel1.TabIndex = 0;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "linkLabel1";
			this.linkLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.toolTip1.SetToolTip(this.linkLabel1, "hello");
			this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			// 
			// panel1
			// 
			this.panel1.Location = new System.Drawing.Point(15, 21);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(330, 3);
			this.panel1.TabIndex = 1;
			// 
			// historynode
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.linkLabel1);
			this.Name = "historynode";
			this.Size = new System.Drawing.Size(351, 27);
			this.Resize += new System.EventHandler(this.historynode_Resize);
			this.Load += new System.EventHandler(this.historynode_Load);
			this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Setting Height here raises Resize, and so Expand, so the Expand subscriber must be
        /// attached before the control loads. If reading fails, historyLines stays null, and a
        /// later expand ends in the empty catch with no entries listed.
        /// </summary>
        private void historynode_Load(object sender, System.EventArgs e)
        {
            try
            {
                StreamReader wadjafilereader = new StreamReader(@"history.txt");
                string TeldevoContent = wadjafilereader.ReadToEnd();
                // Splitting on '\n' alone leaves any '\r' from CRLF line endings on the end of
                // each line, where it becomes part of the date field.
                this.historyLines = TeldevoContent.Split('\n');

                this.Height = linkLabel1.Height + panel1.Height;
                wadjafilereader.Close();
            }
            catch (Exception ex)
            {
                MsgBox.ShowError(ex.Message);
            }
        }

        private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            TemplateArgs t = new TemplateArgs(linkLabel1.Text, LayoutType.TEXT);
            // SelectNode fires on every header click, before the control expands or collapses.
            selectHandler(this, t);

            if (!expanded)
            {

                bool afterEmptyName = false;
                // k counts the rows placed so far and sets each link's Top at 18 px per row.
                int k = 0;


                try
                {
                    // A bad line (no '|' or a date that won't parse) is skipped, so the entries
                    // after it are still listed.
                    for (int i = 0; i < this.historyLines.Length; i++)
                    {
                        string[] fields = this.historyLines[i].Split('|');

                        DateTime dt;
                        if (fields.Length < 2 || !DateTime.TryParse(fields[1], out dt))
                            continue;

                         // Only the date parts are compared, so any time of day on the start or
                         // end date counts. If StartDate and EndDate are never set, both are
                         // DateTime.MinValue and nothing matches.
                         if (dt.Date >= stdt.Date && dt.Date <= enddt.Date)
                        {
                           {
                             // An empty page name adds no link, but it sets afterEmptyName, which
                             // the next link then uses.
                             if (fields[0].Length == 0)
                            {
                                afterEmptyName = true;
                            }
                            else
                            {

                            LinkLabel ll = new LinkLabel();
                            ll.Height = 19;
                            ll.LinkClicked += new LinkLabelLinkClickedEventHandler(lb_LinkClicked);
                            ll.Text = fields[0];
                            ll.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                            ll.Top = 18 * k;
                            if (!afterEmptyName)
                            {
                                k++;
                                // The panel grows 19 px for each counted row from its current
                                // height. On a first expansion with three rows, the 3 px panel
                                // becomes 60 px, the links sit at 0, 18 and 36, and the control is
                                // 80 px tall.
                                this.panel1.Height += 19;
                            }
                            ll.Left = 0;
                            ll.Width = 500;
                            toolTip1.SetToolTip(ll, fields[0]);


                            this.panel1.Controls.Add(ll);
                            // Each change of Height raises Resize, so Expand fires once for each
                            // link added.
                            this.Height = panel1.Height + 20 ;

                            afterEmptyName = false;
                            }
                        }
                        }
                    }
                }
                catch
                {
                }
                if (!expanded)
                {
                    // The group is marked expanded even when no entry matched, so the next click
                    // takes the collapse branch.
                    this.expanded = true;
                }
            }
            else
            {
                this.Height = linkLabel1.Height;
                this.expanded = false;
                // Children are disposed from last to first because disposing a control removes it
                // from the collection and shifts the later indexes.
                for (int c = panel1.Controls.Count - 1; c >= 0; c--)
                    panel1.Controls[c].Dispose();
                panel1.Controls.Clear();
                panel1.Height = 0;
            }
        }
        public DateTime StartDate
        {
            get { return stdt; }
            set { stdt = value; }
        }
        public DateTime EndDate
        {
            get { return enddt; }
            set { enddt = value; }
        }

        public string LinkText
        {
            get
            {
                return linkLabel1.Text;
            }
            set
            {
                linkLabel1.Text = value;
            }
        }

        /// <summary>
        /// Setting true collapses the group in the same way as a second header click, and setting
        /// false does nothing. The getter reports true whenever the group is not expanded.
        /// </summary>
        public bool collapse
        {
            set
            {
                if (value)
                {
                    this.Height = linkLabel1.Height;
                    this.expanded = false;
                    for (int c = panel1.Controls.Count - 1; c >= 0; c--)
                        panel1.Controls[c].Dispose();
                    panel1.Controls.Clear();
                    panel1.Height = 0;
                }
            }
            get
            {
                if (!expanded)
                    return (true);
                else
                    return (false);
            }
        }

        private void historynode_Resize(object sender, System.EventArgs e)
        {
            // Forwards every size change, including the ones made by expanding and collapsing, to
            // the Expand subscriber.
            expandHandler(this, e);
        }

        private void lb_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {


            // The sender is the entry link that was clicked, so its text is the page name passed
            // on to SelectPage.
            LinkLabel templabel = (LinkLabel)sender;
            TemplateArgs t = new TemplateArgs(templabel.Text, LayoutType.TEXT);

            selectPageHandler(this, t);



        }

		} // UserControl
} // namespace MobileSiteEditor
