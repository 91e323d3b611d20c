namespace MobileSiteEditor
{
    public partial class SpellCheck
    {
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnChange;
        private System.Windows.Forms.Button btnIgnore;
        private System.Windows.Forms.ListBox lstSuggestions;
        private System.Windows.Forms.TextBox txtText;
        private System.Windows.Forms.Label lblSuggestions;

        #region Windows.Forms Designer generated code
        private void InitializeComponent()
        {
            this.btnClose = new System.Windows.Forms.Button();
            this.btnChange = new System.Windows.Forms.Button();
            this.btnIgnore = new System.Windows.Forms.Button();
            this.lstSuggestions = new System.Windows.Forms.ListBox();
            this.txtText = new System.Windows.Forms.TextBox();
            this.lblSuggestions = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblClose
            // 
            this.lblClose.Location = new System.Drawing.Point(369, 5);
            this.lblClose.Name = "lblClose";
            // 
            // lblCaption
            // 
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Size = new System.Drawing.Size(73, 17);
            this.lblCaption.Text = "Spell Check";
            // 
            // lblDummy2
            // 
            this.lblDummy2.Name = "lblDummy2";
            // 
            // lblDummy
            // 
            this.lblDummy.Name = "lblDummy";
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.Transparent;
            this.btnClose.Location = new System.Drawing.Point(280, 192);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(96, 24);
            this.btnClose.TabIndex = 47;
            this.btnClose.Text = "&Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnChange
            // 
            this.btnChange.BackColor = System.Drawing.Color.Transparent;
            this.btnChange.Location = new System.Drawing.Point(280, 80);
            this.btnChange.Name = "btnChange";
            this.btnChange.Size = new System.Drawing.Size(96, 24);
            this.btnChange.TabIndex = 46;
            this.btnChange.Text = "&Change";
            this.btnChange.Click += new System.EventHandler(this.btnChange_Click);
            // 
            // btnIgnore
            // 
            this.btnIgnore.BackColor = System.Drawing.Color.Transparent;
            this.btnIgnore.Location = new System.Drawing.Point(280, 48);
            this.btnIgnore.Name = "btnIgnore";
            this.btnIgnore.Size = new System.Drawing.Size(96, 24);
            this.btnIgnore.TabIndex = 45;
            this.btnIgnore.Text = "&Ignore";
            this.btnIgnore.Click += new System.EventHandler(this.btnIgnore_Click);
            // 
            // lstSuggestions
            // 
            this.lstSuggestions.Location = new System.Drawing.Point(24, 136);
            this.lstSuggestions.Name = "lstSuggestions";
            this.lstSuggestions.Size = new System.Drawing.Size(240, 82);
            this.lstSuggestions.TabIndex = 44;
            this.lstSuggestions.SelectedIndexChanged += new System.EventHandler(this.lstSuggestions_SelectedIndexChanged);
            // 
            // txtText
            // 
            this.txtText.Location = new System.Drawing.Point(24, 48);
            this.txtText.Multiline = true;
            this.txtText.Name = "txtText";
            this.txtText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtText.Size = new System.Drawing.Size(240, 56);
            this.txtText.TabIndex = 43;
            this.txtText.Text = "textBox1";
            // 
            // lblSuggestions
            // 
            this.lblSuggestions.BackColor = System.Drawing.Color.Transparent;
            this.lblSuggestions.Location = new System.Drawing.Point(23, 112);
            this.lblSuggestions.Name = "lblSuggestions";
            this.lblSuggestions.Size = new System.Drawing.Size(80, 16);
            this.lblSuggestions.TabIndex = 48;
            this.lblSuggestions.Text = "Suggestions";
            // 
            // SpellCheck
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(400, 240);
            this.Controls.Add(this.lblSuggestions);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnChange);
            this.Controls.Add(this.btnIgnore);
            this.Controls.Add(this.lstSuggestions);
            this.Controls.Add(this.txtText);
            this.MaximumSize = new System.Drawing.Size(408, 240);
            this.Name = "SpellCheck";
            this.Text = "SpellCheck";
            this.Load += new System.EventHandler(this.SpellCheck_Load);
            this.Controls.SetChildIndex(this.lblClose, 0);
            this.Controls.SetChildIndex(this.lblCaption, 0);
            this.Controls.SetChildIndex(this.lblDummy, 0);
            this.Controls.SetChildIndex(this.lblDummy2, 0);
            this.Controls.SetChildIndex(this.txtText, 0);
            this.Controls.SetChildIndex(this.lstSuggestions, 0);
            this.Controls.SetChildIndex(this.btnIgnore, 0);
            this.Controls.SetChildIndex(this.btnChange, 0);
            this.Controls.SetChildIndex(this.btnClose, 0);
            this.Controls.SetChildIndex(this.lblSuggestions, 0);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
