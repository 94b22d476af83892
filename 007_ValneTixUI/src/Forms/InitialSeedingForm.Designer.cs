using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ValneTix.Model.Repository;
using ValneTix.Presenters;
using ValneTix.Model.Core;
using ValneTix.UI.Printing;
using ValneTix.Common;
using ValneTix.UI.Properties;
using Strings = ValneTix.UI.Properties.Strings;

namespace ValneTix.UI.Forms
{
	/// <summary>
	/// Summary description for InitialSeedingForm.
	/// </summary>
	internal class InitialSeedingForm : FTForm, ILocalizable
	{
		private InitialSeedingPresenter m_pres;
        private SeedingFormManager m_formMgr;
        private bool m_bChangedSeeding;
        private bool m_bKeepNewSeeding;
        private bool m_bManualAdjust;

		public InitialSeedingForm(IUnitOfWork uow,
                                        bool bStartingEvent,
                                        FencingEvent ev
                                        )
		{
            m_pres = new InitialSeedingPresenter(uow, bStartingEvent, ev);
            SetPresenter(m_pres);

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            FontFixer.FixFonts(this);

			m_formMgr = new SeedingFormManager(this, m_pres);
            m_formMgr.Initialize(grid,  butPrint, butSave);   

            grid.SelectionChanged += new EventHandler(grid_SelectionChanged);
            UpdateUpDownButtons();
            
            m_bManualAdjust = ev.DidManualSeedChange;

            // The initial seeding PDF is only supported with games. 
            if (!ClientLicenseManager.Instance.GamesVersion || 
                 !ev.ParentTournament.GamesMode)
            {
                butPdf.Visible = false;
            }

            // Save the automatically generated seeding down to the competitors
            // now.  This will make sure that they are saved away when we do
            // a check-in.
            m_pres.SaveSeeding();

            if (AppInitializer.CheckInMode)
            {
                butReseed.Enabled = false;
                chkManual.Enabled = false;
                butUp.Enabled     = false;
                butDown.Enabled   = false;
                butOk.Enabled     = false;
            }
		}

        public bool KeepNewSeeding
        {
            get
            {
                return m_bKeepNewSeeding;
            }
        }

		#region Windows Form Designer generated code

        private void butUp_Click(object sender, EventArgs e)
        {
            if (grid.SelectedRows.Count == 0)
            {
                return;
            }

            DataGridViewRow curRow = grid.SelectedRows[0];
            
            int index = curRow.Index;
            if (index < 1)
            {
                return;
            }

            // Check if the selected row is displayed at the top of the 
            // grid.  If so, store this, because we will later have to scroll it 
            // to the top again, because removing and adding to
            // the grid messes things up.
            bool bDisplayed = (grid.FirstDisplayedScrollingRowIndex == index);

            grid.Rows.Remove(curRow);
            grid.Rows.Insert(index - 1, curRow);
            curRow.Selected = true;

            // Scroll the top row of the grid, for display.
            if (bDisplayed)
            {
                grid.FirstDisplayedScrollingRowIndex = curRow.Index;
            }

            butAlphaList.Enabled = false;
            m_bChangedSeeding = true;
            m_bManualAdjust = true;
        }

        private void butDown_Click(object sender, EventArgs e)
        {
            if (grid.SelectedRows.Count == 0)
            {
                return;
            }

            DataGridViewRow curRow = grid.SelectedRows[0];
            
            int index = curRow.Index;
            if (index >= grid.Rows.Count - 1)
            {
                return;
            }

            bool bDisplayed = false;
            int  displayedRowCount = (grid.Height - grid.ColumnHeadersHeight) / curRow.Height;
            int displayedTopRow = grid.FirstDisplayedScrollingRowIndex;
            if (index >= grid.FirstDisplayedScrollingRowIndex + displayedRowCount - 1)
            {
                // The row we are moving is the last one displayed, so when we move it,
                // the rows have to scroll down before we add the row back.
                // Set a flag to mark this, so we can scroll one extra row
                // after we move the selected row.
                bDisplayed = true;
            }

            grid.Rows.Remove(curRow);
            grid.Rows.Insert(index + 1, curRow);
            curRow.Selected = true;

            // Scroll the top row of the grid, for display.
            if (bDisplayed)
            {
                grid.FirstDisplayedScrollingRowIndex = displayedTopRow + 1;
            }

            butAlphaList.Enabled = false;
            m_bChangedSeeding = true;
            m_bManualAdjust = true;
        }

