/*
 * Lets the user choose teams from an event and print tracking sheets for them. The constructor
 * fills a sorted checked list with the event's absent and checked-in teams, and checks them all
 * while the event has not started. The print handler collects the checked teams and can reorder
 * them by current-round seed. It then picks one of four print documents from the mobile-forms flag
 * and the event's team type.
 */
using ValneTix.UI.Printing;
using ValneTix.Model.Core;
using System;
using System.Windows.Forms;
using System.Drawing.Printing;
using ValneTix.UI.Controls;
using System.Linq;

namespace ValneTix.UI.Forms
{
	class PrintTeamTrackingForm : Form, ILocalizable
	{
		ValneTix.Model.Core.TeamEvent m_event;
        bool m_bMobileForms;  // to print mobile forms-centric

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private ValneTix.UI.Controls.CheckedListBoxWithMenu lbTeams;
		private System.Windows.Forms.Button butPrint;
		private System.Windows.Forms.Button butCancel;
		private System.Windows.Forms.Button butSelAll;
		private System.Windows.Forms.Button butSelNone;
		private System.Windows.Forms.CheckBox chkPrintSeeded;

		/// <summary>
		/// Constructor.
		/// </summary>
        /// <param name="bMobileForms">If true, print the "mobile forms pages (for use with virtual form software), else print traditional team tracking pages</param>
        public PrintTeamTrackingForm(TeamEvent ev, bool bMobileForms)
		{
			m_event = ev;
            m_bMobileForms = bMobileForms;
			InitializeComponent();
			FontFixer.FixFonts(this);

			// Cast throws when the loop enumerates it if any competitor is not a Team.
			var athletes = ev.AbsentAndCheckedInCompetitors.Cast<Team>();

			lbTeams.DisplayMember = "Name";
			foreach (Team a in athletes)
				lbTeams.Items.Add(a);
			// Once the event has started, nothing is pre-checked and the user picks teams by hand.
			if (!ev.IsStarted)
			{
				for (int i = 0; i < lbTeams.Items.Count; i++)
					lbTeams.SetItemChecked(i, true);
			}

            // adjust strings for mobile forms
            if (bMobileForms)
            {
                this.Text = Properties.Strings.PrintTeamTrackingForm_TeamMobileForms;
                label1.Text = Properties.Strings.PrintTeamTrackingForm_MobileTitle;
            }
		}

		private void butSelAll_Click(object sender, EventArgs e)
		{
			for (int i = 0; i < lbTeams.Items.Count; i++)
			{
				lbTeams.SetItemChecked(i, true);
			}
		}

		private void butSelNone_Click(object sender, EventArgs e)
		{
			for (int i = 0; i < lbTeams.Items.Count; i++)
			{
				lbTeams.SetItemChecked(i, false);
			}
		}

		private void butPrint_Click(object sender, EventArgs e)
		{
			// With nothing checked, the dialog stays open because DialogResult is never set.
			if (lbTeams.CheckedItems.Count == 0)
				return;

            var teams = new System.Collections.Generic.List<Team>();
			foreach (Team a in lbTeams.CheckedItems)
				teams.Add(a);
			if (chkPrintSeeded.Checked)
				teams = teams.OrderBy(t => m_event.CurrentRound.GetSeed(t)).ToList();
			PrintDocument pd;
            // The mobile-forms flag wins over team type, so a mixed-gender or six-weapon event still gets
            // mobile pages when it is set.
            if (m_bMobileForms)
                pd = new MobileTeamPrintDocument(m_event, teams);
            else if (m_event.TeamType == TeamType.MixedGender)
                pd = new MGTeamTrackingPrintDocument(m_event, teams);
            else if (m_event.TeamType == TeamType.SixWeapon)
            {
                pd = new LandscapeTeamTrackingPrintDocument(m_event, teams);
            }
            else
                pd = new TeamTrackingPrintDocument(m_event, teams);

            PrintUtil.PrintDocument(pd, false);
			// Setting OK closes the modal dialog once the document has been handed to PrintUtil.
			DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Text and layout come from resources; Escape closes the dialog through butCancel and
		/// Enter triggers Print.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintTeamTrackingForm));
			this.label1 = new System.Windows.Forms.Label();
			this.lbTeams = new ValneTix.UI.Controls.CheckedListBoxWithMenu();
			this.butPrint = new System.Windows.Forms.Button();
			this.butCancel = new System.Windows.Forms.Button();
			this.butSelAll = new System.Windows.Forms.Button();
			this.butSelNone = new System.Windows.Forms.Button();
			this.chkPrintSeeded = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// lbTeams
			// 
			resources.ApplyResources(this.lbTeams, "lbTeams");
			this.lbTeams.CheckOnClick = true;
			this.lbTeams.FormattingEnabled = true;
			this.lbTeams.Name = "lbTeams";
			this.lbTeams.Sorted = true;
			// 
			// butPrint
			// 
			resources.ApplyResources(this.butPrint, "butPrint");
			this.butPrint.Name = "butPrint";
			this.butPrint.UseVisualStyleBackColor = true;
			this.butPrint.Click += new System.EventHandler(this.butPrint_Click);
			// 
			// butCancel
			// 
			resources.ApplyResources(this.butCancel, "butCancel");
			this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butCancel.Name = "butCancel";
			this.butCancel.UseVisualStyleBackColor = true;
			// 
			// butSelAll
			// 
			resources.ApplyResources(this.butSelAll, "butSelAll");
			this.butSelAll.Name = "butSelAll";
			this.butSelAll.UseVisualStyleBackColor = true;
			this.butSelAll.Click += new System.EventHandler(this.butSelAll_Click);
			// 
			// butSelNone
			// 
			resources.ApplyResources(this.butSelNone, "butSelNone");
			this.butSelNone.Name = "butSelNone";
			this.butSelNone.UseVisualStyleBackColor = true;
			this.butSelNone.Click += new System.EventHandler(this.butSelNone_Click);
			// 
			// chkPrintSeeded
			// 
			resources.ApplyResources(this.chkPrintSeeded, "chkPrintSeeded");
			this.chkPrintSeeded.Name = "chkPrintSeeded";
			this.chkPrintSeeded.UseVisualStyleBackColor = true;
			// 
			// PrintTeamTrackingForm
			// 
			this.AcceptButton = this.butPrint;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.butCancel;
			this.ControlBox = false;
			this.Controls.Add(this.chkPrintSeeded);
			this.Controls.Add(this.butSelNone);
			this.Controls.Add(this.butSelAll);
			this.Controls.Add(this.butCancel);
			this.Controls.Add(this.butPrint);
			this.Controls.Add(this.lbTeams);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "PrintTeamTrackingForm";
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
