using System;
using System.Collections.Generic;
using System.Linq;

using NHibernate.Criterion;
using NHibernate.Exceptions;

using JetBrains.Annotations;

using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Data.Repository
{
	/// <summary>
	/// Club repository implementation
	/// </summary>
	[UsedImplicitly]
	class NHClubRepository : NHRepositoryBase<FencingClub>, IClubRepository
	{
		/// <summary>
		/// Get a club by ID, setting a flag if it's a duplicate
		/// </summary>
		/// <param name="uow">Current unit of work</param>
		/// <param name="id">ID of the club</param>
		/// <param name="bDupe">Indicates club is a duplicate of another</param>
		/// <returns>The matching club, or null if not found</returns>
		public FencingClub GetByID(IUnitOfWork uow, Int64 id, out bool bDupe)
		{
			FencingClub club = this.GetByID(uow, id);
			// The lookup result is passed on unchecked; GetDuplicate returns null with bDupe false
			// when no club has this ID.
			return this.GetDuplicate(uow, club, out bDupe);
		}

		/// <summary>
		/// Get a club by an exact name
		/// </summary>
		/// <param name="uow">Current unit of work</param>
		/// <param name="name">Name of the club to retrieve</param>
		/// <returns>The matching club, or null if not found</returns>
		public FencingClub GetByName(IUnitOfWork uow, string name)
		{
			// A null or empty name returns null without querying the database.
			if (String.IsNullOrEmpty(name))
				return null;

			try
			{
				// The first match is taken, so if several clubs share a name, which one comes back
				// depends on row order. Duplicate clubs are not skipped here.
				return ((NHUnitOfWork)uow).Session.CreateCriteria(typeof(FencingClub))
					.Add(Restrictions.Eq("m_name", name))
					.List<FencingClub>().FirstOrDefault();
			}
			catch (GenericADOException ex)
			{
				// Database failures are logged with the innermost message and rethrown as
				// FTDatabaseException, so callers see only that type.
				s_log.Warn("GenericADOException: " + (ex.InnerException != null ? ex.InnerException.Message : ex.Message), ex);
				throw new FTDatabaseException(FTErrorCode.NHibernate_GenericError);
			}
		}

		/// <summary>
		/// Get the real club for a given club object. This could be itself if it's real.
		/// </summary>
		/// <param name="club">FencingClub object that might be a duplicate</param>
		/// <param name="bDupe">If found, this flag indicates that the club was a duplicate</param>
		/// <returns>The real club</returns>
		private FencingClub GetDuplicate(IUnitOfWork uow, FencingClub club, out bool bDupe)
		{
			bDupe = false;
			// Follows the DuplicateOfID chain until it reaches a club with no DuplicateOfID. If
			// club A points to B and B points to C, the result is C and bDupe is true.
			while ((club != null) && (club.DuplicateOfID is long))
			{
				// A DuplicateOfID of 0 marks a club merged into nothing. The caller gets null with
				// bDupe true, which tells it apart from "not found".
				if (club.DuplicateOfID == 0)
				{
					bDupe = true;
					return null;
				}

				FencingClub origClub = this.GetByID(uow, (long)club.DuplicateOfID);
				// If a link points to a missing row, the chain stops at the last club that was
				// found. bDupe stays true only if at least one link was followed.
				if (origClub == null)
					break;

				bDupe = true;
				club = origClub;
			}

			return club;
		}

		/// <summary>
		/// Get a list of all clubs that are not duplicates, in name order
		/// </summary>
		/// <param name="uow">Current unit of work</param>
		/// <returns>Collection of all clubs</returns>
		public IEnumerable<FencingClub> GetAllAlphabetical(IUnitOfWork uow)
		{
			try
			{
				// Clubs with a non-null m_duplicateID are left out, so only clubs at the end of a
				// chain are listed.
				return ((NHUnitOfWork)uow).Session.CreateCriteria(typeof(FencingClub))
					.Add(Restrictions.IsNull("m_duplicateID"))
					.AddOrder(Order.Asc("m_name"))
					.List<FencingClub>();
			}
			catch (GenericADOException ex)
			{
				s_log.Warn("GenericADOException: " + (ex.InnerException != null ? ex.InnerException.Message : ex.Message), ex);
				throw new FTDatabaseException(FTErrorCode.NHibernate_GenericError);
			}
		}

		/// <summary>
		/// Get a list of clubs with similar names (not the same as the given one) for merging
		/// </summary>
		/// <param name="name">Club name to match</param>
		/// <returns>Collection of clubs</returns>
		public IEnumerable<FencingClub> GetSimilarNames(IUnitOfWork uow, string name, Int64 excludeID)
		{
			try
			{
				// The name is matched as a substring. A null or empty name gives the pattern "%%",
				// which matches every club except excludeID.
				return ((NHUnitOfWork)uow).Session.CreateCriteria(typeof(FencingClub))
					.Add(Restrictions.And(
							Restrictions.IsNull("m_duplicateID"),
							Restrictions.And(
								Restrictions.Like("m_name", "%" + name + "%"),
								Restrictions.Not(Restrictions.Eq("m_id", excludeID)))))
					.AddOrder(Order.Asc("m_name"))
					.List<FencingClub>();
			}
			catch (GenericADOException ex)
			{
				s_log.Warn("GenericADOException: " + (ex.InnerException != null ? ex.InnerException.Message : ex.Message), ex);
				throw new FTDatabaseException(FTErrorCode.NHibernate_GenericError);
			}
		}

		/// <summary>
		/// Get a list of clubs with similar abbreviations (not the same as the given one) for merging
		/// </summary>
		/// <param name="abbr">Abbreviations to match</param>
		/// <returns>Collection of clubs</returns>
		public IEnumerable<FencingClub> GetSimilarAbbrs(IUnitOfWork uow, string abbr, Int64 excludeID)
		{
			try
			{
				// Unlike GetSimilarNames, the abbreviation is matched as a prefix only. "AB"
				// matches "ABC" but not "XAB".
				return ((NHUnitOfWork)uow).Session.CreateCriteria(typeof(FencingClub))
					.Add(Restrictions.And(
							Restrictions.IsNull("m_duplicateID"),
							Restrictions.And(
								Restrictions.Like("m_abbr", abbr + "%"),
								Restrictions.Not(Restrictions.Eq("m_id", excludeID)))))
					.AddOrder(Order.Asc("m_name"))
					.List<FencingClub>();
			}
			catch (GenericADOException ex)
			{
				s_log.Warn("GenericADOException: " + (ex.InnerException != null ? ex.InnerException.Message : ex.Message), ex);
				throw new FTDatabaseException(FTErrorCode.NHibernate_GenericError);
			}
		}

		/// <summary>
		/// Get a club by its USFA member number
		/// </summary>
		/// <param name="uow">Current unit of work</param>
		/// <param name="memNum">USFA member number of the club to retrieve</param>
		/// <returns>The matching club, or null if not found</returns>
		public FencingClub GetByMemberNum(IUnitOfWork uow, string memNum)
		{
			bool bDupe;
			return this.GetByMemberNum(uow, memNum, out bDupe);
		}

		/// <summary>
		/// Get a club by its USFA member number
		/// </summary>
		/// <param name="uow">Current unit of work</param>
		/// <param name="memNum">USFA member number of the club to retrieve</param>
		/// <param name="bDupe">Flag indicating if the match was a duplicate</param>
		/// <returns>The matching club, or null if not found</returns>
		public FencingClub GetByMemberNum(IUnitOfWork uow, string memNum, out bool bDupe)
		{
			// A null or empty member number returns null with bDupe false. Without this, the query
			// could match clubs that have no member number.
			if (string.IsNullOrEmpty(memNum))
			{
				bDupe = false;
				return null;
			}

			try
			{
				IList<FencingClub> list = ((NHUnitOfWork)uow).Session.CreateCriteria(typeof(FencingClub))
					.Add(Restrictions.Eq("m_memberNum", memNum))
					.List<FencingClub>();
				// The match is resolved to its real club, so the club returned may not be the one
				// with this member number.
				return this.GetDuplicate(uow, list.FirstOrDefault(), out bDupe);
			}
			catch (GenericADOException ex)
			{
				s_log.Warn("GenericADOException: " + (ex.InnerException != null ? ex.InnerException.Message : ex.Message), ex);
				throw new FTDatabaseException(FTErrorCode.NHibernate_GenericError);
			}
		}

		/// <summary>
		/// Get a club by its FREDPROD ID
		/// </summary>
		/// <param name="uow">Current unit of work</param>
		/// <param name="fredID">FREDPROD ID of the club to retrieve</param>
		/// <param name="bDupe">Flag indicating if the match was a duplicate</param>
		/// <returns>The matching club, or null if not found</returns>
		public FencingClub GetByFredID(IUnitOfWork uow, Int32 fredID, out bool bDupe)
		{
			// A FREDPROD ID of 0 counts as "none" and is never looked up.
			if (fredID == 0)
			{
				bDupe = false;
				return null;
			}

			try
			{
				IList<FencingClub> list = ((NHUnitOfWork)uow).Session.CreateCriteria(typeof(FencingClub))
					.Add(Restrictions.Eq("m_fredID", fredID))
					.List<FencingClub>();
				return this.GetDuplicate(uow, list.FirstOrDefault(), out bDupe);
			}
			catch (GenericADOException ex)
			{
				s_log.Warn("GenericADOException: " + (ex.InnerException != null ? ex.InnerException.Message : ex.Message), ex);
				throw new FTDatabaseException(FTErrorCode.NHibernate_GenericError);
			}
		}

		/// <summary>
		/// Get a list of clubs with the same name or abbreviation for merging
		/// </summary>
		/// <param name="name">Club name to match</param>
		/// <param name="abbr">Club abbreviation to match</param>
		/// <returns>Collection of clubs</returns>
		public IEnumerable<FencingClub> GetSimilarClubs(IUnitOfWork uow, string name, string abbr)
		{
			try
			{
				// Matches an exact name or an exact abbreviation, and only among clubs that are
				// not duplicates.
				return ((NHUnitOfWork)uow).Session.CreateCriteria(typeof(FencingClub))
					.Add(Restrictions.And(
							Restrictions.IsNull("m_duplicateID"),
							Restrictions.Or(
								Restrictions.Eq("m_name", name),
								Restrictions.Eq("m_abbr", abbr))))
					.AddOrder(Order.Asc("m_name"))
					.List<FencingClub>();
			}
			catch (GenericADOException ex)
			{
				s_log.Warn("GenericADOException: " + (ex.InnerException != null ? ex.InnerException.Message : ex.Message), ex);
				throw new FTDatabaseException(FTErrorCode.NHibernate_GenericError);
			}
		}

		/// <summary>
		/// Copy a duplicate club to the real club
		/// </summary>
		/// <param name="uow">Current unit of work</param>
		/// <param name="mergeFrom">Club to merge data from</param>
		/// <param name="mergeTo">Club to merge data to</param>
		public void MergeClubs(IUnitOfWork uow, FencingClub mergeFrom, FencingClub mergeTo)
		{
			try
			{
				NHUnitOfWork nuow = ((NHUnitOfWork)uow);
				string fromClubID = mergeFrom.ID.ToString();
				// If mergeTo is null, the merged club's references are set to NULL rather than
				// moved.
				string toClubID = (mergeTo == null) ? "NULL" : mergeTo.ID.ToString();

				// The IDs are built into the SQL text directly, so both must be numeric ID
				// strings. These statements go straight to SQL and bypass the session, so club
				// objects already loaded in the session do not see the change.
				string sql = String.Format("UPDATE tblCompetitors SET TeamClubID = {0} WHERE TeamClubID = {1}", toClubID, fromClubID);
				int rows = nuow.Session.CreateSQLQuery(sql).ExecuteUpdate();
				s_log.InfoFormat("Command: {0}, RowsUpdated = {1}", sql, rows);

				// Club1ID and Club2ID are updated separately, so an event fencer is moved in
				// whichever slot refers to the old club.
				sql = String.Format("UPDATE tblEventFencers SET Club1ID = {0} WHERE Club1ID = {1}", toClubID, fromClubID);
				rows = nuow.Session.CreateSQLQuery(sql).ExecuteUpdate();
				s_log.InfoFormat("Command: {0}, RowsUpdated = {1}", sql, rows);

				sql = String.Format("UPDATE tblEventFencers SET Club2ID = {0} WHERE Club2ID = {1}", toClubID, fromClubID);
				rows = nuow.Session.CreateSQLQuery(sql).ExecuteUpdate();
				s_log.InfoFormat("Command: {0}, RowsUpdated = {1}", sql, rows);
			}
			catch (GenericADOException ex)
			{
				s_log.Warn("GenericADOException: " + (ex.InnerException != null ? ex.InnerException.Message : ex.Message), ex);
				throw new FTDatabaseException(FTErrorCode.NHibernate_GenericError);
			}
		}
	}
}
