using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
namespace MobileSiteEditor
{
    partial class TemplateGroup
    {

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.lblName = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
            this.lblName.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblName.Location = new System.Drawing.Point(0, 0);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(152, 24);
            this.lblName.TabIndex = 1;
            this.lblName.Text = "Template Group";
            this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TemplateGroup
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(241)), ((System.Byte)(240)), ((System.Byte)(237)));
            this.Controls.Add(this.lblName);
            this.Name = "TemplateGroup";
            this.Size = new System.Drawing.Size(152, 168);
            this.Resize += new System.EventHandler(this.TemplateGroup_Resize);
            this.Load += new System.EventHandler(this.TemplateGroup_Load);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
