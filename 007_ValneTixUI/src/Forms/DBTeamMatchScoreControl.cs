/*
 * Shows one team match as up to nine bout rows, each with a left and right fencer name and two
 * score boxes, and hands the edited fencers and scores back out. Initialize must run before
 * anything else. It stores the match and fills either read-only name text boxes or reserve-choice
 * combo boxes. It also loads each encounter's scores into the control's own BoutScore arrays.
 * Score boxes filter keystrokes, and on Leave the typed pair becomes victory, defeat or
 * undetermined states, with the user asked on an unresolved tie. UpdateForm redraws every score
 * box from those arrays, and GetFencerAndScores reads the final choices.
 */
using ValneTix.Model.Core;
using System;
using System.Linq;
using System.Windows.Forms;

namespace ValneTix.UI.Forms
{
    public partial class DBTeamMatchScoreControl : UserControl
    {
        /// <summary>
        /// Set by Initialize. ClearMatchScores, CascadeAlt, UpdateForm and GetFencerAndScores read
        /// NumEncounters from it without a null check, so they need Initialize to have run first.
        /// </summary>
        DiscreteBoutTeamMatch m_match;
        bool m_bReadOnly;
        /// <summary>
        /// Set only around the programmatic SelectedIndex change in CascadeAlt, so the
        /// SelectedIndexChanged event that change raises returns at once.
        /// </summary>
        bool m_bUpdating;        // to avoid cascade recursion

        /// <summary>
        /// Index i of each of these six arrays holds the designer control whose name ends in i+1,
        /// so one index addresses a whole bout row. There are nine fixed slots, and most loops use
        /// only the first NumEncounters.
        /// </summary>
        ComboBox[] m_cbNameLeft = new ComboBox[9];
        ComboBox[] m_cbNameRight = new ComboBox[9];
        TextBox[] m_txtNameLeft = new TextBox[9];
        TextBox[] m_txtNameRight = new TextBox[9];
        TextBox[] m_txtScoreLeft = new TextBox[9];
        TextBox[] m_txtScoreRight = new TextBox[9];

        /// <summary>
        /// Working scores per row, created in Initialize. UpdateForm rewrites the score boxes from
        /// these, and only ScoreBox_Leave writes typed text back into them.
        /// </summary>
        BoutScore[] m_leftScores = new BoutScore[9];
        BoutScore[] m_rightScores = new BoutScore[9];

        public DBTeamMatchScoreControl()
        {
            // Must run first so the designer fields exist before they are copied into the row
            // arrays below.
            InitializeComponent();

            FontFixer.FixFonts(this);

            // Could use reflection, but probably more trouble than it's worth when there are only 9.
            m_cbNameLeft[0] = cbNameLeft1;
            m_cbNameLeft[1] = cbNameLeft2;
            m_cbNameLeft[2] = cbNameLeft3;
            m_cbNameLeft[3] = cbNameLeft4;
            m_cbNameLeft[4] = cbNameLeft5;
            m_cbNameLeft[5] = cbNameLeft6;
            m_cbNameLeft[6] = cbNameLeft7;
            m_cbNameLeft[7] = cbNameLeft8;
            m_cbNameLeft[8] = cbNameLeft9;

            m_cbNameRight[0] = cbNameRight1;
            m_cbNameRight[1] = cbNameRight2;
            m_cbNameRight[2] = cbNameRight3;
            m_cbNameRight[3] = cbNameRight4;
            m_cbNameRight[4] = cbNameRight5;
            m_cbNameRight[5] = cbNameRight6;
            m_cbNameRight[6] = cbNameRight7;
            m_cbNameRight[7] = cbNameRight8;
            m_cbNameRight[8] = cbNameRight9;

            m_txtNameLeft[0] = txtNameLeft1;
            m_txtNameLeft[1] = txtNameLeft2;
            m_txtNameLeft[2] = txtNameLeft3;
            m_txtNameLeft[3] = txtNameLeft4;
            m_txtNameLeft[4] = txtNameLeft5;
            m_txtNameLeft[5] = txtNameLeft6;
            m_txtNameLeft[6] = txtNameLeft7;
            m_txtNameLeft[7] = txtNameLeft8;
            m_txtNameLeft[8] = txtNameLeft9;

            m_txtNameRight[0] = txtNameRight1;
            m_txtNameRight[1] = txtNameRight2;
            m_txtNameRight[2] = txtNameRight3;
            m_txtNameRight[3] = txtNameRight4;
            m_txtNameRight[4] = txtNameRight5;
            m_txtNameRight[5] = txtNameRight6;
            m_txtNameRight[6] = txtNameRight7;
            m_txtNameRight[7] = txtNameRight8;
            m_txtNameRight[8] = txtNameRight9;

            m_txtScoreLeft[0] = txtScoreLeft1;
            m_txtScoreLeft[1] = txtScoreLeft2;
            m_txtScoreLeft[2] = txtScoreLeft3;
            m_txtScoreLeft[3] = txtScoreLeft4;
            m_txtScoreLeft[4] = txtScoreLeft5;
            m_txtScoreLeft[5] = txtScoreLeft6;
            m_txtScoreLeft[6] = txtScoreLeft7;
            m_txtScoreLeft[7] = txtScoreLeft8;
            m_txtScoreLeft[8] = txtScoreLeft9;

            m_txtScoreRight[0] = txtScoreRight1;
            m_txtScoreRight[1] = txtScoreRight2;
            m_txtScoreRight[2] = txtScoreRight3;
            m_txtScoreRight[3] = txtScoreRight4;
            m_txtScoreRight[4] = txtScoreRight5;
            m_txtScoreRight[5] = txtScoreRight6;
            m_txtScoreRight[6] = txtScoreRight7;
            m_txtScoreRight[7] = txtScoreRight8;
            m_txtScoreRight[8] = txtScoreRight9;
        }

