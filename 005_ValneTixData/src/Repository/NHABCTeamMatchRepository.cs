using System;

using NHibernate.Criterion;
using NHibernate.Exceptions;

using JetBrains.Annotations;

using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Data.Repository
{
	/// <summary>
	/// ABCTeamMatch repository implementation
	/// </summary>
	[UsedImplicitly]
	class NHABCTeamMatchRepository : NHRepositoryBase<ABCTeamMatch>, IABCTeamMatchRepository
	{
		/// <summary>
		/// Get a team match by its QuickIdent value
		/// </summary>
		/// <param name="uow">Current unit of work</param>
		/// <param name="tournID">ID of the tournament to search in</param>
		/// <param name="qid">QuickIdent value of the team match</param>
		/// <returns>The matching team match, or null if not found</returns>
		public ABCTeamMatch GetByQuickID(IUnitOfWork uow, Int64 tournID, Int32 qid)
		{
			try
			{
				// The QuickIdent is unique only within one tournament. The join walks bout, pool
				// data, round and event up to the tournament so it can filter by tournID.
				// UniqueResult throws if more than one row matches.
				return ((NHUnitOfWork)uow).Session.CreateCriteria(typeof(ABCTeamMatch))
					.Add(Restrictions.Eq("m_quickID", qid))
					.CreateCriteria("m_bout")
					.CreateCriteria("m_poolData")
					.CreateCriteria("m_parentRound")
					.CreateCriteria("m_event")
					.CreateCriteria("m_tourn")
					.Add(Restrictions.Eq("m_id", tournID))
					.UniqueResult<ABCTeamMatch>();
			}
			catch (GenericADOException ex)
			{
				s_log.Warn("GenericADOException: " + (ex.InnerException != null ? ex.InnerException.Message : ex.Message), ex);
				throw new FTDatabaseException(FTErrorCode.NHibernate_GenericError);
			}
		}
	}
}
