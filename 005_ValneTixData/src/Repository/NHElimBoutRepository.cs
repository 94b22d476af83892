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
	/// EliminationBout repository implementation
	/// </summary>
	[UsedImplicitly]
	class NHElimBoutRepository : NHRepositoryBase<EliminationBout>, IElimBoutRepository
	{
		/// <summary>
		/// Get an elimination bout by its QuickIdent value
		/// </summary>
		/// <param name="uow">Current unit of work</param>
		/// <param name="tournID">ID of the tournament to search in</param>
		/// <param name="qid">QuickIdent value of the bout</param>
		/// <returns>The matching bout, or null if not found</returns>
		public EliminationBout GetByQuickID(IUnitOfWork uow, Int64 tournID, Int32 qid)
		{
			try
			{
				// The QuickIdent is unique only within one tournament. The join walks table, tree,
				// round and event up to the tournament so it can filter by tournID.
				return ((NHUnitOfWork)uow).Session.CreateCriteria(typeof(EliminationBout))
					.Add(Restrictions.Eq("m_quickID", qid))
					.CreateCriteria("m_parentTable")
					.CreateCriteria("m_parentTree")
					.CreateCriteria("m_parentRound")
					.CreateCriteria("m_event")
					.CreateCriteria("m_tourn")
					.Add(Restrictions.Eq("m_id", tournID))
					.UniqueResult<EliminationBout>();
			}
			catch (GenericADOException ex)
			{
				s_log.Warn("GenericADOException: " + (ex.InnerException != null ? ex.InnerException.Message : ex.Message), ex);
				throw new FTDatabaseException(FTErrorCode.NHibernate_GenericError);
			}
		}

		/// <summary>
		/// Get an elimination bout by its guid
		/// </summary>
		/// <param name="guidStr">The Guid for the bout to retrieve</param>
		/// <returns>The matching bout, or null if not found</returns>
		public EliminationBout GetByGuid(IUnitOfWork uow, String guidStr)
		{
			Guid guid;
			// A null or badly formed guid string returns null instead of throwing.
			if (!Guid.TryParse(guidStr, out guid))
				return null;

			try
			{
				return ((NHUnitOfWork)uow).Session.CreateCriteria(typeof(EliminationBout))
					.Add(Restrictions.Eq("m_guid", guid))
					.UniqueResult<EliminationBout>();
			}
			catch (GenericADOException ex)
			{
				s_log.Warn("GenericADOException: " + (ex.InnerException != null ? ex.InnerException.Message : ex.Message), ex);
				throw new FTDatabaseException(FTErrorCode.NHibernate_GenericError);
			}
		}
	}
}
