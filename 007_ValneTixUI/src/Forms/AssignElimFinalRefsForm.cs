/*
 * Lets the user pick referees, run a draw for the semifinal or bronze bouts and the final or gold
 * bout through the presenter, hand-edit the result, and then commit or cancel. The constructor
 * builds two grids: gridSelectedRefs lists the referees chosen in SelectElimRefsByPartForm, and
 * gridAssignedRefs has four fixed role rows with one combo-box column per bout. UpdateAssignedRefs
 * copies the presenter's BoutRefAssignments into that grid, and the CellValueChanged handler
 * writes user edits back, with m_bUpdating stopping the two from feeding each other. Under FIE
 * rules, each draw, clear or manual change builds an FIEChangeReport the user must confirm.
 * Confirmed reports wait in m_changeReports and reach the event only on OK, just before
 * SaveChanges.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using ValneTix.Model.Core;
using ValneTix.Presenters;
using ValneTix.UI.Controls;
using ValneTix.UI.Reports;


namespace ValneTix.UI.Forms
{
	public partial class AssignElimFinalRefsForm : Form, ILocalizable
	{
		/// <summary>
		/// Set only while UpdateAssignedRefs writes cells, so the CellValueChanged handler ignores
		/// those writes. Without it, every refresh would record manual changes and call
		/// UpdateAssignedRefs again from inside itself.
		/// </summary>
		private bool m_bUpdating = false;

		#region Construction and initialization

		public AssignElimFinalRefsForm(EliminationRound er, ElimRefAssignmentSettings settings)
		{
			InitializeComponent();
			FontFixer.FixFonts(this);

			// The presenter must exist before the grids are set up, because both setup methods
			// read its Settings, BronzeRefs, AvailableRefs and Event.
			m_pres = new AssignElimFinalRefsPresenter(er, settings);

			// In gold-and-bronze mode the semifinal and final wording in the checkbox and group
			// texts is replaced with bronze and gold wording. Otherwise the texts come from the
			// designer resources.
			if (m_pres.GoldAndBronze)
			{
				lblTitle.Text = Properties.Strings.AssignElimFinalRefsForm_Select_the_referees_to_be_used_in_the_gold_and_or_bronze_matches__then_choose_the_draw_options_;
				chkAssignSemisBronze.Text = Properties.Strings.AssignElimFinalRefsForm_Assign_bronze_medal_match;
				chkAssignFinals.Text = Properties.Strings.AssignElimFinalRefsForm_Assign_gold_medal_match;
				gbSemisBronze.Text = Properties.Strings.AssignElimFinalRefsForm_Bronze_options;
				gbFinals.Text = Properties.Strings.AssignElimFinalRefsForm_Gold_options;
				chkSemisSimul.Text = Properties.Strings.AssignElimFinalRefsForm_Gold_and_bronze_will_be_fenced_simultaneously;
				chkSemiRefs.Text = Properties.Strings.AssignElimFinalRefsForm_Assign_referee_1;
				chkSemiVideo.Text = Properties.Strings.AssignElimFinalRefsForm_Assign_referee_2;
				chkFinalRef.Text = Properties.Strings.AssignElimFinalRefsForm_Assign_referee_1;
				chkFinalVideo.Text = Properties.Strings.AssignElimFinalRefsForm_Assign_referee_2;
				chkFinalsRefDifferent.Text = Properties.Strings.AssignElimFinalRefsForm_Referee_1_must_be_different_from_bronze_referee_1;
				chkFinalsVideoDifferent.Text = Properties.Strings.AssignElimFinalRefsForm_Referee_2_must_be_different_from_bronze_referee_2;
			}
			else if (m_pres.SingleSemi)
			{
				// With one semifinal there is nothing to fence at the same time, so the option is
				// forced off and locked.
				chkSemisSimul.Checked = false;
				chkSemisSimul.Enabled = false;
			}

			// The selected-referees grid starts empty and is filled only after butSelRefs returns.
			// UpdateAssignedRefs shows any assignments the presenter already holds.
			SetupSelectedRefsGrid();
			SetupAssignedRefsGrid();
			UpdateAssignedRefs();
		}

		/// <summary>
		/// Builds the columns of the selected-referees grid. The name column is always added. The
		/// club, division and country columns are added only when the matching Minimize setting is
		/// on, so the grid has between one and four columns.
		/// </summary>
		private void SetupSelectedRefsGrid()
		{
			m_selRefGridMgr = new GridManager();
			m_selRefGridMgr.InitialzeGrid(gridSelectedRefs, true /*sort*/, false /*add button*/, GridManager.GridFontSize.Small, GridColumnID.LastName);
			gridSelectedRefs.AllowUserToOrderColumns = false;

			DataGridViewColumn colName = m_selRefGridMgr.AddTextColumn(GridColumnID.FullName, Properties.Strings.GridColumnHeader_Name, Properties.Strings.GridColumnDesc_RefName);
			m_selRefGridMgr.SetColumnRequired(GridColumnID.FullName);
			m_selRefGridMgr.SetColumnReadOnly(GridColumnID.FullName, false);
			m_selRefGridMgr.SetColumnSorter(GridColumnID.FullName, new AlphaGridColumnSorter());

			DataGridViewColumn colClub1 = null;
			if (m_pres.Settings.MinimizeClubConflicts)
			{
				colClub1 = m_selRefGridMgr.AddTextColumn(GridColumnID.ClubName, Properties.Strings.GridColumnHeader_Club, Properties.Strings.GridColumnDesc_RefClub);
				m_selRefGridMgr.SetColumnReadOnly(GridColumnID.ClubName, false);
				m_selRefGridMgr.SetColumnSorter(GridColumnID.ClubName, new AlphaGridColumnSorter());
			}

			DataGridViewColumn colDivision = null;
			if (m_pres.Settings.MinimizeDivisionConflicts)
			{
				colDivision = m_selRefGridMgr.AddTextColumn(GridColumnID.Division, Properties.Strings.GridColumnHeader_Division, Properties.Strings.GridColumnDesc_RefDivision);
				m_selRefGridMgr.SetColumnReadOnly(GridColumnID.Division, false);
				m_selRefGridMgr.SetColumnSorter(GridColumnID.Division, new AlphaGridColumnSorter());
			}

			DataGridViewColumn colCountry = null;
			if (m_pres.Settings.MinimizeCountryConflicts)
			{
				colCountry = m_selRefGridMgr.AddTextColumn(GridColumnID.Country, Properties.Strings.GridColumnHeader_Country, Properties.Strings.GridColumnDesc_RefCountry);
				m_selRefGridMgr.SetColumnReadOnly(GridColumnID.Country, false);
				m_selRefGridMgr.SetColumnSorter(GridColumnID.Country, new AlphaGridColumnSorter());
			}

			// Fill weights are relative to each other. With only the club column added, name and
			// club split 40:20, so the name column gets two thirds of the width.
			colName.FillWeight = 40;
			colName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			if (colClub1 != null)
			{
				colClub1.FillWeight = 20;
				colClub1.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			}
			if (colDivision != null)
			{
				colDivision.FillWeight = 15;
				colDivision.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			}
			if (colCountry != null)
			{
				colCountry.FillWeight = 10;
				colCountry.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			}
			m_selRefGridMgr.SetSortColumn(GridColumnID.FullName);
		}

		/// <summary>
		/// Rebuilds the list from m_pres.SelectedRefs on each call. Club and division show their
		/// abbreviations, or an empty string when the referee has none.
		/// </summary>
		private void PopulateSelectedRefsGrid()
		{
			gridSelectedRefs.Rows.Clear();

			foreach (Referee ref1 in m_pres.SelectedRefs)
			{
				var row = m_selRefGridMgr.AddRow(ref1);
				m_selRefGridMgr.SetCellValue(row, GridColumnID.FullName, NameBuilder.BuildName(ref1, true));
				m_selRefGridMgr.SetCellValue(row, GridColumnID.ClubName, ref1.Club1 == null ? string.Empty : ref1.Club1.Abbreviation);
				m_selRefGridMgr.SetCellValue(row, GridColumnID.Division, ref1.Division == null ? string.Empty : ref1.Division.Abbreviation);
				m_selRefGridMgr.SetCellValue(row, GridColumnID.Country, AffiliationBuilder.BuildRefereeCountries(ref1, true));
			}

			// The count comes from the grid rows just added, so it always matches what is shown.
			lblNumRefs.Text = String.Format(Properties.Strings.AssignElimFinalRefsForm_Referees_to_be_assigned, gridSelectedRefs.Rows.Count);
			// Rows are added in presenter order, so the grid is re-sorted by the chosen sort
			// column. The selection is then cleared so no referee looks picked.
			m_selRefGridMgr.ReSortGrid();
			gridSelectedRefs.ClearSelection();
		}

		/// <summary>
		/// Builds the assignment grid: a read-only role column, then bout columns chosen by whether
		/// the presenter has bronze assignments. With BronzeRefs null it adds Semi 1 (ColOrdinal1)
		/// and Semi 2 (ColOrdinal2). Otherwise it adds Bronze (ColOrdinal3). Every layout ends with
		/// the final column (ColOrdinal4), headed Gold in bronze mode. The column IDs are the keys
		/// the change handler and UpdateAssignedRefs use to find the bout.
		/// </summary>
		private void SetupAssignedRefsGrid()
		{
			m_assignedRefsGridMgr = new GridManager();
			m_assignedRefsGridMgr.InitialzeGrid(gridAssignedRefs, false /*sort*/, false /*add button*/, GridManager.GridFontSize.Normal, GridColumnID.LastName);
			gridAssignedRefs.SelectionMode = DataGridViewSelectionMode.CellSelect;
			gridAssignedRefs.EditMode = DataGridViewEditMode.EditOnEnter;
			gridAssignedRefs.AllowUserToOrderColumns = false;

			DataGridViewColumn colRole = m_assignedRefsGridMgr.AddTextColumn(GridColumnID.ColOrdinal0, Properties.Strings.AssignElimFinalRefsForm_Role, "");
			m_assignedRefsGridMgr.SetColumnReadOnly(GridColumnID.ColOrdinal0, true);
			bool isGoldFinal = false;
			if (m_pres.BronzeRefs == null)
			{
				// Semi 1
				DataGridViewComboBoxColumn colSemi1 = m_assignedRefsGridMgr.AddComboBoxColumn(GridColumnID.ColOrdinal1, Properties.Strings.AssignElimFinalRefsForm_Semifinal_1, "");
				colSemi1.FillWeight = 30;
				colSemi1.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

				// Semi 2
				DataGridViewComboBoxColumn colSemi2 = m_assignedRefsGridMgr.AddComboBoxColumn(GridColumnID.ColOrdinal2, Properties.Strings.AssignElimFinalRefsForm_Semifinal_2, "");
				colSemi2.FillWeight = 30;
				colSemi2.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			}
			else
			{
				DataGridViewComboBoxColumn colBronze = m_assignedRefsGridMgr.AddComboBoxColumn(GridColumnID.ColOrdinal3, Properties.Strings.General_Bronze, "");
				colBronze.FillWeight = 30;
				colBronze.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
				isGoldFinal = true;
			}

			//  Final
			DataGridViewComboBoxColumn colFinal = m_assignedRefsGridMgr.AddComboBoxColumn(GridColumnID.ColOrdinal4, isGoldFinal ? Properties.Strings.General_Gold : Properties.Strings.General_Final, "");

			m_assignedRefsGridMgr.SetGridUnsortable();

			colRole.FillWeight = 10;
			colRole.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			colFinal.FillWeight = 30;
			colFinal.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

			// All combo columns share this one list. Entry 0 is a blank item that lets a cell be
			// emptied, and SetSelectedRef relies on it being first for a null referee.
			m_comboBoxReferes = new List<RefInList>();
			m_comboBoxReferes.Add(new RefInList(string.Empty));
			foreach (Referee ref1 in m_pres.AvailableRefs)
				m_comboBoxReferes.Add(new RefInList(ref1, true /*addFlag*/, m_pres.Settings.MinimizeClubConflicts, m_pres.Settings.MinimizeDivisionConflicts, m_pres.Settings.MinimizeCountryConflicts, null /*starRating*/));

			m_assignedRefsGridMgr.SetComboBoxColumnItems(GridColumnID.ColOrdinal1, m_comboBoxReferes, "DisplayString");
			m_assignedRefsGridMgr.SetComboBoxColumnItems(GridColumnID.ColOrdinal2, m_comboBoxReferes, "DisplayString");
			m_assignedRefsGridMgr.SetComboBoxColumnItems(GridColumnID.ColOrdinal3, m_comboBoxReferes, "DisplayString");
			m_assignedRefsGridMgr.SetComboBoxColumnItems(GridColumnID.ColOrdinal4, m_comboBoxReferes, "DisplayString");

			if (m_pres.SingleSemi)
			{
				// No option for Semi2 if there's just a single semi-final.
				m_assignedRefsGridMgr.SetColumnReadOnly(GridColumnID.ColOrdinal2, true);
			}

			// Row order is fixed: row 0 referee, row 1 video or second referee, rows 2 and 3
			// assistants. The change handler and UpdateAssignedRefs both hard-code these indexes.
			// Individual events label row 1 as video; other events label it as a second referee.
			string[] strRole;
			if (m_pres.Event.Type == EventType.Individual)
				strRole = new string[] { Properties.Strings.General_Referee, Properties.Strings.General_Video, Properties.Strings.General_Assesseur + " 1", Properties.Strings.General_Assesseur + " 2" };
			else
				strRole = new string[] { Properties.Strings.General_Referee + " 1", Properties.Strings.General_Referee + " 2", Properties.Strings.General_Assesseur + " 1", Properties.Strings.General_Assesseur + " 2" };

			for (int ii = 0; ii < 4; ++ii)
			{
				var row = m_assignedRefsGridMgr.AddRow("");
				m_assignedRefsGridMgr.SetCellValue(row, GridColumnID.ColOrdinal0, strRole[ii]);
			}
			// Subscribed only after the role texts are written, so filling the rows does not run
			// the handler.
			gridAssignedRefs.CellValueChanged += gridAssignedRefs_OnCellValueChanged;
		}

		/// <summary>
		/// Maps the edited cell to a bout and a role, then writes the chosen referee into the
		/// matching presenter assignment. The column Tag gives the bout and the row index gives the
		/// role. For rows 0 and 1, the old value is passed to RecordManualChange before it is
		/// overwritten, with a bout code and role number 1 or 2. For example, choosing X in row 1
		/// of the final column records ("F", 2, old video, X) and then sets FinalRefs.Video to X.
		/// Assistant rows change the assignment without recording anything.
		/// </summary>
		void gridAssignedRefs_OnCellValueChanged(object sender, DataGridViewCellEventArgs ea)
		{
			if (m_bUpdating)
				return;

			if (ea.RowIndex >= 0 && ea.RowIndex < gridAssignedRefs.Rows.Count)
			{
				Referee ref1 = GetRowReferee(ea.RowIndex, ea.ColumnIndex);
				GridColumnID colID = (GridColumnID)gridAssignedRefs.Columns[ea.ColumnIndex].Tag;

				// Edits to the role column match no case in the switches below and change nothing.
				if (ea.RowIndex == 0)
				{
					// Referees
					switch (colID)
					{
						case GridColumnID.ColOrdinal1:    // Semi1
							if (m_pres.Semi1Refs != null)
							{
								m_pres.RecordManualChange("S1", 1, m_pres.Semi1Refs.Referee, ref1);
								m_pres.Semi1Refs.Referee = ref1;
							}
							break;
						case GridColumnID.ColOrdinal2:    // Semi2
							if (m_pres.Semi2Refs != null)
							{
								m_pres.RecordManualChange("S2", 1, m_pres.Semi2Refs.Referee, ref1);
								m_pres.Semi2Refs.Referee = ref1;
							}
							break;
						case GridColumnID.ColOrdinal3:    // Bronze
							if (m_pres.BronzeRefs != null)
							{
								m_pres.RecordManualChange("B", 1, m_pres.BronzeRefs.Referee, ref1);
								m_pres.BronzeRefs.Referee = ref1;
							}
							break;
						case GridColumnID.ColOrdinal4:    // Final
							if (m_pres.FinalRefs != null)
							{
								m_pres.RecordManualChange("F", 1, m_pres.FinalRefs.Referee, ref1);
								m_pres.FinalRefs.Referee = ref1;
							}
							break;
					}
				}
				else if (ea.RowIndex == 1)
				{
					// Video
					switch (colID)
					{
						case GridColumnID.ColOrdinal1:    // Semi1
							if (m_pres.Semi1Refs != null)
							{
								m_pres.RecordManualChange("S1", 2, m_pres.Semi1Refs.Video, ref1);
								m_pres.Semi1Refs.Video = ref1;
							}
							break;
						case GridColumnID.ColOrdinal2:    // Semi2
							if (m_pres.Semi2Refs != null)
							{
								m_pres.RecordManualChange("S2", 2, m_pres.Semi2Refs.Video, ref1);
								m_pres.Semi2Refs.Video = ref1;
							}
							break;
						case GridColumnID.ColOrdinal3:    // Bronze
							if (m_pres.BronzeRefs != null)
							{
								m_pres.RecordManualChange("B", 2, m_pres.BronzeRefs.Video, ref1);
								m_pres.BronzeRefs.Video = ref1;
							}
							break;
						case GridColumnID.ColOrdinal4:    // Final
							if (m_pres.FinalRefs != null)
							{
								m_pres.RecordManualChange("F", 2, m_pres.FinalRefs.Video, ref1);
								m_pres.FinalRefs.Video = ref1;
							}
							break;
					}
				}
				else if (ea.RowIndex == 2)
				{
					// Assist1
					switch (colID)
					{
						case GridColumnID.ColOrdinal1:    // Semi1
							if (m_pres.Semi1Refs != null)
								m_pres.Semi1Refs.Assist1 = ref1;
							break;
						case GridColumnID.ColOrdinal2:    // Semi2
							if (m_pres.Semi2Refs != null)
								m_pres.Semi2Refs.Assist1 = ref1;
							break;
						case GridColumnID.ColOrdinal3:    // Bronze
							if (m_pres.BronzeRefs != null)
								m_pres.BronzeRefs.Assist1 = ref1;
							break;
						case GridColumnID.ColOrdinal4:    // Final
							if (m_pres.FinalRefs != null)
								m_pres.FinalRefs.Assist1 = ref1;
							break;
					}
				}
				else if (ea.RowIndex == 3)
				{
					// Assist2
					switch (colID)
					{
						case GridColumnID.ColOrdinal1:    // Semi1
							if (m_pres.Semi1Refs != null)
								m_pres.Semi1Refs.Assist2 = ref1;
							break;
						case GridColumnID.ColOrdinal2:    // Semi2
							if (m_pres.Semi2Refs != null)
								m_pres.Semi2Refs.Assist2 = ref1;
							break;
						case GridColumnID.ColOrdinal3:    // Bronze
							if (m_pres.BronzeRefs != null)
								m_pres.BronzeRefs.Assist2 = ref1;
							break;
						case GridColumnID.ColOrdinal4:    // Final
							if (m_pres.FinalRefs != null)
								m_pres.FinalRefs.Assist2 = ref1;
							break;
					}
				}
            }

			// Runs after every accepted edit, so duplicate highlighting reflects the new choice at
			// once.
			UpdateAssignedRefs();
		}

		/// <summary>
		/// Reads the combo cell's value as a RefInList. It returns null when the value is not a
		/// RefInList, otherwise the RefInList's Referee.
		/// </summary>
		private Referee GetRowReferee(int rowIndex, int colIndex)
		{
			var cell = gridAssignedRefs.Rows[rowIndex].Cells[colIndex];
			var ril = cell.Value as RefInList;
			if (ril == null)
				return null;
			return ril.Referee;
		}

		/// <summary>
		/// For each of the four bout IDs it picks the presenter's assignment and skips it when
		/// null, so columns that don't exist in this layout are never touched. For each role row it
		/// selects the matching combo item and colors the cell LightSalmon when that referee is in
		/// the bout's Duplicates set, or white when not.
		/// </summary>
		private void UpdateAssignedRefs()
		{
			m_bUpdating = true;
			foreach (var columnID in new GridColumnID[] { GridColumnID.ColOrdinal1, GridColumnID.ColOrdinal2, GridColumnID.ColOrdinal3, GridColumnID.ColOrdinal4 })
			{
				BoutRefAssignments refAssign;
				if (columnID == GridColumnID.ColOrdinal1)
					refAssign = m_pres.Semi1Refs;
				else if (columnID == GridColumnID.ColOrdinal2)
					refAssign = m_pres.Semi2Refs;
				else if (columnID == GridColumnID.ColOrdinal3)
					refAssign = m_pres.BronzeRefs;
				else
					refAssign = m_pres.FinalRefs;

				if (refAssign != null)
				{
					for (int ii = 0; ii < 4; ++ii)
					{
						var row = gridAssignedRefs.Rows[ii];
						switch (ii)
						{
							case 0: // referee
								SetSelectedRef(row, refAssign.Referee, columnID);
								if (refAssign.Duplicates.Contains(refAssign.Referee))
									m_assignedRefsGridMgr.SetCellBackgroundColor(row, columnID, kDuplicateUseColor);
								else
									m_assignedRefsGridMgr.SetCellBackgroundColor(row, columnID, Color.White);
								break;
							case 1: // video
								SetSelectedRef(row, refAssign.Video, columnID);
								if (refAssign.Duplicates.Contains(refAssign.Video))
									m_assignedRefsGridMgr.SetCellBackgroundColor(row, columnID, kDuplicateUseColor);
								else
									m_assignedRefsGridMgr.SetCellBackgroundColor(row, columnID, Color.White);
								break;
							case 2: // assistant 1
								SetSelectedRef(row, refAssign.Assist1, columnID);
								if (refAssign.Duplicates.Contains(refAssign.Assist1))
									m_assignedRefsGridMgr.SetCellBackgroundColor(row, columnID, kDuplicateUseColor);
								else
									m_assignedRefsGridMgr.SetCellBackgroundColor(row, columnID, Color.White);
								break;
							case 3: // assistant 2
								SetSelectedRef(row, refAssign.Assist2, columnID);
								if (refAssign.Duplicates.Contains(refAssign.Assist2))
									m_assignedRefsGridMgr.SetCellBackgroundColor(row, columnID, kDuplicateUseColor);
								else
									m_assignedRefsGridMgr.SetCellBackgroundColor(row, columnID, Color.White);
								break;
						}
					}
				}
			}
            // Cleared only after every cell is written, so none of the writes above reach the
            // change handler.
            m_bUpdating = false;
		}

		/// <summary>
		/// A null referee selects the blank first entry.
		/// </summary>
		private void SetSelectedRef(DataGridViewRow row, Referee r, GridColumnID col)
		{
			if (r == null)
			{
				m_assignedRefsGridMgr.SetCellValue(row, col, m_comboBoxReferes.First());
			}
			else
			{
                // The match is by Referee reference. SingleOrDefault throws if two entries hold
                // the same referee. It yields null when the referee is not among
                // m_pres.AvailableRefs, since the list was built from those.
                RefInList combo_ref = m_comboBoxReferes.SingleOrDefault((RefInList ril) => ril.Referee == r);
                m_assignedRefsGridMgr.SetCellValue(row, col, combo_ref);
			}
		}

		/// <summary>
		/// Only the first part of the dialog's result is used as the selected set. Cancelling the
		/// dialog leaves the current selection and grid unchanged.
		/// </summary>
		private void butSelRefs_Click(object sender, EventArgs e)
		{
			var form = new SelectElimRefsByPartForm(m_pres.AvailableRefs, m_pres.Event.Weapon, m_pres.Settings, false);
			using (form)
			{
				if (form.ShowDialog() == DialogResult.OK)
				{
					m_pres.SelectedRefs = form.RefsByPart[0];
					// The maximum is lowered only for a non-empty selection, because the minimum
					// is 1. If the current value is above the new maximum, the control lowers it
					// to the maximum. For example, with 4 shown and 3 referees selected, the value
					// becomes 3.
					if (m_pres.SelectedRefs.Count > 0)
						udNumRefs.Maximum = m_pres.SelectedRefs.Count;
					PopulateSelectedRefsGrid();
				}
			}
		}

		#endregion

		#region Event handlers

		/// <summary>
		/// Turning bronze or semifinal assignment off disables its group and clears its role boxes.
		/// Turning it back on re-checks them. The simultaneous option is left as it was.
		/// </summary>
		private void chkAssignSemisBronze_CheckedChanged(object sender, EventArgs e)
		{
			gbSemisBronze.Enabled = chkAssignSemisBronze.Checked;

			// Check or uncheck them all, just to make the UI clearer.
			chkSemiRefs.Checked = chkAssignSemisBronze.Checked;
			chkSemiVideo.Checked = chkAssignSemisBronze.Checked;
			chkSemiAssist.Checked = chkAssignSemisBronze.Checked;
		}

		/// <summary>
		/// Same pattern for the final group. The two "must be different" options keep their state.
		/// </summary>
		private void chkAssignFinals_CheckedChanged(object sender, EventArgs e)
		{
			gbFinals.Enabled = chkAssignFinals.Checked;

			// Check or uncheck them all, just to make the UI clearer.
			chkFinalRef.Checked = chkAssignFinals.Checked;
			chkFinalVideo.Checked = chkAssignFinals.Checked;
			chkFinalAssist.Checked = chkAssignFinals.Checked;
		}

		/// <summary>
		/// Runs the draw with the chosen options and refreshes the grid. A draw needs at least one
		/// selected referee.
		/// </summary>
		private void butDraw_Click(object sender, EventArgs e)
		{
			if (!m_pres.SelectedRefs.Any())
			{
				UIUtil.ShowWarning(Properties.Strings.AssignElimFinalRefsForm_You_must_select_referees_to_assign_before_doing_the_draw_);
				return;
			}

			// These flags include assistants and decide which redraws get logged. The
			// semiRefsDrawn and finalRefsDrawn flags below leave assistants out and only choose
			// the label passed to the presenter.
			bool semiAssigned = chkSemiRefs.Checked || chkSemiVideo.Checked || chkSemiAssist.Checked;
			bool finalAssigned = chkFinalRef.Checked || chkFinalVideo.Checked || chkFinalAssist.Checked;

			// A redraw entry is logged only for bouts that already have a draw (count above zero).
			// Declining the report aborts the draw. A confirmed report is kept in m_changeReports
			// and not yet added to the event.
			if (m_pres.Event.Authority.UseFIERules)
			{
				bool bClear = true;
				var changeReport = new FIEChangeReport(m_pres.Event);
				if (semiAssigned && m_pres.GoldAndBronze && m_pres.NumBronzeDraws > 0)
					changeReport.LogElimRefRedraw(false, Properties.Strings.General_Bronze);
				if (semiAssigned && !m_pres.GoldAndBronze && m_pres.NumSemiDraws > 0)
				{
					// If multiple referee roles are being assigned, they will have all been cleared if any are being re-assigned, so we track
					// only the first one being assigned for the purposes of showing the (Cancel/Continue) warning.
					if (chkSemiRefs.Checked && !chkSemiVideo.Checked)
					{
						// For example, if NumSemiDraws is 1, only the referee box is checked and
						// both semis have no referee, bClear becomes false.
						if (m_pres.Semi1Refs != null && m_pres.Semi1Refs.Referee == null &&
							m_pres.Semi2Refs != null && m_pres.Semi2Refs.Referee == null)
						{
							bClear = false;
						}
					}
					else if (chkSemiVideo.Checked && !chkSemiRefs.Checked)
					{
						if (m_pres.Semi1Refs != null && m_pres.Semi1Refs.Video == null &&
							m_pres.Semi2Refs != null && m_pres.Semi2Refs.Video == null)
						{
							bClear = false;
						}
					}
					if (bClear)
						changeReport.LogElimRefRedraw(false, Properties.Strings.General_Semifinals);
				}
				if (finalAssigned && m_pres.NumFinalDraws > 0)
					changeReport.LogElimRefRedraw(false, Properties.Strings.General_Final);
				// When bClear is false the report is neither shown nor kept, including any final
				// entry logged above, and the draw goes ahead without confirmation.
				if (bClear)
				{
					if (!UIUtil.ShowFIEChangeReportForm(changeReport))
						return;

					m_changeReports.Add(changeReport);
				}
			}

			if (m_pres.GoldAndBronze)
			{
				bool semiRefsDrawn = chkSemiRefs.Checked || chkSemiVideo.Checked;
				bool finalRefsDrawn = chkFinalRef.Checked || chkFinalVideo.Checked;
				string which;
				// When neither the referee nor the video box is checked in either group, the final
				// label is used even if only assistants are being drawn.
				if (semiRefsDrawn && finalRefsDrawn)
					which = Properties.Strings.AssignElimFinalRefsForm_butDraw_Click_Bronze_and_Gold_Medal;
				else if (semiRefsDrawn)
					which = Properties.Strings.AssignElimFinalRefsForm_butDraw_Click_Bronze_Medal;
				else
					which = Properties.Strings.AssignElimFinalRefsForm_butDraw_Click_Gold_Medal;
				// The number of referees comes from udNumRefs, which never drops below 1.
				m_pres.DoDrawBronzeAndFinal((int)udNumRefs.Value, chkSemisSimul.Checked,
											chkSemiRefs.Checked, chkSemiVideo.Checked, chkSemiAssist.Checked,
											chkFinalRef.Checked, chkFinalVideo.Checked, chkFinalAssist.Checked, which,
											chkFinalsRefDifferent.Checked, chkFinalsVideoDifferent.Checked);
			}
			else
			{
				bool semiRefsDrawn = chkSemiRefs.Checked || chkSemiVideo.Checked;
				bool finalRefsDrawn = chkFinalRef.Checked || chkFinalVideo.Checked;
				string which;
				if (semiRefsDrawn && finalRefsDrawn)
					which = Properties.Strings.AssignElimFinalRefsForm_butDraw_Click_Semifinals_and_Final;
				else if (semiRefsDrawn)
					which = Properties.Strings.AssignElimFinalRefsForm_butDraw_Click_Semifinals;
				else
					which = Properties.Strings.AssignElimFinalRefsForm_butDraw_Click_Final;
				m_pres.DoDrawSemiAndFinal((int)udNumRefs.Value, chkSemisSimul.Checked,
											chkSemiRefs.Checked, chkSemiVideo.Checked, chkSemiAssist.Checked,
											chkFinalRef.Checked, chkFinalVideo.Checked, chkFinalAssist.Checked, which,
											chkFinalsRefDifferent.Checked, chkFinalsVideoDifferent.Checked);
			}
			UpdateAssignedRefs();
		}

		/// <summary>
		/// Under FIE rules the clear is logged for each bout already drawn. The confirmation is
		/// shown even when nothing was logged, and declining it leaves every assignment untouched.
		/// </summary>
		private void butClear_Click(object sender, EventArgs e)
		{
			if (m_pres.Event.Authority.UseFIERules)
			{
				var changeReport = new FIEChangeReport(m_pres.Event);
				if (m_pres.GoldAndBronze && m_pres.NumBronzeDraws > 0)
					changeReport.LogElimRefClear(Properties.Strings.General_Bronze);
				if (!m_pres.GoldAndBronze && m_pres.NumSemiDraws > 0)
					changeReport.LogElimRefClear(Properties.Strings.General_Semifinals);
				if (m_pres.NumFinalDraws > 0)
					changeReport.LogElimRefClear(Properties.Strings.General_Final);
				if (!UIUtil.ShowFIEChangeReportForm(changeReport))
					return;

				m_changeReports.Add(changeReport);
			}

			m_pres.ClearRefs();
            UpdateAssignedRefs();
		}

		/// <summary>
		/// Commits the dialog. Under FIE rules, the manual changes (referee and video rows only)
		/// become one more report that must be confirmed. Declining keeps the dialog open with
		/// nothing saved.
		/// </summary>
		private void butOk_Click(object sender, EventArgs e)
		{
			if (m_pres.Event.Authority.UseFIERules)
			{
                if (m_pres.ManualRefChanges.Any())
                {
                    var changeReport = new FIEChangeReport(m_pres.Event);
                    foreach (var change in m_pres.ManualRefChanges)
                        changeReport.LogElimFinalsRefereeChange(change.BoutCode, change.OldRef, change.NewRef, change.Video, change.Assist);

                    if (!UIUtil.ShowFIEChangeReportForm(changeReport))
                        return;

                    m_changeReports.Add(changeReport);
                }
			}

			// Reports are added in the order they were confirmed, and only here, so a cancelled
			// dialog leaves them off the event.
			foreach (FIEChangeReport report in m_changeReports)
				m_pres.Event.AddFIEChange(report.ChangeType, report.Changes, report.Reason);

            // Setting DialogResult after saving closes the modal dialog with OK.
            m_pres.SaveChanges();
			this.DialogResult = DialogResult.OK;
		}

		private void butCancel_Click(object sender, EventArgs e)
		{
			// The cancellation is recorded whenever DidNewDraw is set and the event uses FIE rules.
			if (m_pres.DidNewDraw && m_pres.Event.Authority.UseFIERules)
			{
				var changeReport = new FIEChangeReport(m_pres.Event);
				changeReport.LogCancelElimRefDraw(m_pres.GoldAndBronze ? Properties.Strings.AssignElimFinalRefsForm_Gold_Bronze : Properties.Strings.FIEChangeReport_Semifinal_Final);
				if (!UIUtil.ShowFIEChangeReportForm(changeReport))
					return;

				// Unlike the draw and clear reports, this one goes straight to the event. Reports
				// waiting in m_changeReports are dropped.
				m_pres.Event.AddFIEChange(changeReport.ChangeType, changeReport.Changes, changeReport.Reason);
			}

			this.DialogResult = DialogResult.Cancel;
		}

		#endregion

		#region Clean-up

		/// <summary>
		/// Only the designer's components container is disposed here. Child controls are disposed
		/// by the base Form through its Controls collection.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();

			base.Dispose(disposing);
		}
		#endregion

		#region Private variables.

		/// <summary>
		/// Holds all assignment state. The grids only mirror it through UpdateAssignedRefs and the
		/// change handler.
		/// </summary>
		AssignElimFinalRefsPresenter m_pres;
		private GridManager m_selRefGridMgr;
		private GridManager m_assignedRefsGridMgr;
		/// <summary>
		/// Shared data source for every combo column in the assignment grid. It is built once from
		/// AvailableRefs, with the blank entry first.
		/// </summary>
		private List<RefInList> m_comboBoxReferes;
		/// <summary>
		/// Confirmed reports from draws, clears and the OK step, added to the event only when OK
		/// succeeds.
		/// </summary>
		List<FIEChangeReport> m_changeReports = new List<FIEChangeReport>();
		/// <summary>
		/// Marks cells whose referee appears in the bout's Duplicates set.
		/// </summary>
		private readonly Color kDuplicateUseColor = Color.LightSalmon;
		#endregion
	}
}
