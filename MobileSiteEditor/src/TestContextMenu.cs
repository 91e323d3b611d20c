/*
 * Test form in which two labels each open their own context menu when clicked. Only the first
 * menu's first item has a handler. That item's click and a Ctrl+U key press both pass the item's
 * text to one method, which shows it in a message box.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
namespace MobileSiteEditor
{
    public partial class TestContextMenu : GDIform
    {
        private System.Windows.Forms.Panel mnuPanel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ContextMenu contextMenu1;
        private System.Windows.Forms.ContextMenu contextMenu2;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.MenuItem menuItem4;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public TestContextMenu()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void TestContextMenu_Load(object sender, System.EventArgs e)
        {
            // Keeps the close label 30 pixels in from the right edge; a form 300 wide puts it at
            // 270.
            lblClose.Left = this.Width - 30;
        }

        private void menuItem1_Click(object sender, System.EventArgs e)
        {
            MeClicked(menuItem1.Text);
        }

        private void TestContextMenu_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.Control)
            {
                Keys key = e.KeyCode;
                // Ctrl+U takes the same path as clicking menuItem1, so both show the same text.
                if (key == Keys.U)
                    MeClicked(menuItem1.Text);
            }
        }

        private void label1_Click(object sender, System.EventArgs e)
        {
            // The point is relative to the label, so the menu opens just below its left end.
            contextMenu1.Show(label1, new Point(2, 15));
        }

        private void label2_Click(object sender, System.EventArgs e)
        {
            contextMenu2.Show(label2, new Point(5, 15));
        }
        /// <summary>
        /// The message box is the only output these handlers give.
        /// </summary>
        private void MeClicked(string str)
        {
            MsgBox.ShowError("You have Clicked on " + str);
        }
    }
}
