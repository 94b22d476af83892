/*
 * Lets the user assign a strip to each elimination bout that still has to be fenced, then writes
 * the strips back to the bouts on OK. The constructor collects the bouts and their current strips
 * into m_strips and fills the round filter. PopulateRows then shows the bouts for one table, or
 * for all tables, reading each strip from m_strips. SaveStrips copies grid edits back into
 * m_strips before every refilter and on OK. Only OK changes the bouts, so Cancel leaves them as
 * they were.
 */
using ValneTix.Model.Core;
using ValneTix.Presenters;
using ValneTix.UI.Controls;
using ValneTix.UI.Properties;
using ValneTix.UI.Reports;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ValneTix.UI.Forms
{
    public partial class AssignUsfaElimTeamStripsForm : System.Windows.Forms.Form, ILocalizable
    {
        private static ILog s_log = LogManager.GetLogger(typeof(AssignUsfaElimTeamStripsForm));

        private EliminationRound m_round;
        private GridManager m_gridMgr;
        /// <summary>
        /// Pending strip for each listed bout, kept apart from the grid so edits to rows that are
        /// filtered out of view are not lost.
        /// </summary>
        private Dictionary<EliminationBout, string> m_strips = new Dictionary<EliminationBout, string>();
        /// <summary>
        /// Bouts in tree and table order; the grid lists them in this order, and OK writes strips
        /// back to each of them.
        /// </summary>
        private List<EliminationBout> m_bouts;

        public AssignUsfaElimTeamStripsForm(EliminationRound er)
        {
            m_round = er;

            InitializeComponent();
            FontFixer.FixFonts(this);
            
            m_gridMgr = new GridManager();
            m_gridMgr.InitialzeGrid(gridStrips, false, false, GridManager.GridFontSize.Normal, GridColumnID.LastName);
            gridStrips.SelectionMode = DataGridViewSelectionMode.CellSelect;
            gridStrips.EditMode = DataGridViewEditMode.EditOnEnter;
            gridStrips.AllowUserToOrderColumns = false;

            var nameCol = m_gridMgr.AddTextColumn(GridColumnID.PoolNumber, Strings.General_Round, Strings.General_Round);
            m_gridMgr.SetColumnReadOnly(GridColumnID.PoolNumber, false);
            m_gridMgr.SetColumnRequired(GridColumnID.PoolNumber);

            var clubCol = m_gridMgr.AddTextColumn(GridColumnID.TeamName, Strings.General_Match, Strings.General_Match);
            m_gridMgr.SetColumnReadOnly(GridColumnID.TeamName, false);
            m_gridMgr.SetColumnRequired(GridColumnID.TeamName);

            var stripCol = m_gridMgr.AddTextColumn(GridColumnID.AssignedStrip, Strings.GridColumnHeader_StripNum, Strings.GridColumnDesc_StripNum);
            m_gridMgr.SetColumnRequired(GridColumnID.AssignedStrip);
            m_gridMgr.SetColumnSorter(GridColumnID.AssignedStrip, new StripNumColumnSorter());

            List<TreeTable> rounds = new List<TreeTable>();
            m_bouts = new List<EliminationBout>();
            foreach (EliminationTree et in m_round.Trees)
            {
                foreach (TreeTable tt in et.Tables)
                {
                    // A table whose bouts are all fenced is left out of both the round filter and
                    // the bout list.
                    if (!tt.AllBoutsFenced)
                    {
                        rounds.Add(tt);

                        foreach(EliminationBout b in tt.Bouts)
                        {
                            // A bout with a bye on either side gets no row and no strip.
                            if (!b.BottomBye && !b.TopBye)
                            {
                                m_bouts.Add(b);
                                // A null strip is stored as "", so on OK such a bout gets ""
                                // rather than null.
                                m_strips.Add(b, b.StripNum ?? "");
                            }
                        }
                    }
                }
            }
            
            // Populate the Round ComboBox
            cbRound.Items.Add("");
            // The first item is an empty string. cbRound_Format shows it as the all-rounds entry,
            // and PopulateRows treats it as no filter.
            cbRound.Items.AddRange(rounds.ToArray());
            cbRound.SelectedIndex = 0;

            // The fill weights split the grid width in proportion, about 15% for round, 75% for
            // match and 10% for strip.
            nameCol.FillWeight = 15;
            nameCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            clubCol.FillWeight = 75;
            clubCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            stripCol.FillWeight = 10;
            stripCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            
            PopulateRows();
        }

        private void PopulateRows()
        {
            // The empty first item is not a TreeTable, so the cast gives null and every bout is
            // shown.
            TreeTable tt = cbRound.SelectedItem as TreeTable;

            List<EliminationBout> filteredPeople;
            if (tt == null)
            {
                filteredPeople = m_bouts;
            }
            else
            {
                filteredPeople = m_bouts.Where(bb => bb.ParentTable == tt).ToList();
            }
            gridStrips.Rows.Clear();
            foreach (var bout in filteredPeople)
            {
                var row = m_gridMgr.CreateRow(bout);
                m_gridMgr.SetCellValue(row, GridColumnID.PoolNumber, string.Format(TreeTableNameBuilder.BuildShortName(bout.ParentTable.ParentTree, bout.ParentTable.TableNum, true, false)));
                
                // A missing competitor shows as TBD, so a half-filled bout reads "<name> vs TBD".
                string competitor1 = bout.Competitor1 == null ? "TBD" : NameBuilder.BuildName(bout.Competitor1, false); 
                string competitor2 = bout.Competitor2 == null ? "TBD" : NameBuilder.BuildName(bout.Competitor2, false); 
                string boutString = string.Format("{0} vs {1}", competitor1, competitor2);
                m_gridMgr.SetCellValue(row, GridColumnID.TeamName, boutString);
                
                // show the current strip assignment
                m_gridMgr.SetCellValue(row, GridColumnID.AssignedStrip, m_strips[bout]);

                gridStrips.Rows.Add(row);
            }

        }

        private void cbRound_Format(object sender, ListControlConvertEventArgs e)
        {
            var tt = e.ListItem as TreeTable;
            if (tt == null)
            {
                e.Value = Strings.AssignUsfaElimTeamStripsForm_All_rounds;
            }
            else
            {
                e.Value = TreeTableNameBuilder.BuildLongName(tt, true);
            }
        }

        private void cbRound_SelectedIndexChanged(object sender, EventArgs e)
        {
            // PopulateRows clears the grid, so the visible edits must be saved first or they are
            // lost.
            SaveStrips();
            PopulateRows();
        }
                
        private void butStripColors_Click(object sender, EventArgs e)
        {
            // This only fills the text box; the user still has to press Apply.
            txtStrips.Text = Strings.General_StripColors;
        }

        private void butApplyStrips_Click(object sender, EventArgs e)
        {
            string strips = txtStrips.Text.Trim();
            try
            {
                // Parsing finishes before the loop, so on a parse error nothing has changed in the
                // grid. The error is only logged.
                string[] parsedStrips = PoolStripNumParser.ParseStripNums(strips).ToArray();
                int index = 0;
                // Strips go to the visible rows in their current order. For example, three rows
                // and the parsed list "1","2" give 1, 2 and an empty strip.
                foreach (DataGridViewRow r in gridStrips.Rows)
                {
                    if (index < parsedStrips.Length)
                    {
                        // Only the grid cell changes here; m_strips picks it up at the next
                        // SaveStrips.
                        m_gridMgr.SetCellValue(r, GridColumnID.AssignedStrip, parsedStrips[index]);
                        index++;
                    }
                    else
                    {
                        // empty string
                        m_gridMgr.SetCellValue(r, GridColumnID.AssignedStrip, string.Empty);
                    }
                }
            }
            catch (Exception ex)
            {
                string msg = string.Format("Error parsing strip string '{0}'", strips);
                s_log.Error(msg, ex);
            }
        }

        private void butClearAll_Click(object sender, EventArgs e)
        {
            // Only visible rows are cleared; bouts in other rounds keep their pending strips.
            foreach (DataGridViewRow r in gridStrips.Rows)
            {
                m_gridMgr.SetCellValue(r, GridColumnID.AssignedStrip, string.Empty);
            }
        }

        private void butPrint_Click(object sender, EventArgs e)
        {
            var person = this.m_round;
            // The report title is built from the round number, and the header from the round's
            // event.
            ReportHeader header = Report.GetEventReportHeader(string.Format(Strings.ElimStripAssignmentReport_Title, person.RoundNum), null, person.ParentEvent);
            // The grid is printed as shown, so only the currently filtered bouts appear.
            m_gridMgr.Print(header, 1);
        }

        private void butOk_Click(object sender, EventArgs e)
        {
            // Saves the visible rows first, then writes every bout in m_bouts, including those
            // filtered out of view.
            SaveStrips();

            foreach (EliminationBout b in m_bouts)
            {
                b.StripNum = m_strips[b];
            }

            DialogResult = DialogResult.OK;
        }

        private void SaveStrips()
        {
            foreach (DataGridViewRow row in gridStrips.Rows)
            {
                // A row whose Tag is not a bout is skipped.
                EliminationBout bb = row.Tag as EliminationBout;
                if (bb != null)
                {
                    // Index 2 is the strip column, the third column added in the constructor. A
                    // value that is not a string is stored as "".
                    string strip = row.Cells[2].Value as string;
                    m_strips[bb] = strip ?? "";
                }
            }

        }
    }
}
