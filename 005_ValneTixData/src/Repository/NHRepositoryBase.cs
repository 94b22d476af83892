/*
 * Provides NHibernate-backed repositories. A generic base class maps load, get, list, save, delete
 * and refresh onto the session of the unit of work, which it reaches by casting that unit of work
 * to NHUnitOfWork. Empty subclasses bind the base to each entity type and its repository
 * interface, and the tournament repository adds criteria queries on mapped fields. A
 * GenericADOException from the session is usually logged with its inner message and rethrown as
 * FTDatabaseException with NHibernate_GenericError. A static helper then filters people who are
 * already loaded by their weapon or referee rating.
 */
using System;
using System.Collections.Generic;

using JetBrains.Annotations;

using log4net;

using NHibernate;
using NHibernate.Exceptions;
using NHibernate.Linq;

using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;


namespace ValneTix.Data.Repository {
    /// <summary>
    /// Holds no state apart from the shared logger. Every operation except Refresh and Remove is
    /// virtual, so an entity repository can override a single step without touching the others.
    /// </summary>
    internal abstract class NHRepositoryBase<T> : IRepository<T> where T : FTEntity {
        public virtual T GetByID(IUnitOfWork uow, long id) {
            // An ID of 0 is never looked up; because T is an FTEntity class, the caller gets null
            // rather than an exception.
            if (id == 0) {
                return (default(T));
            }

            bool hadADOEx = false;
            T   rv;

            try {
                // Load can return an uninitialised proxy without querying, so a missing row may
                // only show up when rv is touched in the second try block.
                rv = ((NHUnitOfWork) uow).Session.Load<T>(id);
            }
            catch (GenericADOException gaex) {
                s_log.Warn("GenericADOException: " + ((gaex.InnerException == null) ? gaex.Message : gaex.InnerException.Message), gaex);
                hadADOEx = true;
                rv = null;
            }
            catch {
                rv = null;
            }

            bool nonMatchingID = false;
            try {
                // Reading ID is where a proxy can fail with ObjectNotFoundException or a database
                // error. Comparing it with the requested id rejects both a null result and an
                // entity with a different key.
                nonMatchingID = (rv == null) || (rv.ID != id);
            }
            catch (ObjectNotFoundException) {
                rv = null;
                nonMatchingID = true;
            }
            catch (GenericADOException) {
                hadADOEx = true;
                rv = null;
            }
            // A database error is checked before the ID mismatch, so callers get NHibernate_GenericError
            // rather than the plain exception whenever both occur.
            if (hadADOEx) {
                throw new FTDatabaseException(FTErrorCode.NHibernate_GenericError);
            }

            if (nonMatchingID) {
                throw new FTDatabaseException();
            }

            return (rv);
        }

        /// <summary>
        /// Unlike GetByID, this never throws for a lookup: Get yields null for a missing row, and
        /// every exception, database errors included, is swallowed into null.
        /// </summary>
        public virtual T GetOrNull(IUnitOfWork uow, long id) {
            if (id == 0) {
                return (default(T));
            }

            NHUnitOfWork nhuow = (NHUnitOfWork) uow;

            T rv;
            try {
                rv = nhuow.Session.Get<T>(id);
            }
            catch {
                rv = null;
            }

            return (rv);
        }

        public virtual IEnumerable<T> GetAllUnsorted(IUnitOfWork uow) {
            try {
                // No ordering is applied, so row order is whatever the database returns. List
                // materialises the results inside the try, so query errors are translated here and
                // not later during enumeration.
                return (((NHUnitOfWork) uow).Session.CreateCriteria(typeof(T)).List<T>());
            }
            catch (GenericADOException gaex) {
                s_log.Warn("GenericADOException: " + ((gaex.InnerException == null) ? gaex.Message : gaex.InnerException.Message), gaex);
                throw new FTDatabaseException(FTErrorCode.NHibernate_GenericError);
            }
        }

        public virtual void Persist(IUnitOfWork uow, T obj) {
            // A null object is silently ignored, and the same holds in Delete and Refresh.
            if (obj != null) {
                NHUnitOfWork nhuow = (NHUnitOfWork) uow;

                try {
                    // SaveOrUpdate inserts or updates depending on the entity's identifier state.
                    // NHibernate may defer the SQL until flush, so a database error can surface at
                    // commit rather than in this catch.
                    nhuow.Session.SaveOrUpdate(obj);
                }
                catch (GenericADOException gaex) {
                    s_log.Warn("GenericADOException: " + ((gaex.InnerException == null) ? gaex.Message : gaex.InnerException.Message), gaex);
                    throw new FTDatabaseException(FTErrorCode.NHibernate_GenericError);
                }
            }
        }

