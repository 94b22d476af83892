namespace ValneTix.UI.Controls
{
    partial class MemberNumControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.cbAuth = new System.Windows.Forms.ComboBox();
            this.txtMemNum = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // cbAuth
            // 
            this.cbAuth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAuth.FormattingEnabled = true;
            this.cbAuth.Location = new System.Drawing.Point(0, 0);
            this.cbAuth.Margin = new System.Windows.Forms.Padding(0);
            this.cbAuth.Name = "cbAuth";
            this.cbAuth.Size = new System.Drawing.Size(67, 21);
            this.cbAuth.TabIndex = 0;
            this.cbAuth.SelectedIndexChanged += new System.EventHandler(this.cbAuth_SelectedIndexChanged);
            // 
            // txtMemNum
            // 
            this.txtMemNum.Location = new System.Drawing.Point(67, 1);
            this.txtMemNum.Margin = new System.Windows.Forms.Padding(0);
            this.txtMemNum.MaxLength = 16;
            this.txtMemNum.Name = "txtMemNum";
            this.txtMemNum.Size = new System.Drawing.Size(70, 20);
            this.txtMemNum.TabIndex = 1;
            this.txtMemNum.TextChanged += new System.EventHandler(this.txtMemNum_TextChanged);
            // 
            // MemberNumControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtMemNum);
            this.Controls.Add(this.cbAuth);
            this.Name = "MemberNumControl";
            this.Size = new System.Drawing.Size(140, 21);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ComboBox cbAuth;
        private System.Windows.Forms.TextBox txtMemNum;
    }
}
