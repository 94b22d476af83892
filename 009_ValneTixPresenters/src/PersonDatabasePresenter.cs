/*
 * Extends the person-grid presenter for the person database screen, creating, deleting and
 * searching people and listing the tournament events a fencer is in. The m_people list tracks
 * people added or deleted here.
 */
using System.Collections.Generic;

using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Presenters
{
    public class PersonDatabasePresenter : HasPersonGridPresenter
    {
        private List<Person> m_people;

        public PersonDatabasePresenter(long tournID, IPersonDatabaseView view, IUnitOfWork uow) 
            : base(tournID, view, uow)
        {
            m_people = new List<Person>();
        }

        public void OnNewPerson()
        {
            long id = 0;
            // An ID of zero asks the view to create a Person. On success the new ID comes back
            // through ref, and that Person is loaded and added to the grid.
            if (m_view.EditPersonDetails(ref id))
            {
                IPersonRepository personRepo = GetRepository<IPersonRepository>();
                Person p = personRepo.GetByID(UnitOfWork, id);
                m_people.Add(p);
                ((IPersonDatabaseView)m_view).AddPersonToGrid(p);
            }
        }
        /// <summary>
        /// Deletes in its own transaction, then drops the Person from the local list.
        /// </summary>
        public void OnDeletePerson(Person per)
        {
            UnitOfWork.BeginTransaction();
            GetRepository<IPersonRepository>().Delete(UnitOfWork, per);
            UnitOfWork.EndTransaction();
            m_people.Remove(per);
        }
        public IEnumerable<Person> OnFindPeople(PersonSearchCriteria psc, int maxResults)
        {
            IPersonRepository personRepo = GetRepository<IPersonRepository>();
            return personRepo.Find(UnitOfWork, psc, maxResults);
        }
        /// <summary>
        /// Returns an empty list when no tournament was loaded.
        /// </summary>
        public IEnumerable<FencingEvent> GetEventsForFencer(Person per)
        {
            List<FencingEvent> retObj = new List<FencingEvent>();
            if (m_tournament != null)
            {
                foreach (FencingEvent e in m_tournament.Events)
                {
                    if (e.IsFencerInEvent(per))
                    {
                        retObj.Add(e);
                    }
                }
            }
            return retObj;
        }
    }
}
