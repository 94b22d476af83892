/*
 * Runs NHibernate criteria queries for Person on the session of the NHUnitOfWork passed in, so the
 * unit of work must be that concrete type. Single-person lookups return null on an empty key and
 * otherwise take the first row. Find builds one query from whichever PersonSearchCriteria fields
 * are set, then applies rating filters in memory. A GenericADOException from running a query is
 * logged and rethrown as FTDatabaseException with NHibernate_GenericError.
 */
using System;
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
	/// <summary>
	/// Implementation of <c>IPersonRepository</c> interface using NHibernate.
	/// </summary>
	[UsedImplicitly]
	class NHPersonRepository : NHRepositoryBase<Person>, IPersonRepository
	{
		#region IPersonRepository Members

		/// <summary>
		/// Matches a membership number under any authority. InsensitiveLike gets no added
		/// wildcards, so this is a case-insensitive equality unless memNum holds % or _; for
		/// example "ab12" matches a stored "AB12". With no ordering, the database decides which
		/// person comes first when several match.
		/// </summary>
		public Person GetByMemberNum(IUnitOfWork uow, string memNum)
		{
			if (string.IsNullOrEmpty(memNum))
			{
				return null;
			}

			try
			{
				ISession session = ((NHUnitOfWork) uow).Session;
				return session.CreateCriteria(typeof (Person))
					.CreateCriteria("m_memberships")
					.Add(Restrictions.InsensitiveLike("m_memberNum", memNum))
					.List<Person>()
					.FirstOrDefault();
			}
			catch (GenericADOException ex)
			{
				s_log.Warn("GenericADOException: " + (ex.InnerException == null ? ex.Message : ex.InnerException.Message), ex);
				throw new FTDatabaseException(FTErrorCode.NHibernate_GenericError);
			}
		}

		/// <summary>
		/// Same lookup limited to memberships under one authority; a null authority or an empty
		/// number returns null before any query runs.
		/// </summary>
		public Person GetByMemberNum(IUnitOfWork uow, Authority auth, string memNum)
		{
			if (auth == null)
			{
				return null;
			}

			if (string.IsNullOrEmpty(memNum))
			{
				return null;
			}

			try
			{
				ISession session = ((NHUnitOfWork)uow).Session;
				IList<Person> people = session.CreateCriteria(typeof(Person))
					.CreateCriteria("m_memberships")
					.Add(Restrictions.And(
						Restrictions.Eq("m_authority", auth),
						Restrictions.InsensitiveLike("m_memberNum", memNum)))
					.List<Person>();

				// Several rows are logged as an error, but the first is still returned. No
				// DistinctRootEntity transformer is set here, unlike Find, so one person with two
				// matching memberships is also counted twice.
				if (people.Count > 1)
				{
					s_log.ErrorFormat("More than one person ({0}) found for member #{1}", people.Count, memNum);
				}

				return people.FirstOrDefault();
			}
			catch (GenericADOException ex)
			{
				s_log.Warn("GenericADOException: " + (ex.InnerException == null ? ex.Message : ex.InnerException.Message), ex);
				throw new FTDatabaseException(FTErrorCode.NHibernate_GenericError);
			}
		}

		/// <summary>
		/// Both names are LIKE patterns matched case-insensitively, so a wildcard in either widens
		/// the match. The person whose id is excludeID is left out.
		/// </summary>
		public IEnumerable<Person> GetSimilarByFirstLast(IUnitOfWork uow, string first, string last, long excludeID)
		{
			try
			{
				ISession session = ((NHUnitOfWork)uow).Session;
				ICriteria crit = session.CreateCriteria(typeof(Person))
					.Add(Restrictions.And(
						Restrictions.InsensitiveLike("m_firstName", first),
						Restrictions.And(
						Restrictions.InsensitiveLike("m_lastName", last),
						Restrictions.Not(
						Restrictions.Eq("m_id", excludeID)))))
					.AddOrder(Order.Asc("m_lastName"));

				return crit.List<Person>();
			}
			catch (GenericADOException ex)
			{
				s_log.Warn("GenericADOException: " + (ex.InnerException == null ? ex.Message : ex.InnerException.Message), ex);
				throw new FTDatabaseException(FTErrorCode.NHibernate_GenericError);
			}
		}

		public IEnumerable<Person> GetSimilarByNickLast(IUnitOfWork uow, string nick, string last, long excludeID)
		{
			try
			{
				ISession session = ((NHUnitOfWork)uow).Session;
				ICriteria crit = session.CreateCriteria(typeof(Person))
					.Add(Restrictions.And(
						Restrictions.InsensitiveLike("m_nickName", nick),
						Restrictions.And(
						Restrictions.InsensitiveLike("m_lastName", last),
						Restrictions.Not(
						Restrictions.Eq("m_id", excludeID)))))
					.AddOrder(Order.Asc("m_lastName"));

				return crit.List<Person>();
			}
			catch (GenericADOException ex)
			{
				s_log.Warn("GenericADOException: " + (ex.InnerException == null ? ex.Message : ex.InnerException.Message), ex);
				throw new FTDatabaseException(FTErrorCode.NHibernate_GenericError);
			}
		}

		/// <summary>
		/// A person belongs to the club whether it is held in the first or the second club slot.
		/// </summary>
		public IEnumerable<Person> GetByClub(IUnitOfWork uow, FencingClub fc)
		{
			try
			{
				ISession session = ((NHUnitOfWork)uow).Session;
				ICriteria crit = session.CreateCriteria(typeof(Person))
					.Add(Restrictions.Or(
						Restrictions.Eq("m_club1", fc),
						Restrictions.Eq("m_club2", fc)));

				return crit.List<Person>();
			}
			catch (GenericADOException ex)
			{
				s_log.Warn("GenericADOException: " + (ex.InnerException == null ? ex.Message : ex.InnerException.Message), ex);
				throw new FTDatabaseException(FTErrorCode.NHibernate_GenericError);
			}
		}

		public Person GetByFredID(IUnitOfWork uow, int fredID)
		{
			// An id of 0 returns null without a query; GetByFIEID below does the same.
			if (fredID == 0)
			{
				return null;
			}

			try
			{
				ISession session = ((NHUnitOfWork)uow).Session;
				return session.CreateCriteria(typeof (Person))
					.Add(Restrictions.Eq("m_fredID", fredID))
					.List<Person>()
					.FirstOrDefault();
			}
			catch (GenericADOException ex)
			{
				s_log.Warn("GenericADOException: " + (ex.InnerException == null ? ex.Message : ex.InnerException.Message), ex);
				throw new FTDatabaseException(FTErrorCode.NHibernate_GenericError);
			}
		}

		public Person GetByFIEID(IUnitOfWork uow, long fieID)
		{
			if (fieID == 0)
			{
				return null;
			}

			try
			{
				ISession session = ((NHUnitOfWork)uow).Session;
				return session.CreateCriteria(typeof (Person))
					.Add(Restrictions.Eq("m_fieID", fieID))
					.List<Person>()
					.FirstOrDefault();
			}
			catch (GenericADOException ex)
			{
				s_log.Warn("GenericADOException: " + (ex.InnerException == null ? ex.Message : ex.InnerException.Message), ex);
				throw new FTDatabaseException(FTErrorCode.NHibernate_GenericError);
			}
		}

		public IEnumerable<Person> GetByLastName(IUnitOfWork uow, string last)
		{
			try
			{
				ISession session = ((NHUnitOfWork)uow).Session;
				ICriteria crit = session.CreateCriteria(typeof (Person))
					.Add(Restrictions.InsensitiveLike("m_lastName", last))
					.AddOrder(Order.Asc("m_lastName"));

				return crit.List<Person>();
			}
			catch (GenericADOException ex)
			{
				s_log.Warn("GenericADOException: " + (ex.InnerException == null ? ex.Message : ex.InnerException.Message), ex);
				throw new FTDatabaseException(FTErrorCode.NHibernate_GenericError);
			}
		}

		/// <summary>
		/// psc must not be null. Each non-null field adds one more restriction, and all of them are
		/// ANDed. Name fields are prefix matches: FirstName "Jo" becomes "Jo%" and matches "Joan"
		/// or the nickname "Jojo". An empty string becomes "%", which still drops people whose
		/// compared columns are all null. A maxResults of 0 or less means no limit.
		/// </summary>
		public IEnumerable<Person> Find(IUnitOfWork uow, PersonSearchCriteria psc, int maxResults)
		{
			ISession session = ((NHUnitOfWork)uow).Session;
			ICriteria crit = session.CreateCriteria(typeof (Person), "per");

			if (psc.FirstName != null)
			{
				crit.Add(Restrictions.Or(
					Restrictions.InsensitiveLike("per.m_firstName", psc.FirstName + "%"),
					Restrictions.InsensitiveLike("per.m_nickName", psc.FirstName + "%")));
			}

			if (psc.LastName != null)
			{
				crit.Add(Restrictions.InsensitiveLike("per.m_lastName", psc.LastName + "%"));
			}

			// NickName is tested against both first name and nickname, just like FirstName, so
			// setting both adds two such OR pairs.
			if (psc.NickName != null)
			{
				crit.Add(Restrictions.Or(
					Restrictions.InsensitiveLike("per.m_firstName", psc.NickName + "%"),
					Restrictions.InsensitiveLike("per.m_nickName", psc.NickName + "%")));
			}

			if (psc.Country != null)
			{
				crit.Add(Restrictions.Eq("per.m_country", psc.Country));
			}

			if (psc.Division != null)
			{
				crit.Add(Restrictions.Eq("per.m_division", psc.Division));
			}

			if (psc.Club != null)
			{
				crit.Add(Restrictions.Or(
					Restrictions.Eq("per.m_club1", psc.Club),
					Restrictions.Eq("per.m_club2", psc.Club)));
			}

			if (psc.IsMale != null)
			{
				crit.Add(Restrictions.Eq("per.m_bIsMale", psc.IsMale.Value));
			}

			#region Birthdate

			// Each birth-year branch also keeps people with no birth date. From 1990 and To 1992
			// give 1990-01-01 to 1992-12-31, and equal years cover that one calendar year.
			if (psc.BirthYearFrom != null && psc.BirthYearTo != null)
			{
				if (psc.BirthYearFrom.Value == psc.BirthYearTo.Value)
				{
					// exact year
					DateTime loBirthdate = new DateTime(psc.BirthYearFrom.Value, 1, 1);
					DateTime hiBirthdate = new DateTime(psc.BirthYearFrom.Value, 12, 31);
					crit.Add(Restrictions.Or(
						Restrictions.IsNull("per.m_birthDate"),
						Restrictions.Between("per.m_birthDate", loBirthdate, hiBirthdate)));
				}
				else
				{
					// year range
					DateTime loBirthdate = new DateTime(psc.BirthYearFrom.Value, 1, 1);
					DateTime hiBirthdate = new DateTime(psc.BirthYearTo.Value, 12, 31);
					crit.Add(Restrictions.Or(
						Restrictions.IsNull("per.m_birthDate"),
						Restrictions.Between("per.m_birthDate", loBirthdate, hiBirthdate)));
				}
			}
			else if (psc.BirthYearFrom == null && psc.BirthYearTo != null)
			{
				// born before
				DateTime birthdate = new DateTime(psc.BirthYearTo.Value, 12, 31);
				// BirthYearTo 1985 on its own keeps birth dates up to 1985-12-31, and
				// BirthYearFrom on its own works the same way from January 1.
				crit.Add(Restrictions.Or(
					Restrictions.IsNull("per.m_birthDate"),
					Restrictions.Le("per.m_birthDate", birthdate)));
			}
			else if (psc.BirthYearFrom != null && psc.BirthYearTo == null)
			{
				// born after
				DateTime birthdate = new DateTime(psc.BirthYearFrom.Value, 1, 1);
				crit.Add(Restrictions.Or(
					Restrictions.IsNull("per.m_birthDate"),
					Restrictions.Ge("per.m_birthDate", birthdate)));
			}

			#endregion

			if (psc.MemberNum != null)
			{
				// crit now refers to the membership subcriteria, so the ordering below needs the
				// per. alias. DistinctRootEntity removes repeated people in memory after the SQL
				// runs. A SetMaxResults limit therefore counts joined rows and can return fewer
				// distinct people.
				crit = crit.CreateCriteria("m_memberships", "mem")
					.Add(Restrictions.InsensitiveLike("mem.m_memberNum", psc.MemberNum))
					.SetResultTransformer(NHibernate.Transform.Transformers.DistinctRootEntity);
			}

			crit.AddOrder(Order.Asc("per.m_lastName"));

			// No limit on base results when filtering by rating, since that
			// filtering is done on the query results.
			if (maxResults > 0 && psc.RefRating == null && psc.WeaponRating == null)
			{
				// When a rating filter is set, the whole list is fetched and filtered, and nothing
				// below trims it back to maxResults.
				crit.SetMaxResults(maxResults);
			}

			try
			{
				IEnumerable<Person> res = crit.List<Person>();
				if (psc.RefRating != null)
				{
					res = RatingFilters.FilterByRefRating(res, psc.RefRating);
				}
				if (psc.WeaponRating != null)
				{
					res = RatingFilters.FilterByWeaponRating(res, psc.WeaponRating);
				}
				return res;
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