        /// <summary>
        /// Binds the control to a match, and bReadOnly disables the score boxes and keeps names as
        /// plain text. Order matters: names are filled and combo selections set before the
        /// SelectedIndexChanged handlers are attached, so the setup itself never triggers
        /// CascadeAlt.
        /// </summary>
        public void Initialize(DiscreteBoutTeamMatch match, bool bReadOnly)
        {
            m_match = match;
            m_bReadOnly = bReadOnly;

            if (bReadOnly)
            {
                for(int i = 0; i < match.NumEncounters; i++)
                {
                    m_txtScoreLeft[i].Enabled = false;
                    m_txtScoreRight[i].Enabled = false;
                }
            }
            txtTeamLeft.Text = match.TeamLeft.Name;
            txtTeamRight.Text = match.TeamRight.Name;
            for (int i = 0; i < match.NumEncounters; i++)
            {
                var te = match.GetEncounter(i);
                // When RightIs123 the sides swap. The left column uses Item2 of the MatchOrder
                // pair with the 456 reserves, and the right uses Item1 with the 123 reserves;
                // otherwise it is the reverse.
                if (match.RightIs123)
                {
                    SetupNameControls(match, bReadOnly, DiscreteBoutTeamMatch.MatchOrder[i].Item2, te.FencerLeft, match.FencerRes456a, match.FencerRes456b,
                            m_txtNameLeft[i], m_cbNameLeft[i]);
                    SetupNameControls(match, bReadOnly, DiscreteBoutTeamMatch.MatchOrder[i].Item1, te.FencerRight, match.FencerRes123a, match.FencerRes123b,
                            m_txtNameRight[i], m_cbNameRight[i]);
                }
                else
                {
                    SetupNameControls(match, bReadOnly, DiscreteBoutTeamMatch.MatchOrder[i].Item1, te.FencerLeft, match.FencerRes123a, match.FencerRes123b,
                            m_txtNameLeft[i], m_cbNameLeft[i]);
                    SetupNameControls(match, bReadOnly, DiscreteBoutTeamMatch.MatchOrder[i].Item2, te.FencerRight, match.FencerRes456a, match.FencerRes456b,
                            m_txtNameRight[i], m_cbNameRight[i]);
                }
            }
            // Runs after the per-row setup so that, once a side has any reserve, all nine slots on
            // that side show combos.
            if (match.RightIs123)
            {
                ShowReserveCombos(match.FencerRes456a != null || match.FencerRes456b != null, m_txtNameLeft, m_cbNameLeft);
                ShowReserveCombos(match.FencerRes123a != null || match.FencerRes123b != null, m_txtNameRight, m_cbNameRight);
            }
            else
            {
                ShowReserveCombos(match.FencerRes123a != null || match.FencerRes123b != null, m_txtNameLeft, m_cbNameLeft);
                ShowReserveCombos(match.FencerRes456a != null || match.FencerRes456b != null, m_txtNameRight, m_cbNameRight);
            }
            // Setup so that combo changes will update the next controls if needed.
            if (!bReadOnly)
            {
                for (int i = 0; i < match.NumEncounters; i++)
                {
                    m_cbNameLeft[i].SelectedIndexChanged += cbNameLeft_SelectedIndexChanged;
                    m_cbNameRight[i].SelectedIndexChanged += cbNameRight_SelectedIndexChanged;
                }
            }

            // Scores are loaded into new BoutScore objects held by this control, in the order
            // Encounters yields them, so entry pos matches row pos.
            int pos = 0;
            foreach (var encounter in match.Encounters.ToList())
            {
                m_leftScores[pos] = new BoutScore();
                m_leftScores[pos].Set(encounter.BoutScoreLeft);
                m_rightScores[pos] = new BoutScore();
                m_rightScores[pos].Set(encounter.BoutScoreRight);
                pos++;
            }
            UpdateForm();
        }

