/*
 * RefInList pairs a referee with the text shown for them. That text is the long name, optionally
 * followed by affiliations and an appended suffix. RefereeColumnSorter orders cells holding these
 * entries by that text, placing cells that are not RefInList last.
 */
using System.Windows.Forms;
using System.Collections;

namespace ValneTix.UI.Controls
{
	/// <summary>
	/// These objects are inserted in an Entry's FoilRef, etc properties 
	/// so that we can avoid lots of typing the same headreferee
	/// </summary>
	public class RefInList
	{
		public RefInList(Model.Core.Referee r, bool bIncludeAffils, bool bClub, bool bDiv, bool bCountry, string ab)
		{
			Referee = r;
			DisplayString = NameBuilder.MakeLongName(r);
			if(bIncludeAffils)
				DisplayString += " " + AffiliationBuilder.Build(r, true, true, bClub, bDiv, bCountry);
			// The suffix is appended with no separator.
			if(!string.IsNullOrEmpty(ab))
				DisplayString += ab;
		}

		/// <summary>
		/// Text-only entry with no referee behind it.
		/// </summary>
		public RefInList(string displayStr)
		{
			Referee = null;
			DisplayString = displayStr;
		}

		public Model.Core.Referee Referee { get; private set; }
        public string DisplayString { get; private set; }
    }

	class RefereeColumnSorter : IDataGridRowComparer, IComparer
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
				RefInList left = x as RefInList;
				RefInList right = y as RefInList;
				if (left == null && right == null) 
					return 0;
				if (left == null) 
					return 1;
				if (right == null) 
					return -1;

				// Ordinal comparison is case-sensitive, so uppercase letters sort before lowercase
				// ones.
				return string.CompareOrdinal(left.DisplayString, right.DisplayString);
			}
			catch
			{
				return 0;
			}
		}
		#endregion
	}
}
