using System.Collections.Generic;
using System.Windows.Forms;

using ValneTix.Model.Core;
using ValneTix.Model.DBSync;
using ValneTix.Model.Repository;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Answers an FIE XML import's questions with the sync and match dialogs, each shown as it
    /// comes. A sync dialog cancelled stops the synchronization; a match dialog cancelled gives null.
    /// </summary>
    internal class FIEXmlImportDialogs : IFIEXmlImportResponder
    {
        public bool SynchronizePerson(IUnitOfWork uow, Person ftPer, ExternalPerson extPer, IEnumerable<PersonSyncFields> fieldsToSync,
            PersonSynchronizer perSync, IDictionary<long, FencingClub> clubMap)
        {
            using (SyncPersonForm syncForm = new SyncPersonForm(uow, ftPer, extPer, fieldsToSync, perSync, clubMap))
            {
                if (syncForm.NoFieldsToSync)
                    return false;
                return syncForm.ShowDialog() == DialogResult.Cancel;
            }
        }

        public bool SynchronizeClub(IUnitOfWork uow, FencingClub ftClub, ExternalClub extClub, IEnumerable<ClubSyncFields> fieldsToSync)
        {
            using (SyncClubForm syncForm = new SyncClubForm(uow, ftClub, extClub, fieldsToSync))
                return syncForm.ShowDialog() == DialogResult.Cancel;
        }

        public Dictionary<ExternalPerson, Person> MatchSimilarPeople(Dictionary<ExternalPerson, IEnumerable<Person>> matchList, IDictionary<long, FencingClub> clubMap)
        {
            using (MatchSimilarPeopleForm matchForm = new MatchSimilarPeopleForm(matchList, clubMap))
                return matchForm.ShowDialog() == DialogResult.Cancel ? null : matchForm.MatchedPeople;
        }

        public Dictionary<ExternalClub, FencingClub> MatchSimilarClubs(Dictionary<ExternalClub, IEnumerable<FencingClub>> matchList)
        {
            using (MatchSimilarClubsForm matchForm = new MatchSimilarClubsForm(matchList, false))
                return matchForm.ShowDialog() == DialogResult.Cancel ? null : matchForm.MatchedClubs;
        }
    }
}