        /// <summary>
        /// Combo item pairing a fencer with a label. ToString gives the displayed text "label: long
        /// name", where label is the position number or the TeamMatchScoreControl_Alt string.
        /// ScoreBox_Leave passes that same text to the tie handler.
        /// </summary>
        class FencerInList
        {
            EventFencer m_fencer;
            string m_pos;
            public FencerInList(EventFencer f, string pos)
            {
                m_fencer = f;
                m_pos = pos;
            }

            public EventFencer Fencer { get { return m_fencer; } }

            public override string ToString()
            {
                return String.Format("{0}: {1}", m_pos, NameBuilder.MakeLongName(m_fencer));
            }
        }

        /// <summary>
        /// Fills one side of one row. With reserves and editing allowed, the combo lists the
        /// position's fencer first, then res1 and res2 when present, and selects the item matching
        /// actualFencer, defaulting to index 0. Otherwise the text box shows "pos: name" when the
        /// actual fencer is the position's own fencer and the Alt label for anyone else. With no
        /// fencer it shows just "pos:", and Tag keeps the fencer for GetSelectedFencer.
        /// </summary>
        void SetupNameControls(DiscreteBoutTeamMatch match, bool bReadOnly, int pos, EventFencer actualFencer, EventFencer res1, EventFencer res2,
                                TextBox txtName, ComboBox cbName)
        {
            // Fencer assigned to position pos. Comparing it with actualFencer decides between the
            // position label and the Alt label.
            var fencerFromPos = match.PosToFencer(pos);
            if (res1 != null || res2 != null)
            {
                if (bReadOnly)
                {
                    cbName.Visible = false;
                    txtName.Visible = true;
                    if (actualFencer != null)
                    {
                        string name = NameBuilder.MakeLongName(actualFencer);
                        if (actualFencer == fencerFromPos)
                        {
                            txtName.Text = String.Format("{0}: {1}", pos, name);
                        }
                        else
                        {
                            txtName.Text = String.Format("{0}: {1}", Properties.Strings.TeamMatchScoreControl_Alt, name);
                        }
                    }
                    else
                    {
                        txtName.Text = String.Format("{0}:", pos);
                    }
                    txtName.Tag = actualFencer;
                }
                else
                {
                    txtName.Visible = false;
                    txtName.Text = "";
                    txtName.Tag = null;

                    cbName.Visible = true;
                    cbName.Items.Add(new FencerInList(fencerFromPos, pos.ToString()));

                    if (res1 != null)
                    {
                        cbName.Items.Add(new FencerInList(res1, Properties.Strings.TeamMatchScoreControl_Alt));
                    }
                    if (res2 != null)
                    {
                        cbName.Items.Add(new FencerInList(res2, Properties.Strings.TeamMatchScoreControl_Alt));
                    }
                    if (res1 != null && actualFencer == res1)
                    {
                        cbName.SelectedIndex = 1;
                    }
                    else if (res2 != null && actualFencer == res2)
                    {
                        // res2 is always the last item. With both reserves the items are position,
                        // res1, res2, so res2 is at index 2; with only res2 they are position,
                        // res2, so it is at index 1. Count - 1 covers both cases.
                        cbName.SelectedIndex = cbName.Items.Count - 1;
                    }
                    else
                    {
                        cbName.SelectedIndex = 0;
                    }
                }
            }
            else
            {
                cbName.Visible = false;
                txtName.Visible = true;
                if (actualFencer != null)
                {
                    string name = NameBuilder.MakeLongName(actualFencer);
                    if (actualFencer == fencerFromPos)
                    {
                        txtName.Text = String.Format("{0}: {1}", pos, name);
                    }
                    else
                    {
                        txtName.Text = String.Format("{0}: {1}", Properties.Strings.TeamMatchScoreControl_Alt, name);
                    }
                }
                else
                {
                    txtName.Text = String.Format("{0}:", pos);
                }
                txtName.Tag = actualFencer;
            }
        }

