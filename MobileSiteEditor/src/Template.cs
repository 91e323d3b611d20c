/*
 * Thumbnails that each show one layout image and report user actions to their owner through
 * events. A single click calls select, which marks the thumbnail, darkens its background and
 * raises TemplateSelected. A double click raises TemplateRequested. Both events carry a
 * TemplateArgs holding the thumbnail's logical name and layout type. deselect only clears the mark
 * and restores the light background, so the owner must call it to keep a single thumbnail
 * selected.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace MobileSiteEditor
{
    /// <summary>
    /// Fixed once built: Message returns the layout name passed in, and Type returns the layout
    /// type.
    /// </summary>
    public class TemplateArgs : EventArgs
    {
        private string message;
        private LayoutType type;
        public TemplateArgs(string m, LayoutType t)
        {
            message = m;
            type = t;
        }
        public string Message()
        {
            return message;
        }
        public LayoutType Type()
        {
            return type;
        }
    }


    public partial class Template : System.Windows.Forms.UserControl
    {
        // PRIVATE MEMBERS

        private string LayoutName;
        private LayoutType m_type;

        /// <summary>
        /// Layout Image
        /// </summary>
        public Image picture
        {
            get { return picTemplate.Image; }
            set { picTemplate.Image = value; }
        }

        private System.Windows.Forms.ToolTip toolTip1;
        /// <summary>
        /// Set only by select and cleared only by deselect; isSelected reports it unchanged.
        /// </summary>
        private bool Selected;

        public delegate void SelectedHandler(object sender, TemplateArgs ta);
        public event SelectedHandler TemplateSelected;
        public delegate void DoubleSelectedHandler(object sender, TemplateArgs ta);
        public event DoubleSelectedHandler TemplateRequested;

        /// <summary> 
        /// Constructor
        /// </summary>
        public Template()
        {
            InitializeComponent();
            Selected = false;
        }

        /// <summary>
        /// Layout Logical Name
        /// </summary>
        public string name
        {
            get { return LayoutName; }
            set { LayoutName = value; }
        }
        /// <summary>
        /// Layout Type
        /// </summary>
        public LayoutType TemplateType
        {
            get { return m_type; }
            set { m_type = value; }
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

        /// <summary>
        ///  Whether the layout thumbnail is selected or not?
        /// </summary>
        public bool isSelected
        {
            get
            {
                if (Selected)
                    return true;
                else
                    return false;
            }
        }

        private void picTemplate_Click(object sender, System.EventArgs e)
        {
            select();
        }

        private void picTemplate_DoubleClick(object sender, System.EventArgs e)
        {
            // Carries the same name and type as a single click, but this path does not change the
            // selection flag or the background colour.
            TemplateArgs ta = new TemplateArgs(LayoutName, TemplateType);
            TemplateRequested(this, ta);
        }

        /// <summary>
        /// to select a template and to notify its owner
        /// </summary>
        public void select()
        {
            // The flag and colour are set before the event is raised, so a handler that checks
            // isSelected already sees this thumbnail as selected.
            Selected = true;
            this.BackColor = SystemColors.ControlDark;
            TemplateArgs ta = new TemplateArgs(LayoutName, TemplateType);
            TemplateSelected(this, ta);
        }

        /// <summary>
        /// to deselect a template
        /// </summary>
        public void deselect()
        {
            // No event is raised here, so owners are not told of a deselection.
            Selected = false;
            this.BackColor = SystemColors.ControlLight;
        }
    }
}
