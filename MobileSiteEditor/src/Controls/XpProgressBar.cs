/*
 * Paints a fill whose width is the share of Position between PositionMin and PositionMax, over the
 * background, with optional text on top. Each position setter calls Invalidate, so the next paint
 * uses the new value. Double buffering avoids flicker, and ResizeRedraw repaints the bar when the
 * control is resized. The colour properties do not invalidate, so a change to them shows at the
 * next repaint.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MobileSiteEditor.Controls
{
	public enum GradientMode
	{
		Horizontal
	}

	/// <summary>
	/// A flat progress bar: the part that Position fills between PositionMin and PositionMax is
	/// painted with a gradient from the border colour to the centre colour and back.
	/// </summary>
	public class XpProgressBar : Control
	{
		private int position;
		private int positionMin;
		private int positionMax = 100;

		public XpProgressBar()
		{
			SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
		}

		public Color ColorBackGround { get; set; }
		public Color ColorBarBorder { get; set; }
		public Color ColorBarCenter { get; set; }
		public Color ColorText { get; set; }
		public GradientMode GradientStyle { get; set; }
		public byte SteepDistance { get; set; }

		public int Position
		{
			get { return position; }
			set { position = value; Invalidate(); }
		}

		public int PositionMin
		{
			get { return positionMin; }
			set { positionMin = value; Invalidate(); }
		}

		public int PositionMax
		{
			get { return positionMax; }
			set { positionMax = value; Invalidate(); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			using (SolidBrush back = new SolidBrush(ColorBackGround))
				e.Graphics.FillRectangle(back, ClientRectangle);
			// If PositionMax is not above PositionMin the share is 0, which also avoids a division
			// by zero. With Min 0, Max 100, Position 25 and Width 200, share is 0.25 and the bar
			// is 50 wide.
			double share = positionMax > positionMin ? (double)(position - positionMin) / (positionMax - positionMin) : 0;
			// Clamping keeps the bar inside the control: Position 150 fills the whole width and
			// -10 draws nothing. The cast truncates, so 1/3 of 100 gives 33.
			int width = (int)(Width * Math.Max(0, Math.Min(1, share)));
			// LinearGradientBrush rejects an empty rectangle, so a zero width or height skips the
			// bar.
			if (width > 0 && Height > 0)
			{
				Rectangle bar = new Rectangle(0, 0, width, Height);
				using (LinearGradientBrush brush = new LinearGradientBrush(bar, ColorBarBorder, ColorBarCenter, LinearGradientMode.Vertical))
				{
					// The centre colour sits at half the height, with the border colour at the top
					// and bottom edges.
					brush.SetBlendTriangularShape(0.5f);
					e.Graphics.FillRectangle(brush, bar);
				}
			}
			if (Text != "")
				TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ColorText);
			base.OnPaint(e);
		}
	}
}
