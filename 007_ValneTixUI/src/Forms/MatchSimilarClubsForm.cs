using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ValneTix.Model.Core;
using ValneTix.Model.DBSync;
using ValneTix.UI.Controls;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms {
    /// <summary>
    /// When an external database is being synced into this application, the external divisions & clubs may not
    /// have an exact 1-to-1 match in the local database.  This dialog allows the user to choose, for each
    /// external club, its corresponding local club (or no match).
    /// </summary>
    internal partial class MatchSimilarClubsForm : Form, ILocalizable {
        private int m_curIndex;
        private List<ExternalClub> m_allExtClubs;
        private bool m_bIsMemCheck;

        /// <summary> Each external club mapped to its possible club matches </summary>
        private Dictionary<ExternalClub, IEnumerable<FencingClub>> m_toMatchList;

        /// <summary> Each external club mapped to its final matched club.  Guaranteed no set equals some other club. </summary>
        private Dictionary<ExternalClub, FencingClub> m_finalList;

        private int m_curSortCol = -1;
        /// <summary>
        /// Only the first four columns get sorters; clicks on the fifth column are ignored.
        /// </summary>
        private ListViewColumnSorter[] m_colSorters = new ListViewColumnSorter[4];


        /// <param name="toMatchList"> each external club mapped to its possible club matches </param>
        /// <param name="bIsMemCheck"> if true, this form is prompting to verify USFA member databases.  This
        ///                  simplifies the wording and removes the Cancel button </param>
        public MatchSimilarClubsForm(Dictionary<ExternalClub, IEnumerable<FencingClub>> toMatchList,
                                     bool bIsMemCheck) {
            m_toMatchList = toMatchList;
            m_bIsMemCheck = bIsMemCheck;
            m_allExtClubs = new List<ExternalClub>();
            m_finalList = new Dictionary<ExternalClub, FencingClub>();
            foreach (ExternalClub club in toMatchList.Keys) {
                m_allExtClubs.Add(club);
                // Every external club starts unmatched (null), so MatchedClubs holds a key for
                // each input club.
                m_finalList.Add(club, null);
            }

            InitializeComponent();
            FontFixer.FixFonts(this);
            m_colSorters[0] = new StringListViewColumnSorter();
            m_colSorters[0].ColumnNum = 0;
            m_colSorters[1] = new StringListViewColumnSorter();
            m_colSorters[1].ColumnNum = 1;
            m_colSorters[2] = new StringListViewColumnSorter();
            m_colSorters[2].ColumnNum = 2;
            m_colSorters[3] = new StringListViewColumnSorter();
            m_colSorters[3].ColumnNum = 3;
            if (bIsMemCheck) {
                lblCount.Visible = false;
                butBack.Visible = false;
                // Cancel must read butNext.Left before it is overwritten; Next then takes the
                // hidden Back button's place.
                butCancel.Left = butNext.Left;
                butNext.Left = butBack.Left;
                butNext.Text = Strings.Button_OK;
            }

            m_curIndex = 0;
            // The dictionary must hold at least one club, since UpdateForm indexes entry 0.
            UpdateForm();
        }

        /// <summary>
        /// Repopulates the form from the data source for the current external club
        /// </summary>
        private void UpdateForm() {
            ExternalClub cur = m_allExtClubs[m_curIndex];
            butBack.Enabled = (m_curIndex > 0);
            if (m_curIndex == m_allExtClubs.Count - 1) {
                butNext.Text = m_bIsMemCheck ? Strings.Button_OK : Strings.MatchSimilarClubsForm_Finish;
            } else {
                butNext.Text = Strings.MatchSimilarClubsForm_Next;
            }
            lblCount.Text = String.Format(Strings.MatchSimilarClubsForm_ClubCount, m_curIndex + 1,
                                          m_allExtClubs.Count);
            lvExtClub.Items.Clear();
            lvExtClub.Items.Add(ExtClubToItem(cur));
            lvMatches.Items.Clear();
            IEnumerable<FencingClub> possibleMatches = m_toMatchList[cur];
            FencingClub finalSelection = m_finalList[cur];
            foreach (FencingClub club in possibleMatches) {
                // Check to see if this club has already been matched to someone else
                bool bHaveMatch = false;
                // A candidate already chosen for a different external club is hidden, but this
                // club's own saved choice stays listed so it can be reselected.
                foreach (FencingClub alreadyMatched in m_finalList.Values) {
                    if (club == alreadyMatched && club != finalSelection) {
                        bHaveMatch = true;
                        break;
                    }
                }

                if (bHaveMatch == false) {
                    ListViewItem lvi = ClubToItem(club);
                    lvMatches.Items.Add(lvi);
                    if (finalSelection == club) {
                        lvi.Selected = true;
                    }
                }
            }

            // Set only after the list is filled: selecting rows above unchecks this box, so this
            // line restores the saved state. Checking it clears any selection; unchecking it with
            // an empty list re-checks it.
            chkNoneAbove.Checked = (finalSelection == null);
        }

        /// <summary> Converts a club object into an appropriate ListViewItem </summary>
        private static ListViewItem ExtClubToItem(ExternalClub extClub) {
            ListViewItem retVal = new ListViewItem();
            retVal.Tag = extClub;
            retVal.Text = extClub.Name;
            retVal.SubItems.Add(extClub.Abbreviation);
            retVal.SubItems.Add(extClub.Location);
            if (String.IsNullOrEmpty(extClub.AuthDivAbbr)) {
                retVal.SubItems.Add("");
            } else {
                // With no '|' IndexOf gives -1 and Substring(0) keeps the whole text; otherwise
                // only the part after the first '|' is shown, e.g. "X|Y" shows "Y".
                int nIndex = extClub.AuthDivAbbr.IndexOf('|');
                retVal.SubItems.Add(extClub.AuthDivAbbr.Substring(nIndex + 1));
            }

            retVal.SubItems.Add(extClub.CountryAbbr);
            return retVal;
        }

        /// <summary> Converts a Club object into an appropriate 'possible match' ListViewItem </summary>
        private static ListViewItem ClubToItem(FencingClub fc) {
            ListViewItem retVal = new ListViewItem {
                Tag = fc,
                Text = fc.Name,
                SubItems = {
                    fc.Abbreviation,
                    fc.Location,
                    fc.Division == null ? "" : fc.Division.Abbreviation,
                    fc.Country == null ? "" : fc.Country.Abbreviation
                }
            };
            return retVal;
        }

        /// <summary> Records the current match-with selection </summary>
        private void SaveMatch() {
            ExternalClub extClub = m_allExtClubs[m_curIndex];
            // No selection counts as "none of the above" and is recorded as null.
            if (chkNoneAbove.Checked || lvMatches.SelectedItems.Count == 0) {
                m_finalList[extClub] = null;
            } else {
                m_finalList[extClub] = (FencingClub) lvMatches.SelectedItems[0].Tag;
            }
        }

        public Dictionary<ExternalClub, FencingClub> MatchedClubs {
            get { return m_finalList; }
        }

        private void lvMatches_DoubleClick(object sender, EventArgs e) {
            // Double-clicking a candidate accepts it and advances, like Next.
            butNext_Click(null, null); // "next" works the same way
        }

        private void butBack_Click(object sender, EventArgs e) {
            // Walks back to the nearest earlier club that still shows at least one candidate,
            // stopping at index 0.
            SaveMatch();
            while (m_curIndex > 0) {
                m_curIndex--;
                ExternalClub nextClub = m_allExtClubs[m_curIndex];
                if (m_toMatchList[nextClub].Any() || m_curIndex == 0) {
                    UpdateForm();
                    if (lvMatches.Items.Count > 0) {
                        break;
                    }
                }
            }
        }

        private void butNext_Click(object sender, EventArgs e) {
            // Save before moving so this choice is recorded and hidden from the candidate lists of
            // later clubs.
            SaveMatch();
            // Skips clubs with no candidates or whose candidates are all taken; moving past the
            // last club closes the dialog with OK.
            while (true) {
                m_curIndex++;
                if (m_curIndex >= m_allExtClubs.Count) {
                    DialogResult = DialogResult.OK;
                    break;
                }

                ExternalClub nextClub = m_allExtClubs[m_curIndex];
                if (m_toMatchList[nextClub].Any()) {
                    UpdateForm();
                    if (lvMatches.Items.Count > 0) {
                        break;
                    }
                }
            }
        }

        private void butCancel_Click(object sender, EventArgs e) {
            if (m_bIsMemCheck ||
                UIUtil.ShowYesNoPrompt(Strings.MatchSimilarClubsForm_CancelConfirm, Strings.General_Cancel, true)) {
                DialogResult = DialogResult.Cancel;
            }
        }

        private void lvMatches_ColumnClick(object sender, ColumnClickEventArgs e) {
            if (e == null || e.Column >= m_colSorters.Length) {
                return;
            }

            if (m_curSortCol == e.Column) {
                // Reverse the current sort direction for this column
                if (m_colSorters[e.Column].SortOrder == SortOrder.Ascending) {
                    m_colSorters[e.Column].SortOrder = SortOrder.Descending;
                } else {
                    m_colSorters[e.Column].SortOrder = SortOrder.Ascending;
                }
                // The sorter object is unchanged, so the list must be re-sorted explicitly after
                // flipping the direction.
                lvMatches.Sort();
            } else {
                m_curSortCol = e.Column;
                // Assigning ListViewItemSorter sorts at once; each column keeps its own last
                // direction.
                lvMatches.ListViewItemSorter = m_colSorters[e.Column];
            }
        }

        private void lvMatches_SelectedIndexChanged(object sender, EventArgs e) {
            if (lvMatches.SelectedItems.Count > 0 && chkNoneAbove.Checked) {
                chkNoneAbove.Checked = false;
            }
        }

        private void chkNoneAbove_CheckedChanged(object sender, EventArgs e) {
            if (chkNoneAbove.Checked) {
                foreach (ListViewItem lvItem in lvMatches.Items) {
                    lvItem.Selected = false;
                }
            } else {
                // With no candidates the only valid answer is "none", so the box is forced to stay
                // checked.
                if (lvMatches.Items.Count == 0) {
                    chkNoneAbove.Checked = true; // force it to remain checked
                } else if (lvMatches.SelectedItems.Count == 0) {
                    // Unchecking "none" with nothing selected picks the first row so a match is
                    // always recorded.
                    lvMatches.Items[0].Selected = true;
                }
            }
        }
    }
}