        /// <summary>
        /// Row 1's left score box, the first score-entry control of the grid.
        /// </summary>
        public TextBox FirstScoreBox { get { return m_txtScoreLeft[0]; } }

        /// <summary>
        /// Reading reports only row 1's left box. Setting enables or disables every used score box,
        /// and setting false also clears all stored scores, which empties the boxes. Before
        /// Initialize the setter does nothing.
        /// </summary>
        public bool AllowScoreEntry
        {
            get
            {
                return m_txtScoreLeft[0].Enabled;
            }
            set
            {
                if (m_match != null)
                {
                    for (int i = 0; i < m_match.NumEncounters; i++)
                    {
                        m_txtScoreLeft[i].Enabled = value;
                        m_txtScoreRight[i].Enabled = value;
                    }
                    if (!value)
                    {
                        // If we're going to clear the tie-breaker match,
                        // then there are no scores to report on.
                        ClearMatchScores();
                    }
                }
            }
        }

        /// <summary>
        /// Clears both stored scores of every used row, then redraws so the boxes become empty.
        /// </summary>
        public void ClearMatchScores()
        {
            for (int i = 0; i < m_match.NumEncounters; i++)
            {
                m_leftScores[i].Clear();
                m_rightScores[i].Clear();
            }
            UpdateForm();
        }

        /// <summary>
        /// Show the combo boxes for the reserve if there are any reserves.
        /// </summary>
        /// <param name="bHasReserve"></param>
        /// <param name="txtName"></param>
        /// <param name="cbName"></param>
        void ShowReserveCombos(bool bHasReserve, TextBox[] txtName, ComboBox[] cbName)
        {
            // A side without reserves, or any side in read-only mode, keeps the controls
            // SetupNameControls chose.
            if (!bHasReserve || m_bReadOnly)
            {
                return;
            }
            // Covers all nine slots, not only NumEncounters. Hiding the box and clearing its Tag
            // makes GetSelectedFencer read the combo instead.
            foreach (var txt in txtName)
            {
                txt.Visible = false;
                txt.Text = "";
                txt.Tag = null;

            }
            foreach (var cb in cbName)
            {
                cb.Visible = true;
            }
        }

