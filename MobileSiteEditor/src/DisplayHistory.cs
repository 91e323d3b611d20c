/*
 * Shows a history of pages as a vertical stack of historynode controls inside a scrolling panel: a
 * LastWeek node, one node for each earlier day of the current Monday-to-Sunday week, and a Today
 * node. On load the control first prunes history.txt of entries older than 14 days, then builds
 * the nodes for the current weekday. Each node's Expand, SelectNode and SelectPage events are
 * wired back here. SelectNode records the chosen node's text in selectednodetext, and Expand
 * restacks the nodes and collapses those whose text differs. SelectPage is passed outward through
 * SelectedPage.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;


namespace MobileSiteEditor
{
	/// <summary>
	/// Summary description for DisplayHistory.
	/// </summary>
	public class DisplayHistory : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Docked, auto-scrolling host for the history nodes. Its child order is the order they
		/// were added in, and History_Expand walks that order to restack them top to bottom, so it
		/// must hold only historynode controls.
		/// </summary>
		private System.Windows.Forms.Panel							pnlContainer;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		
		/// <summary>
		/// constructor
		/// </summary>
		public DisplayHistory()
		{
			InitializeComponent();
		}
		
		// event handler
		public delegate void SelectHandler(object sender, TemplateArgs ta); 

	
		// events
		public event SelectHandler SelectedPage;



		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Contained components are released only on an explicit Dispose, when disposing is
			// true, and before the base control cleans up.
			if( disposing )
			{
				if (components != null) components.Dispose();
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
			this.pnlContainer = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// pnlContainer
			// 
			this.pnlContainer.AutoScroll = true;
			this.pnlContainer.BackColor = System.Drawing.Color.White;
			this.pnlContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlContainer.Location = new System.Drawing.Point(0, 0);
			this.pnlContainer.Name = "pnlContainer";
			this.pnlContainer.Size = new System.Drawing.Size(352, 208);
			this.pnlContainer.TabIndex = 0;
			this.pnlContainer.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlContainer_Paint);
			// 
			// DisplayHistory
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.pnlContainer});
			this.Name = "DisplayHistory";
			this.Size = new System.Drawing.Size(352, 208);
			this.Load += new System.EventHandler(this.DisplayHistory_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void pnlContainer_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{

		}

		// decide the number of nodes based on current day
		// modified this function so that it always displays results
		// for a week starting from the current week
		private int GetNodesCount()
		{
			// DayOfWeek converts to its English enum name whatever the culture, so the case labels
			// below match on any locale.
			string strCurrentDay	= Convert.ToString(DateTime.Now.DayOfWeek);
			int iNodeCount			= 0;
			// All node dates are offsets from this instant, so they keep the current time of day
			// rather than midnight.
			DateTime dtNow			= DateTime.Now;

			// Monday is day 0 of the week. For weekday index d, LastWeek spans now minus d+7 days
			// to now minus d+1 days. Each earlier day of this week then gets a single-day node k
			// days back, and Today comes last, stacked in that order.
			switch(strCurrentDay)
			{
				case "Monday":
				{
					historynode hn1 = new historynode();
					hn1.LinkText		= "LastWeek";
					// A bare integer parses as a number of days, so this is seven days back. On a
					// Monday at 09:00, LastWeek runs from the previous Monday 09:00 to yesterday,
					// Sunday 09:00.
					hn1.StartDate		= dtNow.Subtract(TimeSpan.Parse("7"));
					hn1.EndDate			= dtNow.Subtract(TimeSpan.Parse("1"));
					hn1.Expand			+= new historynode.ExpandHandler(History_Expand);
					hn1.SelectNode		+= new historynode.SelectHandler(Node_SelectNode);
					hn1.SelectPage		+= new historynode.SelectPageHandler(History_SelectPage);
					// The first node anchors the stack at the panel's top edge.
					hn1.Top				= 0;

					historynode hn0 = new historynode();
					hn0.Expand			+= new historynode.ExpandHandler(History_Expand);
					hn0.SelectNode		+= new historynode.SelectHandler(Node_SelectNode);
					hn0.SelectPage		+= new historynode.SelectPageHandler(History_SelectPage);
					// Subtracting zero days leaves the start equal to now, so Today's range is the
					// single instant dtNow.
					hn0.StartDate		= dtNow.Subtract(TimeSpan.Parse("0"));
					hn0.EndDate			= dtNow;
					// Each later node sits below the summed heights of the nodes above it, plus
					// one pixel; that pixel is added once, not once per node.
					hn0.Top				= hn1.Height + 1;
					hn0.LinkText		= "Today";

					this.pnlContainer.Controls.Add(hn1);
					this.pnlContainer.Controls.Add(hn0);
					// The value returned is one more than the number of nodes added: two nodes
					// here give 3.
					iNodeCount			= 3;
					break;
				}
				case "Tuesday":
				{
					historynode hn2 = new historynode();
					hn2.LinkText		= "LastWeek";
					// Tuesday is index 1, so LastWeek starts 1+7 = 8 days back (last week's
					// Monday) and ends 1+1 = 2 days back (last Sunday).
					hn2.StartDate		= dtNow.Subtract(TimeSpan.Parse("8"));
					hn2.EndDate			= dtNow.Subtract(TimeSpan.Parse("2"));
					hn2.Expand			+= new historynode.ExpandHandler(History_Expand);
					hn2.SelectNode		+= new historynode.SelectHandler(Node_SelectNode);
					hn2.SelectPage		+= new historynode.SelectPageHandler(History_SelectPage);
					hn2.Top				= 0;

					historynode hn02 = new historynode();
					hn02.Expand			+= new historynode.ExpandHandler(History_Expand);
					hn02.SelectNode		+= new historynode.SelectHandler(Node_SelectNode);
					hn02.SelectPage		+= new historynode.SelectPageHandler(History_SelectPage);
					hn02.StartDate		= dtNow.Subtract(TimeSpan.Parse("1"));
					// Start and end are the same moment one day back, so this node stands for
					// yesterday, Monday.
					hn02.EndDate		= dtNow.Subtract(TimeSpan.Parse("1"));
					hn02.Top				= hn2.Height + 1;
					hn02.LinkText		= "Monday";


					historynode hn01		= new historynode();
					hn01.Expand			+= new historynode.ExpandHandler(History_Expand);
					hn01.SelectNode		+= new historynode.SelectHandler(Node_SelectNode);
					hn01.SelectPage		+= new historynode.SelectPageHandler(History_SelectPage);
					hn01.StartDate		= dtNow.Subtract(TimeSpan.Parse("0"));
					hn01.EndDate		= dtNow;
					// With every node of height h, the Tops come out as 0, h+1 and 2h+1.
					hn01.Top				= (hn2.Height + hn02.Height + 1);
					hn01.LinkText		= "Today";

					this.pnlContainer.Controls.Add(hn2);
					this.pnlContainer.Controls.Add(hn02);
					this.pnlContainer.Controls.Add(hn01);
					// Three nodes, returned as 4.
					iNodeCount			= 4;
					break;
				}
				case "Wednesday":
				{
					historynode hn3 = new historynode();
					hn3.LinkText		= "LastWeek";
					// Index 2: LastWeek covers 9 to 3 days back, and the Monday and Tuesday nodes
					// follow at 2 and 1 days back.
					hn3.StartDate		= dtNow.Subtract(TimeSpan.Parse("9"));
					hn3.EndDate			= dtNow.Subtract(TimeSpan.Parse("3"));
					hn3.Expand			+= new historynode.ExpandHandler(History_Expand);
					hn3.SelectNode		+= new historynode.SelectHandler(Node_SelectNode);
					hn3.SelectPage		+= new historynode.SelectPageHandler(History_SelectPage);
					hn3.Top				= 0;

					historynode hn03 = new historynode();
					hn03.Expand			+= new historynode.ExpandHandler(History_Expand);
					hn03.SelectNode		+= new historynode.SelectHandler(Node_SelectNode);
					hn03.SelectPage		+= new historynode.SelectPageHandler(History_SelectPage);
					hn03.StartDate		= dtNow.Subtract(TimeSpan.Parse("2"));
					hn03.EndDate		= dtNow.Subtract(TimeSpan.Parse("2"));
					hn03.Top				= hn3.Height + 1;
					hn03.LinkText		= "Monday";

					historynode hn02		= new historynode();
					hn02.Expand			+= new historynode.ExpandHandler(History_Expand);
					hn02.SelectNode		+= new historynode.SelectHandler(Node_SelectNode);
					hn02.SelectPage		+= new historynode.SelectPageHandler(History_SelectPage);
					hn02.StartDate		= dtNow.Subtract(TimeSpan.Parse("1"));
					hn02.EndDate		= dtNow.Subtract(TimeSpan.Parse("1"));
					hn02.Top			= (hn3.Height + hn03.Height + 1);
					hn02.LinkText		= "Tuesday";

					historynode hn01		= new historynode();
					hn01.Expand			+= new historynode.ExpandHandler(History_Expand);
					hn01.SelectNode		+= new historynode.SelectHandler(Node_SelectNode);
					hn01.SelectPage		+= new historynode.SelectPageHandler(History_SelectPage);
					hn01.StartDate		= dtNow.Subtract(TimeSpan.Parse("0"));
					hn01.EndDate		= dtNow;
					hn01.Top			= (hn3.Height + hn03.Height + hn02.Height + 1);
					hn01.LinkText		= "Today";

					this.pnlContainer.Controls.Add(hn3);
					this.pnlContainer.Controls.Add(hn03);
					this.pnlContainer.Controls.Add(hn02);
					this.pnlContainer.Controls.Add(hn01);
					iNodeCount			= 5;
					break;
				}
				case "Thursday":
				{
					historynode hn4 = new historynode();
					hn4.LinkText		= "LastWeek";
					// Index 3: LastWeek covers 10 to 4 days back, followed by one node each for
					// Monday through Wednesday.
					hn4.StartDate		= dtNow.Subtract(TimeSpan.Parse("10"));
					hn4.EndDate			= dtNow.Subtract(TimeSpan.Parse("4"));
					hn4.Expand			+= new historynode.ExpandHandler(History_Expand);
					hn4.SelectNode		+= new historynode.SelectHandler(Node_SelectNode);
					hn4.SelectPage		+= new historynode.SelectPageHandler(History_SelectPage);
					hn4.Top				= 0;

					historynode hn04 = new historynode();
					hn04.Expand			+= new historynode.ExpandHandler(History_Expand);
					hn04.SelectNode		+= new historynode.SelectHandler(Node_SelectNode);
					hn04.SelectPage		+= new historynode.SelectPageHandler(History_SelectPage);
					hn04.StartDate		= dtNow.Subtract(TimeSpan.Parse("3"));
					hn04.EndDate		= dtNow.Subtract(TimeSpan.Parse("3"));
					hn04.Top				= hn4.Height + 1;
					hn04.LinkText		= "Monday";

					historynode hn03		= new historynode();
					hn03.Expand			+= new historynode.ExpandHandler(History_Expand);
					hn03.SelectNode		+= new historynode.SelectHandler(Node_SelectNode);
					hn03.SelectPage		+= new historynode.SelectPageHandler(History_SelectPage);
					hn03.StartDate		= dtNow.Subtract(TimeSpan.Parse("2"));
					hn03.EndDate		= dtNow.Subtract(TimeSpan.Parse("2"));
					hn03.Top			= (hn4.Height + hn04.Height + 1);
					hn03.LinkText		= "Tuesday";

					historynode hn02		= new historynode();
					hn02.Expand			+= new historynode.ExpandHandler(History_Expand);
					hn02.SelectNode		+= new historynode.SelectHandler(Node_SelectNode);
					hn02.SelectPage		+= new historynode.SelectPageHandler(History_SelectPage);
					hn02.StartDate		= dtNow.Subtract(TimeSpan.Parse("1"));
					hn02.EndDate		= dtNow.Subtract(TimeSpan.Parse("1"));
					hn02.Top			= (hn4.Height + hn04.Height + hn03.Height + 1);
					hn02.LinkText		= "Wednesday";

					historynode hn01	= new historynode();
					hn01.Expand			+= new historynode.ExpandHandler(History_Expand);
					hn01.SelectNode		+= new historynode.SelectHandler(Node_SelectNode);
					hn01.SelectPage		+= new historynode.SelectPageHandler(History_SelectPage);
					hn01.StartDate		= dtNow.Subtract(TimeSpan.Parse("0"));
					hn01.EndDate		= dtNow;
					hn01.Top			= (hn4.Height + hn04.Height + hn03.Height + hn02.Height + 1);
					hn01.LinkText		= "Today";

					this.pnlContainer.Controls.Add(hn4);
					this.pnlContainer.Controls.Add(hn04);
					this.pnlContainer.Controls.Add(hn03);
					this.pnlContainer.Controls.Add(hn02);
					this.pnlContainer.Controls.Add(hn01);
					iNodeCount			= 6;
					break;
				}
				case "Friday":
				{

					historynode hn5 = new historynode();
					hn5.LinkText		= "LastWeek";
					// Index 4: LastWeek covers 11 to 5 days back, and Monday is 4 days back.
					hn5.StartDate		= dtNow.Subtract(TimeSpan.Parse("11"));
					hn5.EndDate			= dtNow.Subtract(TimeSpan.Parse("5"));
					hn5.Expand			+= new historynode.ExpandHandler(History_Expand);
					hn5.SelectNode		+= new historynode.SelectHandler(Node_SelectNode);
					hn5.SelectPage		+= new historynode.SelectPageHandler(History_SelectPage);
					hn5.Top				= 0;

					historynode hn05 = new historynode();
					hn05.Expand			+= new historynode.ExpandHandler(History_Expand);
					hn05.SelectNode		+= new historynode.SelectHandler(Node_SelectNode);
					hn05.SelectPage		+= new historynode.SelectPageHandler(History_SelectPage);
					hn05.StartDate		= dtNow.Subtract(TimeSpan.Parse("4"));
					hn05.EndDate			= dtNow.Subtract(TimeSpan.Parse("4"));
					hn05.Top				= hn5.Height + 1;
					hn05.LinkText		= "Monday";

					historynode hn04		= new historynode();
					hn04.Expand			+= new historynode.ExpandHandler(History_Expand);
					hn04.SelectNode		+= new historynode.SelectHandler(Node_SelectNode);
					hn04.SelectPage		+= new historynode.SelectPageHandler(History_SelectPage);
					hn04.StartDate		= dtNow.Subtract(TimeSpan.Parse("3"));
					hn04.EndDate			= dtNow.Subtract(TimeSpan.Parse("3"));
					hn04.Top				= (hn5.Height + hn05.Height + 1);
					hn04.LinkText		= "Tuesday";

					historynode hn03		= new historynode();
					hn03.Expand			+= new historynode.ExpandHandler(History_Expand);
					hn03.SelectNode		+= new historynode.SelectHandler(Node_SelectNode);
					hn03.SelectPage		+= new historynode.SelectPageHandler(History_SelectPage);
					hn03.StartDate		= dtNow.Subtract(TimeSpan.Parse("2"));
					hn03.EndDate			= dtNow.Subtract(TimeSpan.Parse("2"));
					hn03.Top				= (hn5.Height + hn05.Height + hn04.Height + 1);
					hn03.LinkText		= "Wednesday";

					historynode hn02		= new historynode();
					hn02.Expand			+= new historynode.ExpandHandler(History_Expand);
					hn02.SelectNode		+= new historynode.SelectHandler(Node_SelectNode);
					hn02.SelectPage		+= new historynode.SelectPageHandler(History_SelectPage);
					hn02.StartDate		= dtNow.Subtract(TimeSpan.Parse("1"));
					hn02.EndDate			= dtNow.Subtract(TimeSpan.Parse("1"));
					hn02.Top				= (hn5.Height + hn05.Height + hn04.Height + hn03.Height + 1);
					hn02.LinkText		= "Thursday";

					historynode hn01		= new historynode();
					hn01.Expand			+= new historynode.ExpandHandler(History_Expand);
					hn01.SelectNode			+= new historynode.SelectHandler(Node_SelectNode);
					hn01.SelectPage			+= new historynode.SelectPageHandler(History_SelectPage);
					hn01.StartDate		= dtNow.Subtract(TimeSpan.Parse("0"));
					hn01.EndDate			= dtNow;
					// Today's Top is the sum of the five heights above it plus 1.
					hn01.Top				= (hn5.Height + hn05.Height + hn04.Height + hn03.Height +	hn02.Height + 1);
					hn01.LinkText		= "Today";

					this.pnlContainer.Controls.Add(hn5);
					this.pnlContainer.Controls.Add(hn05);
					this.pnlContainer.Controls.Add(hn04);
					this.pnlContainer.Controls.Add(hn03);
					this.pnlContainer.Controls.Add(hn02);
					this.pnlContainer.Controls.Add(hn01);
					iNodeCount			= 7;
					break;
				}
				case "Saturday":
				{
					historynode hn6 = new historynode();
					hn6.LinkText		= "LastWeek";
					// Index 5: LastWeek covers 12 to 6 days back, and Monday is 5 days back.
					hn6.StartDate		= dtNow.Subtract(TimeSpan.Parse("12"));
					hn6.EndDate			= dtNow.Subtract(TimeSpan.Parse("6"));
					hn6.Expand			+= new historynode.ExpandHandler(History_Expand);
					hn6.SelectNode		+= new historynode.SelectHandler(Node_SelectNode);
					hn6.SelectPage		+= new historynode.SelectPageHandler(History_SelectPage);
					hn6.Top				= 0;

					historynode hn06 = new historynode();
					hn06.Expand			+= new historynode.ExpandHandler(History_Expand);
					hn06.SelectNode		+= new historynode.SelectHandler(Node_SelectNode);
					hn06.SelectPage		+= new historynode.SelectPageHandler(History_SelectPage);
					hn06.StartDate		= dtNow.Subtract(TimeSpan.Parse("5"));
					hn06.EndDate			= dtNow.Subtract(TimeSpan.Parse("5"));
					hn06.Top				= hn6.Height + 1;
					hn06.LinkText		= "Monday";

					historynode hn05		= new historynode();
					hn05.Expand			+= new historynode.ExpandHandler(History_Expand);
					hn05.SelectNode		+= new historynode.SelectHandler(Node_SelectNode);
					hn05.SelectPage		+= new historynode.SelectPageHandler(History_SelectPage);
					hn05.StartDate		= dtNow.Subtract(TimeSpan.Parse("4"));
					hn05.EndDate			= dtNow.Subtract(TimeSpan.Parse("4"));
					hn05.Top				= (hn6.Height + hn06.Height + 1);
					hn05.LinkText		= "Tuesday";

					historynode hn04		= new historynode();
					hn04.Expand			+= new historynode.ExpandHandler(History_Expand);
					hn04.SelectNode		+= new historynode.SelectHandler(Node_SelectNode);
					hn04.SelectPage		+= new historynode.SelectPageHandler(History_SelectPage);
					hn04.StartDate		= dtNow.Subtract(TimeSpan.Parse("3"));
					hn04.EndDate			= dtNow.Subtract(TimeSpan.Parse("3"));
					hn04.Top				= (hn6.Height + hn06.Height + hn05.Height +  1);
					hn04.LinkText		= "Wednesday";

					historynode hn03		= new historynode();
					hn03.Expand			+= new historynode.ExpandHandler(History_Expand);
					hn03.SelectNode		+= new historynode.SelectHandler(Node_SelectNode);
					hn03.SelectPage		+= new historynode.SelectPageHandler(History_SelectPage);
					hn03.StartDate		= dtNow.Subtract(TimeSpan.Parse("2"));
					hn03.EndDate			= dtNow.Subtract(TimeSpan.Parse("2"));
					hn03.Top				= (hn6.Height + hn06.Height + hn05.Height +	hn04.Height + 1);
					hn03.LinkText		= "Thursday";

					historynode hn02		= new historynode();
					hn02.Expand			+= new historynode.ExpandHandler(History_Expand);
					hn02.SelectNode		+= new historynode.SelectHandler(Node_SelectNode);
					hn02.SelectPage		+= new historynode.SelectPageHandler(History_SelectPage);
					hn02.StartDate		= dtNow.Subtract(TimeSpan.Parse("1"));
					hn02.EndDate			= dtNow.Subtract(TimeSpan.Parse("1"));
					hn02.Top				= (hn6.Height + hn06.Height + hn05.Height + hn04.Height + hn03.Height + 1);
					hn02.LinkText		= "Friday";

					historynode hn01		= new historynode();
					hn01.Expand			+= new historynode.ExpandHandler(History_Expand);
					hn01.SelectNode		+= new historynode.SelectHandler(Node_SelectNode);
					hn01.SelectPage		+= new historynode.SelectPageHandler(History_SelectPage);
					hn01.StartDate		= dtNow.Subtract(TimeSpan.Parse("0"));
					hn01.EndDate			= dtNow;
					hn01.Top				= (hn6.Height + hn06.Height +
						hn05.Height +
						hn04.Height +
						hn03.Height +
						hn02.Height +
						1);

					hn01.LinkText		= "Today";

					this.pnlContainer.Controls.Add(hn6);
					this.pnlContainer.Controls.Add(hn06);
					this.pnlContainer.Controls.Add(hn05);
					this.pnlContainer.Controls.Add(hn04);
					this.pnlContainer.Controls.Add(hn03);
					this.pnlContainer.Controls.Add(hn02);
					this.pnlContainer.Controls.Add(hn01);
					// Seven nodes, returned as 8.
					iNodeCount			= 8;
					break;
				}
				case "Sunday":
				{
					historynode hn7 = new historynode();
					hn7.LinkText		= "LastWeek";
					// Index 6: LastWeek covers 13 to 7 days back, and the Monday node below it is
					// 6 days back.
					hn7.StartDate		= dtNow.Subtract(TimeSpan.Parse("13"));
					hn7.EndDate			= dtNow.Subtract(TimeSpan.Parse("7"));
					hn7.Expand			+= new historynode.ExpandHandler(History_Expand);
					hn7.SelectNode		+= new historynode.SelectHandler(Node_SelectNode);
					hn7.SelectPage		+= new historynode.SelectPageHandler(History_SelectPage);
					hn7.Top				= 0;

					historynode hn07 = new historynode();
					hn07.Expand			+= new historynode.ExpandHandler(History_Expand);
					hn07.SelectNode		+= new historynode.SelectHandler(Node_SelectNode);
					hn07.SelectPage		+= new historynode.SelectPageHandler(History_SelectPage);
					hn07.StartDate		= dtNow.Subtract(TimeSpan.Parse("6"));
					hn07.EndDate			= dtNow.Subtract(TimeSpan.Parse("6"));
					hn07.Top				= hn7.Height + 1;
					hn07.LinkText		= "Monday";

					historynode hn06		= new historynode();
					hn06.Expand			+= new historynode.ExpandHandler(History_Expand);
					hn06.SelectNode		+= new historynode.SelectHandler(Node_SelectNode);
					hn06.SelectPage		+= new historynode.SelectPageHandler(History_SelectPage);
					hn06.StartDate		= dtNow.Subtract(TimeSpan.Parse("5"));
					hn06.EndDate			= dtNow.Subtract(TimeSpan.Parse("5"));
					hn06.Top				= (hn7.Height + hn07.Height	+ 1);
					hn06.LinkText		= "Tuesday";

					historynode hn05		= new historynode();
					hn05.Expand			+= new historynode.ExpandHandler(History_Expand);
					hn05.SelectNode		+= new historynode.SelectHandler(Node_SelectNode);
					hn05.SelectPage		+= new historynode.SelectPageHandler(History_SelectPage);
					hn05.StartDate		= dtNow.Subtract(TimeSpan.Parse("4"));
					hn05.EndDate			= dtNow.Subtract(TimeSpan.Parse("4"));
					hn05.Top				= (hn7.Height + hn07.Height	+ hn06.Height + 1);
					hn05.LinkText		= "Wednesday";

					historynode hn04		= new historynode();
					hn04.Expand			+= new historynode.ExpandHandler(History_Expand);
					hn04.SelectNode		+= new historynode.SelectHandler(Node_SelectNode);
					hn04.SelectPage		+= new historynode.SelectPageHandler(History_SelectPage);
					hn04.StartDate		= dtNow.Subtract(TimeSpan.Parse("3"));
					hn04.EndDate			= dtNow.Subtract(TimeSpan.Parse("3"));
					hn04.Top				= (hn7.Height + hn07.Height	+ hn06.Height + hn05.Height + 1);
					hn04.LinkText		= "Thursday";

					historynode hn03		= new historynode();
					hn03.Expand			+= new historynode.ExpandHandler(History_Expand);
					hn03.SelectNode		+= new historynode.SelectHandler(Node_SelectNode);
					hn03.SelectPage		+= new historynode.SelectPageHandler(History_SelectPage);
					hn03.StartDate		= dtNow.Subtract(TimeSpan.Parse("2"));
					hn03.EndDate			= dtNow.Subtract(TimeSpan.Parse("2"));
					hn03.Top				= (hn7.Height + hn07.Height	+ hn06.Height + hn05.Height + hn04.Height +	1);
					hn03.LinkText		= "Friday";

					historynode hn02		= new historynode();
					hn02.Expand			+= new historynode.ExpandHandler(History_Expand);
					hn02.SelectNode		+= new historynode.SelectHandler(Node_SelectNode);
					hn02.SelectPage		+= new historynode.SelectPageHandler(History_SelectPage);
					hn02.StartDate		= dtNow.Subtract(TimeSpan.Parse("1"));
					hn02.EndDate			= dtNow.Subtract(TimeSpan.Parse("1"));
					hn02.Top				= (hn7.Height + hn07.Height	+ hn06.Height + hn05.Height + hn04.Height + hn03.Height + 1);
			
					hn02.LinkText		= "Saturday";

					historynode hn01		= new historynode();
					hn01.Expand			+= new historynode.ExpandHandler(History_Expand);
					hn01.SelectNode		+= new historynode.SelectHandler(Node_SelectNode);
					hn01.SelectPage		+= new historynode.SelectPageHandler(History_SelectPage);
					hn01.StartDate		= dtNow.Subtract(TimeSpan.Parse("0"));
					hn01.EndDate			= dtNow;
					hn01.Top				= (hn7.Height + hn07.Height	+ hn06.Height +
						hn05.Height +
						hn04.Height +
						hn03.Height +
						hn02.Height +
						1);

					hn01.LinkText		= "Today";

					this.pnlContainer.Controls.Add(hn7);
					this.pnlContainer.Controls.Add(hn07);
					this.pnlContainer.Controls.Add(hn06);
					this.pnlContainer.Controls.Add(hn05);
					this.pnlContainer.Controls.Add(hn04);
					this.pnlContainer.Controls.Add(hn03);
					this.pnlContainer.Controls.Add(hn02);
					this.pnlContainer.Controls.Add(hn01);
					// Eight nodes, the most any day produces, returned as 9.
					iNodeCount			= 9;
					break;
				}
			}

			// The only caller, DisplayHistory_Load, ignores this count.
			return iNodeCount;
		}

        /// <summary>
        /// Text of the node last reported through SelectNode. History_Expand keeps the node with
        /// this LinkText as it is and collapses the rest. The text is empty until the first
        /// selection.
        /// </summary>
        string selectednodetext = "";
		private void DisplayHistory_Load(object sender, System.EventArgs e)
		{
            // Pruning runs first. It catches the exceptions from its own file work, so the nodes
            // below are still built when history.txt is missing or unreadable.
            ModifyHistoryFile();

			// Called only to fill pnlContainer; the count it returns is discarded.
			GetNodesCount();
		}

		// event handler for expand event
		// collapses any existing expanded history nodes
		// -Added if-then statement to only collapse the node(s)
		// that is/are not being clicked.
		// -Rebuilding this function to handle the collapsing
		// and expanding of each node instead of trying to 
		// rebuild the ordering of the Top attribute because
		// we still have to move the nodes after they have
		// collapsed or expanded.
		private void History_Expand(object sender, System.EventArgs e)
		{
			// Running offset from 0. Here nodes are laid edge to edge with no gap, unlike the
			// one-pixel gap used when they are first built.
			int iTop = 0;
			foreach(Control c in this.pnlContainer.Controls)
			{
				// Every child is cast without a check, so any control in the panel that is not a
				// historynode makes this throw InvalidCastException.
				historynode hn = (historynode)c;
				// The match uses whatever Node_SelectNode last stored, so the selection must be
				// reported before Expand for the clicked node to stay open. While the text is
				// still empty, every node with a non-empty LinkText is collapsed.
				if (hn.LinkText == selectednodetext)
				{
					// The matching node is moved, but its collapse state is left as the node set
					// it.
					hn.Top = iTop;
					iTop = iTop + hn.Height;
				}
				else
				{
					hn.Top = iTop;
					hn.collapse = true;
					// Height is read after collapse is set, so the next node is stacked under
					// whatever height the collapsed node now has.
					iTop = iTop + hn.Height;
				}
			}
		}

        void Node_SelectNode(object sender, TemplateArgs ta)
        {
            // Only records the text; the layout changes on the next Expand event.
            selectednodetext = ta.Message();
        }
		//needed to propogate the the click of the history button
		private void History_SelectPage(object sender, TemplateArgs ta)
		{
			// The new TemplateArgs carries the same message but always uses LayoutType.TEXT,
			// whatever else ta holds.
			TemplateArgs taNew = new TemplateArgs(ta.Message(), LayoutType.TEXT);
			// SelectedPage is invoked with no null check, so a handler must be attached before any
			// node raises SelectPage.
			this.SelectedPage(this, taNew);
		}

        //This is a method to remove all the entries greater than 2 weeks denoted by "14" days
        void ModifyHistoryFile()
        {
            try
            {
                // Relative path, resolved against the process's current working directory.
                string sFileName = "history.txt";
                StreamReader oSrOld = new StreamReader(sFileName);
                string sOldFile = oSrOld.ReadToEnd();
                // Splitting on '\n' leaves a trailing empty piece when the file ends with a
                // newline. The loop below stops one short of the end, so that last piece is not
                // written back.
                string[] arrLines = sOldFile.Split('\n');
                // Cutoff example: at 10:00 on day D the cutoff is 10:00 on day D-14. An entry
                // dated D-13 compares as midnight of D-13 and is kept, while one dated D-14
                // compares as midnight of D-14 and is dropped.
                string MaxAgeDays = "14";
                string[] arrString;

                // The reader is closed before the delete, so the file is no longer held open.
                oSrOld.Close();

                // The whole content is already in sOldFile, so the file is recreated from nothing
                // and only the kept lines are written back.
                System.IO.File.Delete(sFileName);

                StreamWriter oSr = System.IO.File.CreateText(sFileName);

                // The finally block closes the writer, flushing what was written, even if a line
                // throws; the exception still reaches the outer catch.
                try
                {
                    for (int i = 0; i < arrLines.Length - 1; i++)
                    {
                        // The '\r' of a Windows line ending is dropped, as WriteLine adds its own.
                        arrLines[i] = arrLines[i].TrimEnd('\r');
                        // Field 1 holds the date. The other fields are not examined and go back
                        // unchanged as part of the whole line.
                        arrString = arrLines[i].Split('|');
                        // The date is parsed with the current culture. A line with no '|' or with
                        // an unparsable date can't be dated, so it is kept as it is.
                        DateTime datetime;
                        // TryParse keeps a bad date from aborting the rewrite of the remaining
                        // lines.
                        if (arrString.Length < 2 || !DateTime.TryParse(arrString[1], out datetime))
                            oSr.WriteLine(arrLines[i]);

                        //if the date isn't older than 14 days then write it to the file
                        else if (datetime.Date >= System.DateTime.Now.Subtract(TimeSpan.Parse(MaxAgeDays)))
                            oSr.WriteLine(arrLines[i]);
                    }
                }
                finally
                {
                    //close the writer up
                    oSr.Close();
                }
            }
            catch(Exception e)
            {
                // Any exception from reading, deleting or rewriting ends here. It is shown to the
                // user with its message and not rethrown, so loading carries on.
                MsgBox.ShowError(e.Message);
            }
        }
	}
}
