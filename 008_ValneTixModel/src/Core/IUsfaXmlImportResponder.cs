/*
 * Declares callbacks for reporting import mismatches and sync logs, naming events, and resolving
 * similar people and clubs.
 */
using System.Collections.Generic;

using ValneTix.Model.DBSync;

namespace ValneTix.Model.Core
{
    public interface IUsfaXmlImportResponder
    {
        void ShowReloadUsfaMismatch();
        void ShowReloadUsfaSyncLog(IEnumerable<SyncLogEntry> log, Tournament t);
        string GetEventName(FencingEvent ev);

        /// <summary>
        /// Same shape as OnMatchSimilarPeople in IDBSyncResponder: candidate lists go in, and each
        /// key maps to one person in the result.
        /// </summary>
        Dictionary<ExternalPerson, Person> MatchSimilarPeople(Dictionary<ExternalPerson, IEnumerable<Person>> matchList, IDictionary<long, FencingClub> clubMap);
        Dictionary<ExternalClub, FencingClub> MatchSimilarClubs(Dictionary<ExternalClub, IEnumerable<FencingClub>> matchList);
    }
}
