using System;
using System.Windows.Forms;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
	internal class BreakTieForm : Form, ILocalizable
	{
		public BreakTieForm(string name1, string name2, int score)
		{
			InitializeComponent();

			FontFixer.FixFonts(this);

            lblMsg.Text = String.Format(Strings.BreakTieForm_Tie,
                                        score);
            butComp1.Text = name1;
            butComp2.Text = name2;
		}


		#region Windows Form Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BreakTieForm));
            this.lblMsg = new System.Windows.Forms.Label();
            this.butComp1 = new System.Windows.Forms.Button();
            this.butComp2 = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblMsg
            // 
            resources.ApplyResources(this.lblMsg, "lblMsg");
            this.lblMsg.Name = "lblMsg";
            // 
            // butComp1
            // 
            resources.ApplyResources(this.butComp1, "butComp1");
            this.butComp1.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.butComp1.Name = "butComp1";
            // 
            // butComp2
            // 
            resources.ApplyResources(this.butComp2, "butComp2");
            this.butComp2.DialogResult = System.Windows.Forms.DialogResult.No;
            this.butComp2.Name = "butComp2";
            // 
            // butCancel
            // 
            resources.ApplyResources(this.butCancel, "butCancel");
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Name = "butCancel";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // BreakTieForm
            // 
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.butCancel;
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butComp2);
            this.Controls.Add(this.butComp1);
            this.Controls.Add(this.lblMsg);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BreakTieForm";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);

		}
		#endregion

        private System.ComponentModel.IContainer components;
        private Button butComp1;
        private Button butComp2;
        private Label lblMsg;
        private Button butCancel;
        private Label label1;
	}
}
