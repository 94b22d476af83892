/*
 * A small print panel: clicking print raises PrintClicked with the copy count (1 to 99, default
 * 3), the video option and the preview option. The control itself prints nothing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ValneTix.UI.Controls
{
	public class PrintTeamScoresheetsControl : System.Windows.Forms.UserControl
	{
		public delegate void PrintClickedFunc(short numCopies, bool bIncludeVideo, bool bPreview);
		public event PrintClickedFunc PrintClicked;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.CheckBox chkVideo;
		private System.Windows.Forms.NumericUpDown numScoresheets;
		private System.Windows.Forms.Button butPrintScoresheets;
		private System.Windows.Forms.CheckBox chkPreview;

		public PrintTeamScoresheetsControl()
		{
			//initialize components
			InitializeComponent();
			FontFixer.FixFonts(this);
		}

		public bool IncludeVideo
		{
			get{return chkVideo.Checked;}
			set{chkVideo.Checked = value;}
		}

		private void butPrintScoresheets_Click(object sender, System.EventArgs e)
		{
			// Without subscribers the click does nothing.
			if(PrintClicked != null)
			{
				// The cast to short always fits because the designer limits the count to 99.
				short numCopies = (short)numScoresheets.Value;
				PrintClicked(numCopies, chkVideo.Checked, chkPreview.Checked);
			}
		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintTeamScoresheetsControl));
			this.chkVideo = new System.Windows.Forms.CheckBox();
			this.numScoresheets = new System.Windows.Forms.NumericUpDown();
			this.butPrintScoresheets = new System.Windows.Forms.Button();
			this.chkPreview = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.numScoresheets)).BeginInit();
			this.SuspendLayout();
			// 
			// chkVideo
			// 
			resources.ApplyResources(this.chkVideo, "chkVideo");
			this.chkVideo.Name = "chkVideo";
			this.chkVideo.UseVisualStyleBackColor = true;
			// 
			// numScoresheets
			// 
			resources.ApplyResources(this.numScoresheets, "numScoresheets");
			this.numScoresheets.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
			this.numScoresheets.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numScoresheets.Name = "numScoresheets";
			this.numScoresheets.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
			// 
			// butPrintScoresheets
			// 
			resources.ApplyResources(this.butPrintScoresheets, "butPrintScoresheets");
			this.butPrintScoresheets.Name = "butPrintScoresheets";
			this.butPrintScoresheets.Click += new System.EventHandler(this.butPrintScoresheets_Click);
			// 
			// chkPreview
			// 
			resources.ApplyResources(this.chkPreview, "chkPreview");
			this.chkPreview.Name = "chkPreview";
			this.chkPreview.UseVisualStyleBackColor = true;
			// 
			// PrintTeamScoresheetsControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.chkPreview);
			this.Controls.Add(this.chkVideo);
			this.Controls.Add(this.numScoresheets);
			this.Controls.Add(this.butPrintScoresheets);
			this.Name = "PrintTeamScoresheetsControl";
			((System.ComponentModel.ISupportInitialize)(this.numScoresheets)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
