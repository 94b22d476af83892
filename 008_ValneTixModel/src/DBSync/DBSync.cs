/*
 * Declares the sync modes and field sets for reconciling external club and person records with
 * internal ones, plus the fields a sync log entry can name. IDBSyncResponder holds the callbacks
 * for progress, per-record synchronize decisions and matching of similar names.
 * IWebMembershipResponder extends it with service-offline, confirmation, person selection, sync
 * log and summary steps.
 */
using System.Collections.Generic;

using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Model.DBSync
{
    public enum ObjectSyncMode
    {
        AcceptExternal,
        AcceptInternal,
        ManualUnlessInternalUnknown
    }

    public enum ClubSyncFields
    {
        Name,
        Abbreviation,
        Location,
        MemberNum,
        Country,
        Division
    }

    /// <summary>
    /// Values diverge from SyncLogField from Club1 on: Club1 is 9 here but 8 there, because
    /// BDVerified comes earlier here. A numeric cast between the two enums would not line up.
    /// </summary>
    public enum PersonSyncFields
    {
        // Biography
        LastName,
        FirstName,
        MiddleName,
        Suffix,
        NickName,
        IsMale,
        IsLeftHanded,
        BirthDate,
        BDVerified,

        // Club
        Club1,
        Club2,

        // Regional
        Country,
        Division,
        Region,

        /// <summary>
        /// A single member covers all weapons here, while SyncLogField has a separate member per
        /// weapon.
        /// </summary>
        WeaponRatings,
        RefereeRatings,

        PhotoURL,

        RefExpires,

        IwasClass,

        TrueCountry
    }

    public enum SyncLogField
    {
        LastName,
        FirstName,
        MiddleName,
        Suffix,
        NickName,
        IsMale,
        IsLeftHanded,
        BirthDate,
        Club1,
        Club2,
        Country,
        Division,
        Region,
        FoilWeaponRating,
        EpeeWeaponRating,
        SaberWeaponRating,
        FoilRefereeRating,
        EpeeRefereeRating,
        SaberRefereeRating,
        BirthDateVerified,
        RegFeePaid,
        EventFeePaid,
        RefereeAdded,
        EventStartTime,
        FencerStatusInEvent,
        RefExpires,
        IwasClassification,
        TeamAdded,

        TrueCountry
    }

    public interface IDBSyncResponder
    {
        /// <summary>
        /// Receives both a percent and the raw done and total counts.
        /// </summary>
        void OnUpdateClubProgress(int percent, int numDone, int numTotal);
        void OnUpdatePersonProgress(int percent, int numDone, int numTotal);

        bool OnSynchronizeClub(IUnitOfWork uow, FencingClub ftClub, ValneTix.Model.DBSync.ExternalClub extClub, IEnumerable<ClubSyncFields> fieldsToSync, ClubSynchronizer clubSync);
        bool OnSynchronizePerson(IUnitOfWork uow, Person ftPer, ExternalPerson extPer, IEnumerable<PersonSyncFields> fieldsToSync, PersonSynchronizer perSync, IDictionary<long,FencingClub> clubMap);

        Dictionary<ExternalClub,FencingClub> OnMatchSimilarClubs(Dictionary<ExternalClub,IEnumerable<FencingClub>> matchList);
        /// <summary>
        /// Each external person arrives with its candidate internal people and the club map; the
        /// returned map pairs each key with one chosen person.
        /// </summary>
        Dictionary<ExternalPerson,Person> OnMatchSimilarPeople(Dictionary<ExternalPerson,IEnumerable<Person>> matchList, IDictionary<long, FencingClub> clubMap);
    }

    public interface IWebMembershipResponder : IDBSyncResponder
    {
        void OnServiceOffline();
        bool ConfirmMemCheck(bool bReferee, int numPeople);
        /// <summary>
        /// Returns the chosen record and, through bCancel, a separate cancel flag.
        /// </summary>
        ExternalPerson SelectMatchingPerson(Person per, IEnumerable<ExternalPerson> choices, out bool bCancel);
        void ShowSyncLog(IEnumerable<SyncLogEntry> log, FencingEvent ev, Tournament t, bool bReferee);
        void ShowSummary(int numEventsChecked, int numFencersChecked);
    }
}
