/*
 * Collects the people being added as fencers for either a fencing event or an authority alone. The
 * view's person editor reports a new person's ID, which is loaded through the person repository in
 * the shared unit of work and then kept in a local list and shown in the view's grid. Searches go
 * straight to the repository's Find with a caller-supplied result cap.
 */
using System.Collections.Generic;
using System.Linq;
using log4net;

using ValneTix.Model;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Presenters
{
	public class AddFencerPresenter : HasPersonGridPresenter
	{
		/// <summary>
		/// People added through OnNewPerson, in the order they were created.
		/// </summary>
		private List<Person> m_people;
		private FencingEvent m_eventObj;
		private Authority m_auth;

		public AddFencerPresenter(IAddFencerView view, IUnitOfWork existingUOW, FencingEvent ev, long tournID) :
			base(tournID, view, existingUOW)
		{
			m_people = new List<Person>();
			m_eventObj = ev;
			// Authority comes from the event, so the Authority property is filled whichever
			// constructor is used.
			m_auth = ev.Authority;
		}

		public AddFencerPresenter(IAddFencerView view, IUnitOfWork existingUOW, Authority auth, long tournID) :
			base(tournID, view, existingUOW)
		{
			m_people = new List<Person>();
			// Event stays null when the presenter is built from an authority alone.
			m_eventObj = null;
			m_auth = auth;
		}

		public Authority Authority
		{
			get { return m_auth; }
		}

		public FencingEvent Event
		{
			get { return m_eventObj; }
		}

		public void OnNewPerson()
		{
			// Get new person from person editor
			long personID = 0;
			// personID is filled through ref, and it is only looked up when the editor returns
			// true.
			bool foundNew = m_view.EditPersonDetails(ref personID);
			if (foundNew)
			{
				IPersonRepository personRepo = ViewModelBase.GetRepository<IPersonRepository>();
				Person p = personRepo.GetByID(UnitOfWork, personID);
				m_people.Add(p);
				((IAddFencerView)m_view).AddPersonToGrid(p);
			}
		}
		public IEnumerable<Person> OnFindPeople(PersonSearchCriteria psc, int maxResults)
		{
			IPersonRepository personRepo = ViewModelBase.GetRepository<IPersonRepository>();
			return personRepo.Find(UnitOfWork, psc, maxResults);
		}

	} // end AddFencerPresenter
}
