/*
 * Base class for ListView comparers; it holds the sort direction (default ascending) and the
 * subitem index (default 0) that subclasses read in Compare.
 */
using System.Collections;
using System.Windows.Forms;

namespace ValneTix.UI.Controls
{
	abstract class ListViewColumnSorter : IComparer
	{
		protected SortOrder m_sortOrder = SortOrder.Ascending;	//ascending or desc
		protected int		m_colNum = 0;						//which column to compare?

		public SortOrder SortOrder
		{
			get{return m_sortOrder;}
			set{m_sortOrder = value;}
		}



		public int ColumnNum
		{
			get{return m_colNum;}
			set{m_colNum = value;}
		}

		#region IComparer Members

		public abstract int Compare(object x, object y);
		#endregion
	}
}
