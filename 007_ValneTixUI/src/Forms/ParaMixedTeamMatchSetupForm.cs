/*
 * Edits the setup of a para mixed team match through ParaMixedTeamMatchSetupPresenter. The
 * constructor builds the presenter, fills the team names, referee pickers, strip and start time,
 * and sets the four order slots from the match's stored order. Each referee combo holds the same
 * list, with a blank first entry and a new-referee last entry, and every change goes to the
 * presenter. Both the OK button and the print control must pass the duplicate-order check and,
 * under FIE rules, a confirmed referee change report before SaveChanges hands the order, strip and
 * time to the presenter.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using ValneTix.Model.Core;
using ValneTix.Presenters;
using ValneTix.Model.Repository;
using ValneTix.UI.Controls;
using ValneTix.UI.Reports;
using ValneTix.UI.Printing;

namespace ValneTix.UI.Forms {
    partial class ParaMixedTeamMatchSetupForm : FTForm, ITeamMatchView, IBoutVisitor, ILocalizable {
        public ParaMixedTeamMatchSetupForm(IUnitOfWork uow, ParaMixedTeamMatch match, string matchName, bool bReadOnly) {
            if (match.ParentBout.BoutActions.Any() || match.Encounters.Any(e => e.HasScores)) {
                // Just 'cuz the data's been edited, doesn't have to say it's read-only, but an actual score must exist,
                // which should mean only a printed match could have this matched status.
                bReadOnly = true;
            }
            // The presenter must exist before UpdateReferees, which reads m_pres.Round, and before
            // the referee combos format their items, because cbReferee_Format reads
            // m_pres.UseFIERules.
            m_pres = new ParaMixedTeamMatchSetupPresenter(this, uow, match, matchName, bReadOnly);
            SetPresenter(m_pres);

            InitializeComponent();
            FontFixer.FixFonts(this);

            txtTeamLeft.Text = m_pres.TeamNameLeft;
            txtTeamRight.Text = m_pres.TeamNameRight;

            UpdateReferees(match.ParentBout.Referee1, match.ParentBout.Referee2, match.ParentBout.Referee3, match.ParentBout.Referee4);

            if (bReadOnly) {
                // Read-only locks only the order slots; referees, strip and start time stay
                // editable.
                cbMenA.Enabled = cbMenB.Enabled = cbWomenA.Enabled = cbWomenB.Enabled = false;
            }

            txtStrip.Text = match.ParentBout.StripNum;

            // Set up time picker.
            var ci = Application.CurrentCulture;
            dtTime.CustomFormat = ci.DateTimeFormat.ShortTimePattern;
            // Assigning a value outside MinDate..MaxDate to the picker would throw, so such a
            // start time is treated like null: the box is unchecked, the current time is shown,
            // and SaveChanges later stores null.
            if (match.ParentBout.StartTime != null && match.ParentBout.StartTime >= dtTime.MinDate && match.ParentBout.StartTime <= dtTime.MaxDate) {
                dtTime.Checked = true;
                dtTime.Value = (DateTime)match.ParentBout.StartTime;
            } else {
                dtTime.Checked = false;
                dtTime.Value = DateTime.Now;
            }

            // The stored order is read by position, 0 women B, 1 men B, 2 women A, 3 men A, which
            // is the same order GetOrder writes. Substring needs at least four characters. With no
            // order, the slots take item indexes 0 to 3 in that sequence.
            if (string.IsNullOrEmpty(match.Order)) {
                cbWomenB.SelectedIndex = 0;
                cbMenB.SelectedIndex = 1;
                cbWomenA.SelectedIndex = 2;
                cbMenA.SelectedIndex = 3;
            } else {
                cbWomenB.Text = match.Order.Substring(0, 1);
                cbMenB.Text = match.Order.Substring(1, 1);
                cbWomenA.Text = match.Order.Substring(2, 1);
                cbMenA.Text = match.Order.Substring(3, 1);
            }

            // This runs again once all four slots are set, so the warning matches the final order.
            CheckForDuplicates();
        }


        #region View methods

        /// <summary>
        /// m_bUpdatingRefs mutes cbReferee_SelectedIndexChanged while the lists are cleared and
        /// refilled. Without it, each SelectedIndex or SelectedItem assignment below would be sent
        /// back to the presenter as a user change. Each list is laid out as a blank entry at index
        /// 0, then the round's referees sorted by last name, then the new-referee text at the last
        /// index.
        /// </summary>
        public void UpdateReferees(Referee selRef1, Referee selRef2, Referee selRef3, Referee selRef4) {
            m_bUpdatingRefs = true;

            Round r = m_pres.Round;

            NameBuilder nb = new NameBuilder();
            List<RefereeViewModel> referees = new List<RefereeViewModel>();
            foreach (Referee rr in r.RoundRefs.OrderBy(rr => rr.Person.LastName).ToList()) {
                referees.Add(new RefereeViewModel(rr, r.ParentEvent.Weapon, nb, UIPreferences.OverrideRefRatingsFIE, UIPreferences.OverrideRefRatingsConfed));
            }

            cbReferee1.Items.Clear();
            cbReferee2.Items.Clear();
            cbReferee3.Items.Clear();
            cbReferee4.Items.Clear();

            cbReferee1.Items.Add("");
            cbReferee2.Items.Add("");
            cbReferee3.Items.Add("");
            cbReferee4.Items.Add("");

            foreach (RefereeViewModel rr in referees) {
                cbReferee1.Items.Add(rr);
                cbReferee2.Items.Add(rr);
                cbReferee3.Items.Add(rr);
                cbReferee4.Items.Add(rr);
            }


            cbReferee1.Items.Add(Properties.Strings.General_NewReferee);
            cbReferee2.Items.Add(Properties.Strings.General_NewReferee);
            cbReferee3.Items.Add(Properties.Strings.General_NewReferee);
            cbReferee4.Items.Add(Properties.Strings.General_NewReferee);

            // The referee is matched by ID. One that is not among the round's referees gives null,
            // and assigning SelectedItem null leaves the combo with no selection. SingleOrDefault
            // throws if two round referees share an ID.
            RefereeViewModel vm1 = selRef1 == null ? null : referees.SingleOrDefault(rr => rr.ID == selRef1.ID);
            if (selRef1 == null) {
                cbReferee1.SelectedIndex = 0;
            } else {
                cbReferee1.SelectedItem = vm1;
            }
            RefereeViewModel vm2 = selRef2 == null ? null : referees.SingleOrDefault(rr => rr.ID == selRef2.ID);
            if (selRef2 == null) {
                cbReferee2.SelectedIndex = 0;
            } else {
                cbReferee2.SelectedItem = vm2;
            }
            RefereeViewModel vm3 = selRef3 == null ? null : referees.SingleOrDefault(rr => rr.ID == selRef3.ID);
            if (selRef3 == null) {
                cbReferee3.SelectedIndex = 0;
            } else {
                cbReferee3.SelectedItem = vm3;
            }
            RefereeViewModel vm4 = selRef4 == null ? null : referees.SingleOrDefault(rr => rr.ID == selRef4.ID);
            if (selRef4 == null) {
                cbReferee4.SelectedIndex = 0;
            } else {
                cbReferee4.SelectedItem = vm4;
            }

            m_bUpdatingRefs = false;
        }

        /// <summary>
        /// Returns null when the dialog is cancelled, otherwise the people chosen in
        /// AddRefereeForm. The using block disposes the form after the result is read.
        /// </summary>
        public IEnumerable<Person> GetNewReferees(IUnitOfWork uow, Tournament t) {
            using (AddRefereeForm frm = new AddRefereeForm(uow, t)) {
                if (frm.ShowDialog() == DialogResult.Cancel) {
                    return null;
                }
                return frm.RefereesToAdd;
            }
        }


        /// <summary>
        /// Only referee entries are reformatted; the blank and new-referee strings show as they
        /// are.
        /// </summary>
        void cbReferee_Format(object sender, ListControlConvertEventArgs e) {
            RefereeViewModel rr = e.ListItem as RefereeViewModel;
            if (rr != null) {
                e.Value = RefereeFormatter.Format(rr, false, false, m_pres.UseFIERules, true, true);
            }
        }

        /// <summary>
        /// The last index is the new-referee entry, so the presenter supplies the ID through
        /// OnNewReferee. The blank entry, or any item that is not a RefereeViewModel, gives ID 0.
        /// </summary>
        void cbReferee_SelectedIndexChanged(object sender, EventArgs e) {
            if (m_bUpdatingRefs) return;
            ComboBox cb = sender as ComboBox;
            if (cb == null) return;

            long refID;
            bool newRef = false;
            if (cb.SelectedIndex == cb.Items.Count - 1) {
                refID = m_pres.OnNewReferee();
                newRef = true;
            } else {
                RefereeViewModel vm = cb.SelectedItem as RefereeViewModel;
                refID = vm == null ? 0 : vm.ID;
            }
            // Any sender other than combos 1 to 3 is treated as referee 4.
            if (sender == cbReferee1) {
                m_pres.OnChangeReferee1(refID, newRef);
            } else if (sender == cbReferee2) {
                m_pres.OnChangeReferee2(refID, newRef);
            } else if (sender == cbReferee3) {
                m_pres.OnChangeReferee3(refID, newRef);
            } else {
                m_pres.OnChangeReferee4(refID, newRef);
            }
        }

        private void cbOrder_SelectedIndexChanged(object sender, EventArgs e) {
            CheckForDuplicates();
        }

        /// <summary>
        /// Typing 1 to 4 moves focus to the next control. The key is not marked handled, so the
        /// combo still receives it.
        /// </summary>
        private void cbOrder_KeyPress(object sender, KeyPressEventArgs e) {
            ComboBox cb = (ComboBox) sender;
            if ("1234".IndexOf(e.KeyChar) != -1) {
                SelectNextControl(cb, true, true, false, false);
            }
        }

        private bool m_bUpdatingRefs;
        #endregion


        #region Event handlers
        /// <summary>
        /// Runs the same checks as OK, then saves before printing so the document shows the edits.
        /// Only a real print marks the bout printed; a preview does not. Both paths set
        /// DialogResult to OK.
        /// </summary>
        private void butPrintScoresheet_Click(Int16 numCopies, Boolean bIncludeVideo, Boolean bPreview) {
            if (lblErr.Visible) {
                UIUtil.ShowWarning(Properties.Strings.ParaMixedTeamMatchSetupForm_DuplicateOrder);
                return;
            }

            if (!ValidateRefChanges()) {
                return;
            }

            SaveChanges();

            BoutScore boutScoreRight = m_pres.Match.ParentBout.GetScore(m_pres.Match.TeamRight);
            BoutScore boutScoreLeft = m_pres.Match.ParentBout.GetScore(m_pres.Match.TeamLeft);
            PrintUtil.PrintDocument(new ParaMixedTeamMatchPrintDocument(m_pres.TypedMatch, boutScoreLeft, boutScoreRight, m_pres.MatchName, numCopies, bIncludeVideo), bPreview);
            if (!bPreview) {
                m_pres.Match.ParentBout.IsPrinted = true;
            }
            DialogResult = DialogResult.OK;
        }

        private void butOk_Click(object sender, EventArgs e) {
            // lblErr.Visible doubles as the duplicate flag kept by CheckForDuplicates.
            if (lblErr.Visible) {
                UIUtil.ShowWarning(Properties.Strings.ParaMixedTeamMatchSetupForm_DuplicateOrder);
                return;
            }

            if (!ValidateRefChanges()) {
                return;
            }

            SaveChanges();

            DialogResult = DialogResult.OK;
        }


        private void SaveChanges() {
            string compOrder = GetOrder();

            string strip = txtStrip.Text.Trim();
            // An unchecked picker stores no start time.
            DateTime? dtStrt = !dtTime.Checked ? (DateTime?)null : dtTime.Value;

            m_pres.OnAcceptChanges(compOrder, strip, dtStrt);
        }

        /// <summary>
        /// Without FIE rules any change passes. Otherwise the parent bout is visited with a report,
        /// and only elimination bouts log referee differences. When changes exist the user must
        /// confirm them; confirmed changes are recorded on the event, and a refusal blocks the
        /// save.
        /// </summary>
        private bool ValidateRefChanges() {
            if (!m_pres.UseFIERules) return true;

            FencingEvent evt = m_pres.Match.ParentBout.ParentRound.ParentEvent;
            FIEChangeReport report = new FIEChangeReport(evt);
            m_pres.Match.ParentBout.AcceptVisitor(this, report);
            if (report.Changes.Any()) {
                if (UIUtil.ShowFIEChangeReportForm(report)) {
                    evt.AddFIEChange(report.ChangeType, report.Changes, report.Reason);
                } else {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Pool bouts log nothing, so they never produce a report change.
        /// </summary>
        public Object VisitPoolBout(PoolBout bout, params Object[] args) { return null; }
        public Object VisitEliminationBout(EliminationBout bout, params Object[] args) {
            FIEChangeReport report = (FIEChangeReport)args[0];
            String stageName = TreeTableNameBuilder.BuildLongName(bout.ParentTable, true);

            // Referees are compared by reference. The bout number in the report is 1-based, so
            // BoutIndex 0 is logged as bout 1.
            if (bout.Referee1 != m_pres.SelectedReferee1) {
                report.LogElimRefereeChange(bout.Referee1, m_pres.SelectedReferee1, false, stageName, bout.BoutIndex + 1);
            }
            if (bout.Referee2 != m_pres.SelectedReferee2) {
                report.LogElimRefereeChange(bout.Referee2, m_pres.SelectedReferee2, false, stageName, bout.BoutIndex + 1);
            }
            if (bout.Referee3 != m_pres.SelectedReferee3) {
                report.LogElimRefereeChange(bout.Referee3, m_pres.SelectedReferee3, false, stageName, bout.BoutIndex + 1);
            }
            if (bout.Referee4 != m_pres.SelectedReferee4) {
                report.LogElimRefereeChange(bout.Referee4, m_pres.SelectedReferee4, false, stageName, bout.BoutIndex + 1);
            }

            return null;
        }


        /// <summary>
        /// The slot sequence here defines the stored order string, and the constructor reads it
        /// back in the same sequence.
        /// </summary>
        private string GetOrder() {
            return cbWomenB.Text + cbMenB.Text + cbWomenA.Text + cbMenA.Text;
        }

        /// <summary>
        /// Counts distinct characters against the string length. For example, "1231" has length 4
        /// but only three distinct digits, so the warning shows; "2143" has four distinct digits,
        /// so it hides.
        /// </summary>
        private void CheckForDuplicates() {
            string order = GetOrder();
            Boolean bDupes = order.Length != new HashSet<char>(order).Count;

            lblErr.Visible = bDupes;
            imgErr.Visible = bDupes;
        }
        #endregion


        #region ITeamMatchView

        public void ShowNoTiesAllowed() {
        }

        #endregion

        private ParaMixedTeamMatchSetupPresenter m_pres;

    }
}
