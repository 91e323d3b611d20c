using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
namespace MobileSiteEditor
{
    partial class Template
    {
        private System.Windows.Forms.PictureBox picTemplate;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.picTemplate = new System.Windows.Forms.PictureBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // picTemplate
            // 
            this.picTemplate.Location = new System.Drawing.Point(2, 2);
            this.picTemplate.Name = "picTemplate";
            this.picTemplate.Size = new System.Drawing.Size(58, 76);
            this.picTemplate.TabIndex = 0;
            this.picTemplate.TabStop = false;
            this.toolTip1.SetToolTip(this.picTemplate, "Double Click To Apply Layout");
            this.picTemplate.Click += new System.EventHandler(this.picTemplate_Click);
            this.picTemplate.DoubleClick += new System.EventHandler(this.picTemplate_DoubleClick);
            // 
            // Template
            // 
            this.Controls.Add(this.picTemplate);
            this.Name = "Template";
            this.Size = new System.Drawing.Size(62, 80);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.Drag_Enter);
            this.ResumeLayout(false);

        }
        #endregion

        private void Drag_Enter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;            // allowing user to drag one control's image to another
        }
    }
}
