using System;
using System.Collections.Generic;
using System.Linq;

using ValneTix.Common;

using ValneTix.Model;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Model.DBSync
{
	/// <summary>
	/// Merges external people into the local database, resolving each to an existing Person or a
	/// new one. One instance keeps the external-ID-to-person map across calls, so later calls never
	/// re-match people already claimed.
	/// </summary>
	public class PersonDatabaseSync
	{
		private IUnitOfWork m_uow = null;
		private Guid m_externalDBID;
		private IDictionary<long, FencingClub> m_clubMap;
		private IPersonRepository m_perRep = null;
		private IAuthorityRepository m_authRep = null;

		private Dictionary<long, Person> m_extIDToPer = null;

		public PersonDatabaseSync(IUnitOfWork uow, Guid extDBID, IDictionary<long, FencingClub> clubMap)
		{
			m_uow = uow;
			m_externalDBID = extDBID;
			m_clubMap = clubMap;
			m_perRep = IoC.Resolve<IPersonRepository>();
			m_authRep = IoC.Resolve<IAuthorityRepository>();
			m_extIDToPer = new Dictionary<long, Person>();
		}

		//
		// A map from external people IDs to our people
		//
		public IDictionary<long, Person> Synchronize(IEnumerable<ExternalPerson> extPeople, PersonSynchronizer perSync, 
			bool bIgnoreRefRatings, IDBSyncResponder resp, ref int numSynced, int totalToSync)
		{
			if (extPeople == null)
			{
				// Empty input returns the map built so far, not an empty one.
				return m_extIDToPer;
			}

			if (resp != null && totalToSync > 0)
			{
				// numSynced is shared across calls, so the percentage covers the whole run while
				// numDone counts only this batch.
				resp.OnUpdatePersonProgress(numSynced * 100 / totalToSync, 0, extPeople.Count());
			}

			int numDone = 0;

			var similarPeople = new Dictionary<ExternalPerson, IEnumerable<Person>>();

			// Sorted by last name so progress and the similarity prompt follow name order; ToList
			// fixes the sequence before people are persisted.
			foreach (var extPer in extPeople.OrderBy(fc => fc.LastName).ToList())
			{
				bool bSimilarityOnly = false;
				Person ftPer = null;

				// First try matching by ID if this FT came from the external DB
				// Since we don't change the ID, we only want it to come up once
				if (m_externalDBID == m_uow.DatabaseID)
				{
					// IDs are only comparable when the unit of work is the same database the
					// external people came from.
					ftPer = m_perRep.GetByID(m_uow, extPer.ID);
				}

				// Simpler matches first - by memberships and by FRED ID
				// (Query method handles null object)
				if (ftPer == null)
				{
					foreach (var ftMem in extPer.Memberships)
					{
						var auth = m_authRep.GetByAbbr(m_uow, ftMem.AuthAbbr);
						ftPer = m_perRep.GetByMemberNum(m_uow, auth, ftMem.MemberNum);
						if (ftPer != null)
						{
							break;
						}
					}
					// Membership numbers take priority over the FRED ID; the first membership that
					// resolves wins.
					if (ftPer == null)
					{
						ftPer = m_perRep.GetByFredID(m_uow, extPer.FredID);
					}

					if (ftPer == null)
					{
						// Get a list of people with this last name not already in m_extIDToPer
						var perList = GetSimilarPeople(extPer);

						// Match if first, middle, and suffix names all match exactly
						ftPer = FindExactMatch(extPer, perList);
						// Else match if at least one name matches exactly and the known info agrees
						if (ftPer == null)
						{
							ftPer = FindHeuristicMatch(extPer, perList);
						}

						// If no match, then add perList to a list for user verification later
						if (ftPer == null && perList.Any())
						{
							// A person left only with similar candidates is deferred: nothing is
							// saved for them until the user chooses after the loop.
							similarPeople.Add(extPer, perList);
							bSimilarityOnly = true;
						}
					}
				}

				// Reached with ftPer null when no candidates exist at all, which creates a new
				// person.
				if (bSimilarityOnly == false)
				{
					// Now add / sync the person
					ftPer = AddOrSyncPerson(extPer, ftPer, bIgnoreRefRatings, perSync, resp);
					if (ftPer == null)
					{
						// Operation cancelled
						return null;
					}
				}

				if (ftPer != null)
				{
					// Add throws on a duplicate external ID in the input.
					m_extIDToPer.Add(extPer.ID, ftPer);
				}

				++numSynced;
				++numDone;
				if (resp != null && totalToSync > 0)
				{
					resp.OnUpdatePersonProgress(numSynced * 100 / totalToSync, numDone, extPeople.Count());
				}
			}

			// If there are any similar people, prompt the caller to determine what to do with them
			if (similarPeople.Any())
			{
				// Without a responder the doubtful matches cannot be resolved, so the whole sync
				// is treated as cancelled even though earlier people were already saved.
				if (resp == null)
				{
					// Operation cancelled
					return null;
				}

				// Get the results of user matches (External person, most similar FT person)
				var newToOldPerMatch = resp.OnMatchSimilarPeople(similarPeople, m_clubMap);
				if (newToOldPerMatch == null)
				{
					// Operation cancelled
					return null;
				}

				foreach (var extPer in newToOldPerMatch.Keys)
				{
					// The chosen match may be null, in which case a new person is created.
					var ftPer = AddOrSyncPerson(extPer, newToOldPerMatch[extPer], bIgnoreRefRatings, perSync, resp);
					if (ftPer == null)
					{
						// Operation cancelled
						return null;
					}

					m_extIDToPer.Add(extPer.ID, ftPer);
				}
			}

			return m_extIDToPer;
		}

		IEnumerable<Person> GetSimilarPeople(ExternalPerson extPer)
		{
			// Excludes people already claimed in this run so two external people never map to one
			// local person.
			var allMatches = m_perRep.GetByLastName(m_uow, extPer.LastName).Except(m_extIDToPer.Values);

			// As we add people, this may get longer
			if (extPer.FredID != 0)
			{
				// A local person who already has a FRED ID cannot be the same person as an
				// external one with a different FRED ID here, so only people without one remain.
				// ToList is repeated because the excluded set grows as people are added.
				allMatches = allMatches.Where(per => (per.FredID == 0)).ToList();
			}

			foreach (var ftMem in extPer.Memberships)
			{
				Authority auth = m_authRep.GetByAbbr(m_uow, ftMem.AuthAbbr);
				// Likewise drop anyone already holding a membership in the same authority, since
				// the exact number lookup above already failed for them.
				allMatches = allMatches.Where(per => (per.GetMembership(auth) == null)).ToList();
			}

			return allMatches.ToList();
		}

		static Person FindExactMatch(ExternalPerson extPer, IEnumerable<Person> similarList)
		{
			return similarList.FirstOrDefault(ftPer => ComparePeopleExact(ftPer, extPer));
		}

		private static bool ComparePeopleExact(Person ftPer, ExternalPerson extPer)
		{
			if (String.Compare(ftPer.FirstName, extPer.FirstName, StringComparison.CurrentCultureIgnoreCase) != 0) return false;
			if (String.Compare(ftPer.MiddleName, extPer.MiddleName, StringComparison.CurrentCultureIgnoreCase) != 0) return false;
			if (String.Compare(ftPer.Suffix, extPer.Suffix, StringComparison.CurrentCultureIgnoreCase) != 0) return false;
			if (String.Compare(ftPer.NickName, extPer.NickName, StringComparison.CurrentCultureIgnoreCase) != 0) return false;
			// Null external sex, handedness or birth date means unknown and is not held against a
			// match.
			if (extPer.IsMale != null && ftPer.IsMale != extPer.IsMale) return false;
			if (extPer.IsLeftHanded != null && ftPer.IsLeftHanded != extPer.IsLeftHanded) return false;
			if (extPer.BirthDate != null)
			{
				if (ftPer.BirthYear != extPer.BirthDate.Value.Year) return false;
			}
			// Clubs are compared only for presence, not identity.
			if (ftPer.Club1 == null && extPer.Club1ID != 0) return false;
			if (ftPer.Club1 != null && extPer.Club1ID == 0) return false;
			if (ftPer.Club2 == null && extPer.Club2ID != 0) return false;
			if (ftPer.Club2 != null && extPer.Club2ID == 0) return false;
			if (ftPer.Division == null && !String.IsNullOrEmpty(extPer.AuthDivAbbr)) return false;
			if (ftPer.Division != null && !String.Equals(ftPer.Division.AuthDivAbbr, extPer.AuthDivAbbr, StringComparison.OrdinalIgnoreCase)) return false;
			if (ftPer.Country == null && !String.IsNullOrEmpty(extPer.CountryAbbr)) return false;
			if (ftPer.Country != null && String.Compare(ftPer.Country.Abbreviation, extPer.CountryAbbr, StringComparison.CurrentCultureIgnoreCase) != 0) return false;

			return true;
		}

		static Person FindHeuristicMatch(ExternalPerson extPer, IEnumerable<Person> similarList)
		{
			return similarList.FirstOrDefault(fc => ComparePeopleSimilar(fc, extPer));
		}

		private static bool ComparePeopleSimilar(Person ftPer, ExternalPerson extPer)
		{
			int numExactNameMatches = 0;

			if (String.Compare(ftPer.FirstName, extPer.FirstName, StringComparison.CurrentCultureIgnoreCase) == 0)
			{
				++numExactNameMatches;
			}
			// Empty local name parts are skipped so two blanks do not count as a name match; these
			// lines require the local strings to be non-null.
			if (ftPer.MiddleName.Length > 0 && String.Compare(ftPer.MiddleName, extPer.MiddleName, StringComparison.CurrentCultureIgnoreCase) == 0)
			{
				++numExactNameMatches;
			}
			if (ftPer.Suffix.Length > 0 && String.Compare(ftPer.Suffix, extPer.Suffix, StringComparison.CurrentCultureIgnoreCase) == 0)
			{
				++numExactNameMatches;
			}
			if (ftPer.NickName.Length > 0 && String.Compare(ftPer.NickName, extPer.NickName, StringComparison.CurrentCultureIgnoreCase) == 0)
			{
				++numExactNameMatches;
			}

			// Need at least one matching
			if (numExactNameMatches < 1) return false;

			// If any of the three flags are set, at least one of them needs to match
			if (extPer.IsMale != null || extPer.IsLeftHanded != null || extPer.BirthDate != null)
			{
				int numExactInfoMatches = 0;

				if (extPer.IsMale != null && ftPer.IsMale == extPer.IsMale)
				{
					++numExactInfoMatches;
				}
				if (extPer.IsLeftHanded != null && ftPer.IsLeftHanded == extPer.IsLeftHanded)
				{
					++numExactInfoMatches;
				}
				if (extPer.BirthDate != null && ftPer.BirthDate != null && extPer.BirthDate.Value.Year == ftPer.BirthYear)
				{
					++numExactInfoMatches;
				}
				if (numExactInfoMatches == 0) return false;
			}

			return true;
		}

		private Person AddOrSyncPerson(ExternalPerson extPer, Person localPer, bool bIgnoreRefRatings, PersonSynchronizer perSync, 
			IDBSyncResponder resp)
		{
			if (localPer == null)
			{
				return CreateNewPerson(extPer);
			}

			if (SynchronizePerson(localPer, extPer, bIgnoreRefRatings, perSync, resp))
			{
				// Null signals cancellation to the caller.
				return null;
			}

			return localPer;
		}

		private Person CreateNewPerson(ExternalPerson extPer)
		{
			IDivisionRepository divRep = IoC.Resolve<IDivisionRepository>();
			ICountryRepository ctryRep = IoC.Resolve<ICountryRepository>();

			var ftPer = new Person
			{
				FirstName = extPer.FirstName,
				LastName = extPer.LastName,
				MiddleName = extPer.MiddleName ?? String.Empty,
				Suffix = extPer.Suffix ?? String.Empty,
				NickName = extPer.NickName ?? String.Empty,
				IsMale = extPer.IsMale ?? true,
				IsLeftHanded = extPer.IsLeftHanded ?? false,
				BirthDate = extPer.BirthDate,
				BirthdateVerified = extPer.BDVerified ?? false,
				FredID = extPer.FredID,
				FIEID = extPer.FIEID,
				ODFID = extPer.ODFID,
				Division = divRep.GetByAuthDivStr(m_uow, extPer.AuthDivAbbr),
				Country = ctryRep.GetByAbbr(m_uow, extPer.CountryAbbr),
				Region = extPer.Region ?? 0,
				Photo = extPer.PhotoURL,
				RefExpires = extPer.RefExpires,
				IWASClassification = extPer.IwasClass,
				TrueCountry = extPer.TrueCountry
			};

			// Set clubs, might be null
			if (extPer.Club1ID != 0 && m_clubMap.ContainsKey(extPer.Club1ID))
			{
				ftPer.Club1 = m_clubMap[extPer.Club1ID];
			}
			if (extPer.Club2ID != 0 && m_clubMap.ContainsKey(extPer.Club2ID))
			{
				ftPer.Club2 = m_clubMap[extPer.Club2ID];
			}

			// Set memberships
			foreach (var extMem in extPer.Memberships)
			{
				Authority auth = m_authRep.GetByAbbr(m_uow, extMem.AuthAbbr);
				ftPer.AddOrUpdateMembership(auth, extMem.MemberNum, extMem.ExpireDate, extMem.CanFenceLocal, extMem.CanFenceRegional);
			}

			// Set weapon ratings
			foreach (var extRating in extPer.WeaponRatings)
			{
				var authNat = AuthDataFactory.GetAuthData(extRating.AuthAbbr);
				// The authority's unrated text is skipped so no rating object is stored for an
				// unrated weapon.
				if (authNat.WeaponRatingFactory != null && !String.IsNullOrEmpty(extRating.Value) &&
					String.Compare(authNat.WeaponRatingFactory.UnratedStr, extRating.Value, StringComparison.OrdinalIgnoreCase) != 0)
				{
					try
					{
						var rating = authNat.WeaponRatingFactory.Create(extRating.Weapon, extRating.Value, m_uow, m_authRep);
						ftPer.SetWeaponRating(rating);
					}
					catch
					{
						// Just ignore bad data, like NABC USFA ratings
					}
				}
			}

			// Set ref ratings
			foreach (var extRating in extPer.RefRatings)
			{
				var authNat = AuthDataFactory.GetAuthData(extRating.AuthAbbr);
				if (authNat.RefRatingFactory != null && !String.IsNullOrEmpty(extRating.Value))
				{
					var auth = m_authRep.GetByAbbr(m_uow, extRating.AuthAbbr);

					try
					{
						var rating = authNat.RefRatingFactory.Create(extRating.Weapon, extRating.Value, auth);
						ftPer.SetRefRating(rating);
					}
					catch
					{
						// Just ignore bad data, like NABC USFA ratings
					}
				}
			}

			m_uow.BeginTransaction();
			m_perRep.Persist(m_uow, ftPer);
			m_uow.EndTransaction();

			return ftPer;
		}

		// Returns true if operation cancelled
		private bool SynchronizePerson(Person ftPer, ExternalPerson extPer, bool bIgnoreRefRatings,
			PersonSynchronizer perSync, IDBSyncResponder resp)
		{
			if (perSync == null)
			{
				// A fresh synchronizer is built per call when none is passed, so the ref-rating
				// mode set below does not carry over between people.
				perSync = new PersonSynchronizer(m_uow, ObjectSyncMode.ManualUnlessInternalUnknown);
			}
			if (bIgnoreRefRatings)
			{
				// This changes the mode on a caller-supplied synchronizer too, and it stays
				// changed after this call.
				perSync.SetSyncMode(PersonSyncFields.RefereeRatings, ObjectSyncMode.AcceptInternal);
			}
			var changes = perSync.Synchronize(extPer, ftPer, m_clubMap);

			// Don't save any information until the user has signed off on the changes
			if (changes.Any() && resp != null && resp.OnSynchronizePerson(m_uow, ftPer, extPer, changes, perSync, m_clubMap))
			{
				return true;
			}

			// Assign a provisional FRED ID if we've created a new one
			if (extPer.FredID != 0)
			{
				ftPer.FredID = extPer.FredID;
			}
			if (extPer.FIEID != 0)
			{
				ftPer.FIEID = extPer.FIEID;
			}
			if (!String.IsNullOrEmpty(extPer.ODFID))
			{
				ftPer.ODFID = extPer.ODFID;
			}

			m_uow.BeginTransaction();
			m_perRep.Persist(m_uow, ftPer);
			m_uow.EndTransaction();

			return false;
		}
	}
}
