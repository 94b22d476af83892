/*
 * Sorts grid cells alphabetically: CompareRow ignores the sort event arguments and forwards to
 * Compare, which casts both values to string and compares them by the current culture, ignoring
 * case.
 */
using System;
using System.Windows.Forms;
using System.Collections;

namespace ValneTix.UI.Controls
{
	class AlphaGridColumnSorter : IDataGridRowComparer, IComparer
	{
		#region IDataGridRowComparer Members
		public int CompareRow(DataGridViewSortCompareEventArgs e, object x, object y)
		{
			return Compare(x, y);
		}
		#endregion

		#region IComparer Members
		public int Compare(object x, object y)
		{
			string szleft = (string)x;
			string szright = (string)y;
			return string.Compare(szleft, szright, StringComparison.CurrentCultureIgnoreCase);
		}
		#endregion
	}
}
