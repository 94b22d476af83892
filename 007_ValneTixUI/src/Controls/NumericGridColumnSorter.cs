/*
 * Comparers for DataGridView columns. Each forwards CompareRow to Compare and ignores the event
 * arguments. They sort plain numbers, the number inside a pool label, strip labels that may be
 * integers, and strip labels that may be times. Null handling differs between them: the numeric
 * sorter puts null first, while the strip sorters put null and blank cells last.
 */
using System;
using System.Windows.Forms;
using System.Collections;

namespace ValneTix.UI.Controls
{
	class NumericGridColumnSorter : IDataGridRowComparer, IComparer
	{
		/// <summary>
		/// When true, values within 0.0001 of zero are treated as float.MaxValue, so they sort
		/// after every real number and tie with text that does not parse.
		/// </summary>
		private bool m_bZeroAsMaxInt;

		public NumericGridColumnSorter(bool bZeroAsMaxInt)
		{
			m_bZeroAsMaxInt = bZeroAsMaxInt;
		}

        #region IDataGridRowComparer Members
        public int CompareRow(DataGridViewSortCompareEventArgs e, object x, object y)
		{
			return Compare(x, y);
		}
        #endregion

		#region IComparer Members
		public int Compare(object x, object y)
		{
			if(x == null && y == null) return 0;
			if(x == null) return -1;
			if(y == null) return 1;
			float fleft, fright;
			// Text that does not parse as a float under the current culture becomes MaxValue, so
			// "n/a" sorts after 42.
			if(!float.TryParse(x.ToString(), out fleft))
				fleft = float.MaxValue;
			if(m_bZeroAsMaxInt && Math.Abs(fleft) < 0.0001F)
				fleft = float.MaxValue;
			if(!float.TryParse(y.ToString(), out fright))
				fright = float.MaxValue;
			if(m_bZeroAsMaxInt && Math.Abs(fright) < 0.0001F)
				fright = float.MaxValue;
			// Two MaxValue results compare as 0, so zero cells and unparseable cells are not
			// ordered among themselves.
			return fleft.CompareTo(fright);
		}
		#endregion
	}

	class PoolNumColumnSorter : IDataGridRowComparer, IComparer
	{
		#region IDataGridRowComparer Members
		public int CompareRow(DataGridViewSortCompareEventArgs e, object x, object y)
		{
			return Compare(x, y);
		}
		#endregion

		#region IComparer Members
		/// <summary>
		/// Takes the run of characters that starts at the first digit 1-9 and ends at the next
		/// space, and compares it as an int. For example, "Pool 12 (A)" gives start 5, end 7 and
		/// the number 12. The label needs both a digit and a space after the number; anything else
		/// throws and the pair compares equal.
		/// </summary>
		public int Compare(object x, object y)
		{
			try
			{
				string left = (string)x;
				string right = (string)y;
            
				//find the first number
				int startNum1 = left.IndexOfAny(new char[]{'1','2','3','4','5','6','7','8','9'});
				int startNum2 = right.IndexOfAny(new char[]{'1','2','3','4','5','6','7','8','9'});
				int endNum1 = left.IndexOf(' ', startNum1);
				int endNum2 = right.IndexOf(' ', startNum2);
				int numLeft = int.Parse(left.Substring(startNum1, endNum1-startNum1));
				int numRight = int.Parse(right.Substring(startNum2, endNum2-startNum2));
				return numLeft.CompareTo(numRight);
			}
			catch
			{
				return 0;
			}
		}
		#endregion
	}

	class StripNumColumnSorter : IDataGridRowComparer, IComparer
	{
		#region IDataGridRowComparer Members
		public int CompareRow(DataGridViewSortCompareEventArgs e, object x, object y)
		{
			return Compare(x, y);
		}
		#endregion

		#region IComparer Members
		/// <summary>
		/// Null cells, non-string cells and blank cells sort after everything else. Text is trimmed
		/// and uppercased first.
		/// </summary>
		public int Compare(object x, object y)
		{
			try
			{
				string left = x as string;
				string right = y as string;
				if (left == null && right == null) 
					return 0;
				if (left == null) 
					return 1;
				if (right == null) 
					return -1;

				left = left.Trim().ToUpper();
				right = right.Trim().ToUpper();

				//empty
				if (left.Length == 0 && right.Length == 0) 
					return 0;
				if (left.Length == 0)
					return 1;
				if (right.Length == 0)
					return -1;

				int numLeft, numRight;
				// Numeric order is used only when both sides parse. "10" sorts after "9", but for
				// "10A" against "9" the ordinal comparison puts "10A" first because '1' < '9'.
				if (int.TryParse(left, out numLeft) && int.TryParse(right, out numRight))
					return numLeft.CompareTo(numRight);
				else
					return string.CompareOrdinal(left, right);
			}
			catch
			{
				return 0;
			}
		}
		#endregion
	}

	class StripTimeColumnSorter : IDataGridRowComparer, IComparer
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
			try
			{
				string left = x as string;
				string right = y as string;
				if (left == null && right == null) 
					return 0;
				if (left == null) 
					return 1;
				if (right == null) 
					return -1;

				left = left.Trim().ToUpper();
				right = right.Trim().ToUpper();

				//empty
				if (left.Length == 0 && right.Length == 0) 
					return 0;
				if (left.Length == 0)
					return 1;
				if (right.Length == 0)
					return -1;

				DateTime leftTime, rightTime;
				// Times parse under the current culture, so "9:30 AM" sorts before "10:00 AM",
				// which a plain ordinal comparison would reverse.
				if (DateTime.TryParse(left, out leftTime) && DateTime.TryParse(right, out rightTime))
					return leftTime.CompareTo(rightTime);
				else
					return string.CompareOrdinal(left, right);
			}
			catch
			{
				return 0;
			}
		}
		#endregion
	}

}
