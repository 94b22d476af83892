/*
 * Lets the user enter and save the result of an elimination bout fought as a mixed-gender team
 * match. It combines an embedded team match score grid, four referee combo boxes and the inherited
 * withdraw and black-card checkboxes. Final scores from the grid set the right (top) and left
 * (bottom) victory flags through ValidateScores. GetScores and PersistNonScoreChanges first run
 * the FIE referee-change check, then pass per-fencer lineups and scores to
 * MGTeamMatchScorePresenter. The presenter calls back through ITeamMatchView to rebuild the
 * referee lists, and a flag stops that rebuild from being echoed back as user changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ValneTix.Presenters;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.UI.Properties;
using ValneTix.UI.Reports;

namespace ValneTix.UI.Forms
{
    internal class ElimScoreMGTeamMatchControl : ElimScoreControlBase, ITeamMatchView
    {
        public ElimScoreMGTeamMatchControl(EditElimBoutScorePresenter pres, Button butNext)
            : base(pres, butNext)
        {
            // The presenter is created before the designer controls exist. It works on the bout's
            // mixed-gender team match and shares the parent presenter's unit of work.
            m_tmPres = new MGTeamMatchScorePresenter(this, pres.UnitOfWork, pres.CurBout.MixedGenderTeamMatch, null);

            InitializeComponent();

            FontFixer.FixFonts(this);

            m_firstScoreBox = teamMatchScoreControl.FirstScoreBox;

            teamMatchScoreControl.Initialize(pres.CurBout.MixedGenderTeamMatch, false);
            // Each final-score change reruns victory detection with ties ignored, so no tie-break
            // dialog interrupts typing.
            teamMatchScoreControl.OnFinalScoreChanged += OnFinalScoreChanged;

            // Filling the combos needs the designer controls, so this call must come after
            // InitializeComponent.
            UpdateReferees(m_tmPres.SelectedReferee1, m_tmPres.SelectedReferee2, m_tmPres.SelectedReferee3, m_tmPres.SelectedReferee4);
        }

        public override bool ScoreEntryEnabled
        {
            get { return teamMatchScoreControl.AllowScoreEntry; }
            set
            {
                teamMatchScoreControl.AllowScoreEntry = value;
            }
        }

        public override bool HasUnhandledTies
        {
            get { return m_bUnhandledTie; }
        }

        public override bool TopWithdrawn
        {
            get { return chkTopWithdraw.Checked; }
            set { chkTopWithdraw.Checked = value; }
        }

        public override bool BotWithdrawn
        {
            get { return chkBotWithdraw.Checked; }
            set { chkBotWithdraw.Checked = value; }
        }

        public override bool TopBlackCard
        {
            get { return chkTopExclude.Checked; }
            set { chkTopExclude.Checked = value; }
        }

        public override bool BotBlackCard
        {
            get { return chkBotExclude.Checked; }
            set { chkBotExclude.Checked = value; }
        }

        public override bool ShowScratchNoShow
        {
            set
            {
                base.ShowScratchNoShow = value;
                pictureBox6.Visible = value;
            }
        }

        public override void SetScores(IEnumerable<BoutScore> topScores, IEnumerable<BoutScore> botScores)
        {
            // Top scores map to the right flag and bottom scores to the left flag. First() throws
            // if either sequence is empty.
            m_bVictoryRight = topScores.First().Victory;
            m_bVictoryLeft = botScores.First().Victory;
            m_bUnhandledTie = false;

            base.SetScores(topScores, botScores);
        }

        public override void ClearScores()
        {
            m_bVictoryRight = false;
            m_bVictoryLeft = false;
            m_bUnhandledTie = false;

            base.ClearScores();
        }

        public override IEnumerable<BoutScore> GetScores()
        {
            // If the user declines the FIE change report, the method returns null and nothing is
            // saved.
            if (!ValidateRefChanges())
                return null;

            List<BoutScore> scores = new List<BoutScore>();

            // The right (top) score goes first and the left (bottom) score second, matching
            // SetScores. int.Parse throws if a final score box is empty or not numeric.
            scores.Add(new BoutScore(int.Parse(teamMatchScoreControl.FinalScoreRight), m_bVictoryRight));
            scores.Add(new BoutScore(int.Parse(teamMatchScoreControl.FinalScoreLeft), m_bVictoryLeft));

            EventFencer[] topFencers, botFencers;
            int[] topScore, botScore;
            teamMatchScoreControl.GetFencerAndScores(out topFencers, out botFencers, out topScore, out botScore);

            // The per-fencer lineups and scores are saved along with the bout totals.
            m_tmPres.SaveChanges(topFencers, botFencers, topScore, botScore);

            return scores;
        }

        public override bool PersistNonScoreChanges()
        {
            if (!ValidateRefChanges())
                return false;

            EventFencer[] topFencers, botFencers;
            int[] topScore, botScore;
            teamMatchScoreControl.GetFencerAndScores(out topFencers, out botFencers, out topScore, out botScore);

            // This reads the same grid data as GetScores but saves it through SaveNonScoreChanges
            // and returns no scores.
            m_tmPres.SaveNonScoreChanges(topFencers, botFencers, topScore, botScore);

            return true;
        }

        /// <summary>
        /// Compares each of the bout's stored referees with the presenter's current selection and
        /// logs every difference to a single report. If anything changed, the user must accept the
        /// report dialog before the change is recorded on the event. Returning false aborts the
        /// caller's save.
        /// </summary>
        private bool ValidateRefChanges()
        {
            // Only go through this if we're using FIE ref rules
            if (!m_pres.UseFIERules)
                return true;

            EliminationBout bout = m_pres.CurBout;
            FencingEvent fe = bout.ParentRound.ParentEvent;
            FIEChangeReport report = new FIEChangeReport(fe);
            string longName = TreeTableNameBuilder.BuildLongName(bout.ParentTable, true);

            if (bout.Referee1 != m_tmPres.SelectedReferee1)
            {
                // The bout number is logged one-based, so BoutIndex 0 is reported as bout 1.
                report.LogElimRefereeChange(bout.Referee1, m_tmPres.SelectedReferee1, false, longName, bout.BoutIndex + 1);
            }
            if (bout.Referee2 != m_tmPres.SelectedReferee2)
            {
                report.LogElimRefereeChange(bout.Referee2, m_tmPres.SelectedReferee2, false, longName, bout.BoutIndex + 1);
            }
            if (bout.Referee3 != m_tmPres.SelectedReferee3)
            {
                report.LogElimRefereeChange(bout.Referee3, m_tmPres.SelectedReferee3, false, longName, bout.BoutIndex + 1);
            }
            if (bout.Referee4 != m_tmPres.SelectedReferee4)
                report.LogElimRefereeChange(bout.Referee4, m_tmPres.SelectedReferee4, true, longName, bout.BoutIndex + 1);

            if (report.Changes.Any())
            {
                if (!UIUtil.ShowFIEChangeReportForm(report))
                    return false;

                // The change is recorded only after the dialog is accepted, so a cancelled dialog
                // leaves the event's change log untouched.
                fe.AddFIEChange(report.ChangeType, report.Changes, report.Reason);
            }

            return true;
        }

        private void OnFinalScoreChanged()
        {
            ValidateScores(true);
        }

        #region ITeamMatchView

        public void UpdateReferees(Referee selRef1, Referee selRef2, Referee selRef3, Referee selRef4)
        {
            // Clearing items and setting selections raises SelectedIndexChanged on all four
            // combos. This flag makes the handler return early, so a rebuild is not reported back
            // to the presenter as a user choice.
            m_bUpdatingRefs = true;

            Round r = m_tmPres.Round;

            NameBuilder nb = new NameBuilder();
            List<RefereeViewModel> refItems = new List<RefereeViewModel>();
            // Referees are sorted by last name, and all four combos share the same view model
            // instances.
            foreach (Referee referee in r.RoundRefs.OrderBy((rr) => rr.Person.LastName).ToList())
                refItems.Add(new RefereeViewModel(referee, r.ParentEvent.Weapon, nb, UIPreferences.OverrideRefRatingsFIE, UIPreferences.OverrideRefRatingsConfed));

            cbReferee1.Items.Clear();
            cbReferee2.Items.Clear();
            cbReferee3.Items.Clear();
            cbReferee4.Items.Clear();

            // Index 0 is a blank entry meaning no referee.
            cbReferee1.Items.Add("");
            cbReferee2.Items.Add("");
            cbReferee3.Items.Add("");
            cbReferee4.Items.Add("");

            foreach (RefereeViewModel item in refItems)
            {
                cbReferee1.Items.Add(item);
                cbReferee2.Items.Add(item);
                cbReferee3.Items.Add(item);
                cbReferee4.Items.Add(item);
            }
            // The New Referee string is always the last item, which the change handler detects by
            // index. For example, with three round referees the items are blank, r1, r2, r3, New,
            // so New sits at index 4.
            cbReferee1.Items.Add(Strings.General_NewReferee);
            cbReferee2.Items.Add(Strings.General_NewReferee);
            cbReferee3.Items.Add(Strings.General_NewReferee);
            cbReferee4.Items.Add(Strings.General_NewReferee);

            // The referee is matched by ID rather than by reference. A selected referee missing
            // from the round's list gives null, which leaves the combo with no selection.
            RefereeViewModel rVM1 = selRef1 == null ? null : refItems.SingleOrDefault((rr) => rr.ID == selRef1.ID);
            if (selRef1 == null)
                cbReferee1.SelectedIndex = 0;
            else
            {
                cbReferee1.SelectedItem = rVM1;
            }
            RefereeViewModel rVM2 = selRef2 == null ? null : refItems.SingleOrDefault((rr) => rr.ID == selRef2.ID);
            if (selRef2 == null)
                cbReferee2.SelectedIndex = 0;
            else
            {
                cbReferee2.SelectedItem = rVM2;
            }
            RefereeViewModel rVM3 = selRef3 == null ? null : refItems.SingleOrDefault((rr) => rr.ID == selRef3.ID);
            if (selRef3 == null)
                cbReferee3.SelectedIndex = 0;
            else
            {
                cbReferee3.SelectedItem = rVM3;
            }
            RefereeViewModel rVM4 = selRef4 == null ? null : refItems.SingleOrDefault((rr) => rr.ID == selRef4.ID);
            if (selRef4 == null)
                cbReferee4.SelectedIndex = 0;
            else
            {
                cbReferee4.SelectedItem = rVM4;
            }

            m_bUpdatingRefs = false;
        }

        public IEnumerable<Person> GetNewReferees(IUnitOfWork uow, Tournament t)
        {
            using (AddRefereeForm frm = new AddRefereeForm(uow, t))
            {
                // A cancelled dialog returns null instead of a list.
                if (frm.ShowDialog() == DialogResult.Cancel)
                    return null;

                return frm.RefereesToAdd;
            }
        }

        /// <summary>
        /// This does nothing; ties in this control are settled by the tie-break dialog in
        /// ValidateScores.
        /// </summary>
        public void ShowNoTiesAllowed()
        {
        }

        #endregion

        #region Ref Boxes

        private void cbReferee_Format(object sender, ListControlConvertEventArgs e)
        {
            RefereeViewModel rVM = e.ListItem as RefereeViewModel;
            // Only referee view models are reformatted, so the blank entry and the New Referee
            // string show as plain text.
            if (rVM != null)
                e.Value = RefereeFormatter.Format(rVM, false, false, m_pres.UseFIERules, true, false);
        }

        private void cbReferee_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_bUpdatingRefs)
                return;

            ComboBox cb = sender as ComboBox;
            if (cb == null)
                return;

            long iID;
            bool bMakeNew=false;
            // Choosing the last item asks the presenter to create a referee and uses the ID it
            // returns.
            if (cb.SelectedIndex == cb.Items.Count - 1) // New Referee selected
            {
                iID = m_tmPres.OnNewReferee();
                bMakeNew = true;
            }
            else
            {
                RefereeViewModel rVM = cb.SelectedItem as RefereeViewModel;
                // The blank entry is not a view model and yields ID 0.
                iID = rVM == null ? 0 : rVM.ID;
            }

            if (sender == cbReferee1)
            {
                m_tmPres.OnChangeReferee1(iID, bMakeNew);
            }
            else if (sender == cbReferee2)
            {
                m_tmPres.OnChangeReferee2(iID, bMakeNew);
            }
            else if (sender == cbReferee3)
            {
                m_tmPres.OnChangeReferee3(iID, bMakeNew);
            }
            else
            {
                m_tmPres.OnChangeReferee4(iID, bMakeNew);
            }
        }

        #endregion

        /// <summary>
        /// Runs the check with ties prompted, then fails unless exactly one side won. That covers
        /// an empty box, a score above 45, and a tie that was cancelled.
        /// </summary>
        public override bool ValidateScores()
        {
            ValidateScores(false);

            if (!m_bVictoryRight && !m_bVictoryLeft)
            {
                MessageBox.Show(Strings.ElimScoreSingleControl_InvalidScore, Strings.ElimScoreSingleControl_InvalidScoreTitle);
                teamMatchScoreControl.FirstScoreBox.Select();
                return false;
            }
            return true;
        }

        void ValidateScores(bool bIgnoreTies)
        {
            // Both flags are reset first, so any early return leaves no winner. m_bUnhandledTie
            // keeps its previous value on those paths.
            m_bVictoryRight = false;
            m_bVictoryLeft = false;

            string sR = teamMatchScoreControl.FinalScoreRight;
            string sL = teamMatchScoreControl.FinalScoreLeft;

            // Only handle the scores if they're both set.  This means that while the
            // user is still entering the first score, we won't change the victory status
            if (sR.Length > 0 && sL.Length > 0)
            {
                int iR = int.Parse(sR);
                int iL = int.Parse(sL);

                // For example, 46–40 sets no winner and returns with both flags false.
                if (iR > 45 || iL > 45)
                    return;

                // For example, 45–38 gives the win to the right side and clears any pending tie.
                if (iR > iL)
                {
                    m_bVictoryRight = true;
                    m_bVictoryLeft = false;
                    m_bUnhandledTie = false;
                }
                else if (iR < iL)
                {
                    m_bVictoryRight = false;
                    m_bVictoryLeft = true;
                    m_bUnhandledTie = false;
                }
                else
                {
                    // An equal score such as 30–30 marks a tie. With bIgnoreTies true it stays
                    // unresolved until the next full validation.
                    m_bUnhandledTie = true;

                    if (!bIgnoreTies)
                    {
                        using (BreakTieForm dlg = new BreakTieForm(lblName1.Text, lblName2.Text, iR))
                        {
                            DialogResult dr = dlg.ShowDialog();
                            if (dr != DialogResult.Cancel)
                            {
                                // Yes awards the right side and any other non-cancel result awards
                                // the left side. Cancel leaves both flags false and the tie still
                                // marked.
                                bool isRight = dr == DialogResult.Yes;
                                m_bVictoryRight = isRight;
                                m_bVictoryLeft = !isRight;
                                m_bUnhandledTie = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies localized resources, help and tooltips to the inherited and added controls. It
        /// also wires all four referee combos to the shared format and selection handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElimScoreMGTeamMatchControl));
            this.teamMatchScoreControl = new ValneTix.UI.Forms.MGTeamMatchScoreControl();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.cbReferee2 = new System.Windows.Forms.ComboBox();
            this.cbReferee1 = new System.Windows.Forms.ComboBox();
            this.cbReferee3 = new System.Windows.Forms.ComboBox();
            this.pictureBox6 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.cbReferee4 = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).BeginInit();
            this.SuspendLayout();
            // 
            // lblReferee
            // 
            resources.ApplyResources(this.lblReferee, "lblReferee");
            this.helpProvider1.SetHelpKeyword(this.lblReferee, resources.GetString("lblReferee.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.lblReferee, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lblReferee.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.lblReferee, resources.GetString("lblReferee.HelpString"));
            this.helpProvider1.SetShowHelp(this.lblReferee, ((bool)(resources.GetObject("lblReferee.ShowHelp"))));
            this.toolTip1.SetToolTip(this.lblReferee, resources.GetString("lblReferee.ToolTip"));
            // 
            // cbReferee
            // 
            resources.ApplyResources(this.cbReferee, "cbReferee");
            this.helpProvider1.SetHelpKeyword(this.cbReferee, resources.GetString("cbReferee.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.cbReferee, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("cbReferee.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.cbReferee, resources.GetString("cbReferee.HelpString"));
            this.helpProvider1.SetShowHelp(this.cbReferee, ((bool)(resources.GetObject("cbReferee.ShowHelp"))));
            this.toolTip1.SetToolTip(this.cbReferee, resources.GetString("cbReferee.ToolTip"));
            // 
            // lblVs
            // 
            resources.ApplyResources(this.lblVs, "lblVs");
            this.helpProvider1.SetHelpKeyword(this.lblVs, resources.GetString("lblVs.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.lblVs, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lblVs.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.lblVs, resources.GetString("lblVs.HelpString"));
            this.helpProvider1.SetShowHelp(this.lblVs, ((bool)(resources.GetObject("lblVs.ShowHelp"))));
            this.toolTip1.SetToolTip(this.lblVs, resources.GetString("lblVs.ToolTip"));
            // 
            // lblName2
            // 
            resources.ApplyResources(this.lblName2, "lblName2");
            this.helpProvider1.SetHelpKeyword(this.lblName2, resources.GetString("lblName2.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.lblName2, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lblName2.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.lblName2, resources.GetString("lblName2.HelpString"));
            this.helpProvider1.SetShowHelp(this.lblName2, ((bool)(resources.GetObject("lblName2.ShowHelp"))));
            this.toolTip1.SetToolTip(this.lblName2, resources.GetString("lblName2.ToolTip"));
            // 
            // lblName1
            // 
            resources.ApplyResources(this.lblName1, "lblName1");
            this.helpProvider1.SetHelpKeyword(this.lblName1, resources.GetString("lblName1.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.lblName1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lblName1.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.lblName1, resources.GetString("lblName1.HelpString"));
            this.helpProvider1.SetShowHelp(this.lblName1, ((bool)(resources.GetObject("lblName1.ShowHelp"))));
            this.toolTip1.SetToolTip(this.lblName1, resources.GetString("lblName1.ToolTip"));
            // 
            // chkTopWithdraw
            // 
            resources.ApplyResources(this.chkTopWithdraw, "chkTopWithdraw");
            this.helpProvider1.SetHelpKeyword(this.chkTopWithdraw, resources.GetString("chkTopWithdraw.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.chkTopWithdraw, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkTopWithdraw.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkTopWithdraw, resources.GetString("chkTopWithdraw.HelpString"));
            this.helpProvider1.SetShowHelp(this.chkTopWithdraw, ((bool)(resources.GetObject("chkTopWithdraw.ShowHelp"))));
            this.toolTip1.SetToolTip(this.chkTopWithdraw, resources.GetString("chkTopWithdraw.ToolTip"));
            // 
            // chkTopExclude
            // 
            resources.ApplyResources(this.chkTopExclude, "chkTopExclude");
            this.helpProvider1.SetHelpKeyword(this.chkTopExclude, resources.GetString("chkTopExclude.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.chkTopExclude, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkTopExclude.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkTopExclude, resources.GetString("chkTopExclude.HelpString"));
            this.helpProvider1.SetShowHelp(this.chkTopExclude, ((bool)(resources.GetObject("chkTopExclude.ShowHelp"))));
            this.toolTip1.SetToolTip(this.chkTopExclude, resources.GetString("chkTopExclude.ToolTip"));
            // 
            // chkBotExclude
            // 
            resources.ApplyResources(this.chkBotExclude, "chkBotExclude");
            this.helpProvider1.SetHelpKeyword(this.chkBotExclude, resources.GetString("chkBotExclude.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.chkBotExclude, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkBotExclude.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkBotExclude, resources.GetString("chkBotExclude.HelpString"));
            this.helpProvider1.SetShowHelp(this.chkBotExclude, ((bool)(resources.GetObject("chkBotExclude.ShowHelp"))));
            this.toolTip1.SetToolTip(this.chkBotExclude, resources.GetString("chkBotExclude.ToolTip"));
            // 
            // chkBotWithdraw
            // 
            resources.ApplyResources(this.chkBotWithdraw, "chkBotWithdraw");
            this.helpProvider1.SetHelpKeyword(this.chkBotWithdraw, resources.GetString("chkBotWithdraw.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.chkBotWithdraw, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkBotWithdraw.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkBotWithdraw, resources.GetString("chkBotWithdraw.HelpString"));
            this.helpProvider1.SetShowHelp(this.chkBotWithdraw, ((bool)(resources.GetObject("chkBotWithdraw.ShowHelp"))));
            this.toolTip1.SetToolTip(this.chkBotWithdraw, resources.GetString("chkBotWithdraw.ToolTip"));
            // 
            // pictureBox2
            // 
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.helpProvider1.SetHelpKeyword(this.pictureBox2, resources.GetString("pictureBox2.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.pictureBox2, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("pictureBox2.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.pictureBox2, resources.GetString("pictureBox2.HelpString"));
            this.helpProvider1.SetShowHelp(this.pictureBox2, ((bool)(resources.GetObject("pictureBox2.ShowHelp"))));
            this.toolTip1.SetToolTip(this.pictureBox2, resources.GetString("pictureBox2.ToolTip"));
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.helpProvider1.SetHelpKeyword(this.pictureBox1, resources.GetString("pictureBox1.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.pictureBox1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("pictureBox1.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.pictureBox1, resources.GetString("pictureBox1.HelpString"));
            this.helpProvider1.SetShowHelp(this.pictureBox1, ((bool)(resources.GetObject("pictureBox1.ShowHelp"))));
            this.toolTip1.SetToolTip(this.pictureBox1, resources.GetString("pictureBox1.ToolTip"));
            // 
            // helpProvider1
            // 
            resources.ApplyResources(this.helpProvider1, "helpProvider1");
            // 
            // chkTopScratch
            // 
            resources.ApplyResources(this.chkTopScratch, "chkTopScratch");
            this.helpProvider1.SetHelpKeyword(this.chkTopScratch, resources.GetString("chkTopScratch.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.chkTopScratch, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkTopScratch.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkTopScratch, resources.GetString("chkTopScratch.HelpString"));
            this.helpProvider1.SetShowHelp(this.chkTopScratch, ((bool)(resources.GetObject("chkTopScratch.ShowHelp"))));
            this.toolTip1.SetToolTip(this.chkTopScratch, resources.GetString("chkTopScratch.ToolTip"));
            // 
            // chkBotScratch
            // 
            resources.ApplyResources(this.chkBotScratch, "chkBotScratch");
            this.helpProvider1.SetHelpKeyword(this.chkBotScratch, resources.GetString("chkBotScratch.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.chkBotScratch, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkBotScratch.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.chkBotScratch, resources.GetString("chkBotScratch.HelpString"));
            this.helpProvider1.SetShowHelp(this.chkBotScratch, ((bool)(resources.GetObject("chkBotScratch.ShowHelp"))));
            this.toolTip1.SetToolTip(this.chkBotScratch, resources.GetString("chkBotScratch.ToolTip"));
            // 
            // pictureBox3
            // 
            resources.ApplyResources(this.pictureBox3, "pictureBox3");
            this.helpProvider1.SetHelpKeyword(this.pictureBox3, resources.GetString("pictureBox3.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.pictureBox3, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("pictureBox3.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.pictureBox3, resources.GetString("pictureBox3.HelpString"));
            this.helpProvider1.SetShowHelp(this.pictureBox3, ((bool)(resources.GetObject("pictureBox3.ShowHelp"))));
            this.toolTip1.SetToolTip(this.pictureBox3, resources.GetString("pictureBox3.ToolTip"));
            // 
            // lblVideo
            // 
            resources.ApplyResources(this.lblVideo, "lblVideo");
            this.helpProvider1.SetHelpKeyword(this.lblVideo, resources.GetString("lblVideo.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.lblVideo, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lblVideo.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.lblVideo, resources.GetString("lblVideo.HelpString"));
            this.helpProvider1.SetShowHelp(this.lblVideo, ((bool)(resources.GetObject("lblVideo.ShowHelp"))));
            this.toolTip1.SetToolTip(this.lblVideo, resources.GetString("lblVideo.ToolTip"));
            // 
            // cbVideo
            // 
            resources.ApplyResources(this.cbVideo, "cbVideo");
            this.helpProvider1.SetHelpKeyword(this.cbVideo, resources.GetString("cbVideo.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.cbVideo, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("cbVideo.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.cbVideo, resources.GetString("cbVideo.HelpString"));
            this.helpProvider1.SetShowHelp(this.cbVideo, ((bool)(resources.GetObject("cbVideo.ShowHelp"))));
            this.toolTip1.SetToolTip(this.cbVideo, resources.GetString("cbVideo.ToolTip"));
            // 
            // teamMatchScoreControl
            // 
            resources.ApplyResources(this.teamMatchScoreControl, "teamMatchScoreControl");
            this.teamMatchScoreControl.AllowScoreEntry = true;
            this.helpProvider1.SetHelpKeyword(this.teamMatchScoreControl, resources.GetString("teamMatchScoreControl.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.teamMatchScoreControl, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("teamMatchScoreControl.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.teamMatchScoreControl, resources.GetString("teamMatchScoreControl.HelpString"));
            this.teamMatchScoreControl.Name = "teamMatchScoreControl";
            this.helpProvider1.SetShowHelp(this.teamMatchScoreControl, ((bool)(resources.GetObject("teamMatchScoreControl.ShowHelp"))));
            this.toolTip1.SetToolTip(this.teamMatchScoreControl, resources.GetString("teamMatchScoreControl.ToolTip"));
            // 
            // pictureBox5
            // 
            resources.ApplyResources(this.pictureBox5, "pictureBox5");
            this.helpProvider1.SetHelpKeyword(this.pictureBox5, resources.GetString("pictureBox5.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.pictureBox5, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("pictureBox5.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.pictureBox5, resources.GetString("pictureBox5.HelpString"));
            this.pictureBox5.Image = global::ValneTix.UI.Properties.Graphics.Medical;
            this.pictureBox5.Name = "pictureBox5";
            this.helpProvider1.SetShowHelp(this.pictureBox5, ((bool)(resources.GetObject("pictureBox5.ShowHelp"))));
            this.pictureBox5.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox5, resources.GetString("pictureBox5.ToolTip"));
            // 
            // pictureBox4
            // 
            resources.ApplyResources(this.pictureBox4, "pictureBox4");
            this.helpProvider1.SetHelpKeyword(this.pictureBox4, resources.GetString("pictureBox4.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.pictureBox4, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("pictureBox4.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.pictureBox4, resources.GetString("pictureBox4.HelpString"));
            this.pictureBox4.Image = global::ValneTix.UI.Properties.Graphics.BlackCard;
            this.pictureBox4.Name = "pictureBox4";
            this.helpProvider1.SetShowHelp(this.pictureBox4, ((bool)(resources.GetObject("pictureBox4.ShowHelp"))));
            this.pictureBox4.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox4, resources.GetString("pictureBox4.ToolTip"));
            // 
            // cbReferee2
            // 
            resources.ApplyResources(this.cbReferee2, "cbReferee2");
            this.cbReferee2.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbReferee2.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbReferee2.FormattingEnabled = true;
            this.helpProvider1.SetHelpKeyword(this.cbReferee2, resources.GetString("cbReferee2.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.cbReferee2, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("cbReferee2.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.cbReferee2, resources.GetString("cbReferee2.HelpString"));
            this.cbReferee2.Name = "cbReferee2";
            this.helpProvider1.SetShowHelp(this.cbReferee2, ((bool)(resources.GetObject("cbReferee2.ShowHelp"))));
            this.toolTip1.SetToolTip(this.cbReferee2, resources.GetString("cbReferee2.ToolTip"));
            this.cbReferee2.SelectedIndexChanged += new System.EventHandler(this.cbReferee_SelectedIndexChanged);
            this.cbReferee2.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbReferee_Format);
            // 
            // cbReferee1
            // 
            resources.ApplyResources(this.cbReferee1, "cbReferee1");
            this.cbReferee1.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbReferee1.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbReferee1.FormattingEnabled = true;
            this.helpProvider1.SetHelpKeyword(this.cbReferee1, resources.GetString("cbReferee1.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.cbReferee1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("cbReferee1.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.cbReferee1, resources.GetString("cbReferee1.HelpString"));
            this.cbReferee1.Name = "cbReferee1";
            this.helpProvider1.SetShowHelp(this.cbReferee1, ((bool)(resources.GetObject("cbReferee1.ShowHelp"))));
            this.toolTip1.SetToolTip(this.cbReferee1, resources.GetString("cbReferee1.ToolTip"));
            this.cbReferee1.SelectedIndexChanged += new System.EventHandler(this.cbReferee_SelectedIndexChanged);
            this.cbReferee1.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbReferee_Format);
            // 
            // cbReferee3
            // 
            resources.ApplyResources(this.cbReferee3, "cbReferee3");
            this.cbReferee3.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbReferee3.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbReferee3.FormattingEnabled = true;
            this.helpProvider1.SetHelpKeyword(this.cbReferee3, resources.GetString("cbReferee3.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.cbReferee3, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("cbReferee3.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.cbReferee3, resources.GetString("cbReferee3.HelpString"));
            this.cbReferee3.Name = "cbReferee3";
            this.helpProvider1.SetShowHelp(this.cbReferee3, ((bool)(resources.GetObject("cbReferee3.ShowHelp"))));
            this.toolTip1.SetToolTip(this.cbReferee3, resources.GetString("cbReferee3.ToolTip"));
            this.cbReferee3.SelectedIndexChanged += new System.EventHandler(this.cbReferee_SelectedIndexChanged);
            this.cbReferee3.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbReferee_Format);
            // 
            // pictureBox6
            // 
            resources.ApplyResources(this.pictureBox6, "pictureBox6");
            this.helpProvider1.SetHelpKeyword(this.pictureBox6, resources.GetString("pictureBox6.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.pictureBox6, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("pictureBox6.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.pictureBox6, resources.GetString("pictureBox6.HelpString"));
            this.pictureBox6.Image = global::ValneTix.UI.Properties.Graphics.Absent2;
            this.pictureBox6.Name = "pictureBox6";
            this.helpProvider1.SetShowHelp(this.pictureBox6, ((bool)(resources.GetObject("pictureBox6.ShowHelp"))));
            this.pictureBox6.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox6, resources.GetString("pictureBox6.ToolTip"));
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.helpProvider1.SetHelpKeyword(this.label1, resources.GetString("label1.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.label1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("label1.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.label1, resources.GetString("label1.HelpString"));
            this.label1.Name = "label1";
            this.helpProvider1.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
            this.toolTip1.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.helpProvider1.SetHelpKeyword(this.label2, resources.GetString("label2.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.label2, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("label2.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.label2, resources.GetString("label2.HelpString"));
            this.label2.Name = "label2";
            this.helpProvider1.SetShowHelp(this.label2, ((bool)(resources.GetObject("label2.ShowHelp"))));
            this.toolTip1.SetToolTip(this.label2, resources.GetString("label2.ToolTip"));
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.helpProvider1.SetHelpKeyword(this.label3, resources.GetString("label3.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.label3, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("label3.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.label3, resources.GetString("label3.HelpString"));
            this.label3.Name = "label3";
            this.helpProvider1.SetShowHelp(this.label3, ((bool)(resources.GetObject("label3.ShowHelp"))));
            this.toolTip1.SetToolTip(this.label3, resources.GetString("label3.ToolTip"));
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.helpProvider1.SetHelpKeyword(this.label4, resources.GetString("label4.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.label4, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("label4.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.label4, resources.GetString("label4.HelpString"));
            this.label4.Name = "label4";
            this.helpProvider1.SetShowHelp(this.label4, ((bool)(resources.GetObject("label4.ShowHelp"))));
            this.toolTip1.SetToolTip(this.label4, resources.GetString("label4.ToolTip"));
            // 
            // cbReferee4
            // 
            resources.ApplyResources(this.cbReferee4, "cbReferee4");
            this.cbReferee4.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbReferee4.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbReferee4.FormattingEnabled = true;
            this.helpProvider1.SetHelpKeyword(this.cbReferee4, resources.GetString("cbReferee4.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this.cbReferee4, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("cbReferee4.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this.cbReferee4, resources.GetString("cbReferee4.HelpString"));
            this.cbReferee4.Name = "cbReferee4";
            this.helpProvider1.SetShowHelp(this.cbReferee4, ((bool)(resources.GetObject("cbReferee4.ShowHelp"))));
            this.toolTip1.SetToolTip(this.cbReferee4, resources.GetString("cbReferee4.ToolTip"));
            this.cbReferee4.SelectedIndexChanged += new System.EventHandler(this.cbReferee_SelectedIndexChanged);
            this.cbReferee4.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbReferee_Format);
            // 
            // ElimScoreMGTeamMatchControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cbReferee4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox6);
            this.Controls.Add(this.cbReferee3);
            this.Controls.Add(this.cbReferee1);
            this.Controls.Add(this.cbReferee2);
            this.Controls.Add(this.pictureBox4);
            this.Controls.Add(this.pictureBox5);
            this.Controls.Add(this.teamMatchScoreControl);
            this.helpProvider1.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.helpProvider1.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.helpProvider1.SetHelpString(this, resources.GetString("$this.HelpString"));
            this.Name = "ElimScoreMGTeamMatchControl";
            this.helpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Controls.SetChildIndex(this.teamMatchScoreControl, 0);
            this.Controls.SetChildIndex(this.lblVideo, 0);
            this.Controls.SetChildIndex(this.cbVideo, 0);
            this.Controls.SetChildIndex(this.cbReferee, 0);
            this.Controls.SetChildIndex(this.lblName2, 0);
            this.Controls.SetChildIndex(this.pictureBox1, 0);
            this.Controls.SetChildIndex(this.chkTopWithdraw, 0);
            this.Controls.SetChildIndex(this.lblName1, 0);
            this.Controls.SetChildIndex(this.lblVs, 0);
            this.Controls.SetChildIndex(this.pictureBox2, 0);
            this.Controls.SetChildIndex(this.lblReferee, 0);
            this.Controls.SetChildIndex(this.chkTopExclude, 0);
            this.Controls.SetChildIndex(this.pictureBox5, 0);
            this.Controls.SetChildIndex(this.chkBotWithdraw, 0);
            this.Controls.SetChildIndex(this.chkBotExclude, 0);
            this.Controls.SetChildIndex(this.pictureBox4, 0);
            this.Controls.SetChildIndex(this.pictureBox3, 0);
            this.Controls.SetChildIndex(this.chkTopScratch, 0);
            this.Controls.SetChildIndex(this.cbReferee2, 0);
            this.Controls.SetChildIndex(this.cbReferee1, 0);
            this.Controls.SetChildIndex(this.cbReferee3, 0);
            this.Controls.SetChildIndex(this.chkBotScratch, 0);
            this.Controls.SetChildIndex(this.pictureBox6, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.cbReferee4, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Right corresponds to the top scores and Left to the bottom scores. The tie flag is set
        /// when the final scores are equal and no side has been chosen.
        /// </summary>
        bool m_bVictoryRight, m_bVictoryLeft, m_bUnhandledTie;
        /// <summary>
        /// This guard is true only while UpdateReferees repopulates the combos.
        /// </summary>
        bool m_bUpdatingRefs;
        MGTeamMatchScorePresenter m_tmPres;

        private System.ComponentModel.IContainer components;
        private MGTeamMatchScoreControl teamMatchScoreControl;
        private System.Windows.Forms.PictureBox pictureBox5;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.ComboBox cbReferee2;
        private System.Windows.Forms.ComboBox cbReferee1;
        private System.Windows.Forms.ComboBox cbReferee3;
        private System.Windows.Forms.PictureBox pictureBox6;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cbReferee4;
    }
}
