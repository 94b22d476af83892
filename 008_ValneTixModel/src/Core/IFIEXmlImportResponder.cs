/*
 * Callbacks used while importing external person and club records. Each sync method receives a
 * unit of work, the local record, the external record and the fields to sync. Each match method
 * picks one local record from the candidate list for every external record.
 */
using System.Collections.Generic;
using ValneTix.Model.Repository;

namespace ValneTix.Model.Core
{
	public interface IFIEXmlImportResponder
	{
		/// <summary>
		/// Person sync also receives a club map keyed by long, the same map MatchSimilarPeople
		/// gets.
		/// </summary>
		bool SynchronizePerson(IUnitOfWork uow, Person ftPer, DBSync.ExternalPerson extPer, IEnumerable<DBSync.PersonSyncFields> fieldsToSync, DBSync.PersonSynchronizer perSync, IDictionary<long, FencingClub> clubMap);
		bool SynchronizeClub(IUnitOfWork uow, FencingClub ftClub, DBSync.ExternalClub extClub, IEnumerable<DBSync.ClubSyncFields> fieldsToSync);
		Dictionary<DBSync.ExternalPerson, Person> MatchSimilarPeople(Dictionary<DBSync.ExternalPerson, IEnumerable<Person>> matchList, IDictionary<long, FencingClub> clubMap);
		Dictionary<DBSync.ExternalClub, FencingClub> MatchSimilarClubs(Dictionary<DBSync.ExternalClub, IEnumerable<FencingClub>> matchList);
	}
}
