/*
 * A modal step-through dialog pairs each external person with at most one existing Person picked
 * from its candidate list, or with none, and returns the result through MatchedPeople. The
 * constructor fixes the order of the external persons in a list and seeds a result map with null
 * for each of them. m_curIndex points into that list. UpdateForm redraws both list views for that
 * index, and SaveMatch stores the current pick. The Back and Next handlers always call SaveMatch
 * before moving the index. Next sets DialogResult to OK once it passes the last entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ValneTix.UI.Controls;
using ValneTix.UI.Properties;
using ValneTix.Model.Core;
using ValneTix.Model.DBSync;
using System.Linq;

namespace ValneTix.UI.Forms
{
    internal class MatchSimilarPeopleForm : Form, ILocalizable
    {
        /// <summary>
        /// Used only to turn an external person's Club1ID into the club short name shown in its
        /// row.
        /// </summary>
        private IDictionary<long, FencingClub> m_clubMap;
        /// <summary>
        /// One sorter per lvMatches column, so the array index equals the column number.
        /// </summary>
        private readonly ListViewColumnSorter[] m_colSorters = new ListViewColumnSorter[10];
        private int m_curIndex;
        /// <summary>
        /// Holds -1 until a sort column is set. UpdateForm sets it to 2 on every redraw.
        /// </summary>
        private int m_curSortCol = -1;
        /// <summary>
        /// Gives the external persons a fixed, indexable order, taken from the key enumeration of
        /// the match list.
        /// </summary>
        private readonly List<ExternalPerson> m_allExtPers;
        /// <summary>
        /// Candidate Persons for each external person. A list may be empty, and Back and Next skip
        /// such entries.
        /// </summary>
        private readonly Dictionary<ExternalPerson, IEnumerable<Person>> m_matchList;
        /// <summary>
        /// Holds every external person as a key. A null value means no match has been chosen.
        /// </summary>
        private readonly Dictionary<ExternalPerson, Person> m_finalList;

        private IContainer components;
        private Label lblCount;
        private Button butBack;
        private Label label4;
        private Label label1;
        private Button butNext;
        private ListView lvExtPerson;
        private ColumnHeader colExtFenLast;
        private ColumnHeader colExtFenFirst;
        private ColumnHeader colExtFenClub;
        private ColumnHeader colExtFenBirth;
        private ColumnHeader colExtFenDiv;
        private ColumnHeader colExtFenGender;
        private ListView lvMatches;
        private ColumnHeader colMatchLast;
        private ColumnHeader colMatchFirst;
        private ColumnHeader colMatchClub;
        private ColumnHeader colMatchBorn;
        private ColumnHeader colMatchGender;
        private ColumnHeader colMatchCountry;
        private ColumnHeader colMatchDiv;
        private ColumnHeader colExtFenCountry;
        private CheckBox chkNoneAbove;
        private ColumnHeader colMatchMiddle;
        private ColumnHeader colMatchSuffix;
        private ColumnHeader colMatchNickname;
        private ColumnHeader colExtFenSuffix;
        private ColumnHeader colExtFenMiddle;
        private ColumnHeader colExtFenNickname;
        private Button butCancel;

        /// <summary>
        /// matchList needs at least one key, because UpdateForm reads index 0 of m_allExtPers at
        /// the end of the constructor.
        /// </summary>
        public MatchSimilarPeopleForm(Dictionary<ExternalPerson, IEnumerable<Person>> matchList,
            IDictionary<long, FencingClub> clubMap)
        {
            this.m_matchList = matchList;
            this.m_clubMap = clubMap;

            this.m_allExtPers = new List<ExternalPerson>();
            this.m_finalList = new Dictionary<ExternalPerson, Person>();
            foreach (var extPer in matchList.Keys)
            {
                this.m_allExtPers.Add(extPer);
                this.m_finalList.Add(extPer, null);
            }

            InitializeComponent();
            FontFixer.FixFonts(this);

            this.m_colSorters[0] = new StringListViewColumnSorter { ColumnNum = 0 };
            this.m_colSorters[1] = new StringListViewColumnSorter { ColumnNum = 1 };
            this.m_colSorters[2] = new StringListViewColumnSorter { ColumnNum = 2 };
            this.m_colSorters[3] = new StringListViewColumnSorter { ColumnNum = 3 };
            this.m_colSorters[4] = new StringListViewColumnSorter { ColumnNum = 4 };
            this.m_colSorters[5] = new StringListViewColumnSorter { ColumnNum = 5 };
            // Column 6 holds the birth year, so it is compared as a number rather than as text.
            this.m_colSorters[6] = new NumericListViewColumnSorter { ColumnNum = 6 };
            this.m_colSorters[7] = new StringListViewColumnSorter { ColumnNum = 7 };
            this.m_colSorters[8] = new StringListViewColumnSorter { ColumnNum = 8 };
            this.m_colSorters[9] = new StringListViewColumnSorter { ColumnNum = 9 };
            
            this.m_curIndex = 0;
            // The first entry is shown even when it has no candidates. Only Back and Next skip
            // empty entries.
            this.UpdateForm();
        }

        private void UpdateForm()
        {
            var curExtPer = this.m_allExtPers[this.m_curIndex];

            // Update form components
            this.butBack.Enabled = (this.m_curIndex > 0);
            this.butNext.Text = (this.m_curIndex == this.m_allExtPers.Count - 1)
                ? Strings.MatchSimilarPeopleForm_Finish
                : Strings.MatchSimilarPeopleForm_Next;
            // With index 2 of 5 entries, the label is formatted with 3 and 5.
            this.lblCount.Text = string.Format(Strings.MatchSimilarPeopleForm_PersonCount,
                this.m_curIndex + 1, this.m_allExtPers.Count);

            // Show the current ExternalPerson
            this.lvExtPerson.Items.Clear();
            this.lvExtPerson.Items.Add(ExtPersonToItem(curExtPer));

            // Show matches.
            this.lvMatches.Items.Clear();
            var matches = this.m_matchList[curExtPer];
            var curMatchedPer = this.m_finalList[curExtPer];
            foreach (var per in matches)
            {
                // Check if chosen for another external person.
                var takenSomewhere = false;
                // A candidate is hidden when it is already the choice of another external person,
                // but it stays visible for the person that chose it. If A chose P, then P is
                // missing from B's list but still shown and selected on A.
                foreach (var taken in this.m_finalList.Values)
                {
                    if (per == taken && per != curMatchedPer)
                    {
                        takenSomewhere = true;
                        break;
                    }
                }

                if (!takenSomewhere)
                {
                    var item = PersonToItem(per);
                    this.lvMatches.Items.Add(item);

                    if (curMatchedPer == per)
                    {
                        // Selecting the row raises lvMatches_SelectedIndexChanged, which unchecks
                        // chkNoneAbove.
                        item.Selected = true;
                    }
                }
            }

            // The CheckedChanged handler runs only if the value really changes. Setting it to true
            // clears any selection.
            this.chkNoneAbove.Checked = (curMatchedPer == null);

            // Sort the lvMatches by First
            this.m_curSortCol = 2;
            this.lvMatches.ListViewItemSorter = this.m_colSorters[2];
            this.lvMatches.Sort();
        }

        /// <summary>
        /// Subitems are added in the same column order that lvExtPerson and lvMatches declare.
        /// </summary>
        private ListViewItem ExtPersonToItem(ExternalPerson extPer)
        {
            var item = new ListViewItem();
            item.Tag = extPer;
            item.Text = extPer.LastName;
            item.SubItems.Add(extPer.Suffix);
            item.SubItems.Add(extPer.FirstName);
            item.SubItems.Add(extPer.MiddleName);
            item.SubItems.Add(extPer.NickName);
            // Gender stays blank when it is unknown.
            item.SubItems.Add(!extPer.IsMale.HasValue ? "" : (extPer.IsMale.Value ? "M" : "F"));
            item.SubItems.Add(!extPer.BirthDate.HasValue ? Strings.General_Unknown : extPer.BirthDate.Value.Year.ToString());
            // The club cell is filled only when Club1ID is in the map and maps to a non-null club.
            if (this.m_clubMap.ContainsKey(extPer.Club1ID) && this.m_clubMap[extPer.Club1ID] != null)
            {
                item.SubItems.Add(this.m_clubMap[extPer.Club1ID].ShortName);
            }
            else
            {
                item.SubItems.Add("");
            }

            if (string.IsNullOrEmpty(extPer.AuthDivAbbr))
            {
                item.SubItems.Add("");
            }
            else
            {
                // Only the text after the first pipe is shown, so "ab|cd" becomes "cd". With no
                // pipe, IndexOf gives -1 and Substring(0) keeps the whole string.
                var pipePos = extPer.AuthDivAbbr.IndexOf('|');
                item.SubItems.Add(extPer.AuthDivAbbr.Substring(pipePos + 1));
            }

            item.SubItems.Add(extPer.CountryAbbr);
            return item;
        }

        /// <summary>
        /// IsMale is a plain bool here, so the gender cell is never blank for an existing Person.
        /// </summary>
        private static ListViewItem PersonToItem(Person per)
        {
            return new ListViewItem
            {
                Tag = per,
                Text = per.LastName,
                SubItems =
                {
                    per.Suffix,
                    per.FirstName,
                    per.MiddleName,
                    per.NickName,
                    per.IsMale ? "M" : "F",
                    !per.BirthDate.HasValue ? Strings.General_Unknown : per.BirthDate.Value.Year.ToString(),
                    per.Club1 == null ? "" : per.Club1.ShortName,
                    per.Division == null ? "" : per.Division.Abbreviation,
                    per.Country == null ? "" : per.Country.Abbreviation
                }
            };
        }

        private void SaveMatch()
        {
            var curExtPer = this.m_allExtPers[this.m_curIndex];
            // A cleared selection counts the same as "none of the above". With MultiSelect off,
            // SelectedItems[0] is the only selected row.
            if (this.chkNoneAbove.Checked || this.lvMatches.SelectedItems.Count == 0)
            {
                this.m_finalList[curExtPer] = null;
            }
            else
            {
                this.m_finalList[curExtPer] = (Person) this.lvMatches.SelectedItems[0].Tag;
            }
        }

        /// <summary>
        /// Returns the internal dictionary itself. It includes entries that were skipped or never
        /// shown, and those keep a null value.
        /// </summary>
        public Dictionary<ExternalPerson, Person> MatchedPeople
        {
            get { return this.m_finalList; }
        }

        private void lvMatches_DoubleClick(object sender, EventArgs e)
        {
            // A double-click behaves like Next, so the clicked row is saved as the match.
            butNext_Click(null, null);
        }

        private void butBack_Click(object sender, EventArgs e)
        {
            SaveMatch();

            // Walks backward past entries with no candidates, and past entries whose candidates
            // are all taken by other entries. Index 0 is always redrawn when reached. If its list
            // is empty, the loop ends anyway because the index is no longer above zero.
            while (this.m_curIndex > 0)
            {
                this.m_curIndex--;
                var curExtPer = this.m_allExtPers[this.m_curIndex];
                if (this.m_matchList[curExtPer].Any() || this.m_curIndex == 0)
                {
                    UpdateForm();
                    if (this.lvMatches.Items.Count > 0)
                    {
                        break;
                    }
                }
            }
        }

        private void butNext_Click(object sender, EventArgs e)
        {
            SaveMatch();

            while (true)
            {
                // Entries with an empty candidate list are skipped without a redraw. An entry that
                // is redrawn but ends up with an empty lvMatches, because all its candidates are
                // taken, is passed over too.
                this.m_curIndex++;

                // See if we're done.
                if (this.m_curIndex >= this.m_allExtPers.Count)
                {
                    // Setting DialogResult on a modal form closes it. m_curIndex is left equal to
                    // the list count.
                    this.DialogResult = DialogResult.OK;
                    break;
                }

                var curExtPer = this.m_allExtPers[this.m_curIndex];
                if (this.m_matchList[curExtPer].Any())
                {
                    UpdateForm();
                    if (this.lvMatches.Items.Count > 0)
                    {
                        break;
                    }
                }
            }
        }

        private void butCancel_Click(object sender, EventArgs e)
        {
            // The dialog closes with Cancel only after the user confirms the prompt.
            if (UIUtil.ShowYesNoPrompt(Strings.MatchSimilarPeopleForm_Cancel,
                Strings.General_Cancel, true))
            {
                this.DialogResult = DialogResult.Cancel;
            }
        }

        private void lvMatches_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Guards against a column with no matching sorter.
            if (e == null || e.Column >= this.m_colSorters.Length)
            {
                return;
            }

            if (this.m_curSortCol == e.Column)
            {
                if (this.m_colSorters[e.Column].SortOrder == SortOrder.Ascending)
                {
                    this.m_colSorters[e.Column].SortOrder = SortOrder.Descending;
                }
                else
                {
                    this.m_colSorters[e.Column].SortOrder = SortOrder.Ascending;
                }
                this.lvMatches.Sort();
            }
            else
            {
                this.m_curSortCol = e.Column;
                // Assigning ListViewItemSorter makes the ListView sort at once, using the order
                // that sorter last held.
                this.lvMatches.ListViewItemSorter = this.m_colSorters[e.Column];
            }
        }

        private void lvMatches_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing a row overrides "none of the above".
            if (this.lvMatches.SelectedItems.Count > 0 && this.chkNoneAbove.Checked)
            {
                this.chkNoneAbove.Checked = false;
            }
        }

        private void chkNoneAbove_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chkNoneAbove.Checked)
            {
                foreach (ListViewItem item in this.lvMatches.Items)
                {
                    item.Selected = false;
                }
            }
            else
            {
                // Unchecking is refused when there is nothing to pick. Setting Checked back to
                // true re-enters this handler and takes the clearing branch.
                if (this.lvMatches.Items.Count == 0)
                {
                    this.chkNoneAbove.Checked = true;
                    return;
                }

                if (this.lvMatches.SelectedItems.Count == 0)
                {
                    // Unchecking with no selection picks the first row, so the state never shows
                    // "no choice" while the box is clear.
                    this.lvMatches.Items[0].Selected = true;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The labels, sizes and header texts come from the form's resources. The column order
        /// added here must stay in step with the subitem order built in ExtPersonToItem and
        /// PersonToItem, and with the m_colSorters indexes.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(MatchSimilarPeopleForm));
            this.lblCount = new Label();
            this.butBack = new Button();
            this.label4 = new Label();
            this.label1 = new Label();
            this.butNext = new Button();
            this.lvExtPerson = new ListView();
            this.colExtFenLast = new ColumnHeader();
            this.colExtFenSuffix = new ColumnHeader();
            this.colExtFenFirst = new ColumnHeader();
            this.colExtFenMiddle = new ColumnHeader();
            this.colExtFenNickname = new ColumnHeader();
            this.colExtFenGender = new ColumnHeader();
            this.colExtFenBirth = new ColumnHeader();
            this.colExtFenClub = new ColumnHeader();
            this.colExtFenDiv = new ColumnHeader();
            this.colExtFenCountry = new ColumnHeader();
            this.lvMatches = new ListView();
            this.colMatchLast = new ColumnHeader();
            this.colMatchSuffix = new ColumnHeader();
            this.colMatchFirst = new ColumnHeader();
            this.colMatchMiddle = new ColumnHeader();
            this.colMatchNickname = new ColumnHeader();
            this.colMatchGender = new ColumnHeader();
            this.colMatchBorn = new ColumnHeader();
            this.colMatchClub = new ColumnHeader();
            this.colMatchDiv = new ColumnHeader();
            this.colMatchCountry = new ColumnHeader();
            this.chkNoneAbove = new CheckBox();
            this.butCancel = new Button();
            this.SuspendLayout();
            // 
            // lblCount
            // 
            resources.ApplyResources(this.lblCount, "lblCount");
            this.lblCount.Name = "lblCount";
            // 
            // butBack
            // 
            resources.ApplyResources(this.butBack, "butBack");
            this.butBack.Name = "butBack";
            this.butBack.Click += new EventHandler(this.butBack_Click);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // butNext
            // 
            resources.ApplyResources(this.butNext, "butNext");
            this.butNext.Name = "butNext";
            this.butNext.Click += new EventHandler(this.butNext_Click);
            // 
            // lvExtPerson
            // 
            resources.ApplyResources(this.lvExtPerson, "lvExtPerson");
            this.lvExtPerson.Columns.AddRange(new ColumnHeader[]
            {
                this.colExtFenLast,
                this.colExtFenSuffix,
                this.colExtFenFirst,
                this.colExtFenMiddle,
                this.colExtFenNickname,
                this.colExtFenGender,
                this.colExtFenBirth,
                this.colExtFenClub,
                this.colExtFenDiv,
                this.colExtFenCountry
            });
            this.lvExtPerson.FullRowSelect = true;
            this.lvExtPerson.GridLines = true;
            this.lvExtPerson.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.lvExtPerson.HideSelection = false;
            this.lvExtPerson.MultiSelect = false;
            this.lvExtPerson.Name = "lvExtPerson";
            this.lvExtPerson.Scrollable = false;
            this.lvExtPerson.UseCompatibleStateImageBehavior = false;
            this.lvExtPerson.View = View.Details;
            // 
            // lvExtPerson columns
            // 
            resources.ApplyResources(this.colExtFenLast, "colExtFenLast");
            resources.ApplyResources(this.colExtFenSuffix, "colExtFenSuffix");
            resources.ApplyResources(this.colExtFenFirst, "colExtFenFirst");
            resources.ApplyResources(this.colExtFenMiddle, "colExtFenMiddle");
            resources.ApplyResources(this.colExtFenNickname, "colExtFenNickname");
            resources.ApplyResources(this.colExtFenGender, "colExtFenGender");
            resources.ApplyResources(this.colExtFenBirth, "colExtFenBirth");
            resources.ApplyResources(this.colExtFenClub, "colExtFenClub");
            resources.ApplyResources(this.colExtFenDiv, "colExtFenDiv");
            resources.ApplyResources(this.colExtFenCountry, "colExtFenCountry");
            // 
            // lvMatches
            // 
            resources.ApplyResources(this.lvMatches, "lvMatches");
            this.lvMatches.Columns.AddRange(new ColumnHeader[]
            {
                this.colMatchLast,
                this.colMatchSuffix,
                this.colMatchFirst,
                this.colMatchMiddle,
                this.colMatchNickname,
                this.colMatchGender,
                this.colMatchBorn,
                this.colMatchClub,
                this.colMatchDiv,
                this.colMatchCountry
            });
            this.lvMatches.FullRowSelect = true;
            this.lvMatches.GridLines = true;
            this.lvMatches.HideSelection = false;
            this.lvMatches.MultiSelect = false;
            this.lvMatches.Name = "lvMatches";
            this.lvMatches.UseCompatibleStateImageBehavior = false;
            this.lvMatches.View = View.Details;
            this.lvMatches.ColumnClick += new ColumnClickEventHandler(this.lvMatches_ColumnClick);
            this.lvMatches.SelectedIndexChanged += new EventHandler(this.lvMatches_SelectedIndexChanged);
            this.lvMatches.DoubleClick += new EventHandler(this.lvMatches_DoubleClick);
            // 
            // lvMatches columns
            // 
            resources.ApplyResources(this.colMatchLast, "colMatchLast");
            resources.ApplyResources(this.colMatchSuffix, "colMatchSuffix");
            resources.ApplyResources(this.colMatchFirst, "colMatchFirst");
            resources.ApplyResources(this.colMatchMiddle, "colMatchMiddle");
            resources.ApplyResources(this.colMatchNickname, "colMatchNickname");
            resources.ApplyResources(this.colMatchGender, "colMatchGender");
            resources.ApplyResources(this.colMatchBorn, "colMatchBorn");
            resources.ApplyResources(this.colMatchClub, "colMatchClub");
            resources.ApplyResources(this.colMatchDiv, "colMatchDiv");
            resources.ApplyResources(this.colMatchCountry, "colMatchCountry");
            // 
            // chkNoneAbove
            // 
            resources.ApplyResources(this.chkNoneAbove, "chkNoneAbove");
            this.chkNoneAbove.Name = "chkNoneAbove";
            this.chkNoneAbove.UseVisualStyleBackColor = true;
            this.chkNoneAbove.CheckedChanged += new EventHandler(this.chkNoneAbove_CheckedChanged);
            // 
            // butCancel
            // 
            resources.ApplyResources(this.butCancel, "butCancel");
            this.butCancel.Name = "butCancel";
            this.butCancel.Click += new EventHandler(this.butCancel_Click);
            // 
            // MatchSimilarPeopleForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.chkNoneAbove);
            this.Controls.Add(this.lvMatches);
            this.Controls.Add(this.lvExtPerson);
            this.Controls.Add(this.lblCount);
            this.Controls.Add(this.butBack);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.butNext);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MatchSimilarPeopleForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
