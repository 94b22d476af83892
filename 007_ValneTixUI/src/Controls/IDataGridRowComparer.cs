/*
 * Extends IComparer with a row comparison that also receives the grid's sort event arguments.
 */
using System.Collections.Generic;

using System.Windows.Forms;

namespace ValneTix.UI.Controls
{
	internal interface IDataGridRowComparer : System.Collections.IComparer
	{
		int CompareRow(DataGridViewSortCompareEventArgs e, object x, object y);
	}
}
