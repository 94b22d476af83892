/*
 * ListView comparers that read the subitem at ColumnNum. They compare its text as a string or a
 * number, or compare a DateTime stored in its Tag. Descending order is made by swapping the
 * arguments.
 */
using System;
using System.Windows.Forms;
using System.Globalization;

namespace ValneTix.UI.Controls
{
	class StringListViewColumnSorter : ListViewColumnSorter
	{
		public override int Compare(object x, object y)
		{
			ListViewItem lx = (ListViewItem)x;
			ListViewItem ly = (ListViewItem)y;
			// An item with fewer subitems than ColumnNum + 1 throws here.
			string str1 = lx.SubItems[m_colNum].Text;
			string str2 = ly.SubItems[m_colNum].Text;

			if(m_sortOrder == SortOrder.Ascending)
				return string.Compare(str1, str2, StringComparison.CurrentCultureIgnoreCase);
			else
				return string.Compare(str2, str1, StringComparison.CurrentCultureIgnoreCase);
		}
	}

	class NumericListViewColumnSorter : ListViewColumnSorter
	{
		public override int Compare(object x, object y)
		{
			ListViewItem lx = (ListViewItem)x;
			ListViewItem ly = (ListViewItem)y;
			string str1 = lx.SubItems[m_colNum].Text;
			string str2 = ly.SubItems[m_colNum].Text;

            float num1 = 0.0f;
            float num2 = 0.0f;
            if (str1 != "")
            {
                try
                {
                    // Currency style accepts symbols, thousands separators and parentheses, so
                    // "($1,234.50)" reads as -1234.5 under a dollar culture. Blank or unparseable
                    // text counts as 0 and ties with real zeros.
                    num1 = float.Parse(str1, NumberStyles.Currency);
                }
                catch
                {
                    num1 = 0.0f;
                }
            }
            if (str2 != "")
            {
                try
                {
                    num2 = float.Parse(str2, NumberStyles.Currency);
                }
                catch
                {
                    num2 = 0.0f;
                }
            }
			if(m_sortOrder == SortOrder.Ascending)
				return num1.CompareTo(num2);
			else
				return num2.CompareTo(num1);
		}
	}

	class DateTimeListViewColumnSorter : ListViewColumnSorter
	{
		public override int Compare(object x, object y)
		{
			ListViewItem lx = (ListViewItem)x;
			ListViewItem ly = (ListViewItem)y;
			// Dates are compared from the Tag, so the displayed format does not affect order; the
			// Tag must hold a boxed DateTime.
			DateTime origDate1 = (DateTime)lx.SubItems[m_colNum].Tag;
			DateTime origDate2 = (DateTime)ly.SubItems[m_colNum].Tag;
			if(m_sortOrder == SortOrder.Ascending)
				return DateTime.Compare(origDate1, origDate2);
			else
				return DateTime.Compare(origDate2, origDate1);
		}
	}
}
