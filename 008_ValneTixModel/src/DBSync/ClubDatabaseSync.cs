using System;
using System.Collections.Generic;
using System.Linq;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Model.DBSync
{
    /// <summary>
    /// Synchronizes Clubs in an external DB with the local DB.
    /// </summary>
    public class ClubDatabaseSync
    {
        /// <summary>
        /// Mappings pile up in m_extIDToClub, so one instance covers one whole sync run.
        /// </summary>
        public ClubDatabaseSync(IUnitOfWork uow, Guid extDBID)
        {
            m_uow = uow;
            m_externalDBID = extDBID;
            m_clubRep = IoC.Resolve<IClubRepository>();
            m_extIDToClub = new Dictionary<long, FencingClub>();
        }

        /// <summary>
        /// Synchronizes a sequence of ExternalClubs with the local database. Takes
        /// care of matching up clubs between databases so that
        /// the local database won't end up with duplicates. Also creates brand
        /// new clubs if needed. See the IDBSyncResponder invocations for an
        /// outline of how matching is done and
        /// under what circumstances this function will fail.
        /// </summary>
        /// <param name="extClubs">The external clubs to match up</param>
        /// <param name="clubSync">A configured ClubSynchronizer, or null for none.</param>
        /// <param name="resp">Your concrete responder object for mapping clubs.</param>
        /// <param name="totalToSync">optional total number to synchronize, for progress reporting</param>
        /// <returns>the map from external club IDs to local clubs, or null on cancel or failure</returns>
        public IDictionary<long, FencingClub> Synchronize(
            IEnumerable<ExternalClub> extClubs, ClubSynchronizer clubSync, IDBSyncResponder resp, ref int numSynced, int totalToSync)
        {
            // With no input, the mappings gathered so far are returned, not null.
            if (extClubs == null)
            {
                // no clubs to sync....
                return m_extIDToClub;
            }
            else if (resp != null && totalToSync > 0)
            {
                // show 0% progress, need to wait for resp to tell us how big total is though...
                resp.OnUpdateClubProgress(numSynced * 100 / totalToSync, 0, extClubs.Count());
            }

            // external clubs that we don't have exact matches for, mapped
            // to the similar local clubs found for each
            Dictionary<ExternalClub, IEnumerable<FencingClub>> similarClubs = new Dictionary<ExternalClub, IEnumerable<FencingClub>>();

            int numProcessed = 0;
            // Sorted by name so clubs are handled, and progress reported, in a stable order.
            foreach (ExternalClub extClub in extClubs.OrderBy(fc => fc.Name).ToList())
            {
                bool bNeedResponse = false;
                FencingClub localClub = null;
                bool bIsLocal = false;
                // Matching by ID only makes sense when the external IDs belong to this same
                // database.
                if (m_externalDBID == m_uow.DatabaseID)
                {
                    // see if it's a local guy:
                    localClub = m_clubRep.GetByID(m_uow, extClub.ID, out bIsLocal);
                }
                // Lookups go from ID to member number to FredID to name similarity, and stop at
                // the first hit. bIsLocal also stops the search even when no club object comes
                // back.
                if (localClub == null && !bIsLocal)
                {
                    // match up by memberNum
                    localClub = m_clubRep.GetByMemberNum(m_uow, extClub.MemberNum, out bIsLocal);
                    if (localClub == null && !bIsLocal)
                    {
                        // match up by fredID
                        localClub = m_clubRep.GetByFredID(m_uow, extClub.FredID, out bIsLocal);
                    }

                    // get desperate matches from the Club DB
                    if (localClub == null && !bIsLocal)
                    {
                        // Similar clubs leave out ones already mapped in this run, so two external
                        // clubs never map to one local club through name matching.
                        IEnumerable<FencingClub> similarList = this.GetSimilarClubs(extClub);

                        // try to match exactly:
                        localClub = FindExactMatch(extClub, similarList);

                        // not found -- try a heuristic match:
                        if (localClub == null)
                        {
                            localClub = FindHeuristicMatch(extClub, similarList);
                        }

                        // if matching clubs are found add to similarClubs list
                        if (localClub == null && similarList.Any())
                        {
                            // Clubs with candidates but no automatic match wait until the loop
                            // ends so the user is asked about all of them at once. Add throws if
                            // the same ExternalClub comes twice.
                            similarClubs.Add(extClub, similarList);
                            // Skips creating a club here; the club is handled after the user
                            // answers.
                            bNeedResponse = true;
                        }
                    }
                }

                // add a new club? sync an existing club? or skip this club?
                if (!bNeedResponse && !bIsLocal)
                {
                    // Creates a club when nothing matched at all, otherwise syncs fields into the
                    // matched club.
                    localClub = this.AddOrSyncClub(extClub, localClub, clubSync, resp);
                    if (localClub == null)
                    {
                        // user cancelled, probably...
                        return null;
                    }
                }

                // if we have a non-null localClub, or the clubs are local to begin
                // with, there's something to map to!
                if (localClub != null || bIsLocal)
                {
                    // A local club can map with a null value. A repeated external ID makes Add
                    // throw.
                    m_extIDToClub.Add(extClub.ID, localClub);
                }

                // numSynced is passed by reference so the caller's running total spans several
                // calls.
                numSynced++;
                numProcessed++;
                if (resp != null && totalToSync > 0)
                {
                    // Count() runs over extClubs again on each step, so a lazy sequence is
                    // enumerated again.
                    resp.OnUpdateClubProgress(numSynced * 100 / totalToSync, numProcessed, extClubs.Count());
                }
            }

            // check if there are any clubs in similarClubs,
            // and if so call resp.OnMatchSimilarClubs which does the mapping of similar
            // clubs in the local DB to clubs in the external DB.
            if (similarClubs.Any())
            {
                if (resp == null)
                {
                    // Near matches need a responder to settle them; without one the whole sync
                    // fails.
                    return null;
                }
                Dictionary<ExternalClub, FencingClub> mappedClubs = resp.OnMatchSimilarClubs(similarClubs);
                if (mappedClubs == null)
                {
                    return null;
                }

                foreach (ExternalClub extClubKey in mappedClubs.Keys)
                {
                    FencingClub extMappedClub = mappedClubs[extClubKey];
                    // A null value from the responder makes a new club; otherwise the chosen local
                    // club is synced.
                    FencingClub localClub = this.AddOrSyncClub(extClubKey, extMappedClub, clubSync, resp);
                    if (localClub == null)
                    {
                        // user cancelled, probably...
                        return null;
                    }

                    m_extIDToClub.Add(extClubKey.ID, localClub);
                }
            }
            return m_extIDToClub;
        }

        /// <summary>
        /// Candidates must not clash on member number or FredID, since a club that has one was
        /// already looked up by it.
        /// </summary>
        private IEnumerable<FencingClub> GetSimilarClubs(ExternalClub extClub)
        {
            // use club GetBySimilarName with name and abbr, but filter
            // out the clubs we've already mapped.
            //  FRED clubs are exempt from being used as matches for club mapping, unless
            //   the FRED club has a memberNum or FredID in common.
            IEnumerable<FencingClub> similarList = m_clubRep.GetSimilarClubs(m_uow, extClub.Name, extClub.Abbreviation)
                .Except(m_extIDToClub.Values);


            // if extClub has a member num, require locals to have no member num:
            if (!string.IsNullOrEmpty(extClub.MemberNum))
            {
                // Materialized right away so the filter is applied once.
                similarList = similarList.Where(fc => string.IsNullOrEmpty(fc.MemberNum)).ToList();
            }

            // if extClub has a FREDId, require locals to have no FREDId
            if (extClub.FredID != 0)
            {
                similarList = similarList.Where(fc => fc.FredID == 0).ToList();
            }

            return similarList.ToList();
        }

        /// <summary>
        /// finds an exact match in the DB that is exactly the same as the given ExternalClub.
        /// </summary>
        /// <param name="extClub">The external club</param>
        /// <param name="similarList">Possible matches, from <see cref="GetSimilarClubs(ExternalClub)"/></param>
        /// <returns>null if no match is found</returns>
        private static FencingClub FindExactMatch(ExternalClub extClub, IEnumerable<FencingClub> similarList)
        {
            return similarList.FirstOrDefault(fc => CompareClubsExact(fc, extClub));
        }

        /// <summary>
        /// does an interested comparison between a local and external club.
        /// </summary>
        /// <param name="ftClub">Local Club</param>
        /// <param name="extClub">External Club</param>
        /// <returns>true if localClub is a match to extClub (interesting fields are the same</returns>
        private static bool CompareClubsExact(FencingClub ftClub, ExternalClub extClub)
        {
            // Every field must match. Text compares ignore case in the current culture, but
            // division codes compare ordinally.
            if (string.Compare(ftClub.Name, extClub.Name, StringComparison.CurrentCultureIgnoreCase) != 0)
            {
                return false;
            }

            if (string.Compare(ftClub.Abbreviation, extClub.Abbreviation, StringComparison.CurrentCultureIgnoreCase) != 0)
            {
                return false;
            }

            if (string.Compare(ftClub.Location, extClub.Location, StringComparison.CurrentCultureIgnoreCase) != 0)
            {
                return false;
            }

            // A missing local division matches only an empty external division.
            if (ftClub.Division == null && !string.IsNullOrEmpty(extClub.AuthDivAbbr))
            {
                return false;
            }

            if (ftClub.Division != null && string.Compare(ftClub.Division.AuthDivAbbr, extClub.AuthDivAbbr, StringComparison.OrdinalIgnoreCase) != 0)
            {
                return false;
            }

            if (ftClub.Country == null && !string.IsNullOrEmpty(extClub.CountryAbbr))
            {
                return false;
            }

            if (ftClub.Country != null && string.Compare(ftClub.Country.Abbreviation, extClub.CountryAbbr, StringComparison.CurrentCultureIgnoreCase) != 0)
            {
                return false;
            }

            return true;
        }

        private static FencingClub FindHeuristicMatch(ExternalClub extClub, IEnumerable<FencingClub> similarList)
        {
            return similarList.FirstOrDefault(fc => CompareClubsSimilar(fc, extClub));
        }

        /// <summary>
        /// Compares a local and an external club for a close match.
        /// </summary>
        /// <param name="ftClub"></param>
        /// <param name="extClub"></param>
        /// <returns>true if localClub is a heuristic match to extClub</returns>
        private static bool CompareClubsSimilar(FencingClub ftClub, ExternalClub extClub)
        {
            // Scores five fields: name, abbreviation, location, division and country.
            int sameFields = 0;
            int sameNameAndAbbr = 0;

            if (string.Compare(ftClub.Name, extClub.Name, StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                ++sameFields;
                ++sameNameAndAbbr;
            }

            if (string.Compare(ftClub.Abbreviation, extClub.Abbreviation, StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                ++sameFields;
                ++sameNameAndAbbr;
            }

            if (string.Compare(ftClub.Location, extClub.Location, StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                ++sameFields;
            }

            if ((ftClub.Division == null && string.IsNullOrEmpty(extClub.AuthDivAbbr))
                    || (ftClub.Division != null && string.Compare(ftClub.Division.AuthDivAbbr, extClub.AuthDivAbbr, StringComparison.OrdinalIgnoreCase) == 0))
            {
                ++sameFields;
            }

            if ((ftClub.Country == null && string.IsNullOrEmpty(extClub.CountryAbbr))
                    || (ftClub.Country != null && string.Compare(ftClub.Country.Abbreviation, extClub.CountryAbbr, StringComparison.CurrentCultureIgnoreCase) == 0))
            {
                ++sameFields;
            }

            // Match if at least 4 fields agree, or 3 including name or abbreviation, or both name
            // and abbreviation whatever else differs.
            if (sameFields >= 4)
            {
                return true;
            }
            if (sameFields == 3 && sameNameAndAbbr != 0)
            {
                return true;
            }
            if (sameNameAndAbbr == 2)
            {
                return true;
            }


            return false;
        }

        /// <summary>
        /// attempt to create a new FencingClub based on the given external club, or syncronizes an existing
        /// local club to an exernal club.
        /// </summary>
        /// <param name="extClub">The external club to model a new FencingClub off of.</param>
        /// <param name="localClub">Either null to create, or the local club to sync.</param>
        /// <param name="clubSync">A configured club synchronizer.</param>
        /// <returns>null on failure or the created/synced local club.</returns>
        private FencingClub AddOrSyncClub(ExternalClub extClub, FencingClub localClub, ClubSynchronizer clubSync, IDBSyncResponder resp)
        {
            // Returns null only when the sync is refused or cancelled; CreateClub never returns
            // null.
            if (localClub == null)
            {
                // create a new one....
                return this.CreateClub(extClub);
            }
            else if (this.SynchronizeClub(localClub, extClub, clubSync, resp))
            {
                // user probably cancelled....
                return null;
            }

            return localClub;
        }

        /// <summary>
        /// creates a new fencing club based on an external club.
        /// </summary>
        /// <param name="extClub"></param>
        /// <returns>the created club</returns>
        private FencingClub CreateClub(ExternalClub extClub)
        {
            IDivisionRepository divRep = IoC.Resolve<IDivisionRepository>();
            ICountryRepository countryRep = IoC.Resolve<ICountryRepository>();
            FencingClub locClub = new FencingClub
            {
                Name = extClub.Name,
                Abbreviation = extClub.Abbreviation,
                Location = extClub.Location,
                MemberNum = extClub.MemberNum,
                FredID = extClub.FredID,
                Division = divRep.GetByAuthDivStr(m_uow, extClub.AuthDivAbbr),
                Country = countryRep.GetByAbbr(m_uow, extClub.CountryAbbr)
            };

            // Saved in its own transaction so later clubs can find it by lookup.
            m_uow.BeginTransaction();
            m_clubRep.Persist(m_uow, locClub);
            m_uow.EndTransaction();

            return locClub;
        }

        /// <summary>
        /// synchronizes a local club in the given uow with an external club
        /// </summary>
        /// <param name="ftClub"></param>
        /// <param name="extClub"></param>
        /// <param name="resp"></param>
        /// <returns>True on failure or cancel, false on success</returns>
        private bool SynchronizeClub(FencingClub ftClub, ExternalClub extClub, ClubSynchronizer clubSync, IDBSyncResponder resp)
        {
            if (clubSync == null)
            {
                // The default mode applies changes only where the local field is empty and reports
                // the rest as differences.
                clubSync = new ClubSynchronizer(m_uow, ObjectSyncMode.ManualUnlessInternalUnknown);
            }

            // what are the differences? Sync according to the club sync:
            IEnumerable<ClubSyncFields> differences = clubSync.Synchronize(extClub, ftClub);
            if (differences.Any())
            {
                // Called only when there are differences; without a responder the club keeps its
                // local values and is saved as it is.
                if (resp != null && resp.OnSynchronizeClub(m_uow, ftClub, extClub, differences, clubSync))
                {
                    return true;
                }
            }

            // set the FRED id from extClub to ftClub.
            if (extClub.FredID != 0)
            {
                ftClub.FredID = extClub.FredID;
            }

            // ok, persist!
            m_uow.BeginTransaction();
            m_clubRep.Persist(m_uow, ftClub);
            m_uow.EndTransaction();
            return false;
        }

        #region Member Variables

        private IUnitOfWork m_uow;

        // The database ID that the external clubs should be considered
        // to be part of: we'll use the clubs ID api to do most of the
        // matching, and that is based on a DB ID...
        private Guid m_externalDBID;
        private IClubRepository m_clubRep;

        // maps clubs in an external DB (using ext ID as keys) into local clubs
        // maintained as an instance variable because we may need to make multiple
        // passes and we need to be able to match a club that we could have matched
        // with a subsequent club in the list during the first pass:
        private Dictionary<long, FencingClub> m_extIDToClub;
        #endregion
    }
}