        public virtual void Delete(IUnitOfWork uow, T obj) {
            if (obj != null) {
                NHUnitOfWork nhuow = (NHUnitOfWork) uow;

                try {
                    // The row is normally removed when the session flushes, so constraint
                    // violations may only appear at that point.
                    nhuow.Session.Delete(obj);
                }
                catch (GenericADOException gaex) {
                    s_log.Warn("GenericADOException: " + ((gaex.InnerException == null) ? gaex.Message : gaex.InnerException.Message), gaex);
                    throw new FTDatabaseException(FTErrorCode.NHibernate_GenericError);
                }
            }
        }

        /// <summary>
        /// Not virtual, and its catch takes any exception, not only GenericADOException. Every
        /// session failure therefore becomes NHibernate_GenericError. The cast above sits outside
        /// the try and is not translated.
        /// </summary>
        public void Refresh(IUnitOfWork uow, T obj) {
            if (obj != null) {
                NHUnitOfWork nhuow = (NHUnitOfWork) uow;

                try {
                    nhuow.Session.Refresh(obj);
                }
                catch (Exception ex) {
                    s_log.Warn("Exception: " + ((ex.InnerException == null) ? ex.Message : ex.InnerException.Message), ex);
                    throw new FTDatabaseException(FTErrorCode.NHibernate_GenericError);
                }
            }
        }

        public void Remove(T obj) {
        }

        protected NHRepositoryBase() { }

        /// <summary>
        /// Each closed generic type gets its own static field, but all of them ask log4net for the
        /// same logger name, so the messages share one logger.
        /// </summary>
        protected static readonly ILog s_log = LogManager.GetLogger("NHRepository");
    } // End class NHRepositoryBase


    /// <summary>
    /// UsedImplicitly tells JetBrains code analysis not to flag these classes as unused, since
    /// nothing in the code constructs them directly.
    /// </summary>
    [UsedImplicitly]
    internal class NHRoundRepository : NHRepositoryBase<Round>, IRoundRepository { }

    [UsedImplicitly]
    internal class NHRegRoundRepository : NHRepositoryBase<RegRound>, IRegRoundRepository { }

    [UsedImplicitly]
    internal class NHPoolRoundRepository : NHRepositoryBase<PoolRound>, IPoolRoundRepository { }

    [UsedImplicitly]
    internal class NHElimRoundRepository : NHRepositoryBase<EliminationRound>, IElimRoundRepository { }

    [UsedImplicitly]
    internal class NHResultsRoundRepository : NHRepositoryBase<ResultsRound>, IResultsRoundRepository { }

    [UsedImplicitly]
    internal class NHABCTeamResultSetRepository : NHRepositoryBase<ABCTeamResultsSet>, IABCTeamResultSetRepository { }

    [UsedImplicitly]
    internal class NHTeamEncounterRepository : NHRepositoryBase<TeamEncounter>, ITeamEncounterRepository { }

    [UsedImplicitly]
    internal class NHMixedGenderTeamEncounterRepository : NHRepositoryBase<MixedGenderTeamEncounter>, IMixedGenderTeamEncounterRepository { }

    [UsedImplicitly]
    internal class NHDiscreteBoutTeamEncounterRepository : NHRepositoryBase<DiscreteBoutTeamEncounter>, IDiscreteBoutTeamEncounterRepository { }

    [UsedImplicitly]
    internal class NHSixWeaponTeamEncounterRepository : NHRepositoryBase<SixWeaponTeamEncounter>, ISixWeaponTeamEncounterRepository { }

    [UsedImplicitly]
    internal class NHVetTeamEncounterRepository : NHRepositoryBase<VetTeamEncounter>, IVetTeamEncounterRepository { }

    [UsedImplicitly]
    internal class NHParaMixedTeamEncounterRepository : NHRepositoryBase<ParaMixedTeamEncounter>, IParaMixedTeamEncounterRepository { }

    [UsedImplicitly]
    internal class NHParaRelayTeamEncounterRepository : NHRepositoryBase<ParaRelayTeamEncounter>, IParaRelayTeamEncounterRepository { }

    [UsedImplicitly]
    internal class NHTeamMatchRepository : NHRepositoryBase<TeamMatch>, ITeamMatchRepository { }

    [UsedImplicitly]
    internal class NHMGTeamMatchRepository : NHRepositoryBase<MixedGenderTeamMatch>, IMGTeamMatchRepository { }

