/*
 * Finds a single PoolBout through NHibernate criteria on the NHUnitOfWork session, either by its
 * two competitors within a pool or by a Guid given as a string. Both lookups use UniqueResult, so
 * no match gives null, and database errors reach the caller as FTDatabaseException with
 * NHibernate_GenericError.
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
	/// Implementation of <c>IPoolBoutRepository</c> interface using NHibernate.
	/// </summary>
	[UsedImplicitly]
	class NHPoolBoutRepository : NHRepositoryBase<PoolBout>, IPoolBoutRepository
	{

		#region IPoolBoutRepository Members

		/// <summary>
		/// The pair matches in either order: for compID1 7 and compID2 9, a bout stored with
		/// competitor1 9 and competitor2 7 is also found. If more than one bout in the pool
		/// matches, UniqueResult throws, and that exception is not caught here.
		/// </summary>
		public PoolBout GetByCompetitorIDs(IUnitOfWork uow, long poolID, long compID1, long compID2)
		{
			try
			{
				ISession session = ((NHUnitOfWork)uow).Session;
				return (PoolBout)session.CreateCriteria(typeof(PoolBout))
											.Add(Restrictions.And(
												Restrictions.Eq("m_poolData.m_id", poolID),
												Restrictions.Or(
													Restrictions.And(
														Restrictions.Eq("m_competitor1.m_id", compID1),
														Restrictions.Eq("m_competitor2.m_id", compID2)),
													Restrictions.And(
														Restrictions.Eq("m_competitor1.m_id", compID2),
														Restrictions.Eq("m_competitor2.m_id", compID1)))))
											.UniqueResult();
			}
			catch (GenericADOException ex)
			{
				s_log.Warn("GenericADOException: " + (ex.InnerException == null ? ex.Message : ex.InnerException.Message), ex);
				throw new FTDatabaseException(FTErrorCode.NHibernate_GenericError);
			}
		}

		/// <summary>
		/// The string is parsed with the Guid constructor before querying. A parse failure is not a
		/// GenericADOException, so it reaches the caller unchanged rather than as NHibernate_GenericError.
		/// </summary>
		public PoolBout GetByGuid(IUnitOfWork uow, string guid)
		{
			try
			{
				ISession session = ((NHUnitOfWork)uow).Session;
				return (PoolBout)session.CreateCriteria(typeof(PoolBout))
										.Add(Restrictions.Eq("m_guid", new Guid(guid)))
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
