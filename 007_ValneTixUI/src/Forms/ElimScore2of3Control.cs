using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using ValneTix.Model.Core;
using ValneTix.Presenters;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Score entry for a best two of three bout: three matches, each a pair of score boxes. A
    /// match left blank was not fenced; a tied match asks who won it.
    /// </summary>
    internal class ElimScore2of3Control : ElimScoreControlBase
    {
        private const int kNumMatches = 3;
        private readonly TextBox[] m_topBoxes = new TextBox[kNumMatches];
        private readonly TextBox[] m_botBoxes = new TextBox[kNumMatches];
        // Winner of each match: 1 top, 2 bottom, 0 not decided.
        private readonly int[] m_winners = new int[kNumMatches];

        public ElimScore2of3Control(EditElimBoutScorePresenter pres, Button butNext)
            : base(pres, butNext)
        {
            SuspendLayout();
            for (int i = 0; i < kNumMatches; i++)
            {
                m_topBoxes[i] = new TextBox { Left = 280 + i * 44, Top = 28, Width = 36, TextAlign = HorizontalAlignment.Center, TabIndex = i * 2 };
                m_botBoxes[i] = new TextBox { Left = 280 + i * 44, Top = 68, Width = 36, TextAlign = HorizontalAlignment.Center, TabIndex = i * 2 + 1 };
                foreach (TextBox tb in new[] { m_topBoxes[i], m_botBoxes[i] })
                {
                    tb.KeyPress += new KeyPressEventHandler(txtScore_KeyPress);
                    tb.KeyUp += new KeyEventHandler(txtScore_KeyUp);
                    tb.Leave += new EventHandler(txtScore_Leave);
                    Controls.Add(tb);
                }
            }
            ResumeLayout(false);
            FontFixer.FixFonts(this);
            m_firstScoreBox = m_topBoxes[0];
        }

        public override bool ScoreEntryEnabled
        {
            get { return m_topBoxes[0].Enabled; }
            set
            {
                foreach (TextBox tb in m_topBoxes.Concat(m_botBoxes))
                {
                    if (!value)
                        tb.Text = "";
                    tb.Enabled = value;
                }
            }
        }

        public override bool HasUnhandledTies
        {
            get { return Enumerable.Range(0, kNumMatches).Any(i => IsFilled(i) && m_winners[i] == 0); }
        }

        private bool IsFilled(int i)
        {
            return m_topBoxes[i].Text.Trim().Length > 0 && m_botBoxes[i].Text.Trim().Length > 0;
        }

        public override void SetScores(IEnumerable<BoutScore> topScores, IEnumerable<BoutScore> botScores)
        {
            ClearBoxes();
            var tops = topScores.ToList();
            var bots = botScores.ToList();
            for (int i = 0; i < kNumMatches && i < tops.Count && i < bots.Count; i++)
            {
                if (tops[i].Undetermined || bots[i].Undetermined)
                    continue;
                m_topBoxes[i].Text = tops[i].Score.ToString();
                m_botBoxes[i].Text = bots[i].Score.ToString();
                m_winners[i] = tops[i].Victory ? 1 : (bots[i].Victory ? 2 : 0);
            }
            UpdateColors();
            base.SetScores(topScores, botScores);
        }

        public override void ClearScores()
        {
            ClearBoxes();
            UpdateColors();
            base.ClearScores();
        }

        private void ClearBoxes()
        {
            for (int i = 0; i < kNumMatches; i++)
            {
                m_topBoxes[i].Text = "";
                m_botBoxes[i].Text = "";
                m_winners[i] = 0;
            }
        }

        /// <summary>
        /// Two scores per match, top then bottom; an unfenced match gives two undetermined scores.
        /// </summary>
        public override IEnumerable<BoutScore> GetScores()
        {
            var scores = new List<BoutScore>();
            for (int i = 0; i < kNumMatches; i++)
            {
                if (!IsFilled(i))
                {
                    scores.Add(new BoutScore());
                    scores.Add(new BoutScore());
                    continue;
                }
                scores.Add(new BoutScore(int.Parse(m_topBoxes[i].Text.Trim()), m_winners[i] == 1));
                scores.Add(new BoutScore(int.Parse(m_botBoxes[i].Text.Trim()), m_winners[i] == 2));
            }
            return scores;
        }

        /// <summary>
        /// Valid when one side has won two matches and every fenced match has a winner.
        /// </summary>
        public override bool ValidateScores()
        {
            for (int i = 0; i < kNumMatches; i++)
                DecideMatch(i, false);
            int topWins = m_winners.Count(w => w == 1);
            int botWins = m_winners.Count(w => w == 2);
            if (HasUnhandledTies || (topWins != 2 && botWins != 2))
            {
                MessageBox.Show(Strings.ElimScoreSingleControl_InvalidScore, Strings.ElimScoreSingleControl_InvalidScoreTitle);
                m_topBoxes[0].Select();
                return false;
            }
            return true;
        }

        private void DecideMatch(int i, bool bIgnoreTies)
        {
            if (!IsFilled(i))
            {
                m_winners[i] = 0;
                return;
            }
            int top = int.Parse(m_topBoxes[i].Text.Trim());
            int bot = int.Parse(m_botBoxes[i].Text.Trim());
            if (top != bot)
                m_winners[i] = top > bot ? 1 : 2;
            else if (!bIgnoreTies && m_winners[i] == 0)
            {
                using (BreakTieForm f = new BreakTieForm(lblName1.Text, lblName2.Text, top))
                {
                    DialogResult result = f.ShowDialog();
                    if (result != DialogResult.Cancel)
                        m_winners[i] = result == DialogResult.Yes ? 1 : 2;
                }
            }
            UpdateColors();
        }

        private void UpdateColors()
        {
            for (int i = 0; i < kNumMatches; i++)
            {
                m_topBoxes[i].ForeColor = m_winners[i] == 1 ? Color.Blue : (m_winners[i] == 2 ? Color.Red : Color.Black);
                m_botBoxes[i].ForeColor = m_winners[i] == 2 ? Color.Blue : (m_winners[i] == 1 ? Color.Red : Color.Black);
            }
        }

        private void txtScore_Leave(object sender, EventArgs e)
        {
            CheckScoreOverMax(sender as TextBox);
            int i = Array.IndexOf(m_topBoxes, sender);
            if (i < 0)
                i = Array.IndexOf(m_botBoxes, sender);
            if (i >= 0)
            {
                m_winners[i] = 0;
                DecideMatch(i, true);
            }
        }

        private void txtScore_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ("0123456789\b".IndexOf(e.KeyChar) != -1)
                return;
            if ("/*-+.".IndexOf(e.KeyChar) != -1)
                SelectNextControl((Control)sender, true, true, false, false);
            e.Handled = true;
        }
    }
}
