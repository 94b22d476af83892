namespace ValneTix.UI.Controls
{
    partial class LetterRatingControl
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
            this.numYear = new System.Windows.Forms.NumericUpDown();
            this.udLetter = new System.Windows.Forms.DomainUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.numYear)).BeginInit();
            this.SuspendLayout();
            // 
            // numYear
            // 
            this.numYear.Location = new System.Drawing.Point(35, 0);
            this.numYear.Margin = new System.Windows.Forms.Padding(0);
            this.numYear.Maximum = new decimal(new int[] { 2100, 0, 0, 0 });
            this.numYear.Minimum = new decimal(new int[] { 1900, 0, 0, 0 });
            this.numYear.Name = "numYear";
            this.numYear.Size = new System.Drawing.Size(50, 20);
            this.numYear.TabIndex = 1;
            this.numYear.Value = new decimal(new int[] { 1900, 0, 0, 0 });
            this.numYear.ValueChanged += new System.EventHandler(this.numYear_ValueChanged);
            this.numYear.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.InhibitYearKeypress);
            // 
            // udLetter
            // 
            this.udLetter.Location = new System.Drawing.Point(0, 0);
            this.udLetter.Margin = new System.Windows.Forms.Padding(0);
            this.udLetter.Name = "udLetter";
            this.udLetter.Size = new System.Drawing.Size(35, 20);
            this.udLetter.TabIndex = 0;
            this.udLetter.Text = "U";
            this.udLetter.SelectedItemChanged += new System.EventHandler(this.udLetter_SelectedItemChanged);
            this.udLetter.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.RatingKeypress);
            // 
            // LetterRatingControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.numYear);
            this.Controls.Add(this.udLetter);
            this.Name = "LetterRatingControl";
            this.Size = new System.Drawing.Size(86, 20);
            ((System.ComponentModel.ISupportInitialize)(this.numYear)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.NumericUpDown numYear;
        private System.Windows.Forms.DomainUpDown udLetter;
    }
}
