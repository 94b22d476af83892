namespace NorroRel
{
    partial class EventHeader
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.bmpLogo = new System.Windows.Forms.PictureBox();
            this.lblTitle = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.bmpLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // bmpLogo
            // 
            this.bmpLogo.Dock = System.Windows.Forms.DockStyle.Left;
            this.bmpLogo.Name = "bmpLogo";
            this.bmpLogo.Size = new System.Drawing.Size(64, 56);
            this.bmpLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.bmpLogo.TabStop = false;
            // 
            // lblTitle
            // 
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTitle.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Bold);
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // EventHeader
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(108)))), ((int)(((byte)(158)))));
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.bmpLogo);
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Name = "EventHeader";
            this.Size = new System.Drawing.Size(800, 56);
            ((System.ComponentModel.ISupportInitialize)(this.bmpLogo)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox bmpLogo;
        private System.Windows.Forms.Label lblTitle;
    }
}
