/*
 * Collects the names of four tournament officials, prefilled from the Tournament, and can print
 * them or return them to the caller. Values are copied into fields in the constructor and into the
 * text boxes on Load. OK copies the trimmed box text back, so the four properties give the edited
 * names after OK and the tournament's values otherwise. Printing uses the current box text and
 * does not need OK.
 */
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.UI.Printing;
using System;
using System.Windows.Forms;

namespace ValneTix.UI.Forms
{
	/// <summary>
	/// Form that collects the names of the tournament officials and prints them. 
	/// </summary>
	public class TournamentStaffForm : System.Windows.Forms.Form, ILocalizable
	{
		/// <summary>
		/// Hold the returned values; they change only in the constructor and butOk_Click.
		/// </summary>
		private string m_bcChair;
		private string m_bcStaff;
		private string m_refAssigners;
		private string m_observer;
		private Tournament m_tourn;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblBCChair;
		private System.Windows.Forms.TextBox txtChair;
		private System.Windows.Forms.TextBox txtStaff;
		private System.Windows.Forms.Label lblBCStaff;
		private System.Windows.Forms.TextBox txtAssigners;
		private System.Windows.Forms.Label lblRefAssigners;
		private System.Windows.Forms.Button butOk;
		private System.Windows.Forms.Button butCancel;
		private System.Windows.Forms.Button butPrint;
		private System.Windows.Forms.TextBox txtObserver;
		private System.Windows.Forms.Label label1;
		public TournamentStaffForm(Tournament t)
		{
			m_tourn = t;
			InitializeComponent();
			FontFixer.FixFonts(this);

			m_bcChair = t.BoutCommitteeChair;
			m_bcStaff = t.BoutCommitteeStaff;
			m_refAssigners = t.RefereeAssigners;
			m_observer = t.FIEObserver;

			// Label wording depends on Authority.Abbreviation. "CFF" and "USFA" each get their own
			// strings, and any other value keeps the resource labels set by InitializeComponent.
			// The return only skips the USFA check, since nothing else follows.
			if (t.Authority.Abbreviation == "CFF")
			{
				lblBCChair.Text = Properties.Strings.TournamentStaffForm_TournamentManager;
				lblBCStaff.Text = Properties.Strings.TournamentStaffForm_TournamentStaff;
				lblRefAssigners.Text = Properties.Strings.TournamentStaffForm_HeadReferee;
				return;
			}
			if (t.Authority.Abbreviation == "USFA")
			{
				lblBCChair.Text = Properties.Strings.TournamentStaffForm_BCChair;
				lblBCStaff.Text = Properties.Strings.TournamentStaffForm_BCStaff;
				lblRefAssigners.Text = Properties.Strings.TournamentStaffForm_RefereeAssigners;
			}
		}
		private void TournamentStaffForm_Load(object sender, EventArgs e)
		{
			txtChair.Text = m_bcChair;
			txtStaff.Text = m_bcStaff;
			txtAssigners.Text = m_refAssigners;
			txtObserver.Text = m_observer;
		}	
		private void butPrint_Click(object sender, EventArgs e)
		{
			// Built from the current trimmed text rather than the saved fields, so edits not yet
			// confirmed with OK still print.
			TournamentStaffPrintDoc pdc = new TournamentStaffPrintDoc(m_tourn, 
				txtChair.Text.Trim(), txtStaff.Text.Trim(), txtAssigners.Text.Trim(), txtObserver.Text.Trim());
			PrintUtil.PrintDocument(pdc, false);
		}
		private void butOk_Click(object sender, EventArgs e)
		{
			m_bcChair = txtChair.Text.Trim();
			m_bcStaff = txtStaff.Text.Trim();
			m_refAssigners = txtAssigners.Text.Trim();
			m_observer = txtObserver.Text.Trim();

			this.DialogResult = DialogResult.OK;
		}
		/// <summary>
		/// Returns the constructor value until OK replaces it.
		/// </summary>
		public string Chair
		{
			get { return this.m_bcChair; }
		}
		public string Staff
		{
			get { return this.m_bcStaff; }
		}
		public string Assigners
		{
			get { return this.m_refAssigners; }
		}
		public string Observer
		{
			get { return this.m_observer; }
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null){ components.Dispose(); }
			base.Dispose( disposing );
		}
		private void InitializeComponent(){
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TournamentStaffForm));
			this.lblBCChair = new System.Windows.Forms.Label();
			this.txtChair = new System.Windows.Forms.TextBox();
			this.txtStaff = new System.Windows.Forms.TextBox();
			this.lblBCStaff = new System.Windows.Forms.Label();
			this.txtAssigners = new System.Windows.Forms.TextBox();
			this.lblRefAssigners = new System.Windows.Forms.Label();
			this.butOk = new System.Windows.Forms.Button();
			this.butCancel = new System.Windows.Forms.Button();
			this.butPrint = new System.Windows.Forms.Button();
			this.txtObserver = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblBCChair
			// 
			resources.ApplyResources(this.lblBCChair, "lblBCChair");
			this.lblBCChair.Name = "lblBCChair";
			// 
			// txtChair
			// 
			resources.ApplyResources(this.txtChair, "txtChair");
			this.txtChair.Name = "txtChair";
			// 
			// txtStaff
			// 
			resources.ApplyResources(this.txtStaff, "txtStaff");
			this.txtStaff.Name = "txtStaff";
			// 
			// lblBCStaff
			// 
			resources.ApplyResources(this.lblBCStaff, "lblBCStaff");
			this.lblBCStaff.Name = "lblBCStaff";
			// 
			// txtAssigners
			// 
			resources.ApplyResources(this.txtAssigners, "txtAssigners");
			this.txtAssigners.Name = "txtAssigners";
			// 
			// lblRefAssigners
			// 
			resources.ApplyResources(this.lblRefAssigners, "lblRefAssigners");
			this.lblRefAssigners.Name = "lblRefAssigners";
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
			// butPrint
			// 
			resources.ApplyResources(this.butPrint, "butPrint");
			this.butPrint.Name = "butPrint";
			this.butPrint.UseVisualStyleBackColor = true;
			this.butPrint.Click += new System.EventHandler(this.butPrint_Click);
			// 
			// txtObserver
			// 
			resources.ApplyResources(this.txtObserver, "txtObserver");
			this.txtObserver.Name = "txtObserver";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// TournamentStaffForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.butCancel;
			this.ControlBox = false;
			this.Controls.Add(this.txtObserver);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.butPrint);
			this.Controls.Add(this.butCancel);
			this.Controls.Add(this.butOk);
			this.Controls.Add(this.txtAssigners);
			this.Controls.Add(this.lblRefAssigners);
			this.Controls.Add(this.txtStaff);
			this.Controls.Add(this.lblBCStaff);
			this.Controls.Add(this.txtChair);
			this.Controls.Add(this.lblBCChair);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "TournamentStaffForm";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.TournamentStaffForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