    [UsedImplicitly]
    internal class NHDBTeamMatchRepository : NHRepositoryBase<DiscreteBoutTeamMatch>, IDBTeamMatchRepository { }

    [UsedImplicitly]
    internal class NHSWTeamMatchRepository : NHRepositoryBase<SixWeaponTeamMatch>, ISWTeamMatchRepository { }

    [UsedImplicitly]
    internal class NHVetTeamMatchRepository : NHRepositoryBase<VetTeamMatch>, IVetTeamMatchRepository { }

    [UsedImplicitly]
    internal class NHParaMixedTeamMatchRepository : NHRepositoryBase<ParaMixedTeamMatch>, IParaMixedTeamMatchRepository { }

    [UsedImplicitly]
    internal class NHParaRelayTeamMatchRepository : NHRepositoryBase<ParaRelayTeamMatch>, IParaRelayTeamMatchRepository { }

    /// <summary>
    /// The criteria property names such as m_bHidden are plain strings resolved against the
    /// NHibernate mapping. Renaming a mapped member breaks these queries only at run time.
    /// </summary>
    [UsedImplicitly]
    internal class NHTournamentRepository : NHRepositoryBase<Tournament>, ITournamentRepository {
        public IEnumerable<Tournament> GetByHideState(IUnitOfWork uow, bool bHidden) {
            try {
                return (((NHUnitOfWork) uow).Session.CreateCriteria(typeof(Tournament)).Add(NHibernate.Criterion.Restrictions.Eq("m_bHidden", bHidden)).List<Tournament>());
            }
            catch (GenericADOException gaex) {
                s_log.Warn("GenericADOException: " + ((gaex.InnerException == null) ? gaex.Message : gaex.InnerException.Message), gaex);
                throw new FTDatabaseException(FTErrorCode.NHibernate_GenericError);
            }
        }

        public IEnumerable<Tournament> GetByGuid(IUnitOfWork uow, Guid guid) {
            // An empty Guid returns a fresh empty list without a query, so callers can always
            // enumerate the result.
            if (guid == Guid.Empty) {
                return (new List<Tournament>());
            }
            else {
                try {
                    return (((NHUnitOfWork) uow).Session.CreateCriteria(typeof(Tournament)).Add(NHibernate.Criterion.Restrictions.Eq("m_guid", guid)).List<Tournament>());
                }
                catch (GenericADOException gaex) {
                    s_log.Warn("GenericADOException: " + ((gaex.InnerException == null) ? gaex.Message : gaex.InnerException.Message), gaex);
                    throw new FTDatabaseException(FTErrorCode.NHibernate_GenericError);
                }
            }
        }

        public IEnumerable<Tournament> GetByExternalID(IUnitOfWork uow, string idType, long id) {
            // An external ID of 0 returns an empty list whatever idType is. Otherwise a tournament
            // must match both the type and the ID.
            if (id == 0) {
                return (new List<Tournament>());
            }
            else {
                try {
                    return (((NHUnitOfWork) uow).Session.CreateCriteria(typeof(Tournament))
                                    .Add(NHibernate.Criterion.Restrictions.Eq("m_extIDType", idType))
                                    .Add(NHibernate.Criterion.Restrictions.Eq("m_externalID", id))
                                    .List<Tournament>());
                }
                catch (GenericADOException gaex) {
                    s_log.Warn("GenericADOException: " + ((gaex.InnerException == null) ? gaex.Message : gaex.InnerException.Message), gaex);
                    throw new FTDatabaseException(FTErrorCode.NHibernate_GenericError);
                }
            }
        }

        /// <summary>
        /// Returns every tournament whose end date is on or after the given date, sorted by start
        /// date, not a single one. For day 10, a tournament running from day 8 to day 12 is
        /// included and one ending on day 9 is not.
        /// </summary>
        public IEnumerable<Tournament> GetNextByDate(IUnitOfWork uow, DateTime date) {
            try {
                return (((NHUnitOfWork) uow).Session
                                    .CreateCriteria(typeof(Tournament))
                                    .Add(NHibernate.Criterion.Restrictions.Ge("m_endDate", date))
                                    .AddOrder(NHibernate.Criterion.Order.Asc("m_startDate"))
                                    .List<Tournament>());
            }
            catch (GenericADOException gaex) {
                s_log.Warn("GenericADOException: " + ((gaex.InnerException == null) ? gaex.Message : gaex.InnerException.Message), gaex);
                throw new FTDatabaseException(FTErrorCode.NHibernate_GenericError);
            }
        }

        public void ResetAll() {
        } // End method ResetAll
    } // End class NHTournamentRepository

