using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace MobileSiteEditor
{
    public partial class TemplateGroup : System.Windows.Forms.UserControl
    {
        // PUBLIC GLOBALS

        public readonly string LayoutFolder;
        /// <summary>
        /// These match the Template control's size of 62 x 80 and the gaps between thumbnails.
        /// </summary>
        public static readonly int TEMPLATE_WIDTH = 62;
        public static readonly int TEMPLATE_HEIGHT = 80;
        public static readonly int HORZ_SPACING = 5;
        public static readonly int VERT_SPACING = 5;

        // PRIVATE MEMBERS

        private int m_cols;		// number of columns to display thumbnails

        /// <summary>
        /// templates in the group
        /// </summary>
        public Template[] templates = new Template[0];

        private System.Windows.Forms.Label lblName;	// provide a descriptor
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// general (untyped) handler for TemplateSelected event
        /// </summary>
        public delegate void SelectedHandler(object sender, TemplateArgs ta);
        public event SelectedHandler TemplateSelected;

        /// <summary>
        /// general (untyped) handler for TemplateRequested event
        /// </summary>
        public delegate void DoubleSelectedHandler(object sender, TemplateArgs ta);
        public event DoubleSelectedHandler TemplateRequested;

        public int height = 0;

        private string SelectedItem;
        /// <summary>
        /// Constructor
        /// </summary>
        public TemplateGroup(string groupName, string groupFolder, LayoutType type)
            : base()
        {
            LayoutFolder = Path.Combine(ctrlLayoutManager.LayoutFolder, groupFolder);
            m_cols = 1;

            InitializeComponent();
            lblName.Text = groupName;
            // The group is never narrower than one thumbnail.
            if (this.Width < TEMPLATE_WIDTH) this.Width = TEMPLATE_WIDTH;

            // LOAD 
            try
            {
                // Only .gif files are loaded, and each becomes one thumbnail in the order GetFiles
                // returns them.
                string[] files = Directory.GetFiles(LayoutFolder, "*.gif");
                templates = new Template[files.Length];
                for (int i = 0; i < templates.Length; i++)
                {
                    templates[i] = new Template();
                    // Image.FromFile keeps the file open for as long as the image is in use.
                    templates[i].picture = Image.FromFile(files[i]);
                    // The file name without extension is the key DeselectOthers compares against.
                    templates[i].name = Path.GetFileNameWithoutExtension(files[i]);
                    templates[i].TemplateType = type;
                    templates[i].TemplateSelected += new Template.SelectedHandler(Select_Change);		// hook up selection handling
                    templates[i].TemplateRequested += new Template.DoubleSelectedHandler(DoubleSelect_Change);		// hook up selection handling
                    this.Controls.Add(templates[i]);
                }
            }
            catch
            {
                // Any failure while loading, not only a missing folder, shows this message. Only
                // the thumbnails that loaded are kept.
                MsgBox.ShowError("Layouts Folder Does not Exist");
                templates = Array.FindAll(templates, t => t != null && t.picture != null);
            }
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
                // The images were loaded from the layout files, which stay open until disposed.
                foreach (Template t in templates)
                {
                    Image picture = t.picture;
                    t.picture = null;
                    picture.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// resize method to re-draw layout controls to conform to new width
        /// </summary>
        private void TemplateGroup_Resize(object sender, System.EventArgs e)
        {

            // A client width of 152 gives 152 / (62 + 5) = 2 columns. A width below 67 still gives
            // one column.
            m_cols = this.ClientRectangle.Width / (TEMPLATE_WIDTH + HORZ_SPACING);
            if (m_cols < 1) m_cols = 1;
            if (this.Width < TEMPLATE_WIDTH) this.Width = TEMPLATE_WIDTH;

            //reset layout control positions
            int quotient = 0;
            int remainder = 0;
            try
            {
                for (int i = 0; i < templates.Length; i++)
                {
                    // The quotient is the row and the remainder the column. With two columns,
                    // index 3 is row 1, column 1: Top = 1 * 85 + 5 + 24 = 114 with a 24-pixel
                    // label, and Left = 67 + 5 = 72.
                    quotient = Math.DivRem(i, m_cols, out remainder);
                    templates[i].Top = (quotient * (TEMPLATE_HEIGHT + VERT_SPACING)) + VERT_SPACING + lblName.Height;
                    templates[i].Left = (remainder * (TEMPLATE_WIDTH + HORZ_SPACING)) + HORZ_SPACING;
                }
                // An empty folder leaves the height unchanged. Otherwise the group ends 5 pixels
                // below the last thumbnail.
                if (templates.Length > 0)
                    this.Height = templates[templates.Length - 1].Bottom + VERT_SPACING;
                this.Refresh();
            }
            catch (Exception exc)
            {
                MsgBox.ShowError(exc.Message);
            }
        }

        /// <summary>
        /// handles the notification that a template is selected, deselects the others and notifies the owner
        /// </summary>
        ///
        private void Select_Change(object sender, TemplateArgs ta)
        {
            // The template that raised the event keeps its selection because its name matches. The
            // owner is notified afterwards.
            DeselectOthers(ta);
            IsAnySelected();
            TemplateSelected(this, ta);
        }

        /// <summary>
        /// to deselect any template except the possible double clicked one - the one to be added to the page
        /// </summary>
        /// 
        private void DoubleSelect_Change(object sender, TemplateArgs ta)
        {
            DeselectOthers(ta);
            IsAnySelected();
            TemplateRequested(this, ta);
        }

        /// <summary>
        /// general method during single/double selection to deselect othe templates other than the one under selection
        /// </summary>
        /// 
        public void DeselectOthers(TemplateArgs ta)
        {
            // Templates are matched by name, not by reference.
            for (int i = 0; i < templates.Length; i++)
                if (templates[i].name != ta.Message()) templates[i].deselect();
        }
        /// <summary>
        /// method to deselect any of items in the group
        /// </summary>
        /// 
        public void DeselectAll()
        {
            for (int i = 0; i < templates.Length; i++)
                templates[i].deselect();
        }
        /// <summary>
        /// provides the help info knowing if anyone of them is selected or not
        /// </summary>
        /// 
        public bool IsAnySelected()
        {
            for (int i = 0; i < templates.Length; i++)
                if (templates[i].isSelected)
                {
                    // Only the first selected template is counted.
                    SelectedItem = templates[i].name;
                    return true;
                }
            return false;
        }

        private void TemplateGroup_Load(object sender, EventArgs e)
        {

        }
    }
}
