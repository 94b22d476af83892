/*
 * Shows and edits the result of an elimination bout that is a team match. Score entry is handed to
 * an embedded TeamMatchScoreControl, and four referee combo boxes are kept in step with a
 * TeamMatchScorePresenter, for which this control is the ITeamMatchView. Two flags hold which side
 * has won: the top side maps to "right" and the bottom side to "left". They are worked out from
 * the two final scores, and a tie is settled through a dialog. When the result or other edits are
 * read back, referee changes are first checked against FIE change reporting, and only then are the
 * per-fencer scores and cards passed to the presenter to save.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ValneTix.Presenters;
using ValneTix.Model.Repository;
using ValneTix.Model.Core;
using ValneTix.Common;
using ValneTix.UI.Reports;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    internal class ElimScoreTeamMatchControl : ElimScoreControlBase, ITeamMatchView
    {
        /// <summary>
        /// Victory flags for the right (top) and left (bottom) side; ValidateScores recomputes
        /// them, and GetScores writes them into the returned BoutScores.
        /// </summary>
        private bool m_bVictoryRight;
        private bool m_bVictoryLeft;
        /// <summary>
        /// True while the two final scores are equal and no winner has been chosen through
        /// BreakTieForm; HasUnhandledTies exposes it.
        /// </summary>
        private bool m_bUnhandledTie;
        /// <summary>
        /// Set while UpdateReferees refills the combo boxes, so cbReferee_SelectedIndexChanged
        /// ignores the selection events this raises.
        /// </summary>
        private bool m_bUpdatingRefs;
        private TeamMatchScorePresenter m_tmPres;

        public ElimScoreTeamMatchControl(EditElimBoutScorePresenter pres, Button butNext)
            : base(pres, butNext)
        {
            m_tmPres = new TeamMatchScorePresenter(this, pres.UnitOfWork, pres.CurBout.TeamMatch, null);

            InitializeComponent();
            FontFixer.FixFonts(this);

            teamMatchScoreControl.Initialize(pres.CurBout.TeamMatch, false, true);
            // Each change to the final score re-runs victory detection in its non-prompting mode.
            teamMatchScoreControl.OnFinalScoreChanged += OnFinalScoreChanged;
            m_firstScoreBox = teamMatchScoreControl.FirstScoreBox;

            // Runs after InitializeComponent because it fills the four referee combo boxes created
            // there.
            UpdateReferees(m_tmPres.SelectedReferee1, m_tmPres.SelectedReferee2, m_tmPres.SelectedReferee3, m_tmPres.SelectedReferee4);
        }

        #region ElimScoreControlBase Members

        /// <summary>
        /// Allow/disallow score entry
        /// </summary>
        public override bool ScoreEntryEnabled
        {
            // Passes straight through to the embedded score control.
            set { teamMatchScoreControl.AllowScoreEntry = value; }
            get { return teamMatchScoreControl.AllowScoreEntry; }
        }

        /// <summary>
        /// Are there unhandled ties?
        /// </summary>
        public override bool HasUnhandledTies
        {
            get { return m_bUnhandledTie; }
        }

        /// <summary>
        /// Is the top fencer marked as withdrawn?
        /// </summary>
        public override bool TopWithdrawn
        {
            set { this.chkTopWithdraw.Checked = value; }
            get { return chkTopWithdraw.Checked; }
        }

        /// <summary>
        /// Is the bottom fencer marked as withdrawn?
        /// </summary>
        public override bool BotWithdrawn
        {
            set { this.chkBotWithdraw.Checked = value; }
            get { return chkBotWithdraw.Checked; }
        }

        /// <summary>
        /// Is the top fencer marked as excluded?
        /// </summary>
        public override bool TopBlackCard
        {
            // The "black card" properties are backed by the exclude check boxes.
            set { this.chkTopExclude.Checked = value; }
            get { return chkTopExclude.Checked; }
        }

        /// <summary>
        /// Is the bottom fencer marked as excluded?
        /// </summary>
        public override bool BotBlackCard
        {
            set { this.chkBotExclude.Checked = value; }
            get { return chkBotExclude.Checked; }
        }

        /// <summary>
        /// Show/hide the DNS checkboxes
        /// </summary>
        public override bool ShowScratchNoShow
        {
            set
            {
                base.ShowScratchNoShow = value;
                // Also shows or hides the picture beside the check boxes, which is created with
                // the Absent2 image.
                this.pictureBox6.Visible = value;
            }
        }

        /// <summary>
        /// Set the scores for a bout
        /// </summary>
        /// <param name="topScores"></param>
        /// <param name="botScores"></param>
        public override void SetScores(IEnumerable<BoutScore> topScores, IEnumerable<BoutScore> botScores)
        {
            // First() throws on an empty sequence, so each side must supply at least one score;
            // the top side's victory goes to "right" and the bottom side's to "left".
            m_bVictoryRight = topScores.First().Victory;
            m_bVictoryLeft = botScores.First().Victory;
            m_bUnhandledTie = false;

            base.SetScores(topScores, botScores);
        }

        /// <summary>
        /// Clear the displayed scores
        /// </summary>
        public override void ClearScores()
        {
            m_bVictoryRight = false;
            m_bVictoryLeft = false;
            m_bUnhandledTie = false;

            base.ClearScores();
        }

        /// <summary>
        /// Get the current Score in the score box
        /// </summary>
        /// <returns></returns>
        public override IEnumerable<BoutScore> GetScores()
        {
            // Runs the FIE referee-change check before anything else, so a cancelled change report
            // returns null and nothing is saved.
            if (!ValidateRefChanges())
            {
                return null;
            }

            List<BoutScore> res = new List<BoutScore>();
            // Order matters: the right (top) score comes first, then the left (bottom), as
            // SetScores reads them. int.Parse throws on empty or non-numeric text, so both final
            // scores must hold numbers here.
            res.Add(new BoutScore(int.Parse(teamMatchScoreControl.FinalScoreRight), m_bVictoryRight));
            res.Add(new BoutScore(int.Parse(teamMatchScoreControl.FinalScoreLeft), m_bVictoryLeft));

            EventFencer[] scoreRights, scoreLefts;
            int[] cardsRight, cardsLeft;
            // Per-fencer scores and card counts for each side come from the embedded control and
            // are saved through the presenter together with the bout result.
            teamMatchScoreControl.GetFencerAndScores(out scoreRights, out scoreLefts, out cardsRight, out cardsLeft);

            m_tmPres.SaveChanges(scoreRights, scoreLefts, cardsRight, cardsLeft);

            return res;
        }

        /// <summary>
        /// Persist any non-score changes to the database
        /// </summary>
        /// <returns></returns>
        public override bool PersistNonScoreChanges()
        {
            // Same referee check as GetScores; false means the user cancelled the change report,
            // and nothing is saved.
            if (!ValidateRefChanges())
            {
                return false;
            }

            EventFencer[] scoreRights, scoreLefts;
            int[] cardsRight, cardsLeft;
            teamMatchScoreControl.GetFencerAndScores(out scoreRights, out scoreLefts, out cardsRight, out cardsLeft);

            m_tmPres.SaveNonScoreChanges(scoreRights, scoreLefts, cardsRight, cardsLeft);

            return true;
        }

        #endregion

        private bool ValidateRefChanges()
        {
            // Outside FIE rules no change report is kept, so any referee change is accepted.
            if (!m_pres.UseFIERules)
            {  // No FIE change reports -> n/a
                return true;
            }

            EliminationBout curBout = m_pres.CurBout;
            FencingEvent fEvent = curBout.ParentRound.ParentEvent;

            FIEChangeReport changeReport = new FIEChangeReport(fEvent);
            string boutName = TreeTableNameBuilder.BuildLongName(curBout.ParentTable, true);
            // Each referee slot whose presenter selection differs from the bout's stored referee
            // is logged; the fourth slot alone passes true. BoutIndex is zero-based, so bout index
            // 0 is reported as bout 1.
            if (curBout.Referee1 != m_tmPres.SelectedReferee1)
            {
                changeReport.LogElimRefereeChange(curBout.Referee1, m_tmPres.SelectedReferee1, false, boutName, curBout.BoutIndex + 1);
            }
            if (curBout.Referee2 != m_tmPres.SelectedReferee2)
            {
                changeReport.LogElimRefereeChange(curBout.Referee2, m_tmPres.SelectedReferee2, false, boutName, curBout.BoutIndex + 1);
            }
            if (curBout.Referee3 != m_tmPres.SelectedReferee3)
            {
                changeReport.LogElimRefereeChange(curBout.Referee3, m_tmPres.SelectedReferee3, false, boutName, curBout.BoutIndex + 1);
            }
            if (curBout.Referee4 != m_tmPres.SelectedReferee4)
            {
                changeReport.LogElimRefereeChange(curBout.Referee4, m_tmPres.SelectedReferee4, true, boutName, curBout.BoutIndex + 1);
            }

            // If there were changes to be reported, display the Change Report form and load the results
            if (changeReport.Changes.Any())
            {
                // Cancelling the report form rejects the whole operation; otherwise the logged
                // changes and the entered reason are added to the event.
                if (!UIUtil.ShowFIEChangeReportForm(changeReport))
                    return false;

                fEvent.AddFIEChange(changeReport.ChangeType, changeReport.Changes, changeReport.Reason);
            }

            return true;
        }

        private void OnFinalScoreChanged()
        {
            // Ties are ignored here, so editing a score never opens the tie dialog; an equal score
            // only marks the tie as unhandled.
            ValidateScores(true);
        }

        private void butPBlack_Click(object sender, EventArgs e)
        {
            UIUtil.ShowInfo(String.Format("{0}\n\n{1}\n\n{2}", Strings.ElimScoreTeamMatchControl_PBlack1, Strings.ElimScoreTeamMatchControl_PBlack2, Strings.ElimScoreTeamMatchControl_PBlack3), Strings.ElimScoreControl_PBlackTitle);
        }

        #region ITeamMatchView Members

        public void UpdateReferees(Referee selRef1, Referee selRef2, Referee selRef3, Referee selRef4)
        {
            // Clearing and refilling the items raises SelectedIndexChanged, which the flag
            // suppresses until the selection has been restored.
            m_bUpdatingRefs = true;

            Round round = m_tmPres.Round;

            NameBuilder nb = new NameBuilder();
            List<RefereeViewModel> refs = new List<RefereeViewModel>();
            // Every combo box gets the same list: a blank entry at index 0, the round's referees
            // sorted by last name, then a "new referee" entry last. With three referees that is
            // five items, at indexes 0 to 4.
            foreach (Referee rr in round.RoundRefs.OrderBy(rr => rr.Person.LastName).ToList())
            {
                refs.Add(new RefereeViewModel(rr, round.ParentEvent.Weapon, nb, UIPreferences.OverrideRefRatingsFIE, UIPreferences.OverrideRefRatingsConfed));
            }

            cbReferee1.Items.Clear();
            cbReferee2.Items.Clear();
            cbReferee3.Items.Clear();
            cbReferee4.Items.Clear();

            cbReferee1.Items.Add("");
            cbReferee2.Items.Add("");
            cbReferee3.Items.Add("");
            cbReferee4.Items.Add("");

            foreach (RefereeViewModel rr in refs)
            {
                cbReferee1.Items.Add(rr);
                cbReferee2.Items.Add(rr);
                cbReferee3.Items.Add(rr);
                cbReferee4.Items.Add(rr);
            }
            cbReferee1.Items.Add(Strings.General_NewReferee);
            cbReferee2.Items.Add(Strings.General_NewReferee);
            cbReferee3.Items.Add(Strings.General_NewReferee);
            cbReferee4.Items.Add(Strings.General_NewReferee);

            // A null referee selects the blank entry. Otherwise the view model with the same ID is
            // selected, and none is found if the referee is not in this round. SingleOrDefault
            // throws if two view models share that ID.
            RefereeViewModel rr1 = (selRef1 == null) ? null : refs.SingleOrDefault(rr => rr.ID == selRef1.ID);
            if (selRef1 == null)
            {
                cbReferee1.SelectedIndex = 0;
            }
            else
            {
                cbReferee1.SelectedItem = rr1;
            }

            RefereeViewModel rr2 = (selRef2 == null) ? null : refs.SingleOrDefault(rr => rr.ID == selRef2.ID);
            if (selRef2 == null)
            {
                cbReferee2.SelectedIndex = 0;
            }
            else
            {
                cbReferee2.SelectedItem = rr2;
            }

            RefereeViewModel rr3 = (selRef3 == null) ? null : refs.SingleOrDefault(rr => rr.ID == selRef3.ID);
            if (selRef3 == null)
            {
                cbReferee3.SelectedIndex = 0;
            }
            else
            {
                cbReferee3.SelectedItem = rr3;
            }

            RefereeViewModel rr4 = (selRef4 == null) ? null : refs.SingleOrDefault(rr => rr.ID == selRef4.ID);
            if (selRef4 == null)
            {
                cbReferee4.SelectedIndex = 0;
            }
            else
            {
                cbReferee4.SelectedItem = rr4;
            }

            m_bUpdatingRefs = false;
        }

        public IEnumerable<Person> GetNewReferees(IUnitOfWork uow, Tournament t)
        {
            // Shows AddRefereeForm modally and disposes it afterwards; cancelling returns null,
            // any other result returns the form's chosen referees.
            AddRefereeForm frm = new AddRefereeForm(uow, t);
            using (frm)
            {
                if (frm.ShowDialog() == DialogResult.Cancel)
                    return null;

                return frm.RefereesToAdd;
            }
        }

        public void ShowNoTiesAllowed()
        {
            UIUtil.ShowWarning(Strings.ElimScoreTeamMatchControl_NoTies);
        }

        #endregion

        private void cbReferee_Format(object sender, ListControlConvertEventArgs e)
        {
            RefereeViewModel rVM = e.ListItem as RefereeViewModel;
            // Only referee entries get custom text; the blank and "new referee" strings are shown
            // as they are.
            if (rVM != null)
                e.Value = RefereeFormatter.Format(rVM, false, false, m_pres.UseFIERules, true, false);
        }

        private void cbReferee_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_bUpdatingRefs)
                return;

            ComboBox cbRef = sender as ComboBox;

            if (cbRef == null)
                return;

            long id;
            bool bNewRef = false;
            // The last item is always the "new referee" entry, so choosing it asks the presenter
            // for a new referee and uses the ID it returns. The blank entry is a string, not a
            // RefereeViewModel, so it gives ID 0 and clears the slot.
            if (cbRef.SelectedIndex == cbRef.Items.Count - 1)
            {
                id = m_tmPres.OnNewReferee();
                bNewRef = true;
            }
            else
            {
                RefereeViewModel rr = cbRef.SelectedItem as RefereeViewModel;
                id = (rr == null) ? 0L : rr.ID;
            }

            // Works out which of the four slots changed by comparing the sender; any combo box
            // other than the first three is treated as the fourth.
            if (sender == cbReferee1)
            {
                m_tmPres.OnChangeReferee1(id, bNewRef);
            }
            else if (sender == cbReferee2)
            {
                m_tmPres.OnChangeReferee2(id, bNewRef);
            }
            else if (sender == cbReferee3)
            {
                m_tmPres.OnChangeReferee3(id, bNewRef);
            }
            else // sender == cbReferee4
            {
                m_tmPres.OnChangeReferee4(id, bNewRef);
            }
        }

        public override bool ValidateScores()
        {
            // Unlike the score-change handler, this asks the user to break a tie. The check fails
            // if neither side has won: an empty score, a score over 45, or a cancelled tie dialog.
            // It then shows a message and puts focus on the first score box.
            ValidateScores(false);
            if (!m_bVictoryRight && !m_bVictoryLeft)
            {
                MessageBox.Show(Strings.ElimScoreSingleControl_InvalidScore, Strings.ElimScoreSingleControl_InvalidScoreTitle);
                teamMatchScoreControl.FirstScoreBox.Select();
                return false;
            }
            return true;
        }

        private void ValidateScores(bool bIgnoreTies)
        {
            // Both flags start false, so an empty score leaves no winner and m_bUnhandledTie keeps
            // its previous value.
            m_bVictoryRight = false;
            m_bVictoryLeft = false;
            string s1, s2;
            s1 = teamMatchScoreControl.FinalScoreRight;
            s2 = teamMatchScoreControl.FinalScoreLeft;
            if (s1.Length > 0 && s2.Length > 0)
            {
                int n1 = int.Parse(s1);
                int n2 = int.Parse(s2);

                // A score above 45 counts as invalid and gives no winner; 45-44, for example,
                // still goes to the right side.
                if ((n1 > 45) || (n2 > 45))
                    return;

                // The higher final score wins and clears any pending tie: 30-28 gives the right
                // side the win, 28-30 the left.
                if (n1 > n2)
                {
                    m_bVictoryRight = true;
                    m_bVictoryLeft = false;
                    m_bUnhandledTie = false;
                    return;
                }
                if (n1 < n2)
                {
                    m_bVictoryRight = false;
                    m_bVictoryLeft = true;
                    m_bUnhandledTie = false;
                    return;
                }

                // n1 == n2
                m_bUnhandledTie = true;
                if (!bIgnoreTies)
                {
                    string nameRight, nameLeft;
                    // If the Event was Premier or Confed & Lefty recognized
                    if (m_pres.Round.ParentEvent.Authority.IsFIEOrConfederation && m_pres.CurBout.LeftySwapped)
                    {
                        nameRight = lblName2.Text;
                        nameLeft = lblName1.Text;
                    }
                    else
                    {
                        nameRight = lblName1.Text;
                        nameLeft = lblName2.Text;
                    }

                    BreakTieForm frm = new BreakTieForm(nameRight, nameLeft, n1);
                    using (frm)
                    {
                        DialogResult r = frm.ShowDialog();
                        if (r != DialogResult.Cancel)
                        {
                            // Yes means the right (top) side wins, and any other result besides
                            // Cancel gives it to the left. Cancel leaves both flags false and the
                            // tie unhandled.
                            bool bTopWin = (r == DialogResult.Yes);
                            m_bVictoryRight = bTopWin;
                            m_bVictoryLeft = !bTopWin;
                            m_bUnhandledTie = false;
                        }
                    }
                }
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer component container, if one was created, before the base class
            // cleans up.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(ElimScoreTeamMatchControl));
            teamMatchScoreControl = new TeamMatchScoreControl();
            pictureBox5 = new PictureBox();
            pictureBox4 = new PictureBox();
            cbReferee2 = new ComboBox();
            cbReferee1 = new ComboBox();
            cbReferee3 = new ComboBox();
            pictureBox6 = new PictureBox();
            label1 = new Label();
            label2 = new Label();
            label3 = new Label();
            label4 = new Label();
            cbReferee4 = new ComboBox();
            butPBlack = new Button();
            ((ISupportInitialize)(pictureBox2)).BeginInit();
            ((ISupportInitialize)(pictureBox1)).BeginInit();
            ((ISupportInitialize)(pictureBox3)).BeginInit();
            ((ISupportInitialize)(pictureBox5)).BeginInit();
            ((ISupportInitialize)(pictureBox4)).BeginInit();
            ((ISupportInitialize)(pictureBox6)).BeginInit();
            SuspendLayout();
            // 
            // lblReferee
            // 
            resources.ApplyResources(lblReferee, "lblReferee");
            helpProvider1.SetHelpKeyword(lblReferee, resources.GetString("lblReferee.HelpKeyword"));
            helpProvider1.SetHelpNavigator(lblReferee, ((HelpNavigator)(resources.GetObject("lblReferee.HelpNavigator"))));
            helpProvider1.SetHelpString(lblReferee, resources.GetString("lblReferee.HelpString"));
            helpProvider1.SetShowHelp(lblReferee, ((bool)(resources.GetObject("lblReferee.ShowHelp"))));
            toolTip1.SetToolTip(lblReferee, resources.GetString("lblReferee.ToolTip"));
            // 
            // cbReferee
            // 
            resources.ApplyResources(cbReferee, "cbReferee");
            helpProvider1.SetHelpKeyword(cbReferee, resources.GetString("cbReferee.HelpKeyword"));
            helpProvider1.SetHelpNavigator(cbReferee, ((HelpNavigator)(resources.GetObject("cbReferee.HelpNavigator"))));
            helpProvider1.SetHelpString(cbReferee, resources.GetString("cbReferee.HelpString"));
            helpProvider1.SetShowHelp(cbReferee, ((bool)(resources.GetObject("cbReferee.ShowHelp"))));
            toolTip1.SetToolTip(cbReferee, resources.GetString("cbReferee.ToolTip"));
            // 
            // lblVs
            // 
            resources.ApplyResources(lblVs, "lblVs");
            helpProvider1.SetHelpKeyword(lblVs, resources.GetString("lblVs.HelpKeyword"));
            helpProvider1.SetHelpNavigator(lblVs, ((HelpNavigator)(resources.GetObject("lblVs.HelpNavigator"))));
            helpProvider1.SetHelpString(lblVs, resources.GetString("lblVs.HelpString"));
            helpProvider1.SetShowHelp(lblVs, ((bool)(resources.GetObject("lblVs.ShowHelp"))));
            toolTip1.SetToolTip(lblVs, resources.GetString("lblVs.ToolTip"));
            // 
            // lblName2
            // 
            resources.ApplyResources(lblName2, "lblName2");
            helpProvider1.SetHelpKeyword(lblName2, resources.GetString("lblName2.HelpKeyword"));
            helpProvider1.SetHelpNavigator(lblName2, ((HelpNavigator)(resources.GetObject("lblName2.HelpNavigator"))));
            helpProvider1.SetHelpString(lblName2, resources.GetString("lblName2.HelpString"));
            helpProvider1.SetShowHelp(lblName2, ((bool)(resources.GetObject("lblName2.ShowHelp"))));
            toolTip1.SetToolTip(lblName2, resources.GetString("lblName2.ToolTip"));
            // 
            // lblName1
            // 
            resources.ApplyResources(lblName1, "lblName1");
            helpProvider1.SetHelpKeyword(lblName1, resources.GetString("lblName1.HelpKeyword"));
            helpProvider1.SetHelpNavigator(lblName1, ((HelpNavigator)(resources.GetObject("lblName1.HelpNavigator"))));
            helpProvider1.SetHelpString(lblName1, resources.GetString("lblName1.HelpString"));
            helpProvider1.SetShowHelp(lblName1, ((bool)(resources.GetObject("lblName1.ShowHelp"))));
            toolTip1.SetToolTip(lblName1, resources.GetString("lblName1.ToolTip"));
            // 
            // chkTopWithdraw
            // 
            resources.ApplyResources(chkTopWithdraw, "chkTopWithdraw");
            helpProvider1.SetHelpKeyword(chkTopWithdraw, resources.GetString("chkTopWithdraw.HelpKeyword"));
            helpProvider1.SetHelpNavigator(chkTopWithdraw, ((HelpNavigator)(resources.GetObject("chkTopWithdraw.HelpNavigator"))));
            helpProvider1.SetHelpString(chkTopWithdraw, resources.GetString("chkTopWithdraw.HelpString"));
            helpProvider1.SetShowHelp(chkTopWithdraw, ((bool)(resources.GetObject("chkTopWithdraw.ShowHelp"))));
            toolTip1.SetToolTip(chkTopWithdraw, resources.GetString("chkTopWithdraw.ToolTip"));
            // 
            // chkTopExclude
            // 
            resources.ApplyResources(chkTopExclude, "chkTopExclude");
            helpProvider1.SetHelpKeyword(chkTopExclude, resources.GetString("chkTopExclude.HelpKeyword"));
            helpProvider1.SetHelpNavigator(chkTopExclude, ((HelpNavigator)(resources.GetObject("chkTopExclude.HelpNavigator"))));
            helpProvider1.SetHelpString(chkTopExclude, resources.GetString("chkTopExclude.HelpString"));
            helpProvider1.SetShowHelp(chkTopExclude, ((bool)(resources.GetObject("chkTopExclude.ShowHelp"))));
            toolTip1.SetToolTip(chkTopExclude, resources.GetString("chkTopExclude.ToolTip"));
            // 
            // chkBotExclude
            // 
            resources.ApplyResources(chkBotExclude, "chkBotExclude");
            helpProvider1.SetHelpKeyword(chkBotExclude, resources.GetString("chkBotExclude.HelpKeyword"));
            helpProvider1.SetHelpNavigator(chkBotExclude, ((HelpNavigator)(resources.GetObject("chkBotExclude.HelpNavigator"))));
            helpProvider1.SetHelpString(chkBotExclude, resources.GetString("chkBotExclude.HelpString"));
            helpProvider1.SetShowHelp(chkBotExclude, ((bool)(resources.GetObject("chkBotExclude.ShowHelp"))));
            toolTip1.SetToolTip(chkBotExclude, resources.GetString("chkBotExclude.ToolTip"));
            // 
            // chkBotWithdraw
            // 
            resources.ApplyResources(chkBotWithdraw, "chkBotWithdraw");
            helpProvider1.SetHelpKeyword(chkBotWithdraw, resources.GetString("chkBotWithdraw.HelpKeyword"));
            helpProvider1.SetHelpNavigator(chkBotWithdraw, ((HelpNavigator)(resources.GetObject("chkBotWithdraw.HelpNavigator"))));
            helpProvider1.SetHelpString(chkBotWithdraw, resources.GetString("chkBotWithdraw.HelpString"));
            helpProvider1.SetShowHelp(chkBotWithdraw, ((bool)(resources.GetObject("chkBotWithdraw.ShowHelp"))));
            toolTip1.SetToolTip(chkBotWithdraw, resources.GetString("chkBotWithdraw.ToolTip"));
            // 
            // pictureBox2
            // 
            resources.ApplyResources(pictureBox2, "pictureBox2");
            helpProvider1.SetHelpKeyword(pictureBox2, resources.GetString("pictureBox2.HelpKeyword"));
            helpProvider1.SetHelpNavigator(pictureBox2, ((HelpNavigator)(resources.GetObject("pictureBox2.HelpNavigator"))));
            helpProvider1.SetHelpString(pictureBox2, resources.GetString("pictureBox2.HelpString"));
            helpProvider1.SetShowHelp(pictureBox2, ((bool)(resources.GetObject("pictureBox2.ShowHelp"))));
            toolTip1.SetToolTip(pictureBox2, resources.GetString("pictureBox2.ToolTip"));
            // 
            // pictureBox1
            // 
            resources.ApplyResources(pictureBox1, "pictureBox1");
            helpProvider1.SetHelpKeyword(pictureBox1, resources.GetString("pictureBox1.HelpKeyword"));
            helpProvider1.SetHelpNavigator(pictureBox1, ((HelpNavigator)(resources.GetObject("pictureBox1.HelpNavigator"))));
            helpProvider1.SetHelpString(pictureBox1, resources.GetString("pictureBox1.HelpString"));
            helpProvider1.SetShowHelp(pictureBox1, ((bool)(resources.GetObject("pictureBox1.ShowHelp"))));
            toolTip1.SetToolTip(pictureBox1, resources.GetString("pictureBox1.ToolTip"));
            // 
            // helpProvider1
            // 
            resources.ApplyResources(helpProvider1, "helpProvider1");
            // 
            // chkTopScratch
            // 
            resources.ApplyResources(chkTopScratch, "chkTopScratch");
            helpProvider1.SetHelpKeyword(chkTopScratch, resources.GetString("chkTopScratch.HelpKeyword"));
            helpProvider1.SetHelpNavigator(chkTopScratch, ((HelpNavigator)(resources.GetObject("chkTopScratch.HelpNavigator"))));
            helpProvider1.SetHelpString(chkTopScratch, resources.GetString("chkTopScratch.HelpString"));
            helpProvider1.SetShowHelp(chkTopScratch, ((bool)(resources.GetObject("chkTopScratch.ShowHelp"))));
            toolTip1.SetToolTip(chkTopScratch, resources.GetString("chkTopScratch.ToolTip"));
            // 
            // chkBotScratch
            // 
            resources.ApplyResources(chkBotScratch, "chkBotScratch");
            helpProvider1.SetHelpKeyword(chkBotScratch, resources.GetString("chkBotScratch.HelpKeyword"));
            helpProvider1.SetHelpNavigator(chkBotScratch, ((HelpNavigator)(resources.GetObject("chkBotScratch.HelpNavigator"))));
            helpProvider1.SetHelpString(chkBotScratch, resources.GetString("chkBotScratch.HelpString"));
            helpProvider1.SetShowHelp(chkBotScratch, ((bool)(resources.GetObject("chkBotScratch.ShowHelp"))));
            toolTip1.SetToolTip(chkBotScratch, resources.GetString("chkBotScratch.ToolTip"));
            // 
            // pictureBox3
            // 
            resources.ApplyResources(pictureBox3, "pictureBox3");
            helpProvider1.SetHelpKeyword(pictureBox3, resources.GetString("pictureBox3.HelpKeyword"));
            helpProvider1.SetHelpNavigator(pictureBox3, ((HelpNavigator)(resources.GetObject("pictureBox3.HelpNavigator"))));
            helpProvider1.SetHelpString(pictureBox3, resources.GetString("pictureBox3.HelpString"));
            helpProvider1.SetShowHelp(pictureBox3, ((bool)(resources.GetObject("pictureBox3.ShowHelp"))));
            toolTip1.SetToolTip(pictureBox3, resources.GetString("pictureBox3.ToolTip"));
            // 
            // lblVideo
            // 
            resources.ApplyResources(lblVideo, "lblVideo");
            helpProvider1.SetHelpKeyword(lblVideo, resources.GetString("lblVideo.HelpKeyword"));
            helpProvider1.SetHelpNavigator(lblVideo, ((HelpNavigator)(resources.GetObject("lblVideo.HelpNavigator"))));
            helpProvider1.SetHelpString(lblVideo, resources.GetString("lblVideo.HelpString"));
            helpProvider1.SetShowHelp(lblVideo, ((bool)(resources.GetObject("lblVideo.ShowHelp"))));
            toolTip1.SetToolTip(lblVideo, resources.GetString("lblVideo.ToolTip"));
            // 
            // cbVideo
            // 
            resources.ApplyResources(cbVideo, "cbVideo");
            helpProvider1.SetHelpKeyword(cbVideo, resources.GetString("cbVideo.HelpKeyword"));
            helpProvider1.SetHelpNavigator(cbVideo, ((HelpNavigator)(resources.GetObject("cbVideo.HelpNavigator"))));
            helpProvider1.SetHelpString(cbVideo, resources.GetString("cbVideo.HelpString"));
            helpProvider1.SetShowHelp(cbVideo, ((bool)(resources.GetObject("cbVideo.ShowHelp"))));
            toolTip1.SetToolTip(cbVideo, resources.GetString("cbVideo.ToolTip"));
            // 
            // teamMatchScoreControl
            // 
            resources.ApplyResources(teamMatchScoreControl, "teamMatchScoreControl");
            teamMatchScoreControl.AllowScoreEntry = true;
            helpProvider1.SetHelpKeyword(teamMatchScoreControl, resources.GetString("teamMatchScoreControl.HelpKeyword"));
            helpProvider1.SetHelpNavigator(teamMatchScoreControl, ((HelpNavigator)(resources.GetObject("teamMatchScoreControl.HelpNavigator"))));
            helpProvider1.SetHelpString(teamMatchScoreControl, resources.GetString("teamMatchScoreControl.HelpString"));
            teamMatchScoreControl.Name = "teamMatchScoreControl";
            helpProvider1.SetShowHelp(teamMatchScoreControl, ((bool)(resources.GetObject("teamMatchScoreControl.ShowHelp"))));
            toolTip1.SetToolTip(teamMatchScoreControl, resources.GetString("teamMatchScoreControl.ToolTip"));
            // 
            // pictureBox5
            // 
            resources.ApplyResources(pictureBox5, "pictureBox5");
            helpProvider1.SetHelpKeyword(pictureBox5, resources.GetString("pictureBox5.HelpKeyword"));
            helpProvider1.SetHelpNavigator(pictureBox5, ((HelpNavigator)(resources.GetObject("pictureBox5.HelpNavigator"))));
            helpProvider1.SetHelpString(pictureBox5, resources.GetString("pictureBox5.HelpString"));
            pictureBox5.Image = Graphics.Medical;
            pictureBox5.Name = "pictureBox5";
            helpProvider1.SetShowHelp(pictureBox5, ((bool)(resources.GetObject("pictureBox5.ShowHelp"))));
            pictureBox5.TabStop = false;
            toolTip1.SetToolTip(pictureBox5, resources.GetString("pictureBox5.ToolTip"));
            // 
            // pictureBox4
            // 
            resources.ApplyResources(pictureBox4, "pictureBox4");
            helpProvider1.SetHelpKeyword(pictureBox4, resources.GetString("pictureBox4.HelpKeyword"));
            helpProvider1.SetHelpNavigator(pictureBox4, ((HelpNavigator)(resources.GetObject("pictureBox4.HelpNavigator"))));
            helpProvider1.SetHelpString(pictureBox4, resources.GetString("pictureBox4.HelpString"));
            pictureBox4.Image = Graphics.BlackCard;
            pictureBox4.Name = "pictureBox4";
            helpProvider1.SetShowHelp(pictureBox4, ((bool)(resources.GetObject("pictureBox4.ShowHelp"))));
            pictureBox4.TabStop = false;
            toolTip1.SetToolTip(pictureBox4, resources.GetString("pictureBox4.ToolTip"));
            // 
            // cbReferee2
            // 
            resources.ApplyResources(cbReferee2, "cbReferee2");
            cbReferee2.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            cbReferee2.AutoCompleteSource = AutoCompleteSource.ListItems;
            cbReferee2.FormattingEnabled = true;
            helpProvider1.SetHelpKeyword(cbReferee2, resources.GetString("cbReferee2.HelpKeyword"));
            helpProvider1.SetHelpNavigator(cbReferee2, ((HelpNavigator)(resources.GetObject("cbReferee2.HelpNavigator"))));
            helpProvider1.SetHelpString(cbReferee2, resources.GetString("cbReferee2.HelpString"));
            cbReferee2.Name = "cbReferee2";
            helpProvider1.SetShowHelp(cbReferee2, ((bool)(resources.GetObject("cbReferee2.ShowHelp"))));
            toolTip1.SetToolTip(cbReferee2, resources.GetString("cbReferee2.ToolTip"));
            cbReferee2.SelectedIndexChanged += cbReferee_SelectedIndexChanged;
            cbReferee2.Format += cbReferee_Format;
            // 
            // cbReferee1
            // 
            resources.ApplyResources(cbReferee1, "cbReferee1");
            cbReferee1.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            cbReferee1.AutoCompleteSource = AutoCompleteSource.ListItems;
            cbReferee1.FormattingEnabled = true;
            helpProvider1.SetHelpKeyword(cbReferee1, resources.GetString("cbReferee1.HelpKeyword"));
            helpProvider1.SetHelpNavigator(cbReferee1, ((HelpNavigator)(resources.GetObject("cbReferee1.HelpNavigator"))));
            helpProvider1.SetHelpString(cbReferee1, resources.GetString("cbReferee1.HelpString"));
            cbReferee1.Name = "cbReferee1";
            helpProvider1.SetShowHelp(cbReferee1, ((bool)(resources.GetObject("cbReferee1.ShowHelp"))));
            toolTip1.SetToolTip(cbReferee1, resources.GetString("cbReferee1.ToolTip"));
            cbReferee1.SelectedIndexChanged += cbReferee_SelectedIndexChanged;
            cbReferee1.Format += cbReferee_Format;
            // 
            // cbReferee3
            // 
            resources.ApplyResources(cbReferee3, "cbReferee3");
            cbReferee3.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            cbReferee3.AutoCompleteSource = AutoCompleteSource.ListItems;
            cbReferee3.FormattingEnabled = true;
            helpProvider1.SetHelpKeyword(cbReferee3, resources.GetString("cbReferee3.HelpKeyword"));
            helpProvider1.SetHelpNavigator(cbReferee3, ((HelpNavigator)(resources.GetObject("cbReferee3.HelpNavigator"))));
            helpProvider1.SetHelpString(cbReferee3, resources.GetString("cbReferee3.HelpString"));
            cbReferee3.Name = "cbReferee3";
            helpProvider1.SetShowHelp(cbReferee3, ((bool)(resources.GetObject("cbReferee3.ShowHelp"))));
            toolTip1.SetToolTip(cbReferee3, resources.GetString("cbReferee3.ToolTip"));
            cbReferee3.SelectedIndexChanged += cbReferee_SelectedIndexChanged;
            cbReferee3.Format += cbReferee_Format;
            // 
            // pictureBox6
            // 
            resources.ApplyResources(pictureBox6, "pictureBox6");
            helpProvider1.SetHelpKeyword(pictureBox6, resources.GetString("pictureBox6.HelpKeyword"));
            helpProvider1.SetHelpNavigator(pictureBox6, ((HelpNavigator)(resources.GetObject("pictureBox6.HelpNavigator"))));
            helpProvider1.SetHelpString(pictureBox6, resources.GetString("pictureBox6.HelpString"));
            pictureBox6.Image = Graphics.Absent2;
            pictureBox6.Name = "pictureBox6";
            helpProvider1.SetShowHelp(pictureBox6, ((bool)(resources.GetObject("pictureBox6.ShowHelp"))));
            pictureBox6.TabStop = false;
            toolTip1.SetToolTip(pictureBox6, resources.GetString("pictureBox6.ToolTip"));
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            helpProvider1.SetHelpKeyword(label1, resources.GetString("label1.HelpKeyword"));
            helpProvider1.SetHelpNavigator(label1, ((HelpNavigator)(resources.GetObject("label1.HelpNavigator"))));
            helpProvider1.SetHelpString(label1, resources.GetString("label1.HelpString"));
            label1.Name = "label1";
            helpProvider1.SetShowHelp(label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
            toolTip1.SetToolTip(label1, resources.GetString("label1.ToolTip"));
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            helpProvider1.SetHelpKeyword(label2, resources.GetString("label2.HelpKeyword"));
            helpProvider1.SetHelpNavigator(label2, ((HelpNavigator)(resources.GetObject("label2.HelpNavigator"))));
            helpProvider1.SetHelpString(label2, resources.GetString("label2.HelpString"));
            label2.Name = "label2";
            helpProvider1.SetShowHelp(label2, ((bool)(resources.GetObject("label2.ShowHelp"))));
            toolTip1.SetToolTip(label2, resources.GetString("label2.ToolTip"));
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            helpProvider1.SetHelpKeyword(label3, resources.GetString("label3.HelpKeyword"));
            helpProvider1.SetHelpNavigator(label3, ((HelpNavigator)(resources.GetObject("label3.HelpNavigator"))));
            helpProvider1.SetHelpString(label3, resources.GetString("label3.HelpString"));
            label3.Name = "label3";
            helpProvider1.SetShowHelp(label3, ((bool)(resources.GetObject("label3.ShowHelp"))));
            toolTip1.SetToolTip(label3, resources.GetString("label3.ToolTip"));
            // 
            // label4
            // 
            resources.ApplyResources(label4, "label4");
            helpProvider1.SetHelpKeyword(label4, resources.GetString("label4.HelpKeyword"));
            helpProvider1.SetHelpNavigator(label4, ((HelpNavigator)(resources.GetObject("label4.HelpNavigator"))));
            helpProvider1.SetHelpString(label4, resources.GetString("label4.HelpString"));
            label4.Name = "label4";
            helpProvider1.SetShowHelp(label4, ((bool)(resources.GetObject("label4.ShowHelp"))));
            toolTip1.SetToolTip(label4, resources.GetString("label4.ToolTip"));
            // 
            // cbReferee4
            // 
            resources.ApplyResources(cbReferee4, "cbReferee4");
            cbReferee4.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            cbReferee4.AutoCompleteSource = AutoCompleteSource.ListItems;
            cbReferee4.FormattingEnabled = true;
            helpProvider1.SetHelpKeyword(cbReferee4, resources.GetString("cbReferee4.HelpKeyword"));
            helpProvider1.SetHelpNavigator(cbReferee4, ((HelpNavigator)(resources.GetObject("cbReferee4.HelpNavigator"))));
            helpProvider1.SetHelpString(cbReferee4, resources.GetString("cbReferee4.HelpString"));
            cbReferee4.Name = "cbReferee4";
            helpProvider1.SetShowHelp(cbReferee4, ((bool)(resources.GetObject("cbReferee4.ShowHelp"))));
            toolTip1.SetToolTip(cbReferee4, resources.GetString("cbReferee4.ToolTip"));
            cbReferee4.SelectedIndexChanged += cbReferee_SelectedIndexChanged;
            cbReferee4.Format += cbReferee_Format;
            // 
            // butPBlack
            // 
            resources.ApplyResources(butPBlack, "butPBlack");
            helpProvider1.SetHelpKeyword(butPBlack, resources.GetString("butPBlack.HelpKeyword"));
            helpProvider1.SetHelpNavigator(butPBlack, ((HelpNavigator)(resources.GetObject("butPBlack.HelpNavigator"))));
            helpProvider1.SetHelpString(butPBlack, resources.GetString("butPBlack.HelpString"));
            butPBlack.Image = Graphics.BlackCard;
            butPBlack.Name = "butPBlack";
            helpProvider1.SetShowHelp(butPBlack, ((bool)(resources.GetObject("butPBlack.ShowHelp"))));
            butPBlack.TabStop = false;
            toolTip1.SetToolTip(butPBlack, resources.GetString("butPBlack.ToolTip"));
            butPBlack.UseVisualStyleBackColor = true;
            butPBlack.Click += butPBlack_Click;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(butPBlack);
            Controls.Add(label4);
            Controls.Add(cbReferee4);
            Controls.Add(label3);
            Controls.Add(label2);
            Controls.Add(label1);
            Controls.Add(pictureBox6);
            Controls.Add(cbReferee3);
            Controls.Add(cbReferee1);
            Controls.Add(cbReferee2);
            Controls.Add(pictureBox4);
            Controls.Add(pictureBox5);
            Controls.Add(teamMatchScoreControl);
            helpProvider1.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            helpProvider1.SetHelpNavigator(this, ((HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            helpProvider1.SetHelpString(this, resources.GetString("$this.HelpString"));
            Name = "ElimScoreTeamMatchControl";
            helpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
            Controls.SetChildIndex(teamMatchScoreControl, 0);
            Controls.SetChildIndex(lblVideo, 0);
            Controls.SetChildIndex(cbVideo, 0);
            Controls.SetChildIndex(cbReferee, 0);
            Controls.SetChildIndex(lblName2, 0);
            Controls.SetChildIndex(pictureBox1, 0);
            Controls.SetChildIndex(chkTopWithdraw, 0);
            Controls.SetChildIndex(lblName1, 0);
            Controls.SetChildIndex(lblVs, 0);
            Controls.SetChildIndex(pictureBox2, 0);
            Controls.SetChildIndex(lblReferee, 0);
            Controls.SetChildIndex(chkTopExclude, 0);
            Controls.SetChildIndex(pictureBox5, 0);
            Controls.SetChildIndex(chkBotWithdraw, 0);
            Controls.SetChildIndex(chkBotExclude, 0);
            Controls.SetChildIndex(pictureBox4, 0);
            Controls.SetChildIndex(pictureBox3, 0);
            Controls.SetChildIndex(chkTopScratch, 0);
            Controls.SetChildIndex(cbReferee2, 0);
            Controls.SetChildIndex(cbReferee1, 0);
            Controls.SetChildIndex(cbReferee3, 0);
            Controls.SetChildIndex(chkBotScratch, 0);
            Controls.SetChildIndex(pictureBox6, 0);
            Controls.SetChildIndex(label1, 0);
            Controls.SetChildIndex(label2, 0);
            Controls.SetChildIndex(label3, 0);
            Controls.SetChildIndex(cbReferee4, 0);
            Controls.SetChildIndex(label4, 0);
            Controls.SetChildIndex(butPBlack, 0);
            ((ISupportInitialize)(pictureBox2)).EndInit();
            ((ISupportInitialize)(pictureBox1)).EndInit();
            ((ISupportInitialize)(pictureBox3)).EndInit();
            ((ISupportInitialize)(pictureBox5)).EndInit();
            ((ISupportInitialize)(pictureBox4)).EndInit();
            ((ISupportInitialize)(pictureBox6)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Embedded control that holds the per-fencer scores and cards and the two final scores
        /// read by this class.
        /// </summary>
        private TeamMatchScoreControl teamMatchScoreControl;
        private PictureBox pictureBox5;
        private PictureBox pictureBox4;
        /// <summary>
        /// Referee slot combo boxes; all four share the same Format and SelectedIndexChanged
        /// handlers, which tell them apart by sender.
        /// </summary>
        private ComboBox cbReferee2;
        private ComboBox cbReferee1;
        private ComboBox cbReferee3;
        /// <summary>
        /// Shown and hidden together with the scratch and no-show check boxes through
        /// ShowScratchNoShow.
        /// </summary>
        private PictureBox pictureBox6;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private ComboBox cbReferee4;
        /// <summary>
        /// Opens an information box built from three help strings; it changes nothing in the bout.
        /// </summary>
        private Button butPBlack;
        #endregion
    }
}
