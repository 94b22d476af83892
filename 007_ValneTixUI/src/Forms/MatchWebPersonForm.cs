/*
 * Shows a dialog in which the user pairs one local Person with one of several ExternalPerson
 * candidates, or with none. The constructor puts the local person as the only row of lvPerson and
 * each candidate as a row of lvMatches, checks the "none of the above" box, and sorts the
 * candidates by column 2, the first name. Two handlers keep the checkbox and a candidate selection
 * mutually exclusive. OK, or a double-click on a candidate, stores the chosen candidate or null in
 * MatchedPerson and closes with DialogResult.OK.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using ValneTix.Model.Core;
using ValneTix.Model.DBSync;
using ValneTix.UI.Controls;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
	internal partial class MatchWebPersonForm : Form, ILocalizable
	{
		private ExternalPerson m_matchedPerson;
		/// <summary>
		/// Index of the lvMatches column now sorted; -1 means no column has been chosen yet.
		/// </summary>
		private int m_curSortCol = -1;

		/// <summary>
		/// One sorter per lvMatches column, indexed by column number; the length of 10 also limits
		/// which column clicks lvMatches_ColumnClick acts on.
		/// </summary>
		private ListViewColumnSorter[] m_colSorters = new ListViewColumnSorter[10];

		public MatchWebPersonForm(Person per, IEnumerable<ExternalPerson> matches)
		{
			InitializeComponent();
			FontFixer.FixFonts(this);   // *localized*

			m_colSorters[0] = new StringListViewColumnSorter();
			m_colSorters[0].ColumnNum = 0;
			m_colSorters[1] = new StringListViewColumnSorter();
			m_colSorters[1].ColumnNum = 1;
			m_colSorters[2] = new StringListViewColumnSorter();
			m_colSorters[2].ColumnNum = 2;
			m_colSorters[3] = new StringListViewColumnSorter();
			m_colSorters[3].ColumnNum = 3;
			m_colSorters[4] = new StringListViewColumnSorter();
			m_colSorters[4].ColumnNum = 4;
			m_colSorters[5] = new StringListViewColumnSorter();
			m_colSorters[5].ColumnNum = 5;
			m_colSorters[6] = new NumericListViewColumnSorter();
			m_colSorters[6].ColumnNum = 6;
			m_colSorters[7] = new StringListViewColumnSorter();
			m_colSorters[7].ColumnNum = 7;
			m_colSorters[8] = new StringListViewColumnSorter();
			m_colSorters[8].ColumnNum = 8;
			m_colSorters[9] = new StringListViewColumnSorter();
			m_colSorters[9].ColumnNum = 9;

			lvPerson.Items.Add(PersonToItem(per));

			foreach (ExternalPerson perMatch in matches)
			{
				ListViewItem matchItem = ExtPersonToItem(perMatch);
				lvMatches.Items.Add(matchItem);
			}

			// Setting Checked here runs chkNoneAbove_CheckedChanged, which clears every selection,
			// so the dialog opens with no candidate chosen.
			chkNoneAbove.Checked = true;
			m_curSortCol = 2;
			lvMatches.ListViewItemSorter = m_colSorters[2];
			lvMatches.Sort();
		}

		//*****************************************************************************
		private ListViewItem ExtPersonToItem(ExternalPerson extPer)
		{
			ListViewItem item = new ListViewItem();
			item.Tag = extPer;
			item.Text = extPer.LastName;
			item.SubItems.Add(extPer.Suffix);
			item.SubItems.Add(extPer.FirstName);
			item.SubItems.Add(extPer.MiddleName);
			item.SubItems.Add(extPer.NickName);
			// A null IsMale leaves the gender cell empty, and only the birth year is shown, so a
			// 1990 birth date shows "1990".
			item.SubItems.Add(extPer.IsMale == null ? "" : (extPer.IsMale.Value ? "M" : "F"));
			item.SubItems.Add(extPer.BirthDate == null ? Strings.General_Unknown : extPer.BirthDate.Value.Year.ToString());
			// Candidates have no club value, so this cell stays blank to keep the division and
			// country in their columns.
			item.SubItems.Add("");
			if (string.IsNullOrEmpty(extPer.AuthDivAbbr))
			{
				item.SubItems.Add("");
			}
			else
			{
				// Only the text after the first '|' is shown: "AB|CD" shows "CD", and with no '|'
				// IndexOf gives -1, so Substring(0) keeps the whole string.
				int pipeIndex = extPer.AuthDivAbbr.IndexOf('|');
				item.SubItems.Add(extPer.AuthDivAbbr.Substring(pipeIndex + 1));
			}
			item.SubItems.Add(extPer.CountryAbbr);
			return item;
		}

		//*****************************************************************************
		private static ListViewItem PersonToItem(Person per)
		{
			// Fills the same ten columns as ExtPersonToItem; IsMale is a plain bool here, so
			// gender is always "M" or "F", and a missing club, division or country shows as an
			// empty cell.
			ListViewItem item = new ListViewItem()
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
					per.BirthDate == null ? Strings.General_Unknown : per.BirthDate.Value.Year.ToString(),
					per.Club1 == null ? "" : per.Club1.ShortName,
					per.Division == null ? "" : per.Division.Abbreviation,
					per.Country == null ? "" : per.Country.Abbreviation,
				},
			};
			return item;
		}

		//*****************************************************************************
		public ExternalPerson MatchedPerson
		{
			get
			{
				return m_matchedPerson;
			}
		}

		//*****************************************************************************
		private void MatchWebPersonForm_Shown(object sender, EventArgs e)
		{
			this.BringToFront();
		}

		//*****************************************************************************
		private void lvMatches_DoubleClick(object sender, EventArgs e)
		{
			// Runs the OK logic directly, so a double-click closes the dialog; the null arguments
			// are ignored by butOk_Click.
			butOk_Click(null, null);
		}

		//*****************************************************************************
		private void butOk_Click(object sender, EventArgs e)
		{
			// The result is null when the box is checked or no row is selected; otherwise it is
			// the ExternalPerson that ExtPersonToItem put in the row's Tag.
			if (chkNoneAbove.Checked || lvMatches.SelectedItems.Count == 0)
			{
				m_matchedPerson = null;
			}
			else
			{
				m_matchedPerson = lvMatches.SelectedItems[0].Tag as ExternalPerson;
			}
			DialogResult = DialogResult.OK;
		}

		//*****************************************************************************
		private void lvMatches_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			// Clicks on columns beyond the sorter array are ignored.
			if (e == null || e.Column >= m_colSorters.Length)
				return;

			// A second click on the sorted column flips its order and sorts again. A click on
			// another column installs that column's sorter, which makes the ListView sort with the
			// order that sorter last had.
			if (m_curSortCol == e.Column)
			{
				if (m_colSorters[e.Column].SortOrder == SortOrder.Ascending)
				{
					m_colSorters[e.Column].SortOrder = SortOrder.Descending;
				}
				else
				{
					m_colSorters[e.Column].SortOrder = SortOrder.Ascending;
				}
				lvMatches.Sort();
			}
			else
			{
				m_curSortCol = e.Column;
				lvMatches.ListViewItemSorter = m_colSorters[e.Column];
			}
		}

		//*****************************************************************************
		private void lvMatches_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Choosing a candidate unchecks "none of the above".
			if (lvMatches.SelectedItems.Count > 0 && chkNoneAbove.Checked)
				chkNoneAbove.Checked = false;
		}

		//*****************************************************************************
		private void chkNoneAbove_CheckedChanged(object sender, EventArgs e)
		{
			// Checking the box clears all selections. Unchecking it with no candidates checks it
			// again. Unchecking it with none selected selects the first row in the current sort
			// order.
			if (chkNoneAbove.Checked)
			{
				foreach (ListViewItem item in lvMatches.Items)
				{
					item.Selected = false;
				}
			}
			else if (lvMatches.Items.Count == 0)    // if list view is empty, don't allow control to clear itself
			{
				chkNoneAbove.Checked = true;
			}
			else
			{
				if (lvMatches.SelectedItems.Count == 0)
				{
					lvMatches.Items[0].Selected = true;
				}
			}
		}
	}
}
