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
	/// Concrete implementation of the country repository
	/// </summary>
	[UsedImplicitly]
	class NHCountryRepository : NHRepositoryBase<Country>, ICountryRepository
	{
		/// <summary>
		/// Gets the country matching a name
		/// </summary>
		/// <param name="name">Name of the country to retrieve</param>
		/// <returns>A matching Country</returns>
		public Country GetByName(IUnitOfWork uow, String name)
		{
			// A null or empty name returns null without querying the database.
			if (String.IsNullOrEmpty(name))
				return null;

			try
			{
				// The result is cacheable because country rows are reference data that is read
				// often.
				return ((NHUnitOfWork)uow).Session.CreateCriteria(typeof(Country))
					.Add(Restrictions.Eq("m_name", name))
					.SetCacheable(true)
					.UniqueResult<Country>();
			}
			catch (GenericADOException ex)
			{
				s_log.Warn("GenericADOException: " + (ex.InnerException != null ? ex.InnerException.Message : ex.Message), ex);
				throw new FTDatabaseException(FTErrorCode.NHibernate_GenericError);
			}
		}

		/// <summary>
		/// Gets the country matching an abbreviation
		/// </summary>
		/// <param name="abbr">Abbreviation of the country to retrieve</param>
		/// <returns>A matching Country</returns>
		public Country GetByAbbr(IUnitOfWork uow, String abbr)
		{
			if (String.IsNullOrEmpty(abbr))
				return null;

			// Convert old codes to new ones
			if (abbr.ToUpper() == "LIB")
				abbr = "LBN";
			else if (abbr.ToUpper() == "SIN")
				abbr = "SGP";
			
			try
			{
				return ((NHUnitOfWork)uow).Session.CreateCriteria(typeof(Country))
					.Add(Restrictions.Eq("m_abbr", abbr))
					.SetCacheable(true)
					.UniqueResult<Country>();
			}
			catch (GenericADOException ex)
			{
				s_log.Warn("GenericADOException: " + (ex.InnerException != null ? ex.InnerException.Message : ex.Message), ex);
				throw new FTDatabaseException(FTErrorCode.NHibernate_GenericError);
			}
		}

		/// <summary>
		/// Get all Country objects in Name or Abbreviation order
		/// </summary>
		/// <returns>IEnumerable of all Country objects</returns>
		public IEnumerable<Country> GetAllAlphabetical(IUnitOfWork uow, bool bSortByAbbr)
		{
			try
			{
				// bSortByAbbr chooses the sort column only; the full list is always returned.
				return ((NHUnitOfWork)uow).Session.CreateCriteria(typeof(Country))
					.AddOrder(Order.Asc(bSortByAbbr ? "m_abbr" : "m_name"))
					.SetCacheable(true)
					.List<Country>();
			}
			catch (GenericADOException ex)
			{
				s_log.Warn("GenericADOException: " + (ex.InnerException != null ? ex.InnerException.Message : ex.Message), ex);
				throw new FTDatabaseException(FTErrorCode.NHibernate_GenericError);
			}
		}
	}
}
