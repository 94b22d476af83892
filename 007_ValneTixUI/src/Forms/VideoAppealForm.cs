/*
 * Lets the user review, add, edit and delete the video appeals of one bout, working on a separate
 * list, m_appeals, that is filled from the bout in the constructor. The load handler builds a
 * six-column grid (score, time, requestor, referee opinion, video referee opinion, final decision)
 * whose combo columns use the two lookup lists. It fills the grid and only then hooks cell edits,
 * so the initial fill is not handled as an edit. After that, grid edits write straight into the
 * VideoAppeal stored in each row's Tag. The add panel builds new appeals, and delete renumbers
 * AppealIndex and rebuilds the grid. Only the OK handler copies the working list into the bout and
 * records the change; Cancel leaves the bout's list untouched.
 */
using ValneTix.UI.Controls;
using ValneTix.Model.Core;
using ValneTix.Presenters;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValneTix.UI.Forms
{
    public partial class VideoAppealForm : System.Windows.Forms.Form, ILocalizable
    {
        /// <summary>
        /// Presenter used only by the OK handler, and only for non-team events; when it is null the
        /// bout refresh step is skipped.
        /// </summary>
        EditElimBoutScorePresenter m_pres;

        Bout m_bout;
        GridManager m_gridMgr;

        /// <summary>
        /// Pairs each VideoOpinion with its display string and is shared by all three opinion combo
        /// columns. PopulateList looks up an appeal's value here with Single, so each value an
        /// appeal can hold must appear exactly once.
        /// </summary>
        List<ItemInList<VideoOpinion>> m_opinions;
        /// <summary>
        /// Pairs each AppealRequestor with its display string for the requestor combo column; it is
        /// looked up with Single the same way as m_opinions.
        /// </summary>
        List<ItemInList<AppealRequestor>> m_requestors;
        /// <summary>
        /// Working list the form edits and renders. Grid rows hold its elements in Tag, and the
        /// bout's own list is replaced from it only in butOk_Click.
        /// </summary>
        List<VideoAppeal> m_appeals = new List<VideoAppeal>();

        public VideoAppealForm(Bout bout, EditElimBoutScorePresenter pres)
        {
            m_bout = bout;
            m_pres = pres;

            InitializeComponent();
            FontFixer.FixFonts(this);

            // There is one entry for every value the add panel's radio groups can produce, so any
            // appeal added here can be resolved in PopulateList.
            m_requestors = new List<ItemInList<AppealRequestor>>();
            m_requestors.Add(new ItemInList<AppealRequestor>(AppealRequestor.FencerLeft, Properties.Strings.VideoAppealForm_FenLeft));
            m_requestors.Add(new ItemInList<AppealRequestor>(AppealRequestor.FencerRight, Properties.Strings.VideoAppealForm_FenRight));
            m_requestors.Add(new ItemInList<AppealRequestor>(AppealRequestor.Referee, Properties.Strings.General_Referee));
            m_requestors.Add(new ItemInList<AppealRequestor>(AppealRequestor.VideoRef, Properties.Strings.General_Video));
            m_requestors.Add(new ItemInList<AppealRequestor>(AppealRequestor.FinalTouch, Properties.Strings.VideoAppealForm_DecTouch));
            m_requestors.Add(new ItemInList<AppealRequestor>(AppealRequestor.NoEntry, Properties.Strings.VideoAppealForm_NoEntry));

            m_opinions = new List<ItemInList<VideoOpinion>>();
            m_opinions.Add(new ItemInList<VideoOpinion>(VideoOpinion.TouchLeft, Properties.Strings.VideoAppealForm_TouchLeft));
            m_opinions.Add(new ItemInList<VideoOpinion>(VideoOpinion.TouchRight, Properties.Strings.VideoAppealForm_TouchRight));
            m_opinions.Add(new ItemInList<VideoOpinion>(VideoOpinion.Simultaneous, Properties.Strings.VideoAppealForm_Simultaneous));
            m_opinions.Add(new ItemInList<VideoOpinion>(VideoOpinion.NoTouch, Properties.Strings.VideoAppealForm_NoTouch));
            m_opinions.Add(new ItemInList<VideoOpinion>(VideoOpinion.Abstain, Properties.Strings.VideoAppealForm_Abstain));
            m_opinions.Add(new ItemInList<VideoOpinion>(VideoOpinion.NoEntry, Properties.Strings.VideoAppealForm_NoEntry));

            // Each bout appeal is passed to the VideoAppeal(VideoAppeal) constructor, so the grid
            // and the edit handler work on these new objects rather than on the bout's list
            // entries.
            foreach (VideoAppeal va in bout.VideoAppeals)
            {
                m_appeals.Add(new VideoAppeal(va));
            }
        }

        private void VideoAppealForm_Load(object sender, EventArgs e)
        {
            // Column IDs ColOrdinal0 to ColOrdinal5 map to score, time, requestor, referee, video
            // and final columns. GridCellValueChanged relies on this same mapping, so both places
            // must change together.
            m_gridMgr = new GridManager();
            m_gridMgr.InitialzeGrid(gridAppeals, false, false, GridManager.GridFontSize.Small, GridColumnID.LastName);

            m_gridMgr.AddTextColumn(GridColumnID.ColOrdinal0, Properties.Strings.General_Score, string.Empty);
            m_gridMgr.SetColumnFillWeight(GridColumnID.ColOrdinal0, 1);
            m_gridMgr.SetColumnUnsortable(GridColumnID.ColOrdinal0);

            m_gridMgr.AddTextColumn(GridColumnID.ColOrdinal1, Properties.Strings.General_Time, string.Empty);
            m_gridMgr.SetColumnFillWeight(GridColumnID.ColOrdinal1, 1);
            m_gridMgr.SetColumnUnsortable(GridColumnID.ColOrdinal1);

            m_gridMgr.AddComboBoxColumn(GridColumnID.ColOrdinal2, Properties.Strings.VideoAppealForm_Requestor, string.Empty);
            m_gridMgr.SetComboBoxColumnItems(GridColumnID.ColOrdinal2, m_requestors, "DisplayString");
            m_gridMgr.SetColumnFillWeight(GridColumnID.ColOrdinal2, 2);
            m_gridMgr.SetColumnUnsortable(GridColumnID.ColOrdinal2);

            m_gridMgr.AddComboBoxColumn(GridColumnID.ColOrdinal3, Properties.Strings.VideoAppealForm_RefOpinion, string.Empty);
            m_gridMgr.SetComboBoxColumnItems(GridColumnID.ColOrdinal3, m_opinions, "DisplayString");
            m_gridMgr.SetColumnFillWeight(GridColumnID.ColOrdinal3, 2);
            m_gridMgr.SetColumnUnsortable(GridColumnID.ColOrdinal3);

            m_gridMgr.AddComboBoxColumn(GridColumnID.ColOrdinal4, Properties.Strings.VideoAppealForm_VideoRefOpinion, string.Empty);
            m_gridMgr.SetComboBoxColumnItems(GridColumnID.ColOrdinal4, m_opinions, "DisplayString");
            m_gridMgr.SetColumnFillWeight(GridColumnID.ColOrdinal4, 2);
            m_gridMgr.SetColumnUnsortable(GridColumnID.ColOrdinal4);

            m_gridMgr.AddComboBoxColumn(GridColumnID.ColOrdinal5, Properties.Strings.VideoAppealForm_FinalDecision, string.Empty);
            m_gridMgr.SetComboBoxColumnItems(GridColumnID.ColOrdinal5, m_opinions, "DisplayString");
            m_gridMgr.SetColumnFillWeight(GridColumnID.ColOrdinal5, 2);
            m_gridMgr.SetColumnUnsortable(GridColumnID.ColOrdinal5);

            m_gridMgr.SetLastColumnToFill();

            // The grid is filled before the CellValueChanged handler is attached below, so values
            // written during the initial fill never reach GridCellValueChanged.
            PopulateList();
            ResetAdd();

            gridAppeals.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(GridCellValueChanged);
        }

        private void VideoAppealForm_Shown(object sender, EventArgs e)
        {
            txtScore.Focus();
        }

        /// <summary>
        /// Walks appeals in AppealIndex order and adds a row only for appeals that have no row yet.
        /// After an add, with rows already showing indexes 0 and 1, only the new index 2 row is
        /// appended. After Rows.Clear every row is rebuilt.
        /// </summary>
        private void PopulateList()
        {
            foreach (VideoAppeal appeal in m_appeals.OrderBy(a => a.AppealIndex))
            {
                System.Windows.Forms.DataGridViewRow row = FindRow(appeal);
                if (row == null)
                {
                    // Add the row
                    row = m_gridMgr.CreateRow(appeal);

                    m_gridMgr.SetCellValue(row, GridColumnID.ColOrdinal0, appeal.Score);
                    m_gridMgr.SetCellValue(row, GridColumnID.ColOrdinal1, appeal.Time);
                    // Single throws if the appeal's value is missing from the lookup list or
                    // appears in it more than once.
                    m_gridMgr.SetCellValue(row, GridColumnID.ColOrdinal2, m_requestors.Single(x => x.Value == appeal.RequestBy));
                    m_gridMgr.SetCellValue(row, GridColumnID.ColOrdinal3, m_opinions.Single(x => x.Value == appeal.RefOpinion));
                    m_gridMgr.SetCellValue(row, GridColumnID.ColOrdinal4, m_opinions.Single(x => x.Value == appeal.VidOpinion));
                    m_gridMgr.SetCellValue(row, GridColumnID.ColOrdinal5, m_opinions.Single(x => x.Value == appeal.FinalDecision));

                    gridAppeals.Rows.Add(row);
                }
            }
        }

        /// <summary>
        /// Linear scan comparing each row's Tag with the appeal by reference; returns null when no
        /// row holds that exact object.
        /// </summary>
        private System.Windows.Forms.DataGridViewRow FindRow(VideoAppeal appeal)
        {
            foreach (System.Windows.Forms.DataGridViewRow row in gridAppeals.Rows)
            {
                if (row.Tag == appeal)
                    return row;
            }
            return null;
        }

        /// <summary>
        /// Returns the add panel to its defaults: both text boxes empty and the first option
        /// checked in each of the four radio groups.
        /// </summary>
        private void ResetAdd()
        {
            txtScore.Text = "";
            txtTime.Text = "";
            rbReqFL.Checked = true;
            refL.Checked = true;
            videoL.Checked = true;
            finalL.Checked = true;
        }

        /// <summary>
        /// Writes one edited cell back into the VideoAppeal in the row's Tag. The column's
        /// GridColumnID is read from the column Tag to choose which property to set.
        /// </summary>
        private void GridCellValueChanged(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            System.Windows.Forms.DataGridView grid = sender as System.Windows.Forms.DataGridView;
            if (grid == null)
                return;

            // Returns early when GetCell yields no cell for the event's indexes.
            System.Windows.Forms.DataGridViewCell cell = GridManager.GetCell(grid, e.RowIndex, e.ColumnIndex);
            if (cell == null)
                return;

            System.Windows.Forms.DataGridViewRow row = grid.Rows[e.RowIndex];
            GridColumnID colID = (GridColumnID)grid.Columns[e.ColumnIndex].Tag;
            VideoAppeal appeal = (VideoAppeal)row.Tag;

            if (colID == GridColumnID.ColOrdinal0)
            {
                // A null cell value is stored as an empty string, for both the score and time
                // columns.
                appeal.Score = cell.Value == null ? "" : cell.Value.ToString();
            }
            else if (colID == GridColumnID.ColOrdinal1)
            {
                appeal.Time = cell.Value == null ? "" : cell.Value.ToString();
            }
            else if (colID == GridColumnID.ColOrdinal2)
            {
                // If the cell does not hold an ItemInList of the expected type, including null,
                // the appeal keeps its previous value.
                ItemInList<AppealRequestor> req = cell.Value as ItemInList<AppealRequestor>;
                if (req != null)
                    appeal.RequestBy = req.Value;
            }
            else
            {
                // Every column other than the first three reaches this branch; only ColOrdinal3 to
                // ColOrdinal5 change anything.
                ItemInList<VideoOpinion> opinion = cell.Value as ItemInList<VideoOpinion>;
                if (opinion != null)
                {
                    if (colID == GridColumnID.ColOrdinal3)
                    {
                        appeal.RefOpinion = opinion.Value;
                    }
                    else if (colID == GridColumnID.ColOrdinal4)
                    {
                        appeal.VidOpinion = opinion.Value;
                    }
                    else if (colID == GridColumnID.ColOrdinal5)
                    {
                        appeal.FinalDecision = opinion.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Builds a new appeal from the add panel. Each radio group is tested in order and the
        /// first checked option wins; when none of the first five is checked, the value falls
        /// through to NoEntry.
        /// </summary>
        private void butAdd_Click(object sender, EventArgs e)
        {
            string score = txtScore.Text.Trim();
            string time = txtTime.Text.Trim();

            AppealRequestor requestor;
            if (rbReqFL.Checked)
                requestor = AppealRequestor.FencerLeft;
            else if (rbReqFR.Checked)
                requestor = AppealRequestor.FencerRight;
            else if (rbReqRef.Checked)
                requestor = AppealRequestor.Referee;
            else if (rbReqVR.Checked)
                requestor = AppealRequestor.VideoRef;
            else if (rbReqDT.Checked)
                requestor = AppealRequestor.FinalTouch;
            else
                requestor = AppealRequestor.NoEntry;

            VideoOpinion refOpinion;
            if (refL.Checked)
                refOpinion = VideoOpinion.TouchLeft;
            else if (refR.Checked)
                refOpinion = VideoOpinion.TouchRight;
            else if (refS.Checked)
                refOpinion = VideoOpinion.Simultaneous;
            else if (refN.Checked)
                refOpinion = VideoOpinion.NoTouch;
            else if (refA.Checked)
                refOpinion = VideoOpinion.Abstain;
            else
                refOpinion = VideoOpinion.NoEntry;

            VideoOpinion vidOpinion;
            if (videoL.Checked)
                vidOpinion = VideoOpinion.TouchLeft;
            else if (videoR.Checked)
                 vidOpinion = VideoOpinion.TouchRight;
            else if (videoS.Checked)
                vidOpinion = VideoOpinion.Simultaneous;
            else if (videoN.Checked)
                vidOpinion = VideoOpinion.NoTouch;
            else if (videoA.Checked)
                vidOpinion = VideoOpinion.Abstain;
            else
                vidOpinion = VideoOpinion.NoEntry;

            VideoOpinion finalOpinion;
            if (finalL.Checked)
                finalOpinion = VideoOpinion.TouchLeft;
            else if (finalR.Checked)
                finalOpinion = VideoOpinion.TouchRight;
            else if (finalS.Checked)
                finalOpinion = VideoOpinion.Simultaneous;
            else if (finalN.Checked)
                finalOpinion = VideoOpinion.NoTouch;
            else if (finalA.Checked)
                finalOpinion = VideoOpinion.Abstain;
            else
                finalOpinion = VideoOpinion.NoEntry;

            // The new index is the current count: with appeals indexed 0, 1 and 2 the new one gets
            // 3. This matches only while indexes run from 0 without gaps, which the delete handler
            // maintains by renumbering.
            VideoAppeal appeal = new VideoAppeal(m_bout, m_appeals.Count, score, time, requestor, refOpinion, vidOpinion, finalOpinion);
            m_appeals.Add(appeal);

            // PopulateList appends just the new row, then the panel is cleared and focus returns
            // to the score box for the next entry.
            PopulateList();
            ResetAdd();
            txtScore.Focus();
        }

        private void butDelete_Click(object sender, EventArgs e)
        {
            // Acts only when exactly one row is selected; the grid is set to full-row, single
            // selection.
            if (gridAppeals.SelectedRows.Count == 1)
            {
                System.Windows.Forms.DataGridViewRow row = gridAppeals.SelectedRows[0];
                int rowIndex = row.Index;

                m_appeals.Remove((VideoAppeal)row.Tag);

                // Renumbers the remaining appeals 0 to n-1 in list order. For example, deleting
                // index 1 from 0, 1, 2 leaves the survivors as 0 and 1.
                int index = 0;
                foreach (VideoAppeal appeal in m_appeals)
                {
                    appeal.AppealIndex = index++;
                }

                // Rows are cleared first because PopulateList only adds rows that are missing and
                // never removes them.
                gridAppeals.Rows.Clear();
                PopulateList();

                // Update the selected rows
                if (rowIndex >= gridAppeals.RowCount)
                {
                    rowIndex = gridAppeals.RowCount - 1;
                }

                if (rowIndex >= 0)
                {
                    gridAppeals.Rows[rowIndex].Selected = true;
                }

            }
        }

        /// <summary>
        /// Applies the edits to the bout. This is the only place where m_bout.VideoAppeals changes.
        /// </summary>
        private void butOk_Click(object sender, EventArgs e)
        {
            if (m_pres != null && !m_bout.ParentRound.ParentEvent.IsTeam)
            {
                // For non-team events with a presenter, the card list is saved before
                // RefreshBout(null) and restored in its original order afterwards, so the refresh
                // leaves the bout's cards as they were.
                List<PenaltyCard> cards = new List<PenaltyCard>(m_bout.Cards);

                m_pres.RefreshBout(null);

                // Restore cards
                m_bout.Cards.Clear();
                foreach (PenaltyCard card in cards)
                {
                    m_bout.Cards.Add(card);
                }
            }

            // Update the bout's appeals
            m_bout.VideoAppeals.Clear();
            // The bout's list is cleared and refilled with the working list in its current order.
            foreach (VideoAppeal appeal in m_appeals)
            {
                m_bout.VideoAppeals.Add(appeal);
            }

            m_bout.RecordChange(false);

            // Setting DialogResult to OK gives the caller the accepted result; Cancel instead
            // keeps the DialogResult.Cancel set in the designer.
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }
    }
}
