/*
 * Backs a dialog for adding referees to a tournament. It creates or finds people through the
 * person repository. It edits referee ratings by first resolving an authority abbreviation to an
 * Authority, then reading, clearing or setting the rating on the person. The tournament is written
 * only when OnSaveChanges runs.
 */
using System.Collections.Generic;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Presenters
{
	public class AddRefereePresenter : HasPersonGridPresenter, IRefRatingEditor
	{
		/// <summary>
		/// People created through OnNewPerson in this dialog, in the order they were added.
		/// </summary>
		private List<Person> m_people;

		public AddRefereePresenter(IAddRefereeView view, Model.Repository.IUnitOfWork existingUOW, long tournID)
			: base(tournID, view, existingUOW)
		{
			m_people = new List<Person>();
		}

		public void OnNewPerson()
		{
			// Create a new person/club record and fill it out.
			long newPersonID = 0;
			// The view fills newPersonID through the ref argument. Only when it returns true is
			// the record loaded back by that ID and added to the grid.
			if(m_view.EditPersonDetails(ref newPersonID))
			{
				IPersonRepository pRepo = GetRepository<IPersonRepository>();
				Person p = pRepo.GetByID(UnitOfWork, newPersonID);
				m_people.Add(p);
				((IAddRefereeView) m_view).AddPersonToGrid(p);
			}
		}

		public IEnumerable<Person> OnFindPeople(PersonSearchCriteria psc, int maxResults)
		{
			IPersonRepository pRepo = GetRepository<IPersonRepository>();
			return pRepo.Find(UnitOfWork, psc, maxResults);
		}

		public void OnSaveChanges()
		{
			var tournRepo = GetRepository<ITournamentRepository>();
			// Persist runs between BeginTransaction and EndTransaction, so the tournament is
			// written inside one transaction.
			UnitOfWork.BeginTransaction();
			tournRepo.Persist(UnitOfWork, m_tournament);
			UnitOfWork.EndTransaction();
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
			// Any exception from building or applying the rating is discarded, and the call
			// returns normally.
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
