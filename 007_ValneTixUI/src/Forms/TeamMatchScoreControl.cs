using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Score entry for a relay team match: one row per encounter with the fencer of each team and
    /// the running score of each team after the encounter. The last row holds the final score.
    /// Reserves are listed after the team's fencers, marked as alternates.
    /// </summary>
    internal class TeamMatchScoreControl : UserControl
    {
        public delegate void FinalScoreChangedFunc();
        public event FinalScoreChangedFunc OnFinalScoreChanged;

        private const int kRowHeight = 26;

        private readonly Label lblTeamLeft = new Label();
        private readonly Label lblTeamRight = new Label();
        private ComboBox[] m_cbLeft = new ComboBox[0];
        private ComboBox[] m_cbRight = new ComboBox[0];
        private TextBox[] m_txtLeft = new TextBox[0];
        private TextBox[] m_txtRight = new TextBox[0];
        private ITeamMatch m_match;

        public TeamMatchScoreControl()
        {
            lblTeamLeft.Location = new Point(30, 2);
            lblTeamLeft.Size = new Size(220, 18);
            lblTeamLeft.Font = new Font(Font, FontStyle.Bold);
            lblTeamRight.Location = new Point(330, 2);
            lblTeamRight.Size = new Size(220, 18);
            lblTeamRight.Font = new Font(Font, FontStyle.Bold);
            lblTeamRight.TextAlign = ContentAlignment.TopRight;
            Controls.Add(lblTeamLeft);
            Controls.Add(lblTeamRight);
            Size = new Size(560, 30);
        }

        /// <summary>
        /// Shows the match. With bReadOnly no score may be typed; bAllowSubs lets the fencer of
        /// each encounter be changed.
        /// </summary>
        public void Initialize(ITeamMatch match, bool bReadOnly, bool bAllowSubs)
        {
            m_match = match;
            int n = match.NumEncounters;
            foreach (Control c in m_cbLeft.Concat<Control>(m_cbRight).Concat(m_txtLeft).Concat(m_txtRight))
                Controls.Remove(c);

            m_cbLeft = new ComboBox[n];
            m_cbRight = new ComboBox[n];
            m_txtLeft = new TextBox[n];
            m_txtRight = new TextBox[n];
            lblTeamLeft.Text = match.TeamLeft?.Name ?? "";
            lblTeamRight.Text = match.TeamRight?.Name ?? "";

            for (int i = 0; i < n; i++)
            {
                ITeamEncounter enc = match.GetEncounter(i);
                int y = 24 + i * kRowHeight;
                Controls.Add(new Label { Text = (i + 1).ToString(), Location = new Point(2, y + 3), Size = new Size(26, 18) });
                m_cbLeft[i] = MakeFencerCombo(match.TeamLeft, match.LeftReserves, enc.FencerLeft, new Point(30, y), bAllowSubs);
                m_txtLeft[i] = MakeScoreBox(enc.ScoreLeft, new Point(256, y), bReadOnly);
                m_txtRight[i] = MakeScoreBox(enc.ScoreRight, new Point(300, y), bReadOnly);
                m_cbRight[i] = MakeFencerCombo(match.TeamRight, match.RightReserves, enc.FencerRight, new Point(344, y), bAllowSubs);
            }
            m_txtLeft[n - 1].TextChanged += (s, e) => OnFinalScoreChanged?.Invoke();
            m_txtRight[n - 1].TextChanged += (s, e) => OnFinalScoreChanged?.Invoke();
            Size = new Size(560, 30 + n * kRowHeight);
        }

        private ComboBox MakeFencerCombo(Team team, IEnumerable<EventFencer> reserves, EventFencer sel, Point loc, bool bEnabled)
        {
            ComboBox cb = new ComboBox { Location = loc, Size = new Size(220, 21), DropDownStyle = ComboBoxStyle.DropDownList, Enabled = bEnabled };
            List<EventFencer> reserveList = reserves?.ToList() ?? new List<EventFencer>();
            IEnumerable<EventFencer> fencers = team?.EventFencers ?? Enumerable.Empty<EventFencer>();
            foreach (EventFencer ef in fencers.Union(reserveList))
            {
                string name = NameBuilder.MakeShortName(ef);
                if (reserveList.Contains(ef))
                    name += " (" + Strings.TeamMatchScoreControl_Alt + ")";
                int idx = cb.Items.Add(new ItemInList<EventFencer>(ef, name));
                if (ef == sel)
                    cb.SelectedIndex = idx;
            }
            Controls.Add(cb);
            return cb;
        }

        private TextBox MakeScoreBox(int score, Point loc, bool bReadOnly)
        {
            TextBox tb = new TextBox { Location = loc, Size = new Size(40, 20), Enabled = !bReadOnly, TextAlign = HorizontalAlignment.Center };
            tb.Text = score >= 0 ? score.ToString() : "";
            tb.KeyPress += (s, e) => { if (!char.IsDigit(e.KeyChar) && e.KeyChar != '\b') e.Handled = true; };
            Controls.Add(tb);
            return tb;
        }

        /// <summary>
        /// The first box to type in: the left score of the first encounter, or the right one when
        /// the sides are swapped for a left-hander.
        /// </summary>
        public TextBox FirstScoreBox
        {
            get { return m_match.ParentBout.LeftySwapped ? m_txtRight[0] : m_txtLeft[0]; }
        }

        /// <summary>
        /// Turning entry off clears every score typed.
        /// </summary>
        public bool AllowScoreEntry
        {
            get { return m_txtLeft.Length > 0 && m_txtLeft[0].Enabled; }
            set
            {
                foreach (TextBox tb in m_txtLeft.Concat(m_txtRight))
                {
                    tb.Enabled = value;
                    if (!value)
                        tb.Text = "";
                }
            }
        }

        public string FinalScoreRight
        {
            get { return m_txtRight[m_txtRight.Length - 1].Text.Trim(); }
        }

        public string FinalScoreLeft
        {
            get { return m_txtLeft[m_txtLeft.Length - 1].Text.Trim(); }
        }

        /// <summary>
        /// Fencers and running scores of each encounter, in encounter order; -1 for an empty score.
        /// </summary>
        public void GetFencerAndScores(out EventFencer[] fencersLeft, out EventFencer[] fencersRight, out int[] scoresLeft, out int[] scoresRight)
        {
            int n = m_txtLeft.Length;
            fencersLeft = new EventFencer[n];
            fencersRight = new EventFencer[n];
            scoresLeft = new int[n];
            scoresRight = new int[n];
            for (int i = 0; i < n; i++)
            {
                fencersLeft[i] = (m_cbLeft[i].SelectedItem as ItemInList<EventFencer>)?.Value;
                fencersRight[i] = (m_cbRight[i].SelectedItem as ItemInList<EventFencer>)?.Value;
                scoresLeft[i] = ParseScore(m_txtLeft[i]);
                scoresRight[i] = ParseScore(m_txtRight[i]);
            }
        }

        private static int ParseScore(TextBox tb)
        {
            int score;
            return int.TryParse(tb.Text.Trim(), out score) ? score : -1;
        }
    }
}
