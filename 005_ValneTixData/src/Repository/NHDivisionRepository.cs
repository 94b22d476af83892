using System;
using System.Collections.Generic;

using NHibernate.Criterion;
using NHibernate.Exceptions;

using JetBrains.Annotations;

using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Data.Repository
{
	/// <summary>
	/// Division repository implementation
	/// </summary>
	[UsedImplicitly]
	class NHDivisionRepository : NHRepositoryBase<Division>, IDivisionRepository
	{
		/// <summary>
		/// Gets a specific division by name
		/// </summary>
		/// <param name="auth">Authority to look in</param>
		/// <param name="name">Name of the division</param>
		/// <returns>Matching Division, or null if not found</returns>
		public Division GetByName(IUnitOfWork uow, Authority auth, String name)
		{
			// A null or empty name returns null without querying the database.
			if (String.IsNullOrEmpty(name))
				return null;

			try
			{
				// Division names are unique only within an authority, so the authority is part of
				// the key.
				return ((NHUnitOfWork)uow).Session.CreateCriteria(typeof(Division))
					.Add(Restrictions.Eq("m_auth", auth))
					.Add(Restrictions.Eq("m_name", name))
					.SetCacheable(true)
					.UniqueResult<Division>();
			}
			catch (GenericADOException ex)
			{
				s_log.Warn("GenericADOException: " + (ex.InnerException != null ? ex.InnerException.Message : ex.Message), ex);
				throw new FTDatabaseException(FTErrorCode.NHibernate_GenericError);
			}
		}
		
		/// <summary>
		/// Gets a specific division by abbreviation
		/// </summary>
		/// <param name="auth">Authority to look in</param>
		/// <param name="abbr">Abbreviation of the division</param>
		/// <returns>Matching Division, or null if not found</returns>
		public Division GetByAbbr(IUnitOfWork uow, Authority auth, String abbr)
		{
			if (String.IsNullOrEmpty(abbr))
				return null;

			try
			{
				// UniqueResult throws if one authority has two divisions with the same
				// abbreviation.
				return ((NHUnitOfWork)uow).Session.CreateCriteria(typeof(Division))
					.Add(Restrictions.Eq("m_auth", auth))
					.Add(Restrictions.Eq("m_abbr", abbr))
					.SetCacheable(true)
					.UniqueResult<Division>();
			}
			catch (GenericADOException ex)
			{
				s_log.Warn("GenericADOException: " + (ex.InnerException != null ? ex.InnerException.Message : ex.Message), ex);
				throw new FTDatabaseException(FTErrorCode.NHibernate_GenericError);
			}
		}

		/// <summary>
		/// Get all Division objects for the specified authority in Name order
		/// </summary>
		/// <returns>IEnumerable of Division objects</returns>
		public IEnumerable<Division> GetAll(IUnitOfWork uow, Authority auth)
		{
			try
			{
				return ((NHUnitOfWork)uow).Session.CreateCriteria(typeof(Division))
					.Add(Restrictions.Eq("m_auth", auth))
					.AddOrder(Order.Asc("m_name"))
					.SetCacheable(true)
					.List<Division>();
			}
			catch (GenericADOException ex)
			{
				s_log.Warn("GenericADOException: " + (ex.InnerException != null ? ex.InnerException.Message : ex.Message), ex);
				throw new FTDatabaseException(FTErrorCode.NHibernate_GenericError);
			}
		}

		/// <summary>
		/// Get a division by the authority-abbreviation string used in some tables
		/// </summary>
		/// <param name="authDivStr">String combination of AUTH and ABBR</param>
		/// <returns>Matching Division, or null if not found</returns>
		public Division GetByAuthDivStr(IUnitOfWork uow, String authDivStr)
		{
			if (String.IsNullOrEmpty(authDivStr))
				return null;

			// The expected format is "AUTH|DIV", so "USFA|D1" gives authority "USFA" and division
			// "D1". With no '|', IndexOf returns -1 and Substring throws.
			int splitter = authDivStr.IndexOf('|');
			String authAbbr = authDivStr.Substring(0, splitter);
			String divAbbr = authDivStr.Substring(splitter+1);
			// If the authority is not found, auth is null and the division lookup runs with a null
			// authority.
			Authority auth = IoC.Resolve<IAuthorityRepository>().GetByAbbr(uow, authAbbr);

			return this.GetByAbbr(uow, auth, divAbbr);
		}
	}
}
