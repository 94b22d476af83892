/*
 * Shows one event's individual pool results for fencers in the A, B and C positions, in a
 * read-only grid that the user can print or export. The constructor stores the three result lists
 * and sets the title. The Load handler then builds the columns, turns each result into a row
 * labelled with its position letter and sorts by position. Both nested comparers reach the grid
 * through the shared GridManager. The position comparer reads each row's Tag as an
 * ABCFencerPoolResult, so rows must carry that object.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using ValneTix.Model.Core;
using ValneTix.UI.Controls;
using ValneTix.UI.Printing;
using ValneTix.UI.Reports;

namespace ValneTix.UI.Forms
{
	public partial class ABCIndividualResultsForm : Form, ILocalizable
	{
		/// <summary>
		/// The same manager instance is handed to both sorters, which read rows and cells through
		/// it, so it must stay the one that was initialized on gridResults.
		/// </summary>
		private GridManager	m_gridMgr				= new GridManager();
        /// <summary>
        /// The three lists are read only in the Load handler, and a null list would throw in its
        /// foreach.
        /// </summary>
        private List<ABCFencerPoolResult>	m_aResults;       
		private List<ABCFencerPoolResult>	m_bResults;    
		private List<ABCFencerPoolResult>	m_cResults;    

		/// <summary>
		/// Constructor
		/// </summary>
		public ABCIndividualResultsForm(FencingEvent ev, 
            List<ABCFencerPoolResult> aResults, 
            List<ABCFencerPoolResult> bResults,
            List<ABCFencerPoolResult> cResults)
		{
			//
			// Save the state
			//
			m_aResults	= aResults;
			m_bResults	= bResults;
			m_cResults	= cResults;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			FontFixer.FixFonts(this);								

            // Set the title
            Text = Properties.Strings.ABCIndividualResultsForm_Individual_Results___ + EventNameBuilder.BuildWeaponName(ev.Weapon, ev.TeamType);
        }

		#region Initialization
        
        /// <summary>
        /// Called when the form is about to be shown for the first time
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PromoteABCFencersForm_Load(object sender, System.EventArgs e)
        {
            // Set up the grid and columns
            m_gridMgr.InitialzeGrid(gridResults);
            // This column holds the position letter A, B or C rather than a numeric place, and
            // ABCPositionColumnSorter compares those letters as strings.
            m_gridMgr.AddTextColumn(GridColumnID.PoolStatus, "Pos");
            m_gridMgr.AddTextColumn(GridColumnID.FullName, Properties.Strings.GridColumnHeader_Name);
            m_gridMgr.AddTextColumn(GridColumnID.ClubName, "School");
            m_gridMgr.AddTextColumn(GridColumnID.PoolVictories, "V");
            m_gridMgr.AddTextColumn(GridColumnID.PoolNumber, "M");
            m_gridMgr.AddTextColumn(GridColumnID.PoolPercentage, "V / M");
            m_gridMgr.AddTextColumn(GridColumnID.PoolTS, "TS");
            m_gridMgr.AddTextColumn(GridColumnID.PoolTR, "TR");
            m_gridMgr.AddTextColumn(GridColumnID.PoolInd, "Ind");

            // These two columns get custom row comparers; the statistics columns below are made
            // unsortable, so the user can only reorder by position, name or school.
            m_gridMgr.SetColumnSorter(GridColumnID.PoolStatus, new ABCPositionColumnSorter(m_gridMgr));
            m_gridMgr.SetColumnSorter(GridColumnID.ClubName, new SchoolColumnSorter(m_gridMgr));

            m_gridMgr.SetColumnUnsortable(GridColumnID.PoolVictories);
            m_gridMgr.SetColumnUnsortable(GridColumnID.PoolNumber);
            m_gridMgr.SetColumnUnsortable(GridColumnID.PoolPercentage);
            m_gridMgr.SetColumnUnsortable(GridColumnID.PoolTS);
            m_gridMgr.SetColumnUnsortable(GridColumnID.PoolTR);
            m_gridMgr.SetColumnUnsortable(GridColumnID.PoolInd);

            m_gridMgr.SetColumnRequired(GridColumnID.PoolStatus);
            m_gridMgr.SetColumnRequired(GridColumnID.FullName);
            m_gridMgr.SetColumnRequired(GridColumnID.ClubName);
            m_gridMgr.SetColumnRequired(GridColumnID.PoolVictories);
            m_gridMgr.SetColumnRequired(GridColumnID.PoolNumber);
            m_gridMgr.SetColumnRequired(GridColumnID.PoolPercentage);
            m_gridMgr.SetColumnRequired(GridColumnID.PoolTS);
            m_gridMgr.SetColumnRequired(GridColumnID.PoolTR);
            m_gridMgr.SetColumnRequired(GridColumnID.PoolInd);

            // Add the data in
            List<DataGridViewRow> rows = new List<DataGridViewRow>();

            // Rows are built from the A list, then B, then C. Each one is created by the grid
            // manager from its result object and collected, so all of them can be added in a
            // single AddRange call.
            foreach (ABCFencerPoolResult fpr in m_aResults)
            {
                DataGridViewRow row = m_gridMgr.CreateRow(fpr);
                PopulateRow(row, fpr, "A");
                rows.Add(row);
            }

            foreach (ABCFencerPoolResult fpr in m_bResults)
            {
                DataGridViewRow row = m_gridMgr.CreateRow(fpr);
                PopulateRow(row, fpr, "B");
                rows.Add(row);
            }

            foreach (ABCFencerPoolResult fpr in m_cResults)
            {
                DataGridViewRow row = m_gridMgr.CreateRow(fpr);
                PopulateRow(row, fpr, "C");
                rows.Add(row);
            }

            m_gridMgr.Grid.Rows.AddRange(rows.ToArray());

            // Size the columns                          
			m_gridMgr.ResizeColumnsToContents();
            // Sorting on the position column groups A before B before C. Within each group the
            // results order applies, so the initial display does not depend on the order of the
            // input lists.
            m_gridMgr.SetSortColumn(GridColumnID.PoolStatus);
            m_gridMgr.ReSortGrid();

        }

        /// <summary>
        /// Sets the cell contents to match the data model
        /// </summary>
        /// <param name="row"></param>
        /// <param name="res"></param>
        /// <param name="pos"></param>
        private void PopulateRow(DataGridViewRow row, ABCFencerPoolResult res, string pos)
        {
            m_gridMgr.SetCellValue(row, GridColumnID.PoolStatus, pos);
            m_gridMgr.SetCellValue(row, GridColumnID.FullName, NameBuilder.MakeLongName(res.Fencer));
            m_gridMgr.SetCellValue(row, GridColumnID.ClubName, res.TeamName);
            m_gridMgr.SetCellValue(row, GridColumnID.PoolVictories, res.Victories.ToString());
            m_gridMgr.SetCellValue(row, GridColumnID.PoolNumber, res.BoutsFenced.ToString());
            // The win percentage is shown with two decimals, so 0.8333 displays as 0.83.
            m_gridMgr.SetCellValue(row, GridColumnID.PoolPercentage, res.WinPercentage.ToString("0.00"));
            m_gridMgr.SetCellValue(row, GridColumnID.PoolTS, res.TouchesScored.ToString());
            m_gridMgr.SetCellValue(row, GridColumnID.PoolTR, res.TouchesReceived.ToString());
            // The section format gives positives a plus sign, negatives a minus and zero a plain
            // 0: 7 shows as +7, -3 as -3 and 0 as 0.
            m_gridMgr.SetCellValue(row, GridColumnID.PoolInd, res.Indicator.ToString("+#;-#;0"));
        }

		#endregion    

		#region Event Handling
		
		/// <summary>
		/// Called when the user clicks on the Print button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void butPrint_Click(object sender, System.EventArgs e)
		{
			// The form's title, which includes the weapon name, becomes the report heading.
			ReportHeader reportHeader = new ReportHeader ( Text, null, null );			
			PrintUtil.PrintReportGrid( reportHeader, gridResults, 1, null, false, false, null );
		}
        
        /// <summary>
        /// Called when the user clicks on the Export button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void butSave_Click(object sender, System.EventArgs e)
        {
            ReportHeader reportHeader = new ReportHeader(Text, null, null);
            m_gridMgr.Save(reportHeader);
        }

		#endregion

        #region Nested class

        ///////////////////////////////////////////////////////////////////////////////
        // Class SchoolColumnSorter (nested class)
        ///////////////////////////////////////////////////////////////////////////////
        private class SchoolColumnSorter : IDataGridRowComparer
        {
            private GridManager m_gridManager;

            public SchoolColumnSorter(GridManager gm)
            {
                m_gridManager = gm;
            }

            /// <summary>
            /// The school text is compared without regard to case. Rows from the same school are
            /// then ordered by the FullName cells, read by the row indexes the sort event supplies.
            /// </summary>
            public int CompareRow(DataGridViewSortCompareEventArgs e, object x, object y)
            {
                // First compare only the school
                int i = Compare(x, y);
                if (i != 0)
                    return i;

                // Now sort by name
                string xlast = m_gridManager.GetCellValue<string>(e.RowIndex1, GridColumnID.FullName);
                string ylast = m_gridManager.GetCellValue<string>(e.RowIndex2, GridColumnID.FullName);
                return String.Compare(xlast, ylast, true);
            }

            /// <summary>
            /// Cell values are cast to string because PopulateRow stores every column as text.
            /// </summary>
            public int Compare(object x, object y)
            {
                // Compare now only the school
                string xschool = (string)x;
                string yschool = (string)y;
                return String.Compare(xschool, yschool, true);
            }
        }
        #endregion

        #region Nested class

        ///////////////////////////////////////////////////////////////////////////////
        // Class ABCPositionColumnSorter (nested class)
        ///////////////////////////////////////////////////////////////////////////////
        private class ABCPositionColumnSorter : IDataGridRowComparer
        {
            private GridManager m_gridManager;

            public ABCPositionColumnSorter(GridManager gm)
            {
                m_gridManager = gm;
            }

            /// <summary>
            /// Position letters are compared first. Within a position, the better fencer sorts
            /// first on each key in turn: victories, win percentage, indicator and touches scored.
            /// Last name settles any remaining tie.
            /// </summary>
            public int CompareRow(DataGridViewSortCompareEventArgs e, object x, object y)
            {
                // First see if they're in different positions
                int i = Compare(x, y);
                if (i != 0)
                    return i;

                // Get the rows and objects
                DataGridViewRow rowx = m_gridManager.Grid.Rows[e.RowIndex1];
                DataGridViewRow rowy = m_gridManager.Grid.Rows[e.RowIndex2];
                ABCFencerPoolResult resx = (ABCFencerPoolResult)rowx.Tag;
                ABCFencerPoolResult resy = (ABCFencerPoolResult)rowy.Tag;

                // Compare by victories, win percentage, indicator, TS, then lastname
                int victs = resy.Victories - resx.Victories;
                if (victs != 0)
                    return victs;
                float pctg = resy.WinPercentage - resx.WinPercentage;
                // Percentages within 0.0001 of each other count as equal. Otherwise the difference
                // is scaled by 100 and truncated, so 0.80 for y against 0.75 for x gives 5 and y
                // sorts first.
                if (Math.Abs(pctg) > 0.0001f)
                    return (int)(100*pctg);
                int ind = resy.Indicator - resx.Indicator;
                if (ind != 0)
                    return ind;
                int scored = resy.TouchesScored - resx.TouchesScored;
                if (scored != 0)
                    return scored;
                // Last names are compared in ascending order, ignoring case.
                return String.Compare(resx.Fencer.LastName, resy.Fencer.LastName, true);
            }

            /// <summary>
            /// Plain case-insensitive comparison of the position letters, so A sorts before B and B
            /// before C.
            /// </summary>
            public int Compare(object x, object y)
            {
                // Compare now only the positions
                string xpos = (string)x;
                string ypos = (string)y;
                return String.Compare(xpos, ypos, true);
            }

        }
        #endregion
    }
}
