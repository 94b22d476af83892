/*
 * Lets the user assign relay positions to each fencer of the two teams in a match, pick up to four
 * referees, and set the strip and start time, passing the results to a presenter. The constructor
 * fills the left and right arrays of position combos and name boxes and loads the teams, referees,
 * strip and time. It then runs the duplicate check and asks the parent bout, as a visitor, whether
 * scoresheets offer video. Both OK and Print are refused while a duplicate warning is visible.
 * Both then confirm FIE referee changes through the same visitor and save through the presenter's
 * OnAcceptChanges. m_bUpdatingRefs stops the presenter from hearing referee selections that the
 * form makes itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ValneTix.Model.Core;
using ValneTix.Presenters;
using ValneTix.UI.Printing;
using ValneTix.UI.Reports;
using ValneTix.Model.Repository;
using System.Globalization;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    internal partial class ParaRelayTeamMatchSetupForm : FTForm, ITeamMatchView, IBoutVisitor, ILocalizable
    {
        private ParaRelayTeamMatchSetupPresenter m_pres;
        /// <summary>
        /// Slot i (0 to 3) of each array is team member i+1. The constructor fills these arrays
        /// after InitializeComponent, and UpdateTeams and SaveChanges index them in parallel with
        /// the presenter's fencer lists.
        /// </summary>
        private ComboBox[] m_combosLeft = new ComboBox[4];
        private ComboBox[] m_combosRight = new ComboBox[4];
        private TextBox[] m_namesLeft = new TextBox[4];
        private TextBox[] m_namesRight = new TextBox[4];
        /// <summary>
        /// True only while UpdateReferees rebuilds the referee lists, so
        /// cbReferee_SelectedIndexChanged ignores selections made by code.
        /// </summary>
        private bool m_bUpdatingRefs = false;

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="uow">Unit of work</param>
        /// <param name="match">Match whose left and right teams to setup</param>
        /// <param name="matchName">Name of the match</param>
        /// <param name="bReadOnly">True to prevent changing the fencer positions</param>
        public ParaRelayTeamMatchSetupForm(IUnitOfWork uow, ParaRelayTeamMatch match, string matchName, bool bReadOnly)
        {
            // Once the parent bout has any action or any encounter has scores, positions are
            // locked whatever the caller passed, and the presenter receives the overridden flag.
            if (match.ParentBout.BoutActions.Any() ||
                match.Encounters.Any(e => e.HasScores))
                bReadOnly = true;

            m_pres = new ParaRelayTeamMatchSetupPresenter(this, uow, match, matchName, bReadOnly);
            SetPresenter(m_pres);

            // Controls exist only after this call, so the arrays below must be filled after it.
            InitializeComponent();

            FontFixer.FixFonts(this);

            m_combosLeft[0] = cbPosLeft1;
            m_combosLeft[1] = cbPosLeft2;
            m_combosLeft[2] = cbPosLeft3;
            m_combosLeft[3] = cbPosLeft4;

            m_combosRight[0] = cbPosRight1;
            m_combosRight[1] = cbPosRight2;
            m_combosRight[2] = cbPosRight3;
            m_combosRight[3] = cbPosRight4;

            m_namesLeft[0] = txtNameLeft1;
            m_namesLeft[1] = txtNameLeft2;
            m_namesLeft[2] = txtNameLeft3;
            m_namesLeft[3] = txtNameLeft4;

            m_namesRight[0] = txtNameRight1;
            m_namesRight[1] = txtNameRight2;
            m_namesRight[2] = txtNameRight3;
            m_namesRight[3] = txtNameRight4;

            // UpdateTeams indexes the arrays, so they must be filled first.
            UpdateTeams();
            UpdateReferees(match.ParentBout.Referee1, match.ParentBout.Referee2,
                           match.ParentBout.Referee3, match.ParentBout.Referee4);
            // Disabling comes after UpdateTeams because SetFencer re-enables the combo of every
            // present fencer. SaveChanges skips disabled combos, so locked positions are never
            // sent back.
            if (bReadOnly)
            {
                foreach (ComboBox cbx in m_combosLeft)
                    cbx.Enabled = false;
                foreach (ComboBox cbx in m_combosRight)
                    cbx.Enabled = false;
            }

            txtStrip.Text = match.ParentBout.StripNum;

            CultureInfo ci = Application.CurrentCulture;
            // The picker shows only the culture's short time pattern, stepped with the up-down
            // buttons.
            dtTime.CustomFormat = ci.DateTimeFormat.ShortTimePattern;
            Bout b = match.ParentBout;
            // A missing start time, or one outside the picker's range, leaves the box unchecked
            // and shows the current time. Assigning an out-of-range Value would throw, and
            // SaveChanges turns an unchecked box back into a null time.
            if (!b.StartTime.HasValue || b.StartTime < dtTime.MinDate || b.StartTime > dtTime.MaxDate)
            {
                dtTime.Checked = false;
                dtTime.Value = DateTime.Now;
            }
            else
            {
                dtTime.Checked = true;
                dtTime.Value = b.StartTime.Value;
            }

            // This first check runs whatever the team size, unlike the SelectedIndexChanged
            // handlers.
            CheckForDuplicates(m_combosLeft, lblErrLeft, imgErrLeft);
            CheckForDuplicates(m_combosRight, lblErrRight, imgErrRight);

            // Only VisitEliminationBout acts on this operation. It sets IncludeVideo on the print
            // control.
            b.AcceptVisitor(this, "GetVideoFlag");
        }

        private void ParaRelayTeamMatchSetupForm_Load(object sender, EventArgs e)
        {
            cbPosLeft1.Select();
        }

        private void UpdateTeams()
        {
            txtTeamLeft.Text = m_pres.TeamNameLeft;
            txtTeamRight.Text = m_pres.TeamNameRight;

            // The item list must exist before SetFencer selects an index in it. ElementAtOrDefault
            // yields null for empty slots: a three-member team gets a disabled fourth combo and a
            // blank name.
            SetupCombos(m_combosLeft, m_pres.TeamLeftHasAlternate);
            for (int i = 0; i < 4; ++i)
            {
                EventFencer ef = m_pres.TeamLeftFencers.ElementAtOrDefault(i);

                SetFencer(ef, m_pres.GetFencerPosition(ef), m_combosLeft[i], m_namesLeft[i]);
            }

            SetupCombos(m_combosRight, m_pres.TeamRightHasAlternate);
            for (int i = 0; i < 4; ++i)
            {
                EventFencer ef = m_pres.TeamRightFencers.ElementAtOrDefault(i);

                SetFencer(ef, m_pres.GetFencerPosition(ef), m_combosRight[i], m_namesRight[i]);
            }
        }

        /// <summary>
        /// Each combo is rebuilt as a blank entry at index 0, then the round's referees, then the
        /// new-referee entry last. A given referee is selected by ID. A null referee selects the
        /// blank entry. A referee absent from the round list gives SelectedItem null, which leaves
        /// that combo with no selection. SingleOrDefault throws if two entries share an ID.
        /// </summary>
        public void UpdateReferees(Referee selRef1, Referee selRef2, Referee selRef3, Referee selRef4)
        {
            m_bUpdatingRefs = true;

            Round r = m_pres.Round;
            var nameBuilder = new NameBuilder();
            List<RefereeViewModel> lrefs = new List<RefereeViewModel>();
            foreach (Referee rr in r.RoundRefs.OrderBy(rr => rr.Person.LastName).ToList())        //order by last name only!
                lrefs.Add(new RefereeViewModel(rr,
                                                r.ParentEvent.Weapon,
                                                nameBuilder,
                                                UIPreferences.OverrideRefRatingsFIE,
                                                UIPreferences.OverrideRefRatingsConfed));
            cbReferee1.Items.Clear();
            cbReferee2.Items.Clear();
            cbReferee3.Items.Clear();
            cbReferee4.Items.Clear();
            cbReferee1.Items.Add("");
            cbReferee2.Items.Add("");
            cbReferee3.Items.Add("");
            cbReferee4.Items.Add("");
            foreach (RefereeViewModel rrvm in lrefs)
            {
                cbReferee1.Items.Add(rrvm);
                cbReferee2.Items.Add(rrvm);
                cbReferee3.Items.Add(rrvm);
                cbReferee4.Items.Add(rrvm);
            }
            // cbReferee_SelectedIndexChanged treats the last index as "add new referee", so this
            // entry must stay last.
            cbReferee1.Items.Add(Strings.General_NewReferee);
            cbReferee2.Items.Add(Strings.General_NewReferee);
            cbReferee3.Items.Add(Strings.General_NewReferee);
            cbReferee4.Items.Add(Strings.General_NewReferee);

            var sel1 = selRef1 == null ? null : lrefs.SingleOrDefault(rr => rr.ID == selRef1.ID);
            if (selRef1 == null)
                cbReferee1.SelectedIndex = 0;
            else
                cbReferee1.SelectedItem = sel1;

            var sel2 = selRef2 == null ? null : lrefs.SingleOrDefault(rr => rr.ID == selRef2.ID);
            if (selRef2 == null)
                cbReferee2.SelectedIndex = 0;
            else
                cbReferee2.SelectedItem = sel2;

            var sel3 = selRef3 == null ? null : lrefs.SingleOrDefault(rr => rr.ID == selRef3.ID);
            if (selRef3 == null)
                cbReferee3.SelectedIndex = 0;
            else
                cbReferee3.SelectedItem = sel3;

            var sel4 = selRef4 == null ? null : lrefs.SingleOrDefault(rr => rr.ID == selRef4.ID);
            if (selRef4 == null)
                cbReferee4.SelectedIndex = 0;
            else
                cbReferee4.SelectedItem = sel4;

            m_bUpdatingRefs = false;
        }

        /// <summary>
        /// Returns null when the dialog is cancelled, otherwise the referees it collected. The list
        /// is read before the using block disposes the form.
        /// </summary>
        public IEnumerable<Person> GetNewReferees(IUnitOfWork uow, Tournament t)
        {
            // ask user about adding referees
            using (AddRefereeForm frm = new AddRefereeForm(uow, t))
            {
                if (frm.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                    return null;

                return frm.RefereesToAdd;
            }
        }

        public void ShowNoTiesAllowed()
        {
            // no ties allowed, so do nothing
        }

        /// <summary>
        /// Only referee view models are reformatted, with their level. The blank entry and the
        /// new-referee string show their own text.
        /// </summary>
        private void cbReferee_Format(object sender, ListControlConvertEventArgs e)
        {
            RefereeViewModel rr = e.ListItem as RefereeViewModel;
            if (rr != null)
            {
                //also show ref's level
                e.Value = RefereeFormatter.Format(rr, false, false, m_pres.UseFIERules, true, true);
            }
        }

        /// <summary>
        /// The last item asks the presenter to create a referee and use the id it returns. Any
        /// other item gives that referee's ID, or 0 for the blank string entry. For example, with
        /// five round referees there are seven items, and index 6 triggers the add. Any sender
        /// other than combos 1 to 3 is routed to referee 4.
        /// </summary>
        private void cbReferee_SelectedIndexChanged(object sender, EventArgs e)
        {
            // ignore changes made via UpdateReferees()
            if (m_bUpdatingRefs)
                return;

            ComboBox cb = sender as ComboBox;
            if (cb == null) return;
            long id;
            bool bAddNew = false;

            if (cb.SelectedIndex == cb.Items.Count - 1)
            {
                id = m_pres.OnNewReferee();
                bAddNew = true;
            }
            else
            {
                RefereeViewModel rr = cb.SelectedItem as RefereeViewModel;
                id = (rr == null) ? 0 : rr.ID;
            }

            if (sender == cbReferee1)
                m_pres.OnChangeReferee1(id, bAddNew);
            else if (sender == cbReferee2)
                m_pres.OnChangeReferee2(id, bAddNew);
            else if (sender == cbReferee3)
                m_pres.OnChangeReferee3(id, bAddNew);
            else
                m_pres.OnChangeReferee4(id, bAddNew);
        }

        private void cbPosLeft_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Duplicates are only checked for teams of three or more members. Smaller teams have
            // their warning hidden, which also lets OK and Print proceed.
            if (m_pres.Match.TeamLeft.NumMembers >= 3)
                CheckForDuplicates(m_combosLeft, lblErrLeft, imgErrLeft);
            else
            {
                lblErrLeft.Visible = false;
                imgErrLeft.Visible = false;
            }
        }

        private void cbPosRight_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_pres.Match.TeamRight.NumMembers >= 3)
                CheckForDuplicates(m_combosRight, lblErrRight, imgErrRight);
            else
            {
                lblErrRight.Visible = false;
                imgErrRight.Visible = false;
            }
        }

        /// <summary>
        /// Keyboard shortcuts map to SetupCombos' layout. '1' selects index 1 (A1), '2' selects
        /// index 2 (A2), and 'B' selects index 3 (B). 'S', 'R' or 'A' select index 4 (Res), but
        /// only when the team has an alternate, since otherwise they are not in the valid set.
        /// After an accepted key, focus moves to the next tab stop, wrapping around.
        /// </summary>
        private void cbPosLeft_KeyPress(object sender, KeyPressEventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            string valid = "12Bb";

            if (m_pres.TeamLeftHasAlternate)
                valid += "SsRrAa";
            if (valid.IndexOf(e.KeyChar) != -1)
            {
                if (e.KeyChar == '1')
                    cb.SelectedIndex = 1;
                else if (e.KeyChar == '2')
                    cb.SelectedIndex = 2;
                else if (e.KeyChar == 'B' || e.KeyChar == 'b')
                    cb.SelectedIndex = 3;
                else if ("SsRrAa".IndexOf(e.KeyChar) != -1)
                    cb.SelectedIndex = 4;
                SelectNextControl(cb, true, true, false, false);
            }
        }

        private void cbPosRight_KeyPress(object sender, KeyPressEventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            string valid = "12Bb";

            if (m_pres.TeamRightHasAlternate)
                valid += "SsRrAaNn";
            if (valid.IndexOf(e.KeyChar) != -1)
            {
                if (e.KeyChar == '1')
                    cb.SelectedIndex = 1;
                else if (e.KeyChar == '2')
                    cb.SelectedIndex = 2;
                else if (e.KeyChar == 'B' || e.KeyChar == 'b')
                    cb.SelectedIndex = 3;
                else if ("SsRrAa".IndexOf(e.KeyChar) != -1)
                    cb.SelectedIndex = 4;
                SelectNextControl(cb, true, true, false, false);
            }
        }

        /// <summary>
        /// Handler for the print control's PrintClicked event. It applies the same guards as OK and
        /// saves before building the document, so the sheet reflects the saved assignments. Only a
        /// real print, not a preview, marks the bout printed. Setting DialogResult then closes the
        /// dialog as accepted.
        /// </summary>
        private void butPrintScoresheet_Click(short numCopies, bool bIncludeVideo, bool bPreview)
        {
            if (lblErrLeft.Visible || lblErrRight.Visible)
            {
                UIUtil.ShowWarning(Strings.TeamMatchSetupForm_You_cannot_have_duplicate_position_assignments_on_the_teams_);
                return;
            }

            if (!ValidateRefChanges()) return;
            if (!SaveChanges())
                return;

            BoutScore bsRight = m_pres.Match.ParentBout.GetScore(m_pres.Match.TeamRight);
            BoutScore bsLeft = m_pres.Match.ParentBout.GetScore(m_pres.Match.TeamLeft);

            var pd = new ParaRelayTeamMatchPrintDocument(
                m_pres.TypedMatch,
                bsLeft,
                bsRight,
                m_pres.MatchName,
                numCopies,
                bIncludeVideo
            );

            PrintUtil.PrintDocument(pd, bPreview);
            if (!bPreview)
                m_pres.Match.ParentBout.IsPrinted = true;
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void butOk_Click(object sender, EventArgs e)
        {
            if (lblErrLeft.Visible || lblErrRight.Visible)
            {
                UIUtil.ShowWarning(Strings.TeamMatchSetupForm_You_cannot_have_duplicate_position_assignments_on_the_teams_);
                return;
            }

            if (!ValidateRefChanges()) return;
            if (SaveChanges())
                DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        // returns false if user cancels
        private bool SaveChanges()
        {
            // Each dictionary maps the combo's shown text ("", "A1", "A2", "B" or "Res") to that
            // slot's fencer. Slots are skipped when they have no fencer, a disabled combo or no
            // selection. Keys are unique, so when two slots show the same text the later slot
            // wins.
            Dictionary<string, EventFencer> dictLeft = new Dictionary<string, EventFencer>();
            for (int i = 0; i < 4; ++i)
            {
                EventFencer ef = m_pres.TeamLeftFencers.ElementAtOrDefault(i);
                if (ef == null) continue;

                ComboBox cb = m_combosLeft[i];
                if (!cb.Enabled || cb.SelectedIndex == -1)
                    continue;
                dictLeft[cb.Text] = ef;
            }

            Dictionary<string, EventFencer> dictRight = new Dictionary<string, EventFencer>();
            for (int i = 0; i < 4; ++i)
            {
                EventFencer ef = m_pres.TeamRightFencers.ElementAtOrDefault(i);
                if (ef == null) continue;

                ComboBox cb = m_combosRight[i];
                if (!cb.Enabled || cb.SelectedIndex == -1)
                    continue;
                dictRight[cb.Text] = ef;
            }

            // Surrounding spaces are dropped from the strip number before it is saved.
            string stripNum = txtStrip.Text.Trim();

            DateTime? startTime = dtTime.Checked ? (DateTime?)dtTime.Value : null;

            m_pres.OnAcceptChanges(dictLeft, dictRight, stripNum, startTime);

            return true;
        }

        /// <summary>
        /// Only matters under FIE rules. The "RefChange" visit logs every referee slot whose bout
        /// value differs from the presenter's selection. If anything was logged, the user must
        /// confirm in the report form. Declining returns false and aborts the save. Accepting
        /// records the change on the event.
        /// </summary>
        private bool ValidateRefChanges()
        {
            if (!m_pres.UseFIERules)
                return true;

            FencingEvent evt = m_pres.Match.ParentBout.ParentRound.ParentEvent;
            FIEChangeReport rpt = new FIEChangeReport(evt);
            m_pres.Match.ParentBout.AcceptVisitor(this, "RefChange", rpt);
            if (rpt.Changes.Any())
            {
                if (!UIUtil.ShowFIEChangeReportForm(rpt))
                    return false;

                evt.AddFIEChange(rpt.ChangeType, rpt.Changes, rpt.Reason);
            }
            return true;
        }

        public object VisitPoolBout(PoolBout bout, params object[] args) => /*always for elimbouts only*/ null;

        public object VisitEliminationBout(EliminationBout bout, params object[] args)
        {
            // args[0] selects the operation. Any value other than "GetVideoFlag" is treated as a
            // referee-change visit whose FIEChangeReport is args[1].
            string operation = (string)args[0];
            if (operation == "GetVideoFlag")
            {
                bool bIncludeVideo = false;
                // Video is offered only in the all-places-fenced-from-16 trees numbered 0, 2, 3 or 4.
                if (bout.ParentTable.ParentITree.ParentRound.ElimType == EliminationType.APF16)
                {
                    int tnum = bout.ParentTable.ParentITree.TreeNum;
                    if (tnum == 0 || tnum == 2 || tnum == 3 || tnum == 4)
                        bIncludeVideo = true;
                }
                // Video also requires the table to be no larger than the round's VideoFrom. For
                // example, with VideoFrom 16, a qualifying table of 32 prints without video and a
                // table of 16 prints with it.
                this.printTeamScoresheetsControl1.IncludeVideo = bIncludeVideo && !(bout.ParentTable.TableSize > bout.ParentTable.ParentTree.ParentRound.VideoFrom);
            }
            else
            {
                FIEChangeReport rpt = (FIEChangeReport)args[1];
                // BoutIndex is zero-based, so one is added to log a one-based bout number under
                // the table's long name.
                string desc = TreeTableNameBuilder.BuildLongName(bout.ParentTable, true);
                if (bout.Referee1 != m_pres.SelectedReferee1)
                    rpt.LogElimRefereeChange(bout.Referee1, m_pres.SelectedReferee1, false, desc, bout.BoutIndex + 1);
                if (bout.Referee2 != m_pres.SelectedReferee2)
                    rpt.LogElimRefereeChange(bout.Referee2, m_pres.SelectedReferee2, false, desc, bout.BoutIndex + 1);
                if (bout.Referee3 != m_pres.SelectedReferee3)
                    rpt.LogElimRefereeChange(bout.Referee3, m_pres.SelectedReferee3, false, desc, bout.BoutIndex + 1);
                if (bout.Referee4 != m_pres.SelectedReferee4)
                    rpt.LogElimRefereeChange(bout.Referee4, m_pres.SelectedReferee4, false, desc, bout.BoutIndex + 1);
            }

            return null;
        }

        /// <summary>
        /// Index layout: 0 is blank, 1 is A1, 2 is A2, 3 is B, and 4 is Res, added only when the
        /// team has a reserve. The KeyPress handlers and SetFencer rely on these indices.
        /// </summary>
        private void SetupCombos(ComboBox[] combos, bool bHasReserve)
        {
            foreach (ComboBox cbo in combos)
            {
                cbo.Items.Clear();

                cbo.Items.Add("");
                cbo.Items.Add("A1");
                cbo.Items.Add("A2");
                cbo.Items.Add("B");
                if (bHasReserve)
                    cbo.Items.Add("Res");
            }
        }

        /// <summary>
        /// pos -1 selects the blank entry. pos 0 means reserve: index 4 when "Res" exists,
        /// otherwise blank text. Any other value is used directly as the item index. The position
        /// is applied even for an empty slot whose combo was just disabled.
        /// </summary>
        private static void SetFencer(EventFencer f, int pos, ComboBox cbPos, TextBox txtName)
        {
            if (f == null)
            {
                cbPos.Enabled = false;
                txtName.Text = "";
            }
            else
            {
                cbPos.Enabled = true;
				//always just last name first for team tourneys for substitutions
                txtName.Text = NameBuilder.MakeLongName(f) + " (" + f.Fencer.IWASClassification + ")";
            }

            switch (pos)
            {
            case -1:
                cbPos.SelectedIndex = 0;
                break;

            case 0:
                if (cbPos.Items.Count < 5)
                    cbPos.Text = "";
                else
                    cbPos.SelectedIndex = cbPos.Items.Count - 1;
                break;

            default:
                cbPos.SelectedIndex = pos;
                break;
            }
        }

        /// <summary>
        /// Only selections with non-empty text count, so several blank slots never collide.
        /// Scanning stops at the first repeated index. The label's visibility is the flag that OK
        /// and Print test.
        /// </summary>
        private void CheckForDuplicates(ComboBox[] combos, Label lbl, PictureBox img)
        {
            bool duplicates = false;
            List<int> indices = new List<int>();
            foreach (ComboBox cbo in combos)
            {
                if (cbo.SelectedIndex != -1 && !string.IsNullOrEmpty(cbo.Text))
                {
                    if (indices.Contains(cbo.SelectedIndex))
                    {
                        duplicates = true;
                        break;
                    }
                    indices.Add(cbo.SelectedIndex);
                }
            }
            lbl.Visible = duplicates;
            img.Visible = duplicates;
        }
    }
}