        private void grid_SelectionChanged(object sender, EventArgs e)
        {
            UpdateUpDownButtons();
        }

        private void butReseed_Click(object sender, EventArgs e)
        {
            IEnumerable<Competitor> competitors = m_pres.OnReseed();

            m_formMgr.PopulateGrid(grid, competitors);

            m_bChangedSeeding  = true;
            m_bManualAdjust    = false;
        }

        private void butPdf_Click(object sender, EventArgs e)
        {
            PrintUtil.CreateAndUploadPDF(new C46_PrelimSeeding(m_pres.Event), 
                m_pres.Event.ParentTournament.ID,
                false);
        }

        private void chkManual_CheckedChanged(object sender, EventArgs e)
        {
            m_pres.AllowManualOrdering = chkManual.Checked;
            UpdateUpDownButtons();
        }

        private void butAlphaList_Click(object sender, EventArgs e)
        {
        }

        private void butCancel_Click(object sender, EventArgs e)
        {
            if (m_pres.StartingEvent && m_bChangedSeeding)
            {
                if (UIUtil.ShowYesNoPrompt(Strings.InitialSeedingForm_SaveChanges, 
                                           Strings.InitialSeedingForm_SaveChangesTitle,
                                           false))
                {
                    m_bKeepNewSeeding = true;
                    SaveSeeding();
                }
            }
            
            this.DialogResult = DialogResult.Cancel;
        }

        private void butOk_Click(object sender, EventArgs e)
        {
            SaveSeeding();
            this.DialogResult = DialogResult.OK;            
        }

        private void SaveSeeding()
        {
            // Save away the ordering of the competitors based on the ordering in the grid.
            List<Competitor> competitors = new List<Competitor>();
            foreach (DataGridViewRow row in grid.Rows)
            {
                Competitor competitor = (Competitor)row.Tag;
                competitors.Add(competitor);
            }

            m_pres.OnAcceptChanges(competitors, m_bManualAdjust);        
        }

