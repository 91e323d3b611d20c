/*
 * Implements a borderless WinForms window that paints its own rounded frame and can be dragged
 * from any point of its client area. The window procedure turns client-area hit tests into caption
 * hits, which is what makes the whole surface draggable. OnPaint first calls DrawRoundedRectangle
 * to stroke and fill a 28-pixel gradient caption band and a light body, then calls
 * DrawRoundedRectangle1 to draw a white line over the result, starting just below the caption. The
 * designer code adds a close label, an icon label with a tooltip, a caption label, and two hidden
 * labels whose images MouseEntered and MouseLeft copy onto whichever label raised the event.
 */
namespace MobileSiteEditor
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.ComponentModel;
	using System.Windows.Forms;


	/// <summary>
	/// Borderless form with a custom painted rounded frame.
	/// </summary>
	public class GDIform : System.Windows.Forms.Form
	{
		#region "Windows Form Designer generated code"

		/// <summary>
		/// These are the Win32 hit-test message and the result codes for client area and caption
		/// that WndProc compares and substitutes.
		/// </summary>
		private const int WM_NCHITTEST = 0x84;
		private const int HTCLIENT = 1;
		private const int HTCAPTION = 2;
		private System.Windows.Forms.Label label3;
		/// <summary>
		/// Clicking lblClose closes the form, and its top-right anchor keeps it in the corner when
		/// the form is resized.
		/// </summary>
		public System.Windows.Forms.Label lblClose;
		public System.Windows.Forms.Label lblCaption;
		private System.Windows.Forms.ToolTip toolTip1;
		/// <summary>
		/// lblDummy2 and lblDummy are never shown; they only hold resource images that MouseLeft
		/// and MouseEntered copy onto other labels.
		/// </summary>
		public System.Windows.Forms.Label lblDummy2;
		public System.Windows.Forms.Label lblDummy;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public GDIform()
		{
			//
			// Required for Windows Form Designer support
			//
            this.InitializeComponent();
		}

		protected override void WndProc(ref Message m)
		{
			// The base call must run first so that m.Result holds the default hit-test code; only
			// that code is inspected and possibly replaced. Child controls such as lblClose get
			// their own hit-test messages, so their clicks still work.
			base.WndProc(ref m);

			if (m.Msg == WM_NCHITTEST)
			{
				// Windows thinks we're in the client area; say we're on the caption
				// so the form can be dragged from anywhere.
				if (m.Result.ToInt32() == HTCLIENT)
				{
					m.Result = new IntPtr(HTCAPTION);
				}
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// When disposing is false the call comes from the finalizer, so the managed components
			// container, which owns toolTip1, is left alone.
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			Graphics g = e.Graphics;

			// The gray frame and both fills are drawn before the white line, so the white line
			// ends up on top. With the designer's 256-pixel width, the gray outline spans x 0 to
			// 254, which keeps its right edge inside the window.
			System.Drawing.Pen framePen = new System.Drawing.Pen(Color.DarkGray, 1F);
			// SmoothingMode is set only inside DrawRoundedRectangle1, so this first call draws in
			// whatever mode the paint Graphics starts with.
			DrawRoundedRectangle(e.Graphics, framePen, 0, 0, base.Width - 2, base.Height - 2, 14);
			framePen.Dispose();

			framePen = new Pen(Color.White, 1F);
			DrawRoundedRectangle1(e.Graphics, framePen, 1, 29, base.Width - 4, base.Height - 4, 12);
			framePen.Dispose();
		}

		/// <summary>
		/// Unlike DrawRoundedRectangle, this method draws the top edge as one straight full-width
		/// line with no corner arcs. The right side starts 28 pixels below the top, and both side
		/// lines stop 28 pixels above the start of the bottom corner arcs.
		/// </summary>
		public void DrawRoundedRectangle1(Graphics objGraphics, Pen objPen, int m_intxAxis, int m_intyAxis, int m_intWidth, int m_intHeight, int m_diameter)
		{
			System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();

			objGraphics.SmoothingMode = SmoothingMode.HighQuality;


			System.Drawing.RectangleF m_RecRectangle = new System.Drawing.RectangleF(m_intxAxis, m_intyAxis, m_intWidth, m_intHeight);
			System.Drawing.RectangleF m_Arc = new RectangleF(m_RecRectangle.Location, new SizeF(m_diameter, m_diameter));
			objGraphics.DrawLine(objPen, m_intxAxis, m_intyAxis, m_intxAxis + m_intWidth, m_intyAxis);
			gp.AddLine(m_intxAxis, m_intyAxis, m_intxAxis + m_intWidth, m_intyAxis);

			objGraphics.DrawLine(objPen, m_intxAxis + m_intWidth, m_intyAxis + 28, m_intxAxis + m_intWidth, m_intyAxis + m_intHeight - m_diameter / 2 - 28);
			gp.AddLine(m_intxAxis + m_intWidth, m_intyAxis + 28, m_intxAxis + m_intWidth, m_intyAxis + m_intHeight - m_diameter / 2 - 28);

			// The arc box keeps its left X from the rectangle's location and only its Y moves down
			// to the bottom row of the frame.
			m_Arc.Y = m_RecRectangle.Bottom - m_diameter;
			objGraphics.DrawArc(objPen, m_Arc, 0, 90);
			gp.AddArc(m_Arc, 0, 90);

			objGraphics.DrawLine(objPen, m_intxAxis + m_diameter / 2, m_intyAxis + m_intHeight, m_intxAxis + m_intWidth - m_diameter / 2, m_intyAxis + m_intHeight);
			gp.AddLine(m_intxAxis + m_diameter / 2, m_intyAxis + m_intHeight, m_intxAxis + m_intWidth - m_diameter / 2, m_intyAxis + m_intHeight);

			m_Arc.X = m_RecRectangle.Left;
			objGraphics.DrawArc(objPen, m_Arc, 90, 90);
			gp.AddArc(m_Arc, 90, 90);
			objGraphics.DrawLine(objPen, m_intxAxis, m_intyAxis + m_diameter / 2, m_intxAxis, m_intyAxis + m_intHeight - m_diameter / 2 - 28);
			gp.AddLine(m_intxAxis, m_intyAxis + m_diameter / 2, m_intxAxis, m_intyAxis + m_intHeight - m_diameter / 2 - 28);
			gp.Dispose();
		}


		/// <summary>
		/// The method builds two closed outlines in a single GraphicsPath. The first is the caption
		/// band from y to y+28 with rounded top corners, filled with a gradient; the second is the
		/// body below it with rounded bottom corners, filled with a flat light colour. For example,
		/// OnPaint's call with w=254 and d=14 draws the top line from x 7 to 247 and puts the
		/// top-right arc box at x 240.
		/// </summary>
		public void DrawRoundedRectangle(Graphics objGraphics, Pen objPen, int m_intxAxis, int m_intyAxis, int m_intWidth, int m_intHeight, int m_diameter)
		{
			System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();

			// Set the color and construct a Brush
			System.Drawing.Color bodyColor = Color.FromArgb(240, 241, 237);
			System.Drawing.SolidBrush bodyBrush = new System.Drawing.SolidBrush(bodyColor);

			System.Drawing.RectangleF m_RecRectangle = new System.Drawing.RectangleF(m_intxAxis, m_intyAxis, m_intWidth, m_intHeight);
			System.Drawing.RectangleF m_Arc = new RectangleF(m_RecRectangle.Location, new SizeF(m_diameter, m_diameter));
			objGraphics.DrawArc(objPen, m_Arc, 180, 90);
			gp.AddArc(m_Arc, 180, 90);

			// The integer quotient drops the half pixel of an odd diameter: 13 gives 6.
			objGraphics.DrawLine(objPen, m_intxAxis + m_diameter / 2, m_intyAxis, m_intxAxis + m_intWidth - m_diameter / 2, m_intyAxis);
			gp.AddLine(m_intxAxis + m_diameter / 2, m_intyAxis, m_intxAxis + m_intWidth - m_diameter / 2, m_intyAxis);

			// The arc box moves to the right edge here and keeps that X, so the bottom arc drawn
			// later with only Y changed lands in the bottom-right corner.
			m_Arc.X = m_RecRectangle.Right - m_diameter;
			objGraphics.DrawArc(objPen, m_Arc, 270, 90);
			gp.AddArc(m_Arc, 270, 90);

			objGraphics.DrawLine(objPen, m_intxAxis + m_intWidth, m_intyAxis + m_diameter / 2, m_intxAxis + m_intWidth, m_intyAxis + 28);
			gp.AddLine(m_intxAxis + m_intWidth, m_intyAxis + m_diameter / 2, m_intxAxis + m_intWidth, m_intyAxis + 28);
			objGraphics.DrawLine(objPen, m_intxAxis + m_intWidth, m_intyAxis + 28, m_intxAxis, m_intyAxis + 28);
			gp.AddLine(m_intxAxis + m_intWidth , m_intyAxis + 28, m_intxAxis , m_intyAxis + 28);
			objGraphics.DrawLine(objPen, m_intxAxis, m_intyAxis + 28, m_intxAxis, m_intyAxis + m_diameter / 2);
			gp.AddLine(m_intxAxis, m_intyAxis + 28, m_intxAxis, m_intyAxis + m_diameter / 2);

			// This full-height right edge is only stroked; it is never added to a path, so it
			// plays no part in either fill.
			objGraphics.DrawLine(objPen, m_intxAxis + m_intWidth, m_intyAxis + m_diameter / 2, m_intxAxis + m_intWidth, m_intyAxis + m_intHeight - m_diameter / 2);

			// When a path has more points than SurroundColors has entries, the last colour is used
			// for the remaining points, so this single colour rings the whole caption while
			// CenterColor sits at the path's centre.
			Color[] colors = new Color[1];
			System.Drawing.Drawing2D.PathGradientBrush pthGrBrush = new System.Drawing.Drawing2D.PathGradientBrush(gp);
			pthGrBrush.CenterColor = Color.FromArgb(128, 128, 255);
			colors[0] = Color.FromArgb(255, 192, 192, 255);
			pthGrBrush.SurroundColors = colors;
			objGraphics.FillPath(pthGrBrush, gp);

			// Reset clears the caption figure after its fill, so the same path object can collect
			// only the body outline.
			gp.Reset();


			// With h=264 and d=14 this right edge runs from y 35 to y 229.
			objGraphics.DrawLine(objPen, m_intxAxis + m_intWidth, m_intyAxis + m_diameter / 2 + 28, m_intxAxis + m_intWidth, m_intyAxis + m_intHeight - m_diameter / 2 - 28);
			gp.AddLine(m_intxAxis + m_intWidth, m_intyAxis + m_diameter / 2 + 28, m_intxAxis + m_intWidth, m_intyAxis + m_intHeight - m_diameter / 2 - 28);

			m_Arc.Y = m_RecRectangle.Bottom - m_diameter;
			objGraphics.DrawArc(objPen, m_Arc, 0, 90);
			gp.AddArc(m_Arc, 0, 90);

			objGraphics.DrawLine(objPen, m_intxAxis + m_diameter / 2, m_intyAxis + m_intHeight, m_intxAxis + m_intWidth - m_diameter / 2, m_intyAxis + m_intHeight);
			gp.AddLine(m_intxAxis + m_diameter / 2, m_intyAxis + m_intHeight, m_intxAxis + m_intWidth - m_diameter / 2, m_intyAxis + m_intHeight);

			m_Arc.X = m_RecRectangle.Left;
			objGraphics.DrawArc(objPen, m_Arc, 90, 90);
			gp.AddArc(m_Arc, 90, 90);
			objGraphics.DrawLine(objPen, m_intxAxis, m_intyAxis + m_diameter / 2, m_intxAxis, m_intyAxis + m_intHeight - m_diameter / 2);
			gp.AddLine(m_intxAxis, m_intyAxis + m_diameter / 2, m_intxAxis, m_intyAxis + m_intHeight - m_diameter / 2);

			objGraphics.DrawLine(objPen, m_intxAxis, m_intyAxis + 28, m_intxAxis + m_intWidth, m_intyAxis + 28);
			gp.AddLine(m_intxAxis, m_intyAxis + 28, m_intxAxis + m_intWidth, m_intyAxis + 28);

			// CloseFigure joins the last line, which ends at the right edge on the caption line,
			// back to where the body figure began, so FillPath sees a closed shape.
			gp.CloseFigure();

			objGraphics.FillPath(bodyBrush, gp);
			pthGrBrush.Dispose();
			bodyBrush.Dispose();
			gp.Dispose();
		}

		/// <summary>
		/// This works like DrawFilledRoundedRectangle but treats the shape as 28 pixels shorter, so
		/// the rounded fill leaves the bottom 28 pixels of the given height empty.
		/// </summary>
		public void DrawFilledRoundedRectangle1(Graphics objGraphics, Brush objBrush, int m_intxAxis, int m_intyAxis, int m_intWidth, int m_intHeight, int m_diameter)
		{
			objGraphics.SmoothingMode = SmoothingMode.HighQuality;
			System.Drawing.RectangleF m_RecRectangle = new System.Drawing.RectangleF(m_intxAxis, m_intyAxis, m_intWidth, m_intHeight - 28);
			System.Drawing.RectangleF m_Arc = new RectangleF(m_RecRectangle.Location, new SizeF(m_diameter, m_diameter));
			objGraphics.FillRectangle(objBrush, m_intxAxis + m_diameter / 2, m_intyAxis, m_intWidth - m_diameter, m_intHeight - 28);
			objGraphics.FillRectangle(objBrush, m_intxAxis, m_intyAxis + m_diameter / 2, m_intWidth, (m_intHeight - 28) - m_diameter);
			objGraphics.FillEllipse(objBrush, m_Arc);

			m_Arc.X = m_RecRectangle.Right - m_diameter;
			objGraphics.FillEllipse(objBrush, m_Arc);
			m_Arc.Y = m_RecRectangle.Bottom - m_diameter;
			objGraphics.FillRectangle(objBrush, m_Arc);
			m_Arc.X = m_RecRectangle.Left;
			objGraphics.FillEllipse(objBrush, m_Arc);
		}

		/// <summary>
		/// The method fills a cross of two overlapping rectangles, then fills the corners. With
		/// x=0, y=0, w=100, h=50, d=10 the rectangles cover x 5 to 95 at full height and y 5 to 45
		/// at full width. Circles fill the corners at (0,0), (90,0) and (0,40), while a plain
		/// square fills the corner at (90,40), so the bottom-right corner stays square.
		/// </summary>
		public void DrawFilledRoundedRectangle(Graphics objGraphics, Brush objBrush, int m_intxAxis, int m_intyAxis, int m_intWidth, int m_intHeight, int m_diameter)
		{
			objGraphics.SmoothingMode = SmoothingMode.HighQuality;
			System.Drawing.RectangleF m_RecRectangle = new System.Drawing.RectangleF(m_intxAxis, m_intyAxis, m_intWidth, m_intHeight);
			System.Drawing.RectangleF m_Arc = new RectangleF(m_RecRectangle.Location, new SizeF(m_diameter, m_diameter));
			objGraphics.FillRectangle(objBrush, m_intxAxis + m_diameter / 2, m_intyAxis, m_intWidth - m_diameter, m_intHeight);
			objGraphics.FillRectangle(objBrush, m_intxAxis, m_intyAxis + m_diameter / 2, m_intWidth, m_intHeight - m_diameter);
			objGraphics.FillEllipse(objBrush, m_Arc);

			m_Arc.X = m_RecRectangle.Right - m_diameter;
			objGraphics.FillEllipse(objBrush, m_Arc);
			m_Arc.Y = m_RecRectangle.Bottom - m_diameter;
			objGraphics.FillRectangle(objBrush, m_Arc);
			m_Arc.X = m_RecRectangle.Left;
			objGraphics.FillEllipse(objBrush, m_Arc);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(GDIform));
			this.lblClose = new System.Windows.Forms.Label();
			this.lblCaption = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.label3 = new System.Windows.Forms.Label();
			this.lblDummy = new System.Windows.Forms.Label();
			this.lblDummy2 = new System.Windows.Forms.Label();
			this.SuspendLayout();

			this.lblClose.Anchor = (System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top);
			this.lblClose.BackColor = System.Drawing.Color.Transparent;
			this.lblClose.Image = ((Image)(resources.GetObject("lblClose.Image")));
			this.lblClose.Location = new System.Drawing.Point(225, 5);
			this.lblClose.Name = "lblClose";
			this.lblClose.Size = new System.Drawing.Size(24, 19);
			this.lblClose.TabIndex = 18;
			this.lblClose.Click += new System.EventHandler(this.lblClose_Click);
			// 
			// label3
			// 
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.Image = ((Image)(resources.GetObject("label3.Image")));
			this.label3.Location = new System.Drawing.Point(6, 5);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(20, 23);
			this.label3.TabIndex = 23;
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.toolTip1.SetToolTip(this.label3, "Teldevo-Home of the Blue Kangaroo");
			// 
			// lblCaption
			// 
			this.lblCaption.AutoSize = true;
			this.lblCaption.BackColor = System.Drawing.Color.Transparent;
			this.lblCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.0F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblCaption.ForeColor = System.Drawing.Color.White;
			this.lblCaption.Location = new System.Drawing.Point(28, 6);
			this.lblCaption.Name = "lblCaption";
			this.lblCaption.Size = new System.Drawing.Size(39, 17);
			this.lblCaption.TabIndex = 24;
			this.lblCaption.Text = "label1";
			this.lblCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblDummy2
			// 
			this.lblDummy2.BackColor = System.Drawing.Color.Transparent;
			this.lblDummy2.Image = ((Image)(resources.GetObject("lblDummy2.Image")));
			this.lblDummy2.Location = new System.Drawing.Point(120, 240);
			this.lblDummy2.Name = "lblDummy2";
			this.lblDummy2.Size = new System.Drawing.Size(70, 20);
			this.lblDummy2.TabIndex = 32;
			this.lblDummy2.Text = "&Cancel";
			this.lblDummy2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblDummy2.Visible = false;
			// 
			// lblDummy
			// 
			this.lblDummy.BackColor = System.Drawing.Color.Transparent;
			this.lblDummy.Image = ((Image)(resources.GetObject("lblDummy.Image")));
			this.lblDummy.Location = new System.Drawing.Point(66, 240);
			this.lblDummy.Name = "lblDummy";
			this.lblDummy.Size = new System.Drawing.Size(70, 20);
			this.lblDummy.TabIndex = 31;
			this.lblDummy.Text = "&Cancel";
			this.lblDummy.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblDummy.Visible = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(256, 266);
			this.Controls.Add(this.lblDummy2);
			this.Controls.Add(this.lblDummy);
			this.Controls.Add(this.lblCaption);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.lblClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;

			this.Name = "GDIform";
this.Text = "GDIform";
this.Load += new System.EventHandler(this.GDIform_Load);
this.ResumeLayout(false);
}
#endregion


private void lblClose_Click(object sender, System.EventArgs e)
{
	Close();
}

/// <summary>
/// The cast throws InvalidCastException if this handler is attached to anything other than a Label.
/// </summary>
public void MouseEntered(object sender, System.EventArgs e)
{
	Label o = (Label) sender;
	o.Image = lblDummy.Image;
}

/// <summary>
/// This restores the image held by the hidden lblDummy2, which undoes what MouseEntered applied.
/// </summary>
public void MouseLeft(object sender, System.EventArgs e)
{
	Label o = (Label) sender;
	o.Image = lblDummy2.Image;
}

private void GDIform_Load(object sender, System.EventArgs e)
{
}
}
}
