/*
 * Provides score entry for one elimination bout that is a para relay team match, on top of
 * ElimScoreControlBase. A child ParaRelayTeamMatchScoreControl holds the per-bout scores and
 * reports each change of the final scores. A ParaRelayTeamMatchScorePresenter keeps four referee
 * selections and saves fencer and bout data. The final scores are compared to set the victory
 * flags, and a tie can be settled through a BreakTieForm. Before scores or non-score data are
 * saved, referee changes are logged and must be confirmed when the base presenter uses FIE rules.
 * UpdateReferees refills the four referee combo boxes, and a flag stops those refills from
 * reaching the change handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.Presenters;
using ValneTix.UI.Properties;
using ValneTix.UI.Reports;

namespace ValneTix.UI.Forms
{
    internal class ElimScoreParaRelayTeamMatchControl : ElimScoreControlBase, ITeamMatchView
    {
        #region Members

        /// <summary>
        /// Victory flag for the right final score, which is the top side. It is paired with the
        /// first BoutScore in GetScores, set by SetScores, cleared by ClearScores and recomputed by
        /// ValidateScores(bool).
        /// </summary>
        private bool m_bVictoryRight = false;
        private bool m_bVictoryLeft = false;
        /// <summary>
        /// True once ValidateScores finds equal final scores that no BreakTieForm choice has
        /// resolved. It is exposed through HasUnhandledTies.
        /// </summary>
        private bool m_bUnhandledTie = false;
        /// <summary>
        /// Set while UpdateReferees rebuilds the combo boxes, so cbReferee_SelectedIndexChanged
        /// ignores the selection events raised by the rebuild.
        /// </summary>
        private bool m_bUpdatingRefs = false;
        /// <summary>
        /// Team match presenter with this control as its view. It holds the selected referees and
        /// the round, and saves fencer and bout data.
        /// </summary>
        private ParaRelayTeamMatchScorePresenter m_tmPres = null;

        #endregion

        #region Child Controls

        private ParaRelayTeamMatchScoreControl teamMatchScoreControl;
        private PictureBox pictureBox5;
        private PictureBox pictureBox4;
        private ComboBox cbReferee2;
        private ComboBox cbReferee1;
        private ComboBox cbReferee3;
        private PictureBox pictureBox6;
        private IContainer components;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private ComboBox cbReferee4;
        private Button butPBlack;

        #endregion

        #region Construction

        public ElimScoreParaRelayTeamMatchControl(EditElimBoutScorePresenter pres, Button butNext)
            : base(pres, butNext)
        {
            // The presenter is built before InitializeComponent, so the referee combo boxes do not
            // exist yet. They are filled by the UpdateReferees call at the end of the constructor.
            m_tmPres = new ParaRelayTeamMatchScorePresenter(this, m_pres.UnitOfWork, m_pres.CurBout.ParaRelayTeamMatch, null);

            InitializeComponent();
            FontFixer.FixFonts(this);

            // Binds the child control to the bout's relay match, passing false as the second
            // argument. Then every final score edit reruns ValidateScores(true), which updates the
            // winner without opening the tie dialog.
            teamMatchScoreControl.Initialize(pres.CurBout.ParaRelayTeamMatch, false);
            teamMatchScoreControl.OnFinalScoreChanged += new ParaRelayTeamMatchScoreControl.FinalScoreChangedFunc(OnFinalScoreChanged);

            // The base class field is pointed at the child control's first score box.
            m_firstScoreBox = teamMatchScoreControl.FirstScoreBox;

            // Fills the four referee boxes from the presenter's current selections.
            UpdateReferees(m_tmPres.SelectedReferee1, m_tmPres.SelectedReferee2, m_tmPres.SelectedReferee3, m_tmPres.SelectedReferee4);
        }
        #endregion

        #region IScoreView interface

        /// <summary>
        /// Score entry enablement is held by the child team match control, not by this control.
        /// </summary>
        public override bool ScoreEntryEnabled
        {
            get
            {
                return teamMatchScoreControl.AllowScoreEntry;
            }
            set
            {
                teamMatchScoreControl.AllowScoreEntry = value;
            }
        }

        public override bool HasUnhandledTies
        {
            get { return m_bUnhandledTie; }
        }

        /// <summary>
        /// Withdrawal and black card state live in base-class check boxes; these properties only
        /// map them to the top and bottom sides.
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

        public override bool ShowScratchNoShow
        {
            set
            {
                // pictureBox6, which shows the Absent2 image, follows the same visibility as the
                // base scratch/no-show controls.
                base.ShowScratchNoShow = value;
                pictureBox6.Visible = value;
            }
        }

        public override void SetScores(IEnumerable<BoutScore> topScores, IEnumerable<BoutScore> botScores)
        {
            // Only the first score of each sequence is read, and First throws on an empty
            // sequence. Top maps to right and bottom to left, the same order GetScores returns
            // them.
            m_bVictoryRight = topScores.First().Victory;
            m_bVictoryLeft = botScores.First().Victory;

            // Loaded scores carry their own victory flags, so no tie is left pending.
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
            // Validate "manual" ref changes (combo box only)
            if (!ValidateRefChanges())
                return null;

            // The right score comes first, then the left. Int32.Parse throws if a final score box
            // is empty or not a number. The victory flags are whatever the last ValidateScores run
            // left.
            List<BoutScore> boutScores = new List<BoutScore> {
                new BoutScore(Int32.Parse(teamMatchScoreControl.FinalScoreRight), m_bVictoryRight),
                new BoutScore(Int32.Parse(teamMatchScoreControl.FinalScoreLeft), m_bVictoryLeft)
            };

            EventFencer[] topFencers, botFencers;
            int[] topBouts, botBouts;
            // Fencer assignments and per-bout scores are read from the child control and saved
            // with the result. If referee changes are not confirmed, GetScores returns null before
            // reaching this point.
            teamMatchScoreControl.GetFencerAndScores(out topFencers, out botFencers, out topBouts, out botBouts);

            m_tmPres.SaveChanges(topFencers, botFencers, topBouts, botBouts);

            return boutScores;
        }

        /// <summary>
        /// Save non-score changes. We must save the changes before we navigate away from one result bout
        /// and start entering another, otherwise our changes will not be carried over from one
        /// control instance (result entry form) to the next.
        /// </summary>
        public override bool PersistNonScoreChanges()
        {
            // Same referee check as GetScores; returning false tells the caller that nothing was
            // saved.
            if (!ValidateRefChanges())
                return false;

            EventFencer[] topFencers, botFencers;
            int[] topBouts, botBouts;
            teamMatchScoreControl.GetFencerAndScores(out topFencers, out botFencers, out topBouts, out botBouts);

            // Unlike GetScores, this saves through SaveNonScoreChanges and builds no BoutScore
            // list.
            m_tmPres.SaveNonScoreChanges(topFencers, botFencers, topBouts, botBouts);
            return true;
        }

        /// <summary>
        /// Validate referee combo box changes. Log FIE referee changes and abort saving if not
        /// confirmed.
        /// </summary>
        private bool ValidateRefChanges()
        {
            // Without FIE rules, referee changes are accepted with no logging or confirmation.
            if (!m_pres.UseFIERules)
                return true;

            EliminationBout curBout = m_pres.CurBout;

            // Keep a list of ref changes for reporting
            FencingEvent evt = curBout.ParentRound.ParentEvent;
            FIEChangeReport fieChangeReport = new FIEChangeReport(evt);

            // Each logged change names the bout by its table's long name and BoutIndex + 1, so
            // BoutIndex 0 is logged as bout 1.
            String boutName = TreeTableNameBuilder.BuildLongName(curBout.ParentTable, true);

            // Each slot compares the bout's stored referee with the presenter's selection. Only
            // the fourth slot passes true as the third argument.
            if (curBout.Referee1 != m_tmPres.SelectedReferee1)
                fieChangeReport.LogElimRefereeChange(curBout.Referee1, m_tmPres.SelectedReferee1, false, boutName, curBout.BoutIndex + 1);

            if (curBout.Referee2 != m_tmPres.SelectedReferee2)
                fieChangeReport.LogElimRefereeChange(curBout.Referee2, m_tmPres.SelectedReferee2, false, boutName, curBout.BoutIndex + 1);

            if (curBout.Referee3 != m_tmPres.SelectedReferee3)
                fieChangeReport.LogElimRefereeChange(curBout.Referee3, m_tmPres.SelectedReferee3, false, boutName, curBout.BoutIndex + 1);

            if (curBout.Referee4 != m_tmPres.SelectedReferee4)
                fieChangeReport.LogElimRefereeChange(curBout.Referee4, m_tmPres.SelectedReferee4, true, boutName, curBout.BoutIndex + 1);

            // Ask for confirmation on any changes that need to be entered into the system
            if (fieChangeReport.Changes.Any())
            {
                // If the report form returns false, nothing is added to the event and the caller
                // aborts its save.
                if (!UIUtil.ShowFIEChangeReportForm(fieChangeReport))
                    return false;

                // Confirmed changes are recorded on the event together with the change type and
                // the reason from the report.
                evt.AddFIEChange(fieChangeReport.ChangeType, fieChangeReport.Changes, fieChangeReport.Reason);
            }
            return true;
        }

        #endregion

        #region Event Handlers

        private void OnFinalScoreChanged()
        {
            // Passing true suppresses the tie dialog while scores are typed; the dialog only
            // appears when the public ValidateScores runs.
            ValidateScores(true);
        }

        private void butPBlack_Click(object sender, EventArgs e)
        {
            // Joins the three black card message strings with blank lines between them.
            UIUtil.ShowInfo(Strings.ElimScoreTeamMatchControl_PBlack1 + "\n\n" + Strings.ElimScoreTeamMatchControl_PBlack2 + "\n\n" + Strings.ElimScoreTeamMatchControl_PBlack3,
                            Strings.ElimScoreControl_PBlackTitle);
        }

        #endregion

        #region Updating UI

        public void UpdateReferees(Referee selRef1, Referee selRef2, Referee selRef3, Referee selRef4)
        {
            // Raised until the end of the method so the Items.Clear, Add and selection calls below
            // do not trigger referee changes in the presenter.
            m_bUpdatingRefs = true;

            Round round = m_tmPres.Round;
            NameBuilder nameBuilder = new NameBuilder();
            List<RefereeViewModel> refs = new List<RefereeViewModel>();

            // The round's referees are sorted by last name and wrapped with the event weapon and
            // the rating override preferences. One list of view models is shared by all four
            // boxes.
            refs.AddRange(round.RoundRefs.OrderBy(rr => rr.Person.LastName).ToList().Select
                (rr => new RefereeViewModel(rr, round.ParentEvent.Weapon, nameBuilder, UIPreferences.OverrideRefRatingsFIE, UIPreferences.OverrideRefRatingsConfed)));

            cbReferee1.Items.Clear();
            cbReferee2.Items.Clear();
            cbReferee3.Items.Clear();
            cbReferee4.Items.Clear();

            // Add empty item for no ref
            cbReferee1.Items.Add("");
            // Index 0 in each box is an empty string meaning no referee; the change handler turns
            // it into ID 0.
            cbReferee2.Items.Add("");
            cbReferee3.Items.Add("");
            cbReferee4.Items.Add("");

            // Refs from round
            foreach (var rr in refs)
            {
                cbReferee1.Items.Add(rr);
                cbReferee2.Items.Add(rr);
                cbReferee3.Items.Add(rr);
                cbReferee4.Items.Add(rr);
            }

            // Add magic New Ref option
            cbReferee1.Items.Add(Strings.General_NewReferee);
            // The New Referee string must stay last, because cbReferee_SelectedIndexChanged treats
            // the last index as a request to add a referee.
            cbReferee2.Items.Add(Strings.General_NewReferee);
            cbReferee3.Items.Add(Strings.General_NewReferee);
            cbReferee4.Items.Add(Strings.General_NewReferee);

            // Set current selections
            RefereeViewModel vm1 = selRef1 == null ? null : refs.SingleOrDefault(rr => rr.ID == selRef1.ID);
            if (selRef1 == null)
                cbReferee1.SelectedIndex = 0;
            else
                cbReferee1.SelectedItem = vm1;

            RefereeViewModel vm2 = selRef2 == null ? null : refs.SingleOrDefault(rr => rr.ID == selRef2.ID);
            if (selRef2 == null)
                cbReferee2.SelectedIndex = 0;
            else
                cbReferee2.SelectedItem = vm2;

            RefereeViewModel vm3 = selRef3 == null ? null : refs.SingleOrDefault(rr => rr.ID == selRef3.ID);
            if (selRef3 == null)
                cbReferee3.SelectedIndex = 0;
            else
                cbReferee3.SelectedItem = vm3;

            RefereeViewModel vm4 = selRef4 == null ? null : refs.SingleOrDefault(rr => rr.ID == selRef4.ID);
            if (selRef4 == null)
                cbReferee4.SelectedIndex = 0;
            else
                cbReferee4.SelectedItem = vm4;

            m_bUpdatingRefs = false;
        }

        /// <summary>
        /// Shows AddRefereeForm modally and returns null on Cancel, otherwise the referees chosen.
        /// The form is disposed before returning.
        /// </summary>
        public IEnumerable<Person> GetNewReferees(IUnitOfWork uow, Tournament t)
        {
            using (var form = new AddRefereeForm(uow, t))
            {
                if (form.ShowDialog() == DialogResult.Cancel)
                    return null;

                return form.RefereesToAdd;
            }
        }

        public void ShowNoTiesAllowed()
        {
            UIUtil.ShowWarning(Strings.ElimScoreTeamMatchControl_NoTies);
        }

        /// <summary>
        /// Format a referee tuple for the combo box, without hints (this is
        /// the dropdown list)
        /// </summary>
        private void cbReferee_Format(object sender, ListControlConvertEventArgs e)
        {
            // Only RefereeViewModel items are reformatted; the empty entry and the New Referee
            // string display as they are.
            RefereeViewModel vm = e.ListItem as RefereeViewModel;
            if (vm != null)
            {
                e.Value = RefereeFormatter.Format(vm, false, false, m_pres.UseFIERules, true, false);
            }
        }

        private void cbReferee_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_bUpdatingRefs)
                return;

            ComboBox cb = sender as ComboBox;
            if (cb == null)
                return;

            // Last item is the New Referee option
            long newRefID;
            bool bNewRefEntered = false;
            // Example: with 5 round referees a box has 7 items, and index 6 asks the presenter for
            // a new referee ID. The empty entry at index 0 is not a view model, so it yields 0.
            if (cb.SelectedIndex == cb.Items.Count - 1)
            {
                newRefID = m_tmPres.OnNewReferee();
                bNewRefEntered = true;
            }
            else
            {
                RefereeViewModel cbRef = cb.SelectedItem as RefereeViewModel;
                newRefID = cbRef == null ? 0 : cbRef.ID;
            }

            // Any sender other than boxes 1 to 3 is handled as box 4.
            if (sender == cbReferee1)
                m_tmPres.OnChangeReferee1(newRefID, bNewRefEntered);
            else if (sender == cbReferee2)
                m_tmPres.OnChangeReferee2(newRefID, bNewRefEntered);
            else if (sender == cbReferee3)
                m_tmPres.OnChangeReferee3(newRefID, bNewRefEntered);
            else
                m_tmPres.OnChangeReferee4(newRefID, bNewRefEntered);
        }

        #endregion

        /// <summary>
        /// Check if there is a legitimate winner
        /// </summary>
        public override bool ValidateScores()
        {
            // Recomputes with ties not ignored, so equal scores open the BreakTieForm here.
            ValidateScores(false);

            // Reached when a score box is empty, a score is over 45, or the tie dialog was
            // cancelled. The first score box gets focus for correction.
            if (!m_bVictoryRight && !m_bVictoryLeft)
            {
                System.Windows.Forms.MessageBox.Show(Strings.ElimScoreSingleControl_InvalidScore, Strings.ElimScoreSingleControl_InvalidScoreTitle);
                teamMatchScoreControl.FirstScoreBox.Select();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Retrieve winner by calculating it from the scores
        /// </summary>
        private void ValidateScores( bool bIgnoreTies )
        {
            m_bVictoryRight = false;
            m_bVictoryLeft = false;

            string scoreRight = teamMatchScoreControl.FinalScoreRight;
            string scoreLeft = teamMatchScoreControl.FinalScoreLeft;

            // If either score is empty, both flags stay false and m_bUnhandledTie keeps its
            // previous value.
            if (scoreRight.Length > 0 && scoreLeft.Length > 0)
            {
                int nRightScore = int.Parse(scoreRight);
                int nLeftScore = int.Parse(scoreLeft);

                // A final score above 45 leaves both flags false, so the public ValidateScores
                // rejects it; 46 to 40 is one such case.
                if (nRightScore > 45 || nLeftScore > 45)
                    return;

                // Example: right 45, left 38 sets a right victory and clears any pending tie.
                if (nRightScore > nLeftScore)
                {
                    m_bVictoryRight = true;
                    m_bVictoryLeft = false;
                    m_bUnhandledTie = false;
                }
                else if (nRightScore < nLeftScore)
                {
                    m_bVictoryRight = false;
                    m_bVictoryLeft = true;
                    m_bUnhandledTie = false;
                }
                else
                {
                    // Stays true when ties are ignored or the dialog is cancelled.
                    m_bUnhandledTie = true;

                    if (!bIgnoreTies)
                    {
                        String nameLeft, nameRight;
                        // For FIE or confederation events a LeftySwapped bout swaps the two name
                        // labels; otherwise lblName1 is always shown as the left name.
                        if (m_pres.Round.ParentEvent.Authority.IsFIEOrConfederation)
                        {
                            if (m_pres.CurBout.LeftySwapped)
                            {
                                nameLeft = lblName2.Text;
                                nameRight = lblName1.Text;
                            }
                            else
                            {
                                nameLeft = lblName1.Text;
                                nameRight = lblName2.Text;
                            }
                        }
                        else
                        {
                            nameLeft = lblName1.Text;
                            nameRight = lblName2.Text;
                        }
                        // The tied score is passed along with both names.
                        BreakTieForm form = new BreakTieForm(nameLeft, nameRight, nRightScore);

                        using (form)
                        {
                            if (form.ShowDialog() != DialogResult.Cancel)
                            {
                                // Yes gives the right side the win, and any other non-Cancel
                                // result gives it to the left. Cancel leaves both flags false.
                                bool bWin = form.DialogResult == DialogResult.Yes;
                                m_bVictoryRight = bWin;
                                m_bVictoryLeft = !bWin;
                                m_bUnhandledTie = false;
                            }
                        }
                    }
                }
            }
        }

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer component container before the base class disposes the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Generated Code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElimScoreParaRelayTeamMatchControl));
            this.teamMatchScoreControl = new ValneTix.UI.Forms.ParaRelayTeamMatchScoreControl();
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
            this.butPBlack = new System.Windows.Forms.Button();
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
            this.helpProvider1.SetShowHelp(this.lblReferee, ((bool)(resources.GetObject("lblReferee.ShowHelp"))));
            // 
            // cbReferee
            // 
            this.helpProvider1.SetShowHelp(this.cbReferee, ((bool)(resources.GetObject("cbReferee.ShowHelp"))));
            resources.ApplyResources(this.cbReferee, "cbReferee");
            // 
            // lblVs
            // 
            resources.ApplyResources(this.lblVs, "lblVs");
            this.helpProvider1.SetShowHelp(this.lblVs, ((bool)(resources.GetObject("lblVs.ShowHelp"))));
            // 
            // lblName2
            // 
            resources.ApplyResources(this.lblName2, "lblName2");
            this.helpProvider1.SetShowHelp(this.lblName2, ((bool)(resources.GetObject("lblName2.ShowHelp"))));
            // 
            // lblName1
            // 
            resources.ApplyResources(this.lblName1, "lblName1");
            this.helpProvider1.SetShowHelp(this.lblName1, ((bool)(resources.GetObject("lblName1.ShowHelp"))));
            // 
            // chkTopWithdraw
            // 
            resources.ApplyResources(this.chkTopWithdraw, "chkTopWithdraw");
            this.helpProvider1.SetHelpString(this.chkTopWithdraw, resources.GetString("chkTopWithdraw.HelpString"));
            this.helpProvider1.SetShowHelp(this.chkTopWithdraw, ((bool)(resources.GetObject("chkTopWithdraw.ShowHelp"))));
            this.toolTip1.SetToolTip(this.chkTopWithdraw, resources.GetString("chkTopWithdraw.ToolTip"));
            // 
            // chkTopExclude
            // 
            resources.ApplyResources(this.chkTopExclude, "chkTopExclude");
            this.helpProvider1.SetHelpString(this.chkTopExclude, resources.GetString("chkTopExclude.HelpString"));
            this.helpProvider1.SetShowHelp(this.chkTopExclude, ((bool)(resources.GetObject("chkTopExclude.ShowHelp"))));
            this.toolTip1.SetToolTip(this.chkTopExclude, resources.GetString("chkTopExclude.ToolTip"));
            // 
            // chkBotExclude
            // 
            resources.ApplyResources(this.chkBotExclude, "chkBotExclude");
            this.helpProvider1.SetHelpString(this.chkBotExclude, resources.GetString("chkBotExclude.HelpString"));
            this.helpProvider1.SetShowHelp(this.chkBotExclude, ((bool)(resources.GetObject("chkBotExclude.ShowHelp"))));
            this.toolTip1.SetToolTip(this.chkBotExclude, resources.GetString("chkBotExclude.ToolTip"));
            // 
            // chkBotWithdraw
            // 
            resources.ApplyResources(this.chkBotWithdraw, "chkBotWithdraw");
            this.helpProvider1.SetHelpString(this.chkBotWithdraw, resources.GetString("chkBotWithdraw.HelpString"));
            this.helpProvider1.SetShowHelp(this.chkBotWithdraw, ((bool)(resources.GetObject("chkBotWithdraw.ShowHelp"))));
            this.toolTip1.SetToolTip(this.chkBotWithdraw, resources.GetString("chkBotWithdraw.ToolTip"));
            // 
            // pictureBox2
            // 
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.helpProvider1.SetHelpString(this.pictureBox2, resources.GetString("pictureBox2.HelpString"));
            this.helpProvider1.SetShowHelp(this.pictureBox2, ((bool)(resources.GetObject("pictureBox2.ShowHelp"))));
            this.toolTip1.SetToolTip(this.pictureBox2, resources.GetString("pictureBox2.ToolTip"));
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.helpProvider1.SetHelpString(this.pictureBox1, resources.GetString("pictureBox1.HelpString"));
            this.helpProvider1.SetShowHelp(this.pictureBox1, ((bool)(resources.GetObject("pictureBox1.ShowHelp"))));
            this.toolTip1.SetToolTip(this.pictureBox1, resources.GetString("pictureBox1.ToolTip"));
            // 
            // chkTopScratch
            // 
            resources.ApplyResources(this.chkTopScratch, "chkTopScratch");
            this.toolTip1.SetToolTip(this.chkTopScratch, resources.GetString("chkTopScratch.ToolTip"));
            // 
            // chkBotScratch
            // 
            resources.ApplyResources(this.chkBotScratch, "chkBotScratch");
            this.toolTip1.SetToolTip(this.chkBotScratch, resources.GetString("chkBotScratch.ToolTip"));
            // 
            // pictureBox3
            // 
            resources.ApplyResources(this.pictureBox3, "pictureBox3");
            this.toolTip1.SetToolTip(this.pictureBox3, resources.GetString("pictureBox3.ToolTip"));
            // 
            // lblVideo
            // 
            this.helpProvider1.SetShowHelp(this.lblVideo, ((bool)(resources.GetObject("lblVideo.ShowHelp"))));
            resources.ApplyResources(this.lblVideo, "lblVideo");
            // 
            // cbVideo
            // 
            this.helpProvider1.SetShowHelp(this.cbVideo, ((bool)(resources.GetObject("cbVideo.ShowHelp"))));
            resources.ApplyResources(this.cbVideo, "cbVideo");
            // 
            // teamMatchScoreControl
            // 
            this.teamMatchScoreControl.AllowScoreEntry = true;
            resources.ApplyResources(this.teamMatchScoreControl, "teamMatchScoreControl");
            this.teamMatchScoreControl.Name = "teamMatchScoreControl";
            this.helpProvider1.SetShowHelp(this.teamMatchScoreControl, ((bool)(resources.GetObject("teamMatchScoreControl.ShowHelp"))));
            // 
            // pictureBox5
            // 
            resources.ApplyResources(this.pictureBox5, "pictureBox5");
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
            this.cbReferee2.Name = "cbReferee2";
            this.helpProvider1.SetShowHelp(this.cbReferee2, ((bool)(resources.GetObject("cbReferee2.ShowHelp"))));
            this.cbReferee2.SelectedIndexChanged += new System.EventHandler(this.cbReferee_SelectedIndexChanged);
            this.cbReferee2.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbReferee_Format);
            // 
            // cbReferee1
            // 
            resources.ApplyResources(this.cbReferee1, "cbReferee1");
            this.cbReferee1.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbReferee1.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbReferee1.FormattingEnabled = true;
            this.cbReferee1.Name = "cbReferee1";
            this.helpProvider1.SetShowHelp(this.cbReferee1, ((bool)(resources.GetObject("cbReferee1.ShowHelp"))));
            this.cbReferee1.SelectedIndexChanged += new System.EventHandler(this.cbReferee_SelectedIndexChanged);
            this.cbReferee1.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbReferee_Format);
            // 
            // cbReferee3
            // 
            resources.ApplyResources(this.cbReferee3, "cbReferee3");
            this.cbReferee3.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbReferee3.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbReferee3.FormattingEnabled = true;
            this.cbReferee3.Name = "cbReferee3";
            this.helpProvider1.SetShowHelp(this.cbReferee3, ((bool)(resources.GetObject("cbReferee3.ShowHelp"))));
            this.cbReferee3.SelectedIndexChanged += new System.EventHandler(this.cbReferee_SelectedIndexChanged);
            this.cbReferee3.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbReferee_Format);
            // 
            // pictureBox6
            // 
            resources.ApplyResources(this.pictureBox6, "pictureBox6");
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
            this.label1.Name = "label1";
            this.helpProvider1.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.helpProvider1.SetShowHelp(this.label2, ((bool)(resources.GetObject("label2.ShowHelp"))));
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            this.helpProvider1.SetShowHelp(this.label3, ((bool)(resources.GetObject("label3.ShowHelp"))));
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            this.helpProvider1.SetShowHelp(this.label4, ((bool)(resources.GetObject("label4.ShowHelp"))));
            // 
            // cbReferee4
            // 
            resources.ApplyResources(this.cbReferee4, "cbReferee4");
            this.cbReferee4.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbReferee4.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbReferee4.FormattingEnabled = true;
            this.cbReferee4.Name = "cbReferee4";
            this.helpProvider1.SetShowHelp(this.cbReferee4, ((bool)(resources.GetObject("cbReferee4.ShowHelp"))));
            this.cbReferee4.SelectedIndexChanged += new System.EventHandler(this.cbReferee_SelectedIndexChanged);
            this.cbReferee4.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbReferee_Format);
            // 
            // butPBlack
            // 
            resources.ApplyResources(this.butPBlack, "butPBlack");
            this.butPBlack.Image = global::ValneTix.UI.Properties.Graphics.BlackCard;
            this.butPBlack.Name = "butPBlack";
            this.helpProvider1.SetShowHelp(this.butPBlack, ((bool)(resources.GetObject("butPBlack.ShowHelp"))));
            this.butPBlack.TabStop = false;
            this.butPBlack.UseVisualStyleBackColor = true;
            this.butPBlack.Click += new System.EventHandler(this.butPBlack_Click);
            // 
            // ElimScoreParaRelayTeamMatchControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.butPBlack);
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
            this.Name = "ElimScoreParaRelayTeamMatchControl";
            this.helpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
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
            this.Controls.SetChildIndex(this.butPBlack, 0);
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
