/*
 * Orders referee rating cells by turning their text into RefRating objects through the presenter,
 * using the Epee weapon and the stored authority abbreviation, so higher ratings come first.
 */
using System;
using System.Windows.Forms;
using System.Collections;

using ValneTix.Presenters;
using ValneTix.Model.Core;


namespace ValneTix.UI.Controls
{
	class RefRatingGridColumnSorter : IDataGridRowComparer, IComparer
	{
		private IRefRatingEditor m_pres;
		private IRefRatingFactory m_factory;
		private string m_authAbbr;

		public RefRatingGridColumnSorter(IRefRatingEditor pres, IRefRatingFactory fact, string authAbbr)
		{
			m_pres = pres;
			m_factory = fact;
			m_authAbbr = authAbbr;
		}

        #region IDataGridRowComparer
        public int CompareRow(DataGridViewSortCompareEventArgs e, object x, object y)
		{
			return Compare(x, y);
		}
        #endregion

		//--- IComparer ---//
		public int Compare(object x, object y)
		{
			// Null or empty cells become the Unrated text and are never parsed; a cell that is not
			// a string throws at the cast.
			if(x == null || ((string)x) == "") x = Properties.Strings.General_Unrated;
			if(y == null || ((string)y) == "") y = Properties.Strings.General_Unrated;

			string szleft = x.ToString().ToUpper();
			string szright = y.ToString().ToUpper();
			if(szleft == szright)
				return 0;

			RefRating left = null;
			if(string.Compare(szleft, Properties.Strings.General_Unrated, StringComparison.CurrentCultureIgnoreCase) != 0)
				left = m_pres.OnCreateRefRating(m_factory, Weapon.Epee, szleft, m_authAbbr);

			RefRating right = null;
			if(string.Compare(szright, Properties.Strings.General_Unrated, StringComparison.CurrentCultureIgnoreCase) != 0)
				right = m_pres.OnCreateRefRating(m_factory, Weapon.Epee, szright, m_authAbbr);

			// Only left < right yields 1; every other case yields -1, so two different texts never
			// compare equal.
			if(left < right) return 1;
			return -1;
		}
	}
}
