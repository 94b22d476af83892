namespace ValneTix.UI.Forms
{
	partial class PrintReadyBoutsForm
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

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintReadyBoutsForm));
			this.label1 = new System.Windows.Forms.Label();
			this.panelBout1 = new System.Windows.Forms.Panel();
			this.txtStrip1 = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.dtTime1 = new System.Windows.Forms.DateTimePicker();
			this.label5 = new System.Windows.Forms.Label();
			this.lblBout1 = new System.Windows.Forms.Label();
			this.butCancel = new System.Windows.Forms.Button();
			this.butPrint = new System.Windows.Forms.Button();
			this.panelBout2 = new System.Windows.Forms.Panel();
			this.txtStrip2 = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.dtTime2 = new System.Windows.Forms.DateTimePicker();
			this.label6 = new System.Windows.Forms.Label();
			this.lblBout2 = new System.Windows.Forms.Label();
			this.panelBout1.SuspendLayout();
			this.panelBout2.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// panelBout1
			// 
			resources.ApplyResources(this.panelBout1, "panelBout1");
			this.panelBout1.Controls.Add(this.txtStrip1);
			this.panelBout1.Controls.Add(this.label4);
			this.panelBout1.Controls.Add(this.dtTime1);
			this.panelBout1.Controls.Add(this.label5);
			this.panelBout1.Controls.Add(this.lblBout1);
			this.panelBout1.Name = "panelBout1";
			// 
			// txtStrip1
			// 
			resources.ApplyResources(this.txtStrip1, "txtStrip1");
			this.txtStrip1.Name = "txtStrip1";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// dtTime1
			// 
			resources.ApplyResources(this.dtTime1, "dtTime1");
			this.dtTime1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtTime1.Name = "dtTime1";
			this.dtTime1.ShowCheckBox = true;
			this.dtTime1.ShowUpDown = true;
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// lblBout1
			// 
			resources.ApplyResources(this.lblBout1, "lblBout1");
			this.lblBout1.Name = "lblBout1";
			// 
			// butCancel
			// 
			resources.ApplyResources(this.butCancel, "butCancel");
			this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butCancel.Name = "butCancel";
			this.butCancel.UseVisualStyleBackColor = true;
			// 
			// butPrint
			// 
			resources.ApplyResources(this.butPrint, "butPrint");
			this.butPrint.Name = "butPrint";
			this.butPrint.UseVisualStyleBackColor = true;
			this.butPrint.Click += new System.EventHandler(this.butPrint_Click);
			// 
			// panelBout2
			// 
			resources.ApplyResources(this.panelBout2, "panelBout2");
			this.panelBout2.Controls.Add(this.txtStrip2);
			this.panelBout2.Controls.Add(this.label3);
			this.panelBout2.Controls.Add(this.dtTime2);
			this.panelBout2.Controls.Add(this.label6);
			this.panelBout2.Controls.Add(this.lblBout2);
			this.panelBout2.Name = "panelBout2";
			// 
			// txtStrip2
			// 
			resources.ApplyResources(this.txtStrip2, "txtStrip2");
			this.txtStrip2.Name = "txtStrip2";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// dtTime2
			// 
			resources.ApplyResources(this.dtTime2, "dtTime2");
			this.dtTime2.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtTime2.Name = "dtTime2";
			this.dtTime2.ShowCheckBox = true;
			this.dtTime2.ShowUpDown = true;
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// lblBout2
			// 
			resources.ApplyResources(this.lblBout2, "lblBout2");
			this.lblBout2.Name = "lblBout2";
			// 
			// PrintReadyBoutsForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.butCancel;
			this.ControlBox = false;
			this.Controls.Add(this.panelBout2);
			this.Controls.Add(this.butCancel);
			this.Controls.Add(this.butPrint);
			this.Controls.Add(this.panelBout1);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "PrintReadyBoutsForm";
			this.ShowInTaskbar = false;
			this.panelBout1.ResumeLayout(false);
			this.panelBout1.PerformLayout();
			this.panelBout2.ResumeLayout(false);
			this.panelBout2.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel panelBout1;
		private System.Windows.Forms.Label lblBout1;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.DateTimePicker dtTime1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox txtStrip1;
		private System.Windows.Forms.Button butCancel;
		private System.Windows.Forms.Button butPrint;
		private System.Windows.Forms.Panel panelBout2;
		private System.Windows.Forms.TextBox txtStrip2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.DateTimePicker dtTime2;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label lblBout2;
	}
}
