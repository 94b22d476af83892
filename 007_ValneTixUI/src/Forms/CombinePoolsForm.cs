/*
 * Dialog that asks whether to combine pool rounds and, if so, how many and whether to promote from
 * the current round. The constructor bounds and presets the round counter from the caller's
 * values. The radio handlers keep the counter and check box enabled only while combining is
 * chosen. The two properties turn the controls into the caller's answer, reporting 0 rounds and no
 * promotion when combining is off.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using ValneTix.Presenters;
using ValneTix.Model.Core;

namespace ValneTix.UI.Forms
{
	/// <summary>
	/// Summary description for CombinePoolsForm.
	/// </summary>
	internal class CombinePoolsForm : System.Windows.Forms.Form, ILocalizable
	{
        #region Private Members

        /// <summary>
        /// Required designer variable.
        /// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.RadioButton rbDontComb;
		private System.Windows.Forms.RadioButton rbCombine;
		private System.Windows.Forms.Button butOk;
		private System.Windows.Forms.Button butCancel;
        private System.Windows.Forms.NumericUpDown numRounds;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox chkPromoteThisRound;

        #endregion 

        #region Constructor

        // From the combine pools dialog box command.
        //
        public CombinePoolsForm( FencingEvent ev, int numPoolRounds, int defNumCombine )
		{         
			InitializeComponent();
            FontFixer.FixFonts(this);          

            // With no pool rounds, the range from the designer resources is kept.
            if( numPoolRounds > 0 )
            {
                this.numRounds.Minimum = 1;
                this.numRounds.Maximum = numPoolRounds;
            }

            // defNumCombine must fall within Minimum..Maximum, because NumericUpDown rejects an
            // out-of-range Value; 0 keeps the designer value of 1 and selects the don't-combine
            // option.
            if( defNumCombine > 0 )
            {
                this.numRounds.Value = defNumCombine;
            }

            this.rbDontComb.Checked = defNumCombine == 0;
            this.rbCombine.Checked = defNumCombine > 0;
            this.chkPromoteThisRound.Enabled = this.rbCombine.Checked;

            // Marathon events preselect promotion, but PromoteFromThisRound still returns false
            // unless combining is chosen.
            if (ev.IsMarathon || ev.IsMiniMarathon)
                chkPromoteThisRound.Checked = true;
        }

        #endregion
        
        #region Public Properties 
        
        private void rbCombine_CheckedChanged(object sender, System.EventArgs e)
        {
            this.numRounds.Enabled = this.rbCombine.Checked;
            this.chkPromoteThisRound.Enabled = this.rbCombine.Checked;
        }

        /// <summary>
        /// This only toggles numRounds; the check box is handled by rbCombine_CheckedChanged, which
        /// also fires when the two buttons swap.
        /// </summary>
        private void rbDontComb_CheckedChanged(object sender, System.EventArgs e)
        {
            this.numRounds.Enabled = this.rbCombine.Checked;
        }
        
		/// <summary>
		/// For example, with combining selected and the counter at 2, this returns 2; with
		/// don't-combine selected, it returns 0 whatever the counter shows.
		/// </summary>
		public int NumRoudsToCombine
        {
            get
            {
                if (!rbCombine.Checked)
                    return 0;

                return (int)numRounds.Value;
            }
        }

        public bool PromoteFromThisRound
        {
            get
            {
                return (rbCombine.Checked) && chkPromoteThisRound.Checked;
            }
        }
		#endregion 
		
        #region Dispose & Designer Generated 
        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CombinePoolsForm));
            this.label1 = new System.Windows.Forms.Label();
            this.rbDontComb = new System.Windows.Forms.RadioButton();
            this.rbCombine = new System.Windows.Forms.RadioButton();
            this.butOk = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.numRounds = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.chkPromoteThisRound = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.numRounds)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // rbDontComb
            // 
            resources.ApplyResources(this.rbDontComb, "rbDontComb");
            this.rbDontComb.Name = "rbDontComb";
            this.rbDontComb.CheckedChanged += new System.EventHandler(this.rbDontComb_CheckedChanged);
            // 
            // rbCombine
            // 
            resources.ApplyResources(this.rbCombine, "rbCombine");
            this.rbCombine.Name = "rbCombine";
            this.rbCombine.CheckedChanged += new System.EventHandler(this.rbCombine_CheckedChanged);
            // 
            // butOk
            // 
            resources.ApplyResources(this.butOk, "butOk");
            this.butOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.butOk.Name = "butOk";
            // 
            // butCancel
            // 
            resources.ApplyResources(this.butCancel, "butCancel");
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Name = "butCancel";
            // 
            // numRounds
            // 
            resources.ApplyResources(this.numRounds, "numRounds");
            this.numRounds.Name = "numRounds";
            this.numRounds.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // chkPromoteThisRound
            // 
            resources.ApplyResources(this.chkPromoteThisRound, "chkPromoteThisRound");
            this.chkPromoteThisRound.Name = "chkPromoteThisRound";
            this.chkPromoteThisRound.UseVisualStyleBackColor = true;
            // 
            // CombinePoolsForm
            // 
            this.AcceptButton = this.butOk;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.butCancel;
            this.ControlBox = false;
            this.Controls.Add(this.chkPromoteThisRound);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.numRounds);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.rbCombine);
            this.Controls.Add(this.rbDontComb);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CombinePoolsForm";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.numRounds)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
        #endregion
    }
}
