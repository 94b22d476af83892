/*
 * Edits the result of an elimination team bout on top of the shared elimination-score base
 * control. Detailed scoring lives in an embedded SWTeamMatchScoreControl, and four combo boxes
 * pick the referees. The embedded control's right and left final totals decide which side wins,
 * and equal totals can be settled through a tie dialog; the resulting victory flags feed
 * GetScores. Referee choices go through a SWTeamMatchScorePresenter, which calls back into
 * UpdateReferees and GetNewReferees through ITeamMatchView. When FIE rules apply, any referee
 * change must be confirmed in an FIE change report before scores or other changes are saved.
 */
using ValneTix.Model.Core;
using ValneTix.Presenters;
using ValneTix.UI.Forms;
using ValneTix.UI.Properties;
using ValneTix.UI.Reports;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Team match editor for six weapon team matches
    /// </summary>
    internal class ElimScoreSWTeamMatchControl : ElimScoreControlBase, ITeamMatchView
    {
        /// <summary>
        /// Victory flag for the side whose total is FinalScoreRight, which GetScores sends first;
        /// SetScores loads it from the first top score.
        /// </summary>
        private bool m_bVictoryRight;
        /// <summary>
        /// Victory flag for the FinalScoreLeft side, which GetScores sends second; SetScores loads
        /// it from the first bottom score.
        /// </summary>
        private bool m_bVictoryLeft;
        /// <summary>
        /// True while the two totals are equal and no winner has been picked in the tie dialog;
        /// HasUnhandledTies returns it.
        /// </summary>
        private bool m_bUnhandledTie;
        /// <summary>
        /// Set while UpdateReferees refills the combo boxes, so the selection changes this causes
        /// are not passed back to the presenter.
        /// </summary>
        private bool m_bUpdatingRefs;
        /// <summary>
        /// Holds the selected referees and saves the team match data.
        /// </summary>
        private SWTeamMatchScorePresenter m_tmPres;

        private System.ComponentModel.IContainer components = null;
        private SWTeamMatchScoreControl teamMatchScoreControl;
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

        public ElimScoreSWTeamMatchControl(EditElimBoutScorePresenter pres, Button butNext)
            : base(pres, butNext)
        {
            // The presenter is created before InitializeComponent and receives this view and the
            // bout's team match.
            m_tmPres = new SWTeamMatchScorePresenter(this, pres.UnitOfWork, pres.CurBout.SixWeaponTeamMatch, null);

            InitializeComponent();
            FontFixer.FixFonts(this);

            // Points the base class's first score box at the embedded control's box, so focus goes
            // to the team match scores.
            m_firstScoreBox = teamMatchScoreControl.FirstScoreBox;
            teamMatchScoreControl.Initialize(pres.CurBout.SixWeaponTeamMatch, false);
            // Each change to a final total re-runs validation with ties ignored, so no dialog
            // appears while the user is typing.
            teamMatchScoreControl.OnFinalScoreChanged += OnFinalScoreChanged;
            // Runs last because it needs both the combo boxes created by InitializeComponent and
            // the presenter's current selections.
            UpdateReferees(m_tmPres.SelectedReferee1, m_tmPres.SelectedReferee2, m_tmPres.SelectedReferee3, m_tmPres.SelectedReferee4);
        }

        #region ElimScoreControlBase overloads

        /// <summary>
        /// Turning score entry on or off is passed straight to the embedded control.
        /// </summary>
        public override bool ScoreEntryEnabled
        {
            get { return teamMatchScoreControl.AllowScoreEntry; }
            set { teamMatchScoreControl.AllowScoreEntry = value; }
        }

        public override bool HasUnhandledTies
        {
            get { return m_bUnhandledTie; }
        }

        /// <summary>
        /// Withdrawal and black card state come from the check boxes the base control defines.
        /// </summary>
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

        /// <summary>
        /// On top of the base behaviour, this also shows or hides the extra picture box added by
        /// this control.
        /// </summary>
        public override bool ShowScratchNoShow
        {
            set 
            {
                base.ShowScratchNoShow = value;
                pictureBox6.Visible = value;
            }
        }

        /// <summary>
        /// Takes each winner flag from the first score in its list, so both lists need at least one
        /// element because First throws on an empty sequence. Loaded scores count as resolved, so
        /// the tie flag is cleared.
        /// </summary>
        public override void SetScores(IEnumerable<BoutScore> topScores, IEnumerable<BoutScore> botScores)
        {
            m_bVictoryRight = topScores.First().Victory;
            m_bVictoryLeft = botScores.First().Victory;
            m_bUnhandledTie = false;

            base.SetScores(topScores, botScores);
        }

        /// <summary>
        /// Resets both winners and the tie state before the base clears the display.
        /// </summary>
        public override void ClearScores()
        {
            m_bVictoryRight = false;
            m_bVictoryLeft = false;
            m_bUnhandledTie = false;

            base.ClearScores();
        }

        /// <summary>
        /// Returns null and saves nothing if the user declines the FIE referee report. Otherwise it
        /// builds two scores, the right total with m_bVictoryRight followed by the left total with
        /// m_bVictoryLeft. It then has the presenter save the fencers and individual scores read
        /// from the embedded control. Both totals are parsed as integers, so they must hold numbers
        /// at this point.
        /// </summary>
        public override IEnumerable<BoutScore> GetScores()
        {
            // Validate relevant FIE referee changes
            if (!ValidateRefChanges())
                return null;

            List<BoutScore> scores = new List<BoutScore>();
            scores.Add(new BoutScore(int.Parse(teamMatchScoreControl.FinalScoreRight), m_bVictoryRight));
            scores.Add(new BoutScore(int.Parse(teamMatchScoreControl.FinalScoreLeft), m_bVictoryLeft));

            EventFencer[] topEventFencers;
            EventFencer[] botEventFencers;
            int[] topIndividualScores;
            int[] botIndividualScores;
            teamMatchScoreControl.GetFencerAndScores(out topEventFencers, out botEventFencers, out topIndividualScores, out botIndividualScores);
            // Saving happens inside GetScores, so every call that gets past the referee check
            // writes the team match changes.
            m_tmPres.SaveChanges(topEventFencers, botEventFencers, topIndividualScores, botIndividualScores);

            return scores;
        }

        /// <summary>
        /// Runs the same referee check as GetScores but saves only non-score changes; false means
        /// the user declined the report.
        /// </summary>
        public override bool PersistNonScoreChanges()
        {
            // Validate relevant FIE referee changes
            if (!ValidateRefChanges())
                return false;

            EventFencer[] topEventFencers;
            EventFencer[] botEventFencers;
            int[] topIndividualScores;
            int[] botIndividualScores;
            teamMatchScoreControl.GetFencerAndScores(out topEventFencers, out botEventFencers, out topIndividualScores, out botIndividualScores);
            m_tmPres.SaveNonScoreChanges(topEventFencers, botEventFencers, topIndividualScores, botIndividualScores);

            return true;
        }

        /// <summary>
        /// Validates that if referees have been changed that the user knows this can have implications for FIE Rankings and that they are 
        /// ok with that happening
        /// </summary>
        private bool ValidateRefChanges()
        {
            // Without FIE rules, referee changes are accepted and no report is made.
            if (!m_pres.UseFIERules)
                return true;

            EliminationBout eb = m_pres.CurBout;
            FencingEvent e = eb.ParentRound.ParentEvent;

            // Now check the referees
            FIEChangeReport report = new FIEChangeReport(e);
            // Each logged change is labelled with the table's long name and the 1-based bout
            // number, BoutIndex + 1.
            string strEvent = TreeTableNameBuilder.BuildLongName(eb.ParentTable, true);
            // Each slot whose stored referee differs from the presenter's selection is logged;
            // only the fourth slot passes true as the third argument.
            if (eb.Referee1 != m_tmPres.SelectedReferee1)
                report.LogElimRefereeChange(eb.Referee1, m_tmPres.SelectedReferee1, false, strEvent, eb.BoutIndex + 1);
            if (eb.Referee2 != m_tmPres.SelectedReferee2)
                report.LogElimRefereeChange(eb.Referee2, m_tmPres.SelectedReferee2, false, strEvent, eb.BoutIndex + 1);
            if (eb.Referee3 != m_tmPres.SelectedReferee3)
                report.LogElimRefereeChange(eb.Referee3, m_tmPres.SelectedReferee3, false, strEvent, eb.BoutIndex + 1);
            if (eb.Referee4 != m_tmPres.SelectedReferee4)
                report.LogElimRefereeChange(eb.Referee4, m_tmPres.SelectedReferee4, true, strEvent, eb.BoutIndex + 1);

            // The report dialog appears only when at least one slot changed. The event records the
            // change type, the change list and the reason only after the user confirms.
            if (report.Changes.Any())
            {
                if (!UIUtil.ShowFIEChangeReportForm(report))
                    return false;
                e.AddFIEChange(report.ChangeType, report.Changes, report.Reason);
            }

            return true;
        }

        /// <summary>
        /// Passes true, so a tie found while typing only sets the tie flag and does not ask for a
        /// winner.
        /// </summary>
        private void OnFinalScoreChanged()
        {
            ValidateScores(true);
        }

        #endregion

        #region ITeamMatchView implementation

        /// <summary>
        /// Rebuilds all four lists from the round's referees, sorted by last name, with an empty
        /// entry first and the new-referee entry last, then selects the given referees. A null
        /// argument selects the empty entry at index 0. A referee whose ID is not among the round's
        /// referees gives a null view model, which is then assigned to SelectedItem.
        /// </summary>
        public void UpdateReferees(Referee selRef1, Referee selRef2, Referee selRef3, Referee selRef4)
        {
            m_bUpdatingRefs = true;
            Round r = m_tmPres.Round;

            // Sort the referees by name
            NameBuilder nb = new NameBuilder();
            List<RefereeViewModel> referees = new List<RefereeViewModel>();
            foreach (Referee rr in r.RoundRefs.OrderBy(rr => rr.Person.LastName).ToList())
            {
                // Each view model carries the event's weapon and the FIE and confederation rating
                // override preferences used when it is shown.
                referees.Add(new RefereeViewModel(rr, r.ParentEvent.Weapon, nb, UIPreferences.OverrideRefRatingsFIE,
                    UIPreferences.OverrideRefRatingsConfed));
            }

            // Clear all of them out
            cbReferee1.Items.Clear();
            cbReferee2.Items.Clear();
            cbReferee3.Items.Clear();
            cbReferee4.Items.Clear();

            // Make the top item the empty entry
            cbReferee1.Items.Add("");
            cbReferee2.Items.Add("");
            cbReferee3.Items.Add("");
            cbReferee4.Items.Add("");

            // Add them all
            foreach (RefereeViewModel rr in referees)
            {
                cbReferee1.Items.Add(rr);
                cbReferee2.Items.Add(rr);
                cbReferee3.Items.Add(rr);
                cbReferee4.Items.Add(rr);
            }
            // The new-referee entry must stay last, because cbReferee_SelectedIndexChanged treats
            // the last index as a request to add a referee.
            cbReferee1.Items.Add(Strings.General_NewReferee);
            cbReferee2.Items.Add(Strings.General_NewReferee);
            cbReferee3.Items.Add(Strings.General_NewReferee);
            cbReferee4.Items.Add(Strings.General_NewReferee);

            // Select the correct ones
            RefereeViewModel vm1 = (selRef1 == null ? null : referees.SingleOrDefault(rr => rr.ID == selRef1.ID));
            if (selRef1 == null)
                cbReferee1.SelectedIndex = 0;
            else
                cbReferee1.SelectedItem = vm1;
            RefereeViewModel vm2 = (selRef2 == null ? null : referees.SingleOrDefault(rr => rr.ID == selRef2.ID));
            if (selRef2 == null)
                cbReferee2.SelectedIndex = 0;
            else
                cbReferee2.SelectedItem = vm2;
            RefereeViewModel vm3 = (selRef3 == null ? null : referees.SingleOrDefault(rr => rr.ID == selRef3.ID));
            if (selRef3 == null)
                cbReferee3.SelectedIndex = 0;
            else
                cbReferee3.SelectedItem = vm3;
            RefereeViewModel vm4 = (selRef4 == null ? null : referees.SingleOrDefault(rr => rr.ID == selRef4.ID));
            if (selRef4 == null)
                cbReferee4.SelectedIndex = 0;
            else
                cbReferee4.SelectedItem = vm4;

            m_bUpdatingRefs = false;
        }

        /// <summary>
        /// Shows the add-referee dialog and returns null on Cancel, otherwise the people chosen;
        /// the form is disposed when the using block ends.
        /// </summary>
        public IEnumerable<Person> GetNewReferees(Model.Repository.IUnitOfWork uow, Tournament t)
        {
            using (AddRefereeForm f = new AddRefereeForm(uow, t))
            {
                if (f.ShowDialog() == DialogResult.Cancel)
                    return null;
                else
                    return f.RefereesToAdd;
            }
        }

        /// <summary>
        /// No message is needed because equal totals are settled in ValidateScores through
        /// BreakTieForm.
        /// </summary>
        public void ShowNoTiesAllowed()
        {
            // Ties are allowed in a 6 weapon team match
        }

        /// <summary>
        /// Only RefereeViewModel items are reformatted, so the empty and new-referee strings are
        /// shown as they are.
        /// </summary>
        private void cbReferee_Format(object sender, ListControlConvertEventArgs e)
        {
            RefereeViewModel rr = e.ListItem as RefereeViewModel;
            if (rr != null)
                e.Value = RefereeFormatter.Format(rr, false, false, m_pres.UseFIERules, true, false);
        }

        /// <summary>
        /// Turns the picked entry into a referee ID and passes it to the presenter method for the
        /// combo box that raised the event. The last entry asks the presenter for a new referee's
        /// ID and marks it as new. The empty entry, or any item that is not a view model, gives ID
        /// 0. Any sender other than the first three boxes is treated as the fourth.
        /// </summary>
        private void cbReferee_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_bUpdatingRefs) return;

            ComboBox cb = (sender as ComboBox);
            if (cb == null) return;

            long lRefID;
            bool bNewReferee = false;
            if (cb.SelectedIndex == cb.Items.Count - 1)
            {
                lRefID = m_tmPres.OnNewReferee();
                bNewReferee = true;
            }
            else
            {
                RefereeViewModel rvm = cb.SelectedItem as RefereeViewModel;
                lRefID = (rvm == null ? 0 : rvm.ID);
            }

            if (sender == cbReferee1)
                m_tmPres.OnChangeReferee1(lRefID, bNewReferee);
            else if (sender == cbReferee2)
                m_tmPres.OnChangeReferee2(lRefID, bNewReferee);
            else if (sender == cbReferee3)
                m_tmPres.OnChangeReferee3(lRefID, bNewReferee);
            else
                m_tmPres.OnChangeReferee4(lRefID, bNewReferee);
        }
        #endregion

        /// <summary>
        /// Runs the full check, which may show the tie dialog. It fails with a message and focus on
        /// the first score box when no winner results, for example when a total is blank, a total
        /// is above 45, or the tie dialog is cancelled.
        /// </summary>
        public override bool ValidateScores()
        {
            ValidateScores(false);
            if (!m_bVictoryRight && !m_bVictoryLeft)
            {
                MessageBox.Show(Strings.ElimScoreSingleControl_InvalidScore,
                                Strings.ElimScoreSingleControl_InvalidScoreTitle);
                teamMatchScoreControl.FirstScoreBox.Select();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Works out the winner again from the two final totals. Both flags start false, so a blank
        /// total or one above 45 leaves no winner and keeps the tie flag as it was. Example: right
        /// 45 and left 38 set m_bVictoryRight. Totals of 40 and 40 set the tie flag and, unless
        /// bIgnoreTies is true, open the tie dialog.
        /// </summary>
        private void ValidateScores(bool bIgnoreTies)
        {
            m_bVictoryRight = false;
            m_bVictoryLeft = false;

            string strRight = teamMatchScoreControl.FinalScoreRight;
            string strLeft = teamMatchScoreControl.FinalScoreLeft;
            if (strRight.Length > 0 && strLeft.Length > 0)
            {
                int nRight = int.Parse(strRight);
                int nLeft = int.Parse(strLeft);

                // 45 is the highest total accepted for either side.
                if (nRight > 45 || nLeft > 45)
                    return;
                if (nRight > nLeft)
                {
                    m_bVictoryRight = true;
                    m_bVictoryLeft = false;
                    m_bUnhandledTie = false;
                }
                else if (nRight < nLeft)
                {
                    m_bVictoryRight = false;
                    m_bVictoryLeft = true;
                    m_bUnhandledTie = false;
                }
                else
                {
                    m_bUnhandledTie = true;

                    if (!bIgnoreTies)
                    {
                        // The dialog gets both name labels and the tied score.
                        using (BreakTieForm f = new BreakTieForm(lblName1.Text, lblName2.Text, nRight))
                        {
                            DialogResult result = f.ShowDialog();
                            if (result != DialogResult.Cancel)
                            {
                                // Yes gives the win to the right side, and any other result except
                                // Cancel gives it to the left. Cancel leaves the tie open with no
                                // winner.
                                m_bVictoryRight = (result == DialogResult.Yes);
                                m_bVictoryLeft = (result == DialogResult.Yes ? false : true);
                                m_bUnhandledTie = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Disposes the designer's component container and then lets the base control dispose its
        /// own parts.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Applies resources, help and tool tips to both inherited and new controls. It hooks all
        /// four referee boxes to the shared Format and SelectedIndexChanged handlers and adds the
        /// new controls to the layout.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElimScoreSWTeamMatchControl));
            this.teamMatchScoreControl = new SWTeamMatchScoreControl();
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
            this.pictureBox5.Image = Properties.Graphics.Medical;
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
            this.pictureBox4.Image = Properties.Graphics.BlackCard;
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
            this.pictureBox6.Image = Properties.Graphics.Absent2;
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
            // ElimScoreSWTeamMatchControl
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
            this.Name = "ElimScoreSWTeamMatchControl";
            this.helpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Controls.SetChildIndex(this.lblName1, 0);
            this.Controls.SetChildIndex(this.lblName2, 0);
            this.Controls.SetChildIndex(this.teamMatchScoreControl, 0);
            this.Controls.SetChildIndex(this.pictureBox5, 0);
            this.Controls.SetChildIndex(this.pictureBox4, 0);
            this.Controls.SetChildIndex(this.cbReferee2, 0);
            this.Controls.SetChildIndex(this.cbReferee1, 0);
            this.Controls.SetChildIndex(this.cbReferee3, 0);
            this.Controls.SetChildIndex(this.pictureBox6, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.lblVs, 0);
            this.Controls.SetChildIndex(this.lblVideo, 0);
            this.Controls.SetChildIndex(this.cbVideo, 0);
            this.Controls.SetChildIndex(this.cbReferee, 0);
            this.Controls.SetChildIndex(this.pictureBox1, 0);
            this.Controls.SetChildIndex(this.chkTopWithdraw, 0);
            this.Controls.SetChildIndex(this.pictureBox2, 0);
            this.Controls.SetChildIndex(this.lblReferee, 0);
            this.Controls.SetChildIndex(this.chkTopExclude, 0);
            this.Controls.SetChildIndex(this.chkBotWithdraw, 0);
            this.Controls.SetChildIndex(this.chkBotExclude, 0);
            this.Controls.SetChildIndex(this.pictureBox3, 0);
            this.Controls.SetChildIndex(this.chkTopScratch, 0);
            this.Controls.SetChildIndex(this.chkBotScratch, 0);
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

        #endregion
    }
}
