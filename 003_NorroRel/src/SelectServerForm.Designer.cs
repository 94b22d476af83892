namespace NorroRel
{
	partial class SelectServerForm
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

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectServerForm));
			this.label1 = new System.Windows.Forms.Label();
			this.txtServer = new System.Windows.Forms.TextBox();
			this.butOk = new System.Windows.Forms.Button();
			this.butCancel = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.rbLocal = new System.Windows.Forms.RadioButton();
			this.rbServer = new System.Windows.Forms.RadioButton();
			this.label3 = new System.Windows.Forms.Label();
			this.cbScreens = new System.Windows.Forms.ComboBox();
			this.chkRunWindowed = new System.Windows.Forms.CheckBox();
			this.startTimer = new System.Windows.Forms.Timer(this.components);
			this.lblCountdown = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// txtServer
			// 
			resources.ApplyResources(this.txtServer, "txtServer");
			this.txtServer.Name = "txtServer";
			this.txtServer.TextChanged += new System.EventHandler(this.txtServer_TextChanged);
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
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// rbLocal
			// 
			resources.ApplyResources(this.rbLocal, "rbLocal");
			this.rbLocal.Name = "rbLocal";
			this.rbLocal.TabStop = true;
			this.rbLocal.UseVisualStyleBackColor = true;
			this.rbLocal.CheckedChanged += new System.EventHandler(this.rbLocal_CheckedChanged);
			// 
			// rbServer
			// 
			resources.ApplyResources(this.rbServer, "rbServer");
			this.rbServer.Name = "rbServer";
			this.rbServer.TabStop = true;
			this.rbServer.UseVisualStyleBackColor = true;
			this.rbServer.CheckedChanged += new System.EventHandler(this.rbServer_CheckedChanged);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// cbScreens
			// 
			resources.ApplyResources(this.cbScreens, "cbScreens");
			this.cbScreens.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbScreens.FormattingEnabled = true;
			this.cbScreens.Name = "cbScreens";
			this.cbScreens.SelectedIndexChanged += new System.EventHandler(this.cbScreens_SelectedIndexChanged);
			this.cbScreens.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbScreens_Format);
			// 
			// chkRunWindowed
			// 
			resources.ApplyResources(this.chkRunWindowed, "chkRunWindowed");
			this.chkRunWindowed.Name = "chkRunWindowed";
			this.chkRunWindowed.UseVisualStyleBackColor = true;
			this.chkRunWindowed.CheckedChanged += new System.EventHandler(this.chkRunWindowed_CheckedChanged);
			// 
			// startTimer
			// 
			this.startTimer.Enabled = true;
			this.startTimer.Interval = 1000;
			this.startTimer.Tick += new System.EventHandler(this.startTimer_Tick);
			// 
			// lblCountdown
			// 
			resources.ApplyResources(this.lblCountdown, "lblCountdown");
			this.lblCountdown.Name = "lblCountdown";
			// 
			// SelectServerForm
			// 
			this.AcceptButton = this.butOk;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.butCancel;
			this.ControlBox = false;
			this.Controls.Add(this.lblCountdown);
			this.Controls.Add(this.chkRunWindowed);
			this.Controls.Add(this.cbScreens);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.rbServer);
			this.Controls.Add(this.rbLocal);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.butCancel);
			this.Controls.Add(this.butOk);
			this.Controls.Add(this.txtServer);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "SelectServerForm";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtServer;
		private System.Windows.Forms.Button butOk;
		private System.Windows.Forms.Button butCancel;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.RadioButton rbLocal;
		private System.Windows.Forms.RadioButton rbServer;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox cbScreens;
		private System.Windows.Forms.CheckBox chkRunWindowed;
		private System.Windows.Forms.Timer startTimer;
		private System.Windows.Forms.Label lblCountdown;
	}
}
