/*
 * Shows the ranking after a pool round in a read-only grid and lets the user change how many
 * competitors advance. The Load handler builds the grid columns once, and UpdateForm then fills
 * the rows from the promoter's Promoted, Eliminated and WDXCompetitors lists, in that order. The
 * Change button writes the new promotion count and barrage setting back to the round, asks the
 * promoter to recompute through the responder, and redraws. Print and Save send the same grid
 * contents out under a header titled by the event's authority. The class also serves as the
 * competitor visitor that supplies the name text for excluded or scratched competitors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using ValneTix.Model.Core;
using ValneTix.UI.Printing;
using ValneTix.UI.Reports;
using ValneTix.UI.Utils;
using ValneTix.UI.Controls;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    internal partial class PoolRoundResultsForm : Form, ICompetitorVisitor, ILocalizable
    {
        #region Private data

        /// <summary>
        /// Source of every row shown and of the pool round whose promotion settings the Change
        /// button edits.
        /// </summary>
        private PoolPromoter m_promoter;
        /// <summary>
        /// Used only as the argument to PromoteNumber when the promotion count changes.
        /// </summary>
        private IChangeRoundResponder m_responder;
        /// <summary>
        /// Stays null until the Load handler runs, and UpdateForm checks for that.
        /// </summary>
        private GridManager m_gridMgr;

        #endregion

        #region Construction and Initialization

        public PoolRoundResultsForm(PoolPromoter promoter, IChangeRoundResponder responder)
        {
            m_promoter = promoter;
            m_responder = responder;

            // FixFonts must run after InitializeComponent, because it needs the controls to exist.
            InitializeComponent();

            FontFixer.FixFonts(this);
        }


        private void PoolPromotionForm_Load(object sender, EventArgs e)
        {
            m_gridMgr = new GridManager();
            // Columns are defined here, in Load, rather than in the constructor, so m_gridMgr
            // exists only once the form is loading.
            m_gridMgr.InitialzeGrid(gridSeeding, false, false, GridManager.GridFontSize.Small, GridColumnID.LastName);

            m_gridMgr.AddTextColumn(GridColumnID.Seed, Strings.GridColumnHeader_Seed, "");
            m_gridMgr.AddTextColumn(GridColumnID.FullName, Strings.GridColumnHeader_Name, "");

            // The country column is added only when the authority uses FIE rules.
            if (m_promoter.PoolRound.ParentEvent.Authority.UseFIERules)
                m_gridMgr.AddTextColumn(GridColumnID.Country, Strings.GridColumnHeader_Country, "");
            m_gridMgr.AddTextColumn(GridColumnID.PoolVictories, "V", "");
            m_gridMgr.AddTextColumn(GridColumnID.PoolPercentage, "V / M", "");
            m_gridMgr.AddTextColumn(GridColumnID.PoolTS, Strings.General_TouchesScored, "");
            m_gridMgr.AddTextColumn(GridColumnID.PoolTR, Strings.General_TouchesReceived, "");
            m_gridMgr.AddTextColumn(GridColumnID.PoolInd, "Ind", "");
            m_gridMgr.AddTextColumn(GridColumnID.PoolStatus, Strings.GridColumnHeader_Status, "");

            m_gridMgr.SetColumnAlignment(GridColumnID.PoolPercentage, DataGridViewContentAlignment.MiddleRight);
            m_gridMgr.SetColumnAlignment(GridColumnID.PoolTS, DataGridViewContentAlignment.MiddleRight);
            m_gridMgr.SetColumnAlignment(GridColumnID.PoolTR, DataGridViewContentAlignment.MiddleRight);
            m_gridMgr.SetColumnAlignment(GridColumnID.PoolInd, DataGridViewContentAlignment.MiddleRight);
            m_gridMgr.SetColumnAlignment(GridColumnID.PoolStatus, DataGridViewContentAlignment.MiddleRight);

            m_gridMgr.SetColumnRequired(GridColumnID.Seed);
            m_gridMgr.SetColumnRequired(GridColumnID.FullName);
            m_gridMgr.SetColumnRequired(GridColumnID.PoolVictories);
            m_gridMgr.SetColumnRequired(GridColumnID.PoolPercentage);
            m_gridMgr.SetColumnRequired(GridColumnID.PoolTS);
            m_gridMgr.SetColumnRequired(GridColumnID.PoolTR);
            m_gridMgr.SetColumnRequired(GridColumnID.PoolInd);
            m_gridMgr.SetColumnRequired(GridColumnID.PoolStatus);

            m_gridMgr.SetGridUnsortable();

            // This is the first fill of the grid; later fills come from butChange_Click.
            UpdateForm();
        }



        #endregion

        #region Private methods

        private void UpdateForm()
        {
            // Returns early when called before Load has built the grid.
            if (m_gridMgr == null)
                return;

            // The label shows how many competitors advance; Count() walks the Promoted sequence
            // each time this runs.
            lblPromote.Text = m_promoter.Promoted.Count().ToString();

            RefreshLists();
        }



        private void RefreshLists()
        {
            // Rows are collected first and added in one AddRange, so the grid is rebuilt in a
            // single pass after being cleared.
            List<DataGridViewRow> list = new List<DataGridViewRow>();

            foreach (TempPoolResult res in m_promoter.Promoted)
            {
                DataGridViewRow row = m_gridMgr.CreateRow(res);
                UpdateRow(row, res);
                m_gridMgr.SetCellValue<string>(row, GridColumnID.PoolStatus, Strings.PoolRoundResultsForm_Advance);

                list.Add(row);
            }

            foreach (TempPoolResult res in m_promoter.Eliminated)
            {
                DataGridViewRow row = m_gridMgr.CreateRow(res);
                UpdateRow(row, res);
                m_gridMgr.SetCellValue<string>(row, GridColumnID.PoolStatus, Strings.PoolRoundResultsForm_Eliminated);

                list.Add(row);
                // Eliminated rows are tinted light coral, and withdrawn, excluded or scratched
                // rows light gray. Promoted rows keep the default colour.
                SetRowColor(row, Color.LightCoral);
            }

            foreach (TempPoolResult res in m_promoter.WDXCompetitors)
            {
                DataGridViewRow row = m_gridMgr.CreateRow(res);
                UpdateWDXRow(row, res);

                list.Add(row);
                SetRowColor(row, Color.LightGray);
            }

            // The scroll position is read before Clear and restored afterwards, so a redraw after
            // a change keeps the same rows in view; the value is -1 when no row is displayed.
            int firstRow = gridSeeding.FirstDisplayedScrollingRowIndex;

            gridSeeding.Rows.Clear();

            gridSeeding.Rows.AddRange(list.ToArray());

            if (firstRow != -1)
                gridSeeding.FirstDisplayedScrollingRowIndex = firstRow;

            // Column widths are recomputed after every refresh, because the new values can be
            // wider or narrower.
            m_gridMgr.ResizeColumnsToContents();
        }


        private void UpdateRow(DataGridViewRow row, TempPoolResult res)
        {
            Competitor comp = res.Competitor;
            // The shown seed leaves out the byes. For example, a SeedOut of 5 with 2 byes displays
            // as 3, and the tie flag is kept. A competitor who did not finish is shown as "DNF"
            // instead.
            Seed actualSeedOut = new Seed(res.SeedOut.Value - m_promoter.NumByes, res.SeedOut.Tie);
            if (res.SeedOut.DidNotFinish)
            {
                actualSeedOut = new Seed(@"DNF");
            }
            m_gridMgr.SetCellValue<string>(row, GridColumnID.Seed, actualSeedOut.ToString());
            m_gridMgr.SetCellValue<string>(row, GridColumnID.FullName, NameBuilder.BuildName(comp, false));
            m_gridMgr.SetCellValue<string>(row, GridColumnID.Country, AINConverter.Instance.GetCountryAbbr(comp));
            m_gridMgr.SetCellValue<string>(row, GridColumnID.PoolVictories, res.Victories.ToString());
            // Two decimals, so a ratio of 0.6667 shows as 0.67.
            m_gridMgr.SetCellValue<string>(row, GridColumnID.PoolPercentage, res.WinPercentage.ToString(@"0.00"));
            m_gridMgr.SetCellValue<string>(row, GridColumnID.PoolTS, res.TouchesScored.ToString());
            m_gridMgr.SetCellValue<string>(row, GridColumnID.PoolTR, res.TouchesReceived.ToString());
            // Positive indicators get a plus sign, so 3 shows as "+3", -2 as "-2" and 0 as "0".
            m_gridMgr.SetCellValue<string>(row, GridColumnID.PoolInd, res.Indicator.ToString("+#;-#;0"));
        }


        private void UpdateWDXRow(DataGridViewRow row, TempPoolResult res)
        {
            Competitor comp = res.Competitor;
            // Every competitor in WDXCompetitors must have a reason recorded on the round; if one
            // is missing, the redraw stops with an exception.
            WDXReason? reason = (m_promoter.PoolRound).GetWDXReason(res.Competitor);
            if (reason == null)
            {
                throw new Exception("WDXReason is null for WDX competitor!");
            }
            Seed actualSeedOut = new Seed(res.SeedOut.Value - m_promoter.NumByes, res.SeedOut.Tie);
            if (res.SeedOut.DidNotFinish)
            {
                actualSeedOut = new Seed(@"DNF");
            }
            m_gridMgr.SetCellValue<string>(row, GridColumnID.Seed, actualSeedOut.ToString());
            // Pool statistics are left blank for these rows, and only the seed, name and status
            // are filled.
            m_gridMgr.SetCellValue<string>(row, GridColumnID.PoolVictories, "");
            m_gridMgr.SetCellValue<string>(row, GridColumnID.PoolPercentage, "");
            m_gridMgr.SetCellValue<string>(row, GridColumnID.PoolTS, "");
            m_gridMgr.SetCellValue<string>(row, GridColumnID.PoolTR, "");
            m_gridMgr.SetCellValue<string>(row, GridColumnID.PoolInd, "");
            // A medical withdrawal keeps the competitor's real name. Exclusion and other reasons
            // use the visitor below, which returns a placeholder text chosen by competitor type
            // and reason.
            if (reason.Value == WDXReason.MedicalWithdraw)
            {
                m_gridMgr.SetCellValue<string>(row, GridColumnID.FullName, NameBuilder.BuildName(comp, false));
            }
            else
            {
                m_gridMgr.SetCellValue<string>(row, GridColumnID.FullName, comp.AcceptVisitor(this, reason.Value) as string);
            }

            if (reason.Value == WDXReason.MedicalWithdraw)
            {
                m_gridMgr.SetCellValue<string>(row, GridColumnID.PoolStatus, Strings.PoolRoundResultsForm_Withdrew);
            }
            else if (reason.Value == WDXReason.Exclude)
            {
                m_gridMgr.SetCellValue<string>(row, GridColumnID.PoolStatus, Strings.PoolRoundResultsForm_Excluded);
            }
            else
            {
                // Any reason other than medical withdrawal or exclusion is reported as a failure
                // to appear.
                m_gridMgr.SetCellValue<string>(row, GridColumnID.PoolStatus, Strings.PoolRoundResultsForm_FailedToAppear);
            }
        }


        public object VisitIndividual(Individual ind, params object[] args)
        {
            // args[0] is expected to hold the WDXReason, as passed by UpdateWDXRow. Exclusion
            // gives the excluded text; any other reason gives the scratched text.
            if ((WDXReason?)(args[0]) == WDXReason.Exclude)
                return Strings.General_FencerExcluded;

            return Strings.General_FencerScratched;
        }


        public object VisitTeam(Team t, params object[] args)
        {
            // This is the team counterpart of VisitIndividual and follows the same rule on
            // args[0].
            if ((WDXReason?)(args[0]) == WDXReason.Exclude)
                return Strings.General_TeamExcluded;

            return Strings.General_TeamScratched;
        }


        /// <summary>
        /// Colours each data column, cell by cell, with the same colour.
        /// </summary>
        private void SetRowColor(DataGridViewRow row, Color c)
        {
            m_gridMgr.SetCellBackgroundColor(row, GridColumnID.Seed, c);
            m_gridMgr.SetCellBackgroundColor(row, GridColumnID.FullName, c);
            m_gridMgr.SetCellBackgroundColor(row, GridColumnID.Country, c);
            m_gridMgr.SetCellBackgroundColor(row, GridColumnID.PoolVictories, c);
            m_gridMgr.SetCellBackgroundColor(row, GridColumnID.PoolPercentage, c);
            m_gridMgr.SetCellBackgroundColor(row, GridColumnID.PoolTS, c);
            m_gridMgr.SetCellBackgroundColor(row, GridColumnID.PoolTR, c);
            m_gridMgr.SetCellBackgroundColor(row, GridColumnID.PoolInd, c);
            m_gridMgr.SetCellBackgroundColor(row, GridColumnID.PoolStatus, c);
        }

        #endregion

        #region Event handlers

        private void butChange_Click(object sender, EventArgs e)
        {
            PoolRound round = m_promoter.PoolRound;
            // Ties are offered only when the authority is neither "USFA" nor FIE or a
            // confederation.
            bool useTies = ((round.ParentEvent.Authority.Abbreviation != @"USFA") && (!round.ParentEvent.Authority.IsFIEOrConfederation));

            ChangePromotionForm dlg = new ChangePromotionForm(m_promoter.NumCompetitors, round.NumToPromote, round.BarrageTies, useTies);

            using (dlg)
            {
                DialogResult res = dlg.ShowDialog();
                // On Cancel the round and the promoter are left unchanged.
                if (res == DialogResult.OK)
                {
                    // The round's settings are stored before PromoteNumber runs, so the round and
                    // the promoter's lists agree when UpdateForm redraws.
                    round.NumToPromote = dlg.NumToPromote;
                    round.BarrageTies = dlg.Barrage;
                    m_promoter.PromoteNumber(dlg.NumToPromote, dlg.Barrage, m_responder);
                    UpdateForm();
                }
            }
        }


        private void butPrint_Click(object sender, EventArgs e)
        {
            // The title is "Ranking after pools" for any authority except USFA. The same header is
            // built for printing and for saving.
            ReportHeader hdr = Report.GetEventReportHeader(m_promoter.PoolRound.ParentEvent.Authority.Abbreviation != @"USFA" ? Strings.PoolRoundResultsForm_Ranking_After_Pools : Strings.PoolRoundResultsForm_PoolRoundResults, @"FE_FIE_0008", m_promoter.PoolRound.ParentEvent);
            m_gridMgr.Print(hdr, 1, DefaultPrintSettings.Seeding);
        }


        private void butSave_Click(object sender, EventArgs e)
        {
            ReportHeader hdr = Report.GetEventReportHeader(m_promoter.PoolRound.ParentEvent.Authority.Abbreviation != @"USFA" ? Strings.PoolRoundResultsForm_Ranking_After_Pools : Strings.PoolRoundResultsForm_PoolRoundResults, @"FE_FIE_0008", m_promoter.PoolRound.ParentEvent);
            m_gridMgr.Save(hdr);
        }

        #endregion
    }
}
