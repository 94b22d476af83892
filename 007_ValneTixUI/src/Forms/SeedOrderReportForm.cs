/*
 * Shows a seed order report for one round in a read-only grid and offers print, save, team-form
 * and PDF actions. The constructor stores the round and pool results, builds the controls, then
 * calls GenerateReport. GenerateReport builds a SeedOrderReport from the round, the pool results
 * and the two checkboxes, then refills the grid through the shared GridManager. Each checkbox
 * change rebuilds the report, so print and save act on the latest m_report. Printing team forms
 * goes through the event's visitor, and only the team-event path opens a dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ValneTix.Common;
using ValneTix.Model;
using ValneTix.Model.Core;
using ValneTix.UI.Printing;
using ValneTix.UI.Reports;
using ValneTix.UI.Controls;

namespace ValneTix.UI.Forms
{
	/// <summary>
	/// Summary description for SeedOrderReportForm.
	/// </summary>
	internal class SeedOrderReportForm : Form, IEventVisitor, ILocalizable
	{
		#region Private data members
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button butPrint;
		private System.Windows.Forms.Button butSave;
		private System.Windows.Forms.Button butOk;
        private System.Windows.Forms.DataGridView gridReport;
        private System.Windows.Forms.Button butPrintTeamForms;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel;
        private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.CheckBox chkExempt;
		private System.Windows.Forms.Panel panel1;
        private CheckBox chkAlpha;

        private Round m_round;
		private TabularReport m_report;
		/// <summary>
		/// The constructor binds this manager to gridReport, and report building, printing and
		/// saving all go through it.
		/// </summary>
		private GridManager m_gridMgr = new GridManager();
		private System.Windows.Forms.Button butPdf;
		/// <summary>
		/// Kept so GenerateReport can rebuild the report when either checkbox changes.
		/// </summary>
		private IEnumerable<PoolResult> m_poolResults;
		#endregion

		#region Constructors

		public SeedOrderReportForm(IEnumerable<PoolResult> poolResults, Round round, bool bAlpha)
		{
			m_round = round;
            m_poolResults = poolResults;
			InitializeComponent();

			FontFixer.FixFonts(this);

			m_gridMgr.InitialzeGrid(gridReport, true, false,
				GridManager.GridFontSize.Small,
				GridColumnID.LastName);

			// If bAlpha is true, this raises CheckedChanged and runs GenerateReport once before
			// the explicit call below. That works because m_round and m_poolResults are already
			// set.
			chkAlpha.Checked = bAlpha;

            GenerateReport();

            // Team tracking forms are offered only for team events that are not relay, ABC
            // or dual meet.
            butPrintTeamForms.Visible = round.ParentEvent.Type == EventType.Team &&
                                        round.ParentEvent.TeamType != TeamType.Relay &&
                                        round.ParentEvent.TeamType != TeamType.ABC &&
                                        round.ParentEvent.TeamType != TeamType.DualMeet;
			// Round 0 relabels the button "C46 Report", and round 1 keeps the designer text.
			// Rounds above 1 hide the button, and outside games mode it is hidden too.
			if (ClientLicenseManager.Instance.GamesVersion && round.ParentEvent.ParentTournament.GamesMode)
			{
                if (m_round.RoundNum > 1)
                {
					butPdf.Visible = false;
                    return;
                }

                if (m_round.RoundNum == 0)
                {
	                butPdf.Text = "C46 Report";
                    return;
                }
			}
			else
			{
				butPdf.Visible = false;
			}
        }

        private void GenerateReport()
        {
            // The fifth argument is true when the event's authority is neither FIE nor a
            // confederation.
            m_report = new SeedOrderReport(m_round, m_poolResults, chkAlpha.Checked, chkExempt.Checked,
                !m_round.ParentEvent.Authority.IsFIEOrConfederation, false, false);

            // Rows and columns are cleared first so that a rebuild does not stack new columns onto
            // old ones.
            gridReport.Rows.Clear();
            gridReport.Columns.Clear();

            m_report.CreateGridColumns(m_gridMgr);
            m_report.CreateGridRows(m_gridMgr);
        }

		#endregion

		#region Event Handlers

		private void ReportForm_Shown(object sender, System.EventArgs e)
		{
			// The title comes from the report and is applied once the form is shown.
			if (!DesignMode && m_report != null)
			{
				Text = m_report.Title;
				lblTitle.Text = m_report.Title;
			}
		}

        private void chkExempt_CheckedChanged(object sender, System.EventArgs e)
        {
            GenerateReport();
        }

        private void chkAlpha_CheckedChanged(object sender, EventArgs e)
        {
            GenerateReport();
        }

        private void butPrint_Click(object sender, System.EventArgs e)
		{
			m_gridMgr.Print(m_report.Header,
				m_report.NumPrintMajorColumns,
				DefaultPrintSettings.Seeding);
		}

		private void butSave_Click(object sender, System.EventArgs e)
		{
			m_gridMgr.Save(m_report.Header, null, null);
		}

		private void butPrintTeamForms_Click(object sender, EventArgs e)
		{
			// The event calls back into VisitTeamEvent or VisitIndividualEvent depending on its
			// type.
			m_round.ParentEvent.AcceptVisitor(this);
		}

        private void butPdf_Click(object sender, EventArgs e)
        {
            // Round 0 builds the C46 preliminary report from the whole event. Other rounds build
            // C48 from this round, and both are uploaded under the tournament ID.
            if (m_round.RoundNum == 0)
            {
	            PrintUtil.CreateAndUploadPDF(
					new C46_PrelimSeeding(m_round.ParentEvent, null),
                    m_round.ParentEvent.ParentTournament.ID,
                    false);
                return;
            }

	        PrintUtil.CreateAndUploadPDF(
                new C48_InitialSeeding(m_round, null),
                m_round.ParentEvent.ParentTournament.ID,
                false);
        }


        #endregion

        #region IEventVisitor Interface
        // IEventVisitor Interface

        public object VisitIndividualEvent(IndividualEvent ev, params object[] args)
		{
			// Individual events have no team forms, so nothing is shown.
			return null;
		}

		public object VisitTeamEvent(TeamEvent ev, params object[] args)
		{
			// The using block disposes the tracking dialog once it closes.
			using (PrintTeamTrackingForm form = new PrintTeamTrackingForm(ev, false))
			{
				form.ShowDialog();
			}
			return null;
		}

        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			// Only the designer container is released here, and the base call handles the rest.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SeedOrderReportForm));
            this.butPrint = new System.Windows.Forms.Button();
            this.butSave = new System.Windows.Forms.Button();
            this.butOk = new System.Windows.Forms.Button();
            this.butPrintTeamForms = new System.Windows.Forms.Button();
            this.gridReport = new System.Windows.Forms.DataGridView();
            this.flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.butPdf = new System.Windows.Forms.Button();
            this.lblTitle = new System.Windows.Forms.Label();
            this.chkExempt = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chkAlpha = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.gridReport)).BeginInit();
            this.flowLayoutPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // butPrint
            // 
            resources.ApplyResources(this.butPrint, "butPrint");
            this.butPrint.Name = "butPrint";
            this.butPrint.Click += new System.EventHandler(this.butPrint_Click);
            // 
            // butSave
            // 
            resources.ApplyResources(this.butSave, "butSave");
            this.butSave.Name = "butSave";
            this.butSave.Click += new System.EventHandler(this.butSave_Click);
            // 
            // butOk
            // 
            resources.ApplyResources(this.butOk, "butOk");
            this.butOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.butOk.Name = "butOk";
            // 
            // butPrintTeamForms
            // 
            resources.ApplyResources(this.butPrintTeamForms, "butPrintTeamForms");
            this.butPrintTeamForms.Name = "butPrintTeamForms";
            this.butPrintTeamForms.UseVisualStyleBackColor = true;
            this.butPrintTeamForms.Click += new System.EventHandler(this.butPrintTeamForms_Click);
            // 
            // gridReport
            // 
            resources.ApplyResources(this.gridReport, "gridReport");
            this.gridReport.BackgroundColor = System.Drawing.SystemColors.Control;
            this.gridReport.Name = "gridReport";
            this.gridReport.ReadOnly = true;
            // 
            // flowLayoutPanel
            // 
            resources.ApplyResources(this.flowLayoutPanel, "flowLayoutPanel");
            this.flowLayoutPanel.Controls.Add(this.butPrint);
            this.flowLayoutPanel.Controls.Add(this.butSave);
            this.flowLayoutPanel.Controls.Add(this.butPrintTeamForms);
            this.flowLayoutPanel.Controls.Add(this.butPdf);
            this.flowLayoutPanel.Name = "flowLayoutPanel";
            // 
            // butPdf
            // 
            resources.ApplyResources(this.butPdf, "butPdf");
            this.butPdf.Name = "butPdf";
            this.butPdf.UseVisualStyleBackColor = true;
            this.butPdf.Click += new System.EventHandler(this.butPdf_Click);
            // 
            // lblTitle
            // 
            resources.ApplyResources(this.lblTitle, "lblTitle");
            this.lblTitle.Name = "lblTitle";
            // 
            // chkExempt
            // 
            resources.ApplyResources(this.chkExempt, "chkExempt");
            this.chkExempt.Name = "chkExempt";
            this.chkExempt.UseVisualStyleBackColor = true;
            this.chkExempt.CheckedChanged += new System.EventHandler(this.chkExempt_CheckedChanged);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.chkAlpha);
            this.panel1.Controls.Add(this.chkExempt);
            this.panel1.Name = "panel1";
            // 
            // chkAlpha
            // 
            resources.ApplyResources(this.chkAlpha, "chkAlpha");
            this.chkAlpha.Name = "chkAlpha";
            this.chkAlpha.UseVisualStyleBackColor = true;
            this.chkAlpha.CheckedChanged += new System.EventHandler(this.chkAlpha_CheckedChanged);
            // 
            // SeedOrderReportForm
            // 
            this.AcceptButton = this.butOk;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.butOk;
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.flowLayoutPanel);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.gridReport);
            this.Name = "SeedOrderReportForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Shown += new System.EventHandler(this.ReportForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.gridReport)).EndInit();
            this.flowLayoutPanel.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
