/*
 * Gives the referee database screen rating editing through IRefRatingEditor. Each handler resolves
 * the authority abbreviation through the authority repository. It then reads, clears or sets the
 * rating on the person, or only builds a rating. A null unit of work is passed to the base.
 */
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Presenters
{
	public class RefereeDatabasePresenter : PersonDatabasePresenter, IRefRatingEditor
	{
		public RefereeDatabasePresenter(long tournID, IPersonDatabaseView view)
			: base(tournID, view, null)
		{
		}


		#region IRefRatingEditor Members

		public RefRating OnGetRefRating(Person per, Weapon w, string authAbbr)
		{
			var authRepo = GetRepository<IAuthorityRepository>();
			Authority auth = authRepo.GetByAbbr(UnitOfWork, authAbbr);
			return per.GetRefRating(w, auth);
		}

		public void OnClearRefRating(Person per, Weapon w, string authAbbr)
		{
			var authRepo = GetRepository<IAuthorityRepository>();
			Authority auth = authRepo.GetByAbbr(UnitOfWork, authAbbr);
			per.ClearRefRating(w, auth);
		}

		public void OnSetRefRating(Person per, IRefRatingFactory fact, Weapon w, string rstr, string authAbbr)
		{
			var authRepo = GetRepository<IAuthorityRepository>();
			Authority auth = authRepo.GetByAbbr(UnitOfWork, authAbbr);
			// If the factory or SetRefRating throws, the exception is dropped and the call returns
			// normally.
			try
			{
				RefRating rating = fact.Create(w, rstr, auth);
				per.SetRefRating(rating);
			}
			catch
			{
			}
		}

		public RefRating OnCreateRefRating(IRefRatingFactory fact, Weapon w, string rstr, string authAbbr)
		{
			var authRepo = GetRepository<IAuthorityRepository>();
			Authority auth = authRepo.GetByAbbr(UnitOfWork, authAbbr);
			// Stays null when the factory throws, so a rejected rating string gives null.
			RefRating rating = null;
			try
			{
				rating = fact.Create(w, rstr, auth);
			}
			catch
			{
			}
			return rating;
		}

		#endregion
	}
}
