namespace ValneTix.UI.Forms
{
	partial class InitialPreAssignStripsForm
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.NumericUpDown udNumPromoted;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button butOk;
		private System.Windows.Forms.Button butCancel;
		private System.Windows.Forms.ComboBox cbElimType;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.CheckBox chkFenceOff;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InitialPreAssignStripsForm));
			this.label1 = new System.Windows.Forms.Label();
			this.udNumPromoted = new System.Windows.Forms.NumericUpDown();
			this.label4 = new System.Windows.Forms.Label();
			this.butOk = new System.Windows.Forms.Button();
			this.butCancel = new System.Windows.Forms.Button();
			this.cbElimType = new System.Windows.Forms.ComboBox();
			this.label10 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.chkFenceOff = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.udNumPromoted)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// udNumPromoted
			// 
			resources.ApplyResources(this.udNumPromoted, "udNumPromoted");
			this.udNumPromoted.Name = "udNumPromoted";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// butOk
			// 
			resources.ApplyResources(this.butOk, "butOk");
			this.butOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.butOk.Name = "butOk";
			this.butOk.UseVisualStyleBackColor = true;
			// 
			// butCancel
			// 
			resources.ApplyResources(this.butCancel, "butCancel");
			this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butCancel.Name = "butCancel";
			this.butCancel.UseVisualStyleBackColor = true;
			// 
			// cbElimType
			// 
			resources.ApplyResources(this.cbElimType, "cbElimType");
			this.cbElimType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbElimType.FormattingEnabled = true;
			this.cbElimType.Name = "cbElimType";
			this.cbElimType.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbElimType_Format);
			// 
			// label10
			// 
			resources.ApplyResources(this.label10, "label10");
			this.label10.Name = "label10";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// chkFenceOff
			// 
			resources.ApplyResources(this.chkFenceOff, "chkFenceOff");
			this.chkFenceOff.Name = "chkFenceOff";
			// 
			// InitialPreAssignStripsForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.butCancel;
			this.ControlBox = false;
			this.Controls.Add(this.label3);
			this.Controls.Add(this.chkFenceOff);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.cbElimType);
			this.Controls.Add(this.butCancel);
			this.Controls.Add(this.butOk);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.udNumPromoted);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "InitialPreAssignStripsForm";
			this.ShowInTaskbar = false;
			((System.ComponentModel.ISupportInitialize)(this.udNumPromoted)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
