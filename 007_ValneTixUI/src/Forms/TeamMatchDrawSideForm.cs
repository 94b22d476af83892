/*
 * Lets the user randomly draw which team of each team match takes the 1-3 positions, for the bouts
 * of one pool or elimination table picked in cbTables. The round is visited twice through
 * IRoundVisitor: once with "GetTablesOrPools" to fill the combo box, then with
 * "SelectedIndexChanged" on each pick to rebuild m_selectedBouts, which RefreshMatchGrid turns
 * into grid rows. Drawn sides stay pending in m_changedMatches and reach the matches only when OK
 * is pressed, so Cancel discards them. When the dual-screen form exists, draws and the grid are
 * mirrored onto it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.UI.Controls;
using ValneTix.UI.Printing;
using ValneTix.UI.Reports;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
	internal partial class TeamMatchDrawSideForm : Form, IRoundVisitor, ILocalizable
	{
		Round m_round;
		GridManager m_gridMgr;
		/// <summary>
		/// Pending side choices per match, where true means the right team takes positions 1-3;
		/// RefreshMatchGrid prefers these over the match's stored RightIs123.
		/// </summary>
		Dictionary<ITeamMatch, bool> m_changedMatches = new Dictionary<ITeamMatch, bool>();
		/// <summary>
		/// Bouts behind the grid rows, replaced on each combo box selection; matchNum in the grid
		/// and the dual-screen form counts over these.
		/// </summary>
		List<Bout> m_selectedBouts = new List<Bout>();

		public TeamMatchDrawSideForm(Round r, int poolNum = 0)
		{
			m_round = r;

			InitializeComponent();

			// Fix fonts for non-English OS's
			FontFixer.FixFonts(this);

			// Set up the grid

			m_gridMgr = new GridManager();
			// The grid manager must exist before the visitor fills cbTables, because selecting an
			// item runs cbTables_SelectedIndexChanged, which returns early while m_gridMgr is
			// null.
			m_gridMgr.InitialzeGrid(this.gridMatches, false, false, GridManager.GridFontSize.Small, GridColumnID.LastName);

			m_gridMgr.AddTextColumn(GridColumnID.ColOrdinal0, Strings.TeamMatchDrawSideForm_Teams, String.Empty);
			m_gridMgr.SetColumnFillWeight(GridColumnID.ColOrdinal0, 4);
			m_gridMgr.SetColumnUnsortable(GridColumnID.ColOrdinal0);

			m_gridMgr.AddTextColumn(GridColumnID.ColOrdinal1, "1-3", String.Empty);
			m_gridMgr.SetColumnFillWeight(GridColumnID.ColOrdinal1, 2);
			m_gridMgr.SetColumnUnsortable(GridColumnID.ColOrdinal1);

			m_gridMgr.AddTextColumn(GridColumnID.ColOrdinal2, "4-6", String.Empty);
			m_gridMgr.SetColumnFillWeight(GridColumnID.ColOrdinal2, 2);
			m_gridMgr.SetColumnUnsortable(GridColumnID.ColOrdinal2);

			// For a pool round, poolNum selects that pool (index poolNum - 1), so the default 0
			// leaves nothing selected; a value above the pool count makes SelectedIndex throw.
			m_round.AcceptVisitor(this, "GetTablesOrPools", poolNum);

			chkShowOnDSD.Enabled = (System.Windows.Forms.Screen.AllScreens.Length > 1);
			// Setting Checked to true raises CheckedChanged, which calls ShowDSD.
			chkShowOnDSD.Checked = (DualScreenTeamSideDrawForm.Instance != null);
		}

		private void RefreshMatchGrid()
		{
			var dsd = DualScreenTeamSideDrawForm.Instance;
			dsd?.ClearDraw();

			gridMatches.Rows.Clear();

			int matchNum = 1;
			foreach (Bout b in m_selectedBouts)
			{
				// Defaults to true for bouts whose event is neither relay nor discrete-bout; those
				// get no match and no row.
				bool rightIs123 = true;
				ITeamMatch match = null;
				if (m_round.ParentEvent.TeamType == TeamType.Relay)
				{
					match = b.TeamMatch;
					rightIs123 = b.TeamMatch.RightIs123;
				}
				else if (m_round.ParentEvent.TeamType == TeamType.DiscreteBout)
				{
					match = b.DiscreteBoutTeamMatch;
					rightIs123 = b.DiscreteBoutTeamMatch.RightIs123;
				}

				if (match != null)
				{
					bool changedSidesHere = false;
					if (m_changedMatches.ContainsKey(match))
					{
						changedSidesHere = true;
						rightIs123 = m_changedMatches[match];
					}

					DataGridViewRow row = m_gridMgr.CreateRow(match);
					
					string matchStr = String.Format("{0} vs. {1}", match.TeamRight.Name, match.TeamLeft.Name);
					m_gridMgr.SetCellValue(row, GridColumnID.ColOrdinal0, matchStr);

					// Sides are shown once they are fixed: drawn earlier, fencers already set, or
					// drawn in this dialog. For example, with rightIs123 true the right team
					// appears under 1-3 and on the dual-screen left slot.
					if (match.DidSideDraw || match.AnyFencersSet || changedSidesHere)
					{
						m_gridMgr.SetCellValue(row, GridColumnID.ColOrdinal1, rightIs123 ? match.TeamRight.Name : match.TeamLeft.Name);
						m_gridMgr.SetCellValue(row, GridColumnID.ColOrdinal2, rightIs123 ? match.TeamLeft.Name : match.TeamRight.Name);

						if (dsd != null)
						{
							dsd.SetLeftTeam(matchNum, rightIs123 ? match.TeamRight : match.TeamLeft);
							dsd.SetRightTeam(matchNum, rightIs123 ? match.TeamLeft : match.TeamRight);
						}
					}
					else // Undetermined
					{
						m_gridMgr.SetCellValue(row, GridColumnID.ColOrdinal1, Strings.TeamMatchOrderForm_Undetermined);
						m_gridMgr.SetCellValue(row, GridColumnID.ColOrdinal2, Strings.TeamMatchOrderForm_Undetermined);
					}

					gridMatches.Rows.Add(row);
					matchNum++;
				}
			}
		}

		/// <summary>
		/// Supplies combo box text: repechage tables get their long name, other tables their size,
		/// pools their number; the plain string item formats itself.
		/// </summary>
		private void cbTables_Format(object sender, ListControlConvertEventArgs e)
		{
			if (e.ListItem is TreeTable table)
			{
				if (m_round.IsRepechage)
					e.Value = TreeTableNameBuilder.BuildLongName(table, true);
				else
					e.Value = Strings.TeamMatchOrderForm_Tables_of + " " + table.TableSize;
			}
			else if (e.ListItem is PoolData pool)
			{
				e.Value = Strings.TeamMatchDrawSideForm_Bouts_in_pool__ + pool.PoolNum;
			}
		}

		private void cbTables_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (m_gridMgr == null)
				return;

			m_round.AcceptVisitor(this, "SelectedIndexChanged");
			
			// Clears the label because a new selection starts a new set of matches.
			lblRandomMatch.Text = "";

			RefreshMatchGrid();
		}

		private void butDraw_Click(object sender, EventArgs e)
		{
			var matches = new List<ITeamMatch>();
			foreach (DataGridViewRow row in gridMatches.Rows)
			{
				if (row.Tag is ITeamMatch match)
				{
					// Skips matches whose sides are already fixed, so pressing Draw twice never
					// redraws a match.
					if (!match.DidSideDraw && !match.AnyFencersSet && !m_changedMatches.ContainsKey(match))
					{
						matches.Add(match);
					}
				}
			}

			if (matches.Any() == false)
			{
				UIUtil.ShowWarning(Strings.TeamMatchDrawSideForm_All_of_the_selected_matches_have_already_been_drawn);
				return;
			}

			DrawSides(matches);
			RefreshMatchGrid();
		}

		/// <summary>
		/// Shared by Print and Preview; sender decides whether to print directly or show a preview.
		/// Each grid row gives one pair of 1-3 and 4-6 cell texts.
		/// </summary>
		private void butPrint_Click(object sender, EventArgs e)
		{
			var header = Report.GetEventReportHeader(string.Format(Strings.TeamMatchDrawSideForm_Team_Positions_for, cbTables.Text), null, m_round.ParentEvent);
			var sideDrawPrints = new List<Tuple<string, string>>();
			
			foreach (DataGridViewRow row in gridMatches.Rows)
			{
				string txt1 = m_gridMgr.GetCellValue<string>(row, GridColumnID.ColOrdinal1);
				string txt2 = m_gridMgr.GetCellValue<string>(row, GridColumnID.ColOrdinal2);

				sideDrawPrints.Add(new Tuple<string, string>(txt1, txt2));
			}

			var doc = new TeamSideDrawPrintDocument(sideDrawPrints, header);
			if (sender == butPrint)
				PrintUtil.PrintDocument(doc, false);
			else
				PrintUtil.PrintDocumentWithPreview(doc);
		}

		private void butOk_Click(object sender, EventArgs e)
		{
			// The cast follows the event's team type, matching the property RefreshMatchGrid read
			// for that type.
			foreach (var kv in m_changedMatches)
			{
				if (m_round.ParentEvent.TeamType == TeamType.DiscreteBout)
				{
					var m = (DiscreteBoutTeamMatch)kv.Key;
					m.SetEncounterSides(kv.Value);
					m.DidSideDraw = true;
				}
				else if (m_round.ParentEvent.TeamType == TeamType.Relay)
				{
					var m = (TeamMatch)kv.Key;
					m.SetEncounterSides(kv.Value);
					m.DidSideDraw = true;
				}
			}

			this.DialogResult = DialogResult.OK;
		}

		private void butCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		private void chkShowOnDSD_CheckedChanged(object sender, EventArgs e)
		{
			if (chkShowOnDSD.Checked)
				ShowDSD();
			else
				CloseDSD();
		}

		private void ShowDSD()
		{
			var dsd = DualScreenTeamSideDrawForm.Instance;
			if (dsd != null)
			{
				dsd.SetEvent(m_round.ParentEvent);
				dsd.ClearMessage();
				dsd.Show();
			}
		}

		private void CloseDSD()
		{
			var dsd = DualScreenTeamSideDrawForm.Instance;
			dsd?.Hide();
		}

		/// <summary>
		/// Registration rounds offer nothing to draw, so both actions do nothing.
		/// </summary>
		public object VisitRegRound(RegRound rr, params object[] args)
		{
			return null;
		}

		public object VisitPoolRound(PoolRound pr, params object[] args)
		{
			var action = (string)args[0];
			int tableNum = (args.Length > 1) ? (int)args[1] : 0;

			if (action == "GetTablesOrPools")
			{
				foreach (PoolData pool in pr.Pools)
					cbTables.Items.Add(pool);
				// SelectedIndex -1 means no pool chosen, leaving the grid empty until the user
				// picks one.
				cbTables.SelectedIndex = tableNum - 1;
			}
			else if (action == "SelectedIndexChanged")
			{
				var selPool = cbTables.SelectedItem as PoolData;
				if (selPool != null)
				{
					// Which pool is this?
					foreach (PoolData p in pr.Pools)
					{
						if (p == selPool)
						{
							// Just the undecided bouts
							var boutPairs = p.GetOrderedBouts().Where(b => !b.Item1.Completed);

							// We need a Bout list so we can use the same counting code
							// as the other rounds. Otherwise, we'd have to cast everywhere
							m_selectedBouts = new List<Bout>();
							foreach (var bp in boutPairs)
							{
								if (!bp.Item1.Completed)
									m_selectedBouts.Add(bp.Item1);
							}
						}
					}
				}
			}

			return null;
		}

		public object VisitEliminationRound(EliminationRound er, params object[] args)
		{
			var action = (string)args[0];

			if (action == "GetTablesOrPools")
			{
				foreach (var t in er.GetTablesForMatchOrdering())
					cbTables.Items.Add(t);
				// The trailing string item is the custom selection; as it is not a TreeTable,
				// selecting it sets sel to null below.
				cbTables.Items.Add(Strings.TeamMatchDrawSideForm_Select_specific_bouts);
				cbTables.SelectedIndex = 0;
			}
			else if (action == "SelectedIndexChanged")
			{
				var sel = cbTables.SelectedItem as TreeTable;

				// Custom selection?
				if (sel == null)
				{
					// Only those that can be drawn
					var allReady = GetReadyBouts(er);

					// Selection form
					var frm = new SelectTeamBoutsForSideDrawForm(allReady);

					// Show
					using (frm)
					{
						// The dialog receives allReady; on OK that same list becomes the
						// selection, and on cancel m_selectedBouts keeps what it held before.
						if (frm.ShowDialog() == DialogResult.OK)
						{
							m_selectedBouts = allReady;
						}
					}
				}
				else
				{
					m_selectedBouts = GetBoutsToDraw(er, sel);
				}
			}

			return null;
		}

		/// <summary>
		/// Collects drawable bouts from every table of every tree, skipping repeats.
		/// </summary>
		private List<Bout> GetReadyBouts(EliminationRound er)
		{
			var allReady = new List<Bout>();

			foreach (var tree in er.OrderedTrees)
			{
				foreach (var table in tree.Tables)
				{
					var bouts = GetBoutsToDraw(er, table);
					foreach (var bout in bouts)
					{
						// Outside repechage GetBoutsToDraw returns every table of the given size,
						// so visiting two 16-tables yields the same bouts twice; the Contains
						// check keeps one copy.
						if (!allReady.Contains(bout))
							allReady.Add(bout);
					}

				}
			}

			return allReady;
		}

		/// <summary>
		/// In repechage only the chosen table is used; otherwise all tables of the same size, so
		/// one pick covers e.g. every table of 8 across the trees.
		/// </summary>
		private List<Bout> GetBoutsToDraw(EliminationRound er, TreeTable selTable)
		{
			var tables = new List<TreeTable>();
			if (m_round.IsRepechage)
				tables.Add(selTable);
			else
				tables.AddRange(er.GetTablesOfSize(selTable.TableSize));

			var boutsToDraw = new List<Bout>();
			foreach (var table in tables)
			{
				foreach (EliminationBout b in table.Bouts)
				{
					bool isDuplicate = er.IsWDXInBout(b, b.Competitor1) != null ||
									   er.IsWDXInBout(b, b.Competitor2) != null;

					// Bouts missing a competitor, or where IsWDXInBout returns non-null for either
					// one, are left out.
					if (b.Competitor1 != null && b.Competitor2 != null && !isDuplicate)
						boutsToDraw.Add(b);
				}
			}

			return boutsToDraw;
		}

		public object VisitResultsRound(ResultsRound rr, params object[] args)
		{
			return null;
		}

		/// <summary>
		/// Sides are recorded first so the animation below ends on the stored result.
		/// </summary>
		private void DrawSides(List<ITeamMatch> matches)
		{
			// Before we do the reveal, we need to record the drawn sides

			foreach (var pair in matches)
			{
				// Who is on the right hand side
				var rightIs123 = (RandomNumber.Next(2) == 0);

				// RandomNumber.Next(2) == 0 makes each side equally likely when Next(2) returns 0
				// or 1.
				m_changedMatches[pair] = rightIs123;
			}

			// Tell the DSD window about what's going on
			var dsd = DualScreenTeamSideDrawForm.Instance;
			// The animation runs only when the dual-screen form is shown; otherwise the grid
			// refresh alone reveals the result.
			if ((dsd != null) && dsd.Visible)
			{
				lblRandomMatch.Visible = false;

				dsd.ClearDraw();

				int matchNum = 1;
				foreach (var pair in matches)
				{

					// Alternate the sides a few times
					for (int i = 0; i < 10; i++)
					{
						// Ten rounds of two 100 ms swaps take about two seconds per match and
						// block this UI thread meanwhile.
						dsd.SetLeftTeam(matchNum, pair.TeamLeft);
						dsd.SetRightTeam(matchNum, pair.TeamRight);
						Thread.Sleep(100);

						dsd.SetLeftTeam(matchNum, pair.TeamRight);
						dsd.SetRightTeam(matchNum, pair.TeamLeft);
						Thread.Sleep(100);
					}

					// present the final scroll showing who  on what side
					if (m_changedMatches[pair])
					{
						// Same mapping as RefreshMatchGrid: with rightIs123 true the right team
						// goes to the dual-screen left slot.
						dsd.SetLeftTeam(matchNum, pair.TeamRight);
						dsd.SetRightTeam(matchNum, pair.TeamLeft);
					}
					else
					{
						dsd.SetLeftTeam(matchNum, pair.TeamLeft);
						dsd.SetRightTeam(matchNum, pair.TeamRight);
					}

					matchNum++;
				}
			}
		}
	}
}
