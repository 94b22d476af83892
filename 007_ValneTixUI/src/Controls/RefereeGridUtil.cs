using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ValneTix.Model.Core;
using ValneTix.Presenters;
using ValneTix.UI.Forms;

namespace ValneTix.UI.Controls
{
	/// <summary>
	/// Referee grid: adds per-weapon referee ratings and membership expiry to the shared person
	/// columns.
	/// </summary>
	internal class RefereeGridUtil : PersonGridUtil
	{
		#region Construction
		public RefereeGridUtil(IAuthorityData authData) : base(authData) {}
		#endregion

		#region Operations
		/// <summary>
		/// Refreshes the data in a row when the tournament changes
		/// </summary>
		/// <param name="pres">The referee presenter</param>
		/// <param name="row">The row displaying the data</param>
		/// <param name="mgr">The grid manager</param>
		/// <param name="per">The referee</param>
		public void RefreshRefereeRow(IRefRatingEditor pres, DataGridViewRow row, GridManager mgr, Person per)
		{
			RefreshPersonRow(row, mgr, per);

			// Ratings are looked up per weapon under the grid's authority; a missing rating shows
			// as an empty cell.
			RefRating r = pres.OnGetRefRating(per, Weapon.Foil, m_authData.AuthAbbr);
            mgr.SetCellValue(row, GridColumnID.FoilRefRating, (r == null) ? "" : r.ToString());
			r = pres.OnGetRefRating(per, Weapon.Epee, m_authData.AuthAbbr);
            mgr.SetCellValue(row, GridColumnID.EpeeRefRating, (r == null) ? "" : r.ToString());
			r = pres.OnGetRefRating(per, Weapon.Saber, m_authData.AuthAbbr);
            mgr.SetCellValue(row, GridColumnID.SaberRefRating, (r == null) ? "" : r.ToString());

			DateTime? expiration = null;
			// With no tournament, expiry stays null; it also stays null when the person has no
			// membership with the tournament's authority.
			if(pres.Tournament != null)
			{
				Membership m = per.GetMembership(pres.Tournament.Authority);
				if(m != null) expiration = m.ExpirationDate;
			}
            mgr.SetCellValue(row, GridColumnID.MembershipExp, expiration);
		}

		/// <summary>
		/// Performs the operation of updating a referee with newly changed data
		/// </summary>
		/// <param name="pres">The presenter that owns the grid</param>
		/// <param name="cell">The cell whose data has changed</param>
		/// <param name="mgr">The grid manager object</param>
		/// <param name="colNum">The column number of the changed data</param>
		/// <param name="per">The referee to update</param>
		/// <param name="t">The tournament that may have affiliation and division data about the referee</param>
		/// <returns>True if the data was applied; false otherwise</returns>
		public override bool OnCellValueChanged(HasPersonGridPresenter pres, DataGridViewCell cell, GridManager mgr,
			GridColumnID colNum, Person per, FencingEvent ev, Tournament t)
		{
			// Person columns are applied first; a false return, which happens only for a null cell
			// or an unchanged club, skips the rating update and OnAcceptPersonChange.
			if(!base.OnCellValueChanged(pres, cell, mgr, colNum, per, ev, t)) return false;
			// Casts without checking, so the presenter passed in must implement IRefRatingEditor.
			IRefRatingEditor refPres = (IRefRatingEditor)pres;
			switch(colNum)
			{
				case GridColumnID.FoilRefRating:
					string foilRating = cell.FormattedValue as string;
					// An empty rating cell clears that weapon's rating instead of setting one.
					if(string.IsNullOrEmpty(foilRating))
					{
						refPres.OnClearRefRating(per, Weapon.Foil, m_authData.AuthAbbr);
					}
					else
						refPres.OnSetRefRating(per, m_authData.RefRatingFactory, Weapon.Foil, foilRating, m_authData.AuthAbbr);
					break;
				case GridColumnID.EpeeRefRating:
					string epeeRating = cell.FormattedValue as string;
					if(string.IsNullOrEmpty(epeeRating))
					{
						refPres.OnClearRefRating(per, Weapon.Epee, m_authData.AuthAbbr);
					}
					else
						refPres.OnSetRefRating(per, m_authData.RefRatingFactory, Weapon.Epee, epeeRating, m_authData.AuthAbbr);
					break;
				case GridColumnID.SaberRefRating:
					string saberRating = cell.FormattedValue as string;
					if(string.IsNullOrEmpty(saberRating))
					{
						refPres.OnClearRefRating(per, Weapon.Saber, m_authData.AuthAbbr);
					}
					else
						refPres.OnSetRefRating(per, m_authData.RefRatingFactory, Weapon.Saber, saberRating, m_authData.AuthAbbr);
					break;
			}

			// Runs for every applied column, person fields as well as ratings.
			pres.OnAcceptPersonChange(per);
			return true;
		}
		#endregion

		#region Overrides of PersonGridUtil
		/// <summary>
		/// Creates the appropriate dialog to display similar people
		/// </summary>
		/// <param name="similarPeople">People similar to the one we currently are trying to add</param>
		/// <returns>The dialog to display</returns>
		protected override Form GetSimilarPersonForm(IEnumerable<Person> similarPeople)
		{
			return new SimilarRefereeForm(similarPeople);
		}
		#endregion
	}
}
