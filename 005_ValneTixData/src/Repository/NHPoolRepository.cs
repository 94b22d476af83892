/*
 * Fetches one PoolData by a quick ID scoped to a tournament, or by Guid. It uses criteria queries
 * on the NHUnitOfWork session and wraps GenericADOException as FTDatabaseException.
 */
using System;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using JetBrains.Annotations;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Exceptions;

namespace ValneTix.Data.Repository
{
	/// <summary>
	/// Implementation of <c>IPoolRepository</c> interface using NHibernate.
	/// </summary>
	[UsedImplicitly]
	class NHPoolRepository : NHRepositoryBase<PoolData>, IPoolRepository
	{

		#region IPoolRepository Members

		/// <summary>
		/// Each CreateCriteria goes one level deeper, from the pool to its parent round, then its
		/// event, then its tournament. The last Add therefore restricts the tournament id, while
		/// UniqueResult still returns the pool, and a quickID only matches pools under tournID.
		/// </summary>
		public PoolData GetByQuickID(IUnitOfWork uow, long tournID, int quickID)
		{
			try
			{
				ISession session = ((NHUnitOfWork)uow).Session;
				return (PoolData)session.CreateCriteria(typeof(PoolData))
										.Add(Restrictions.Eq("m_quickID", quickID))
											.CreateCriteria("m_parentRound")
											.CreateCriteria("m_event")
											.CreateCriteria("m_tourn")
											.Add(Restrictions.Eq("m_id", tournID))
										.UniqueResult();
			}
			catch (GenericADOException ex)
			{
				s_log.Warn("GenericADOException: " + (ex.InnerException == null ? ex.Message : ex.InnerException.Message), ex);
				throw new FTDatabaseException(FTErrorCode.NHibernate_GenericError);
			}
		}

		public PoolData GetByGuid(IUnitOfWork uow, Guid guid)
		{
			// Guid.Empty returns null without a query, unlike the PoolBout lookup, which takes a
			// string and parses it.
			if (guid == Guid.Empty)
			{
				return null;
			}

			try
			{
				ISession session = ((NHUnitOfWork)uow).Session;
				return (PoolData)session.CreateCriteria(typeof(PoolData))
										.Add(Restrictions.Eq("m_guid", guid))
										.UniqueResult();
			}
			catch (GenericADOException ex)
			{
				s_log.Warn("GenericADOException: " + (ex.InnerException == null ? ex.Message : ex.InnerException.Message), ex);
				throw new FTDatabaseException(FTErrorCode.NHibernate_GenericError);
			}
		}

		#endregion
	}
}
