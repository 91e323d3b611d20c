// Replacement for Lybra.Forms.Controls.HoverGradientButton (not served by any registry here): a
// button that paints a vertical gradient (the hover colours while the mouse is over it) and its
// image.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Lybra.Forms.Controls
{
    /// <summary>
    /// Fills the client area with a vertical gradient, using the hover colours while the mouse is
    /// over the button, then draws Image at its natural size in one of nine places picked from
    /// ImageAlign.
    /// </summary>
    public class HoverGradientButton : Control
    {
        private readonly ToolTip toolTip = new ToolTip();
        private bool hover;

        public HoverGradientButton()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            ImageAlign = ContentAlignment.MiddleCenter;
        }

        public Color BackColor1 { get; set; }
        public Color BackColor2 { get; set; }
        public Color HoverColor1 { get; set; }
        public Color HoverColor2 { get; set; }
        public Image Image { get; set; }
        public ContentAlignment ImageAlign { get; set; }

        public string ToolTipText
        {
            get { return toolTip.GetToolTip(this); }
            set { toolTip.SetToolTip(this, value); }
        }

        protected override void OnMouseEnter(System.EventArgs e)
        {
            hover = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            hover = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (Width > 0 && Height > 0)
                using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle,
                    hover ? HoverColor1 : BackColor1, hover ? HoverColor2 : BackColor2, LinearGradientMode.Vertical))
                    e.Graphics.FillRectangle(brush, ClientRectangle);
            if (Image != null)
            {
                int align = (int)ImageAlign;
                // ContentAlignment: each row of three flags is four bits higher than the last.
                int column = (align & 0x111) != 0 ? 0 : (align & 0x222) != 0 ? 1 : 2;
                int row = align < 0x10 ? 0 : align < 0x100 ? 1 : 2;
                e.Graphics.DrawImage(Image, (Width - Image.Width) * column / 2, (Height - Image.Height) * row / 2, Image.Width, Image.Height);
            }
            base.OnPaint(e);
        }
    }
}
