/*
 * Flattens a Referee into display values for one event weapon. These are a short name from the
 * name builder, affiliation view models for the club, division and four countries, and rating text
 * built from the referee's best rating.
 */
using ValneTix.Common;
using ValneTix.Model.Core;

namespace ValneTix.Presenters
{
	public class RefereeViewModel : ViewModelBase
	{
		public RefereeViewModel(Referee r, Weapon eventWeap, IRefereeNameBuilder nb, bool bOverrideFIE, string overrideConfed)
		{
			ID = r.ID;
			Name = nb.BuildShort(r);
			Club = new AffiliationViewModel(r.Club1, null);
			Division = new AffiliationViewModel(r.Division, null);
			Country = new AffiliationViewModel(r.Country, r.Person.TrueCountry);
			Country2 = new AffiliationViewModel(r.Country2, null);
			Country3 = new AffiliationViewModel(r.Country3, null);
			Country4 = new AffiliationViewModel(r.Country4, null);

			// No rating gives an empty string. A rating from the tournament's own authority is
			// shown as is. Any other rating is prefixed with its authority abbreviation and a
			// space.
			RefRating rating = r.GetBestRating(eventWeap, bOverrideFIE, overrideConfed);
			if(rating == null)
				Rating = string.Empty;
			else if(rating.Authority == r.ParentTournament.Authority)
				Rating = rating.ToString();
			else
			{
				string authAbbr = rating.Authority.Abbreviation;
				Rating = authAbbr + " " + rating;
			}
			// Records the weapon the rating text was chosen for.
			RatingWeapon = eventWeap;
		}

		public long ID
		{
			get;
			private set;
		}

		public string Name
		{
			get;
			private set;
		}
		public AffiliationViewModel Club
		{
			get;
			private set;
		}

		public AffiliationViewModel Division
		{
			get;
			private set;
		}

		public AffiliationViewModel Country
		{
			get;
			private set;
		}

		public AffiliationViewModel Country2
		{
			get;
			private set;
		}

		public AffiliationViewModel Country3
		{
			get;
			private set;
		}

		public AffiliationViewModel Country4
		{
			get;
			private set;
		}

		public string Rating
		{
			get;
			private set;
		}

		public Weapon RatingWeapon
		{
			get;
			private set;
		}
	}
}
