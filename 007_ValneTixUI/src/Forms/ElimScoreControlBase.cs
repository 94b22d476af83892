using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using ValneTix.Model.Core;
using ValneTix.Presenters;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Base of the elimination bout score controls. It owns the parts every kind of bout shows
    /// (the two names, W/X/NS check boxes, referee and video referee lists) and the score entry
    /// behaviour they share; subclasses add the score boxes and read and write the scores.
    /// </summary>
    internal partial class ElimScoreControlBase : UserControl, IElimScoreControl
    {
        protected EditElimBoutScorePresenter m_pres;
        protected TextBox m_firstScoreBox;
        private readonly Button m_butNext;
        private bool m_bUpdatingRefs;
        private bool m_bWarnedOverMax;

        /// <summary>
        /// For the designer only.
        /// </summary>
        protected ElimScoreControlBase()
        {
            InitializeComponent();
        }

        public ElimScoreControlBase(EditElimBoutScorePresenter pres, Button butNext)
        {
            m_pres = pres;
            m_butNext = butNext;
            InitializeComponent();
        }

        #region IElimScoreControl

        public string TopName
        {
            get { return lblName1.Text; }
            set { lblName1.Text = value; }
        }

        public string BottomName
        {
            get { return lblName2.Text; }
            set { lblName2.Text = value; }
        }

        public virtual bool ScoreEntryEnabled { get; set; }

        public virtual bool HasUnhandledTies
        {
            get { return false; }
        }

        public bool AnyWDX
        {
            get { return TopWithdrawn || BotWithdrawn || TopBlackCard || BotBlackCard || TopNoShow || BotNoShow; }
        }

        public virtual bool ShowScratchNoShow
        {
            set
            {
                chkTopScratch.Visible = value;
                chkBotScratch.Visible = value;
                pictureBox3.Visible = value;
            }
        }

        public virtual bool TopWithdrawn
        {
            get { return chkTopWithdraw.Checked; }
            set { chkTopWithdraw.Checked = value; }
        }

        public virtual bool BotWithdrawn
        {
            get { return chkBotWithdraw.Checked; }
            set { chkBotWithdraw.Checked = value; }
        }

        public virtual bool TopBlackCard
        {
            get { return chkTopExclude.Checked; }
            set { chkTopExclude.Checked = value; }
        }

        public virtual bool BotBlackCard
        {
            get { return chkBotExclude.Checked; }
            set { chkBotExclude.Checked = value; }
        }

        public bool TopNoShow
        {
            get { return chkTopScratch.Checked; }
            set { chkTopScratch.Checked = value; }
        }

        public bool BotNoShow
        {
            get { return chkBotScratch.Checked; }
            set { chkBotScratch.Checked = value; }
        }

        public void SelectFirstControl()
        {
            if (m_firstScoreBox != null)
                m_firstScoreBox.Select();
        }

        /// <summary>
        /// Subclasses show the scores, then call this to move the focus to the first score box.
        /// </summary>
        public virtual void SetScores(IEnumerable<BoutScore> topScores, IEnumerable<BoutScore> botScores)
        {
            SelectFirstControl();
        }

        public virtual void ClearScores()
        {
            SelectFirstControl();
        }

        public virtual bool ValidateScores()
        {
            return true;
        }

        /// <summary>
        /// Fills the referee and video referee lists with the round's referees; a selected referee
        /// who has not signed is marked so.
        /// </summary>
        public void UpdateReferees(Round r, Referee selRef, bool bNoSig1, Referee selVideo, bool bNoSig2)
        {
            m_bUpdatingRefs = true;
            FillRefereeList(cbReferee, r, selRef, bNoSig1);
            FillRefereeList(cbVideo, r, selVideo, bNoSig2);
            m_bUpdatingRefs = false;
        }

        public virtual bool PersistNonScoreChanges()
        {
            return true;
        }

        public virtual IEnumerable<BoutScore> GetScores()
        {
            return new List<BoutScore>();
        }

        #endregion

        /// <summary>
        /// Enter in a score box moves on, as the Next button does; the release of an Enter that
        /// closed the over-maximum warning does not.
        /// </summary>
        protected virtual void txtScore_KeyUp(object sender, KeyEventArgs e)
        {
            bool bWarned = m_bWarnedOverMax;
            m_bWarnedOverMax = false;
            if (e.KeyCode == Keys.Enter && !bWarned && m_butNext != null && m_butNext.Enabled)
                m_butNext.PerformClick();
        }

        /// <summary>
        /// Warns and empties the box when it holds a score above the round's maximum, so leaving
        /// it again (to correct it, or to cancel) does not repeat the warning. The box takes the
        /// focus back once the focus has moved on. A click that moved it leaves the mouse captured
        /// by the clicked control (its button came up in the warning), so the box takes and
        /// releases the capture first.
        /// </summary>
        protected void CheckScoreOverMax(TextBox tb)
        {
            int score;
            if (tb == null || m_pres == null || !int.TryParse(tb.Text.Trim(), out score))
                return;

            if (score > m_pres.MaxScore)
            {
                UIUtil.ShowWarning(String.Format(Strings.ElimScoreControlBase_ValidScoreRange, 0, m_pres.MaxScore));
                tb.Text = "";
                m_bWarnedOverMax = true;
                BeginInvoke(new Action(() =>
                {
                    tb.Capture = true;
                    tb.Capture = false;
                    tb.Focus();
                }));
            }
        }

        private static void FillRefereeList(ComboBox cb, Round r, Referee sel, bool bNoSig)
        {
            cb.Items.Clear();
            cb.Items.Add(new ItemInList<Referee>(null, ""));
            foreach (Referee rr in r.RoundRefs.OrderBy(rr => rr.Person.LastName))
            {
                string name = NameBuilder.BuildName(rr, false);
                if (rr == sel && bNoSig)
                    name += " (" + Strings.ElimScoreControlBase_NoSignature + ")";
                int idx = cb.Items.Add(new ItemInList<Referee>(rr, name));
                if (rr == sel)
                    cb.SelectedIndex = idx;
            }
            if (sel == null)
                cb.SelectedIndex = 0;
        }

        private void cbReferee_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_bUpdatingRefs || m_pres == null)
                return;
            Referee r = ((ItemInList<Referee>)cbReferee.SelectedItem).Value;
            m_pres.OnChangeReferee(r?.ID ?? 0, false, false);
        }

        private void cbVideo_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_bUpdatingRefs || m_pres == null)
                return;
            Referee r = ((ItemInList<Referee>)cbVideo.SelectedItem).Value;
            m_pres.OnChangeReferee2(r?.ID ?? 0, false, false);
        }
    }
}
