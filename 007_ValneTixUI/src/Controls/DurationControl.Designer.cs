namespace ValneTix.UI.Controls
{
    partial class DurationControl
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DurationControl));
            this.label2 = new System.Windows.Forms.Label();
            this.udHours = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.udMinutes = new System.Windows.Forms.NumericUpDown();
            this.changeTimer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.udHours)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udMinutes)).BeginInit();
            this.SuspendLayout();
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // udHours
            // 
            resources.ApplyResources(this.udHours, "udHours");
            this.udHours.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.udHours.Name = "udHours";
            this.udHours.ValueChanged += new System.EventHandler(this.udHours_ValueChanged);
            this.udHours.Leave += new System.EventHandler(this.udHours_Leave);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // udMinutes
            // 
            resources.ApplyResources(this.udMinutes, "udMinutes");
            this.udMinutes.Maximum = new decimal(new int[] { 59, 0, 0, 0 });
            this.udMinutes.Name = "udMinutes";
            this.udMinutes.ValueChanged += new System.EventHandler(this.udMinutes_ValueChanged);
            this.udMinutes.Leave += new System.EventHandler(this.udMinutes_Leave);
            // 
            // changeTimer
            // 
            this.changeTimer.Interval = 3000;
            this.changeTimer.Tick += new System.EventHandler(this.changeTimer_Tick);
            // 
            // DurationControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.udMinutes);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.udHours);
            this.Name = "DurationControl";
            ((System.ComponentModel.ISupportInitialize)(this.udHours)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udMinutes)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown udHours;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown udMinutes;
        private System.Windows.Forms.Timer changeTimer;
    }
}