    /// <summary>
    /// Filters people in memory after they are loaded, rather than through a database query. The
    /// input is enumerated once and a new list is returned.
    /// </summary>
    internal static class RatingFilters {
        /// <summary>
        /// With a weapon in the criteria, only that weapon's rating under the given authority is
        /// tested. Without one, a person is kept if foil, epee or saber meets the criteria. The
        /// else-if chain stops at the first match, so each person is added at most once.
        /// </summary>
        public static List<Person> FilterByWeaponRating(IEnumerable<Person> people, RatingSearchCriteria rsc) {
            List<Person> retVal = new List<Person>();

            foreach (Person person in people) {
                if (rsc.Weapon != null) {
                    if (RatingMeetsCriteria(person.GetWeaponRating((Weapon) rsc.Weapon, rsc.Authority), rsc)) {
                        retVal.Add(person);
                    }
                }
                else {
                    // Under LessOrEqual a missing foil rating already matches, so with no weapon
                    // set every person passes at this first test.
                    if (RatingMeetsCriteria(person.GetWeaponRating(Weapon.Foil, rsc.Authority), rsc)) {
                        retVal.Add(person);
                    }
                    else if (RatingMeetsCriteria(person.GetWeaponRating(Weapon.Epee, rsc.Authority), rsc)) {
                        retVal.Add(person);
                    }
                    else if (RatingMeetsCriteria(person.GetWeaponRating(Weapon.Saber, rsc.Authority), rsc)) {
                        retVal.Add(person);
                    }
                }
            }

            return (retVal);
        }

        /// <summary>
        /// Mirrors FilterByWeaponRating but reads referee ratings through GetRefRating, with the
        /// same single-weapon and any-of-three rules.
        /// </summary>
        public static List<Person> FilterByRefRating(IEnumerable<Person> people, RatingSearchCriteria rsc) {
            List<Person> retVal = new List<Person>();

            foreach (Person person in people) {
                if (rsc.Weapon != null) {
                    if (RatingMeetsCriteria(person.GetRefRating((Weapon) rsc.Weapon, rsc.Authority), rsc)) {
                        retVal.Add(person);
                    }
                }
                else {
                    if (RatingMeetsCriteria(person.GetRefRating(Weapon.Foil, rsc.Authority), rsc)) {
                        retVal.Add(person);
                    }
                    else if (RatingMeetsCriteria(person.GetRefRating(Weapon.Epee, rsc.Authority), rsc)) {
                        retVal.Add(person);
                    }
                    else if (RatingMeetsCriteria(person.GetRefRating(Weapon.Saber, rsc.Authority), rsc)) {
                        retVal.Add(person);
                    }
                }
            }

            return (retVal);
        }

        /// <summary>
        /// The three operations treat a missing rating or missing rank differently. Equals matches
        /// when both are missing, or when both are present with the same rank. LessOrEqual matches when
        /// either is missing, otherwise when rating rank &lt;= wanted rank, so a rank of 3 passes
        /// for a wanted rank of 3 or 5. Any other operation matches every person when no rank is
        /// wanted, and otherwise needs a rating with rank &gt;= wanted rank.
        /// </summary>
        private static bool RatingMeetsCriteria(Rating rr, RatingSearchCriteria rsc) {
            // Equals with wanted rank 3 keeps a rating of rank 3 and rejects rank 4 or a missing
            // rating. With no wanted rank, only people who lack the rating are kept.
            if (rsc.Operation == SearchCompareOp.Equals) {
                if ((rsc.Rank == null) && (rr == null)) {
                    return (true);
                }
                else if ((rsc.Rank != null) && (rr != null) && (rr.Rank == rsc.Rank.Value)) {
                    return (true);
                }
            }
            else if (rsc.Operation == SearchCompareOp.LessOrEqual) {
                // With wanted rank 5, ranks 3 and 5 pass and 6 fails. A person with no rating for
                // that weapon and authority passes as well.
                if ((rr == null) || (rsc.Rank == null)) {
                    return (true);
                }
                else if (rr.Rank <= rsc.Rank.Value) {
                    return (true);
                }
            }
            else {
                // The final branch covers every other operation. With wanted rank 4, ranks 4 and 6
                // pass, while rank 2 or a missing rating fails.
                if (rsc.Rank == null) {
                    return (true);
                }
                else if ((rr != null) && (rr.Rank >= rsc.Rank.Value)) {
                    return (true);
                }
            }

            // Reached when the chosen branch finds no match. For example, Equals with a wanted
            // rank but no rating ends here.
            return (false);
        }
    }
} // End namespace ValneTix.Data.Repository
