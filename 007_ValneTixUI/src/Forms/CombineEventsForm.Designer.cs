namespace ValneTix.UI.Forms {
    partial class CombineEventsForm {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CombineEventsForm));
            this.butOk = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.cbSourceEvent = new System.Windows.Forms.ComboBox();
            this.cbDestEvent = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.chkIncludeScratched = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // butOk
            // 
            resources.ApplyResources(this.butOk, "butOk");
            this.butOk.Name = "butOk";
            this.butOk.UseVisualStyleBackColor = true;
            this.butOk.Click += new System.EventHandler(this.butOk_Click);
            // 
            // butCancel
            // 
            resources.ApplyResources(this.butCancel, "butCancel");
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Name = "butCancel";
            this.butCancel.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cbSourceEvent
            // 
            resources.ApplyResources(this.cbSourceEvent, "cbSourceEvent");
            this.cbSourceEvent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSourceEvent.FormattingEnabled = true;
            this.cbSourceEvent.Name = "cbSourceEvent";
            this.cbSourceEvent.SelectedIndexChanged += new System.EventHandler(this.cbEvent_SelectedIndexChanged);
            this.cbSourceEvent.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.FormatEvent);
            // 
            // cbDestEvent
            // 
            resources.ApplyResources(this.cbDestEvent, "cbDestEvent");
            this.cbDestEvent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDestEvent.FormattingEnabled = true;
            this.cbDestEvent.Name = "cbDestEvent";
            this.cbDestEvent.SelectedIndexChanged += new System.EventHandler(this.cbEvent_SelectedIndexChanged);
            this.cbDestEvent.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.FormatEvent);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // chkIncludeScratched
            // 
            resources.ApplyResources(this.chkIncludeScratched, "chkIncludeScratched");
            this.chkIncludeScratched.Name = "chkIncludeScratched";
            this.chkIncludeScratched.UseVisualStyleBackColor = true;
            // 
            // CombineEventsForm
            // 
            this.AcceptButton = this.butOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.butCancel;
            this.ControlBox = false;
            this.Controls.Add(this.chkIncludeScratched);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cbDestEvent);
            this.Controls.Add(this.cbSourceEvent);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "CombineEventsForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.CombineEventsForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button butOk;
        private System.Windows.Forms.Button butCancel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbSourceEvent;
        private System.Windows.Forms.ComboBox cbDestEvent;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox chkIncludeScratched;
    }
}