        void cbNameLeft_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb is null)
            {
                return;
            }
            CascadeAlt(cb, m_cbNameLeft);
        }

        void cbNameRight_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb is null)
            {
                return;
            }
            CascadeAlt(cb, m_cbNameRight);
        }


        /// <summary>
        /// Carries a reserve swap on to later bouts. Choosing index 0 looks for later rows still
        /// showing Items[1], the first reserve; choosing any other index looks for later rows still
        /// showing this row's position fencer. Each matching row is given the same index. Example:
        /// row 2 switched to index 1 makes every later row that currently shows row 2's position
        /// fencer also select index 1.
        /// </summary>
        void CascadeAlt(ComboBox cbSet, ComboBox[] combos)
        {
            if (m_bUpdating)
            {
                return;
            }
            EventFencer fencerPreferred;
            if (cbSet.SelectedIndex == 0)
            {      // Alt is 1-back
                fencerPreferred = ((FencerInList)cbSet.Items[1]).Fencer;
            }
            else
            {       // Alt is original
                fencerPreferred = ((FencerInList)cbSet.Items[0]).Fencer;
            }
            // Find preferred alt in subsequent matches
            for (int i = Array.IndexOf(combos, cbSet) + 1; i < m_match.NumEncounters; i++)
            {
                // The loop starts after cbSet's own row, so earlier bouts are never changed.
                ComboBox cb = combos[i];
                if (((FencerInList)cb.SelectedItem).Fencer == fencerPreferred)
                {   // same fencer
                    // The guard makes the nested SelectedIndexChanged raised by the assignment
                    // return immediately, so one user change cascades only one level.
                    m_bUpdating = true;
                    cb.SelectedIndex = cbSet.SelectedIndex;
                    m_bUpdating = false;
                }
            }
        }

        #region Score box entry

        /// <summary>
        /// For score boxes: only 0-5 and backspace allowed.
        /// /*-+. swap to the other score box.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ScoreBox_KeyPressHandler(object sender, KeyPressEventArgs e)
        {
            TextBox sb = (TextBox)sender;

            // The backspace character is let through with the digits. Any other character is
            // swallowed, and the five listed symbol keys also move focus forward to the next tab
            // stop without wrapping. The read-only name boxes have TabStop false and are skipped.
            if (!"012345\b".Contains(e.KeyChar))
            {     // not in list
                if ("/*-+.".Contains(e.KeyChar))
                {
                    SelectNextControl((Control)sb, true, true, false, false);
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// For score boxes: Enter swaps to the other score box.
        /// </summary>
        void ScoreBox_KeyUp(object sender, KeyEventArgs e)
        {
            TextBox sb = (TextBox)sender;

            // Enter is handled on KeyUp rather than KeyPress, and it advances focus the same way
            // as the symbol keys.
            if (e.KeyCode == Keys.Enter)
            {
                SelectNextControl((Control)sb, true, true, false, false);
                e.Handled = true;
            }
        }

        void ScoreBox_Leave(object sender, EventArgs e)
        {
            TextBox sb = sender as TextBox;
            if (sb is null)
            {
                return;
            }
            // Finds the row by reference in either score array. A box that belongs to no row is
            // ignored.
            int pos = -1;
            for (int i = 0; i < m_txtScoreLeft.Length; i++)
            {
                if (ReferenceEquals(m_txtScoreLeft[i], sb) || ReferenceEquals(m_txtScoreRight[i], sb))
                {
                    pos = i;
                    break;
                }
            }
            if (pos == -1)
            {
                return;
            }

            var left = m_txtScoreLeft[pos];
            var right = m_txtScoreRight[pos];

            // Both boxes empty clears the row. One filled box stores that side's score as
            // Undetermined and clears the other side. With both filled, the higher score wins: 5
            // and 3 gives left Victory and right Defeat. Text that fails to parse counts as 0.
            if (left.Text.Length == 0 && right.Text.Length == 0)
            {
                m_leftScores[pos].Clear();
                m_rightScores[pos].Clear();
            }
            else
            {
                int nLeft, nRight;
                if (left.Text.Length > 0 && right.Text.Length == 0)
                {
                    Int32.TryParse(left.Text, out nLeft);
                    m_leftScores[pos].Set(nLeft, BoutScore.ScoreState.Undetermined);
                    // clear any right side for this match
                    m_rightScores[pos].Clear();
                }
                else if (right.Text.Length > 0 && left.Text.Length == 0)
                {
                    Int32.TryParse(right.Text, out nRight);
                    m_rightScores[pos].Set(nRight, BoutScore.ScoreState.Undetermined);
                    // clear any left side for this match
                    m_leftScores[pos].Clear();
                }
                else if (left.Text.Length > 0 && right.Text.Length > 0)
                {
                    Int32.TryParse(left.Text, out nLeft);
                    Int32.TryParse(right.Text, out nRight);
                    // Equal scores, such as 4 and 4, prompt only when either stored score is still
                    // Undetermined. If both already hold a Victory/Defeat pair from an earlier
                    // decision, that result is kept.
                    if (nLeft > nRight)
                    {
                        m_leftScores[pos].Set(nLeft, BoutScore.ScoreState.Victory);
                        m_rightScores[pos].Set(nRight, BoutScore.ScoreState.Defeat);
                    }
                    else if (nRight > nLeft)
                    {
                        m_leftScores[pos].Set(nLeft, BoutScore.ScoreState.Defeat);
                        m_rightScores[pos].Set(nRight, BoutScore.ScoreState.Victory);
                    }
                    else if (m_leftScores[pos].Undetermined || m_rightScores[pos].Undetermined)
                    {     // tie is ambiguous
                        string strLeft;
                        if (m_cbNameLeft[pos].Visible)
                        {
                            strLeft = m_cbNameLeft[pos].Text;
                        }
                        else
                        {
                            strLeft = m_txtNameLeft[pos].Text;
                        }
                        string strRight;
                        if (m_cbNameRight[pos].Visible)
                        {
                            strRight = m_cbNameRight[pos].Text;
                        }
                        else
                        {
                            strRight = m_txtNameRight[pos].Text;
                        }

                        // OnTieScore receives each side's visible name text and the tied score.
                        // Its return value says whether left won, and bCancel reports that no
                        // choice was made.
                        BreakTieResponder responder = new BreakTieResponder();
                        bool bCancel;
                        bool bLeftVictory = responder.OnTieScore(strLeft, strRight, nLeft, out bCancel);
                        if (bCancel)
                        {
                            // On cancel the box just left is emptied and refocused, and the stored
                            // scores keep their earlier state.
                            sb.Clear();
                            sb.Focus();     // this is effective inside the handler; not outside
                        }
                        else
                        {
                            m_leftScores[pos].Set(nLeft, bLeftVictory ? BoutScore.ScoreState.Victory : BoutScore.ScoreState.Defeat);
                            m_rightScores[pos].Set(nRight, bLeftVictory ? BoutScore.ScoreState.Defeat : BoutScore.ScoreState.Victory);
                        }
                    }
                }
            }
            // Always redraws from the stored scores, which normalises the typed text: "05" is
            // shown as 5.
            UpdateForm();
        }

        #endregion

        /// <summary>
        /// Writes each used row's text and colour from the stored BoutScore values. A Score of -1
        /// shows as empty, Victory is blue, Defeat is red, and anything else is black.
        /// </summary>
        void UpdateForm()
        {
            for (int i = 0; i < m_match.NumEncounters; i++)
            {
                m_txtScoreLeft[i].Text = m_leftScores[i].Score == -1 ? "" : m_leftScores[i].Score.ToString();
                if (m_leftScores[i].Victory)
                {
                    m_txtScoreLeft[i].ForeColor = System.Drawing.Color.Blue;
                }
                else if (m_leftScores[i].Defeat)
                {
                    m_txtScoreLeft[i].ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    m_txtScoreLeft[i].ForeColor = System.Drawing.Color.Black;
                }

                m_txtScoreRight[i].Text = m_rightScores[i].Score == -1 ? "" : m_rightScores[i].Score.ToString();
                if (m_rightScores[i].Victory)
                {
                    m_txtScoreRight[i].ForeColor = System.Drawing.Color.Blue;
                }
                else if (m_rightScores[i].Defeat)
                {
                    m_txtScoreRight[i].ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    m_txtScoreRight[i].ForeColor = System.Drawing.Color.Black;
                }
            }
        }

        /// <summary>
        /// Returns arrays of length NumEncounters in row order, holding each row's chosen fencers
        /// and the score entries from this control's working arrays.
        /// </summary>
        public void GetFencerAndScores(out EventFencer[] fencersLeft, out EventFencer[] fencersRight,
                                        out BoutScore[] scoresLeft, out BoutScore[] scoresRight)
        {
            fencersLeft = new EventFencer[m_match.NumEncounters];
            fencersRight = new EventFencer[m_match.NumEncounters];
            scoresLeft = new BoutScore[m_match.NumEncounters];
            scoresRight = new BoutScore[m_match.NumEncounters];

            for (int i = 0; i < m_match.NumEncounters; i++)
            {
                fencersLeft[i] = GetSelectedFencer(m_txtNameLeft[i], m_cbNameLeft[i]);
                fencersRight[i] = GetSelectedFencer(m_txtNameRight[i], m_cbNameRight[i]);
                scoresLeft[i] = m_leftScores[i];
                scoresRight[i] = m_rightScores[i];
            }
        }

        /// <summary>
        /// A visible text box means the fencer is fixed and kept in its Tag. Otherwise the combo's
        /// selected FencerInList supplies the fencer.
        /// </summary>
        static EventFencer GetSelectedFencer(TextBox txtName, ComboBox cbName)
        {
            if (txtName.Visible)
            {
                return (EventFencer)txtName.Tag;
            }
            else
            {
                return ((FencerInList)(cbName.SelectedItem)).Fencer;
            }
        }
    }
}
