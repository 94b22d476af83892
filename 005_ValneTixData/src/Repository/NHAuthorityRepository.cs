/*
 * Queries authorities through the NHibernate session held by an NHUnitOfWork: by abbreviation, by
 * country, or all of them sorted by name. Every query logs a GenericADOException with its inner
 * message when there is one. It then throws an FTDatabaseException with the generic NHibernate
 * error code, so the original exception does not reach callers.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using JetBrains.Annotations;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Exceptions;

namespace ValneTix.Data.Repository
{
    [UsedImplicitly]
    class NHAuthorityRepository : NHRepositoryBase<Authority>, IAuthorityRepository
    {
        public Authority GetByAbbr(IUnitOfWork uow, string abbr)
        {
            // A null or empty abbreviation returns null at once, without touching the session.
            if (string.IsNullOrEmpty(abbr))
            {
                return null;
            }

            try
            {
                // UniqueResult returns null when no authority has this abbreviation.
                return ((NHUnitOfWork)uow).Session.CreateCriteria(typeof(Authority))
                    .Add(NHibernate.Criterion.Restrictions.Eq("m_abbr", abbr)).UniqueResult<Authority>();
            }
            catch (GenericADOException ex)
            {
                s_log.Warn("GenericADOException: " +
                    (ex.InnerException == null ? ex.Message : ex.InnerException.Message), ex);
                throw new FTDatabaseException(FTErrorCode.NHibernate_GenericError);
            }
        }

        public IEnumerable<Authority> GetAllAlphabetical(IUnitOfWork uow)
        {
            try
            {
                // ToList copies the results into a new list, so the caller gets a materialised
                // collection ordered by name.
                return ((NHUnitOfWork)uow).Session.CreateCriteria(typeof(Authority))
                    .AddOrder(Order.Asc("m_name")).List<Authority>().ToList();
            }
            catch (GenericADOException ex)
            {
                s_log.Warn("GenericADOException: " +
                    (ex.InnerException == null ? ex.Message : ex.InnerException.Message), ex);
                throw new FTDatabaseException(FTErrorCode.NHibernate_GenericError);
            }
        }

        public Authority GetByCountry(IUnitOfWork uow, Country c)
        {
            try
            {
                // Expects at most one authority per country, and yields null when the country has
                // none.
                return ((NHUnitOfWork)uow).Session.CreateCriteria(typeof(Authority))
                    .Add(NHibernate.Criterion.Restrictions.Eq("m_country", c)).UniqueResult<Authority>();
            }
            catch (GenericADOException ex)
            {
                s_log.Warn("GenericADOException: " +
                    (ex.InnerException == null ? ex.Message : ex.InnerException.Message), ex);
                throw new FTDatabaseException(FTErrorCode.NHibernate_GenericError);
            }
        }
    }
}