        // Enable the up/down buttons.  We have to make sure that the
        // selected competitor can be moved up or down before allowing
        // the buttons.
        void UpdateUpDownButtons()
        {
            if (grid.SelectedRows.Count == 0)
            {
                butUp.Enabled   = false;
                butDown.Enabled = false;
                return;
            }

            butUp.Enabled   = true;
            butDown.Enabled = true;

            DataGridViewRow row = grid.SelectedRows[0];
            Competitor selectedCompetitor = (Competitor)grid.SelectedRows[0].Tag;

            Competitor otherCompetitor;

            // Disable up if this is the first row.
            if (row.Index == 0)
            {
                butUp.Enabled = false;
            }
            else
            {
                otherCompetitor = (Competitor)grid.Rows[row.Index - 1].Tag;
                butUp.Enabled = m_pres.CanMoveCompetitorUp(selectedCompetitor, otherCompetitor);
            }

            if (row.Index == grid.Rows.Count - 1)
            {
                butDown.Enabled = false;
            }
            else
            {
                otherCompetitor = (Competitor)grid.Rows[row.Index + 1].Tag;
                butDown.Enabled = m_pres.CanMoveCompetitorDown(selectedCompetitor, otherCompetitor);
            }

        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InitialSeedingForm));
            this.butOk = new System.Windows.Forms.Button();
            this.butPrint = new System.Windows.Forms.Button();
            this.butSave = new System.Windows.Forms.Button();
            this.grid = new System.Windows.Forms.DataGridView();
            this.labelTitle = new System.Windows.Forms.Label();
            this.butUp = new System.Windows.Forms.Button();
            this.butDown = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.chkManual = new System.Windows.Forms.CheckBox();
            this.butReseed = new System.Windows.Forms.Button();
            this.butAlphaList = new System.Windows.Forms.Button();
            this.panelGrid = new System.Windows.Forms.Panel();
            this.butPdf = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.panelGrid.SuspendLayout();
            this.SuspendLayout();
            // 
            // butOk
            // 
            resources.ApplyResources(this.butOk, "butOk");
            this.butOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.butOk.Name = "butOk";
            this.butOk.Click += new System.EventHandler(this.butOk_Click);
            // 
            // butPrint
            // 
            resources.ApplyResources(this.butPrint, "butPrint");
            this.butPrint.Name = "butPrint";
            // 
            // butSave
            // 
            resources.ApplyResources(this.butSave, "butSave");
            this.butSave.Name = "butSave";
            // 
            // grid
            // 
            resources.ApplyResources(this.grid, "grid");
            this.grid.BackgroundColor = System.Drawing.SystemColors.Control;
            this.grid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.grid.Name = "grid";
            this.grid.ReadOnly = true;
            // 
            // labelTitle
            // 
            resources.ApplyResources(this.labelTitle, "labelTitle");
            this.labelTitle.Name = "labelTitle";
            // 
            // butUp
            // 
            resources.ApplyResources(this.butUp, "butUp");
            this.butUp.Image = global::ValneTix.UI.Properties.Graphics.UpArrow;
            this.butUp.Name = "butUp";
            this.butUp.Click += new System.EventHandler(this.butUp_Click);
            // 
            // butDown
            // 
            resources.ApplyResources(this.butDown, "butDown");
            this.butDown.Image = global::ValneTix.UI.Properties.Graphics.DownArrow;
            this.butDown.Name = "butDown";
            this.butDown.Click += new System.EventHandler(this.butDown_Click);
            // 
            // butCancel
            // 
            resources.ApplyResources(this.butCancel, "butCancel");
            this.butCancel.Name = "butCancel";
            this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
            // 
            // chkManual
            // 
            resources.ApplyResources(this.chkManual, "chkManual");
            this.chkManual.Name = "chkManual";
            this.chkManual.CheckedChanged += new System.EventHandler(this.chkManual_CheckedChanged);
            // 
            // butReseed
            // 
            resources.ApplyResources(this.butReseed, "butReseed");
            this.butReseed.Name = "butReseed";
            this.butReseed.UseVisualStyleBackColor = true;
            this.butReseed.Click += new System.EventHandler(this.butReseed_Click);
            // 
            // butAlphaList
            // 
            resources.ApplyResources(this.butAlphaList, "butAlphaList");
            this.butAlphaList.Name = "butAlphaList";
            this.butAlphaList.UseVisualStyleBackColor = true;
            this.butAlphaList.Click += new System.EventHandler(this.butAlphaList_Click);
            // 
            // panelGrid
            // 
            resources.ApplyResources(this.panelGrid, "panelGrid");
            this.panelGrid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelGrid.Controls.Add(this.grid);
            this.panelGrid.Name = "panelGrid";
            // 
            // butPdf
            // 
            resources.ApplyResources(this.butPdf, "butPdf");
            this.butPdf.Name = "butPdf";
            this.butPdf.Click += new System.EventHandler(this.butPdf_Click);
            // 
            // InitialSeedingForm
            // 
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.butOk;
            this.CancelButton = this.butCancel;
            this.ControlBox = false;
            this.Controls.Add(this.butPdf);
            this.Controls.Add(this.panelGrid);
            this.Controls.Add(this.butAlphaList);
            this.Controls.Add(this.butReseed);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.butDown);
            this.Controls.Add(this.butUp);
            this.Controls.Add(this.butPrint);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.chkManual);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butSave);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InitialSeedingForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.panelGrid.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        private Button butOk;
        private IContainer components;
        private Button butPrint;
        private DataGridView grid;
        private Label labelTitle;
        private Button butSave;
        private Button butUp;
        private Button butDown;
        private Button butCancel;
        private CheckBox chkManual;
        private Button butReseed;
        private Button butAlphaList;
        private Panel panelGrid;
        private Button butPdf;        
	}
}
