/*
 * Orders weapon rating cells by parsing their text into WeaponRating objects through the presenter
 * with the Epee weapon. Higher ratings come first, blank and unrated cells come last, and null
 * cells come first.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using ValneTix.Presenters;
using ValneTix.Model.Core;

namespace ValneTix.UI.Controls
{
	class WeaponRatingGridColumnSorter : IDataGridRowComparer, IComparer
	{
		private IWeaponRatingFactory m_factory;
		private IWeaponRatingPresenter m_pres;

		public WeaponRatingGridColumnSorter(IWeaponRatingPresenter pres, IWeaponRatingFactory fact)
		{
			m_pres = pres;
			m_factory = fact;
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
			if(x == null && y == null) return 0;
			if(x == null) return -1;
			if(y == null) return 1;
			string szleft = x.ToString().ToUpper();
			string szright = y.ToString().ToUpper();
			if(szleft == szright)
				return 0;
			//no rating == higher value so it sorts last
			if(string.IsNullOrEmpty(szleft) || szleft == m_factory.UnratedStr) return 1;
			if(string.IsNullOrEmpty(szright) || szright == m_factory.UnratedStr) return -1;

			WeaponRating left = m_pres.OnCreateWeaponRating(m_factory, Weapon.Epee, szleft);
			WeaponRating right = m_pres.OnCreateWeaponRating(m_factory, Weapon.Epee, szright);
			// Only left < right yields 1; otherwise -1, so different texts never compare equal.
			if(left < right) return 1;
			return -1;
		}
	}
}
