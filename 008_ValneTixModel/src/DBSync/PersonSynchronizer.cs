/*
 * Reconciles an internal Person with an ExternalPerson record field by field, changing the Person
 * in place. For each field, a per-field mode table held by the base class chooses one of three
 * outcomes: take the external value, fill the field only while the internal one is empty or
 * unknown, or report the field for manual review. Synchronize returns the reported fields and can
 * append a SyncLogEntry for each change it applies. The two rating helpers also group each side's
 * ratings by authority into four dictionaries, which the public properties expose. Those
 * dictionaries are cleared at the start of every Synchronize call, so they only describe the most
 * recent call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Model.DBSync
{
    /// <summary>
    /// Each value of PersonSyncFields is one key into the inherited m_syncModes table, and
    /// Synchronize reads the mode for a field before deciding whether to copy it, fill it or report
    /// it.
    /// </summary>
    public class PersonSynchronizer : ObjectSynchronizer<PersonSyncFields>
    {
        //--- Public Methods ---//
        public PersonSynchronizer(IUnitOfWork uow) : base(uow, ObjectSyncMode.AcceptInternal)
        {
            // The authority repository is resolved once per instance and is then used to turn
            // rating abbreviations into Authority objects.
            m_authRep = IoC.Resolve<IAuthorityRepository>();
        }
 
        public PersonSynchronizer(IUnitOfWork uow,  ObjectSyncMode defaultMode) : base(uow, defaultMode)
        {
            m_authRep = IoC.Resolve<IAuthorityRepository>();
        }
         
        /// <summary>
        /// The per-field mode table of oldSync is handed to the base constructor together with the
        /// new default, so per-field choices made on the earlier synchronizer carry over.
        /// </summary>
        public PersonSynchronizer(IUnitOfWork uow, PersonSynchronizer oldSync, ObjectSyncMode defaultMode) : base(uow, oldSync.m_syncModes, defaultMode)
        {
            m_authRep = IoC.Resolve<IAuthorityRepository>();
        }
 
        /// <summary>
        /// These four dictionaries are live and are replaced on every Synchronize call. Each list
        /// inside them is built with ToList before any rating is changed, so the internal lists
        /// show the ratings as they were before the call. An authority appears as a key only if
        /// either side has a rating under its abbreviation.
        /// </summary>
        public Dictionary<Authority, IEnumerable<WeaponRating>> InternalWeapRatings { get { return m_ftWeapRatingsByAuth; } }
        public Dictionary<Authority, IEnumerable<ExternalRating>> ExternalWeapRatings { get { return m_extWeapRatingsByAuth; } }
        public Dictionary<Authority, IEnumerable<RefRating>> InternalRefRatings { get { return m_ftRefRatingsByAuth; } }
        public Dictionary<Authority, IEnumerable<ExternalRating>> ExternalRefRatings { get { return m_extRefRatingsByAuth; } }

        /// <summary>
        /// Shorthand for the full overload: no change log is written and the referee expiry date is
        /// synchronized.
        /// </summary>
        public IEnumerable<PersonSyncFields> Synchronize(ExternalPerson extPer, Person ftPerson, IDictionary<long, FencingClub> clubMap)
        {
            return Synchronize(extPer, ftPerson, clubMap, null, true);
        }

        /// <summary>
        /// The order of the steps matters. Club1 runs before Club2 because the Club2 step compares
        /// against the possibly updated Club1. Each CreateLogEntry call reads the person's current
        /// name, so entries written after the LastName step use the new last name. A null log turns
        /// off logging only, not the changes themselves.
        /// </summary>
        public IEnumerable<PersonSyncFields> Synchronize(ExternalPerson extPer, Person ftPerson, 
                                                    IDictionary<long, FencingClub> clubMap, List<SyncLogEntry> log, bool bSyncRefExp)
        {
            // The rating helpers fill these dictionaries with Dictionary.Add, which throws on a
            // key already present. They must be emptied here so that a second call on the same
            // instance does not fail.
            m_ftWeapRatingsByAuth.Clear();
            m_extWeapRatingsByAuth.Clear();
            m_ftRefRatingsByAuth.Clear();
            m_extRefRatingsByAuth.Clear();

            // The localized "unknown" text stands in for a missing old or new value in log
            // entries.
            string strUnknown = StringRepository.GetString(StringCode.Unknown);
            List<PersonSyncFields> manualSyncRequired = new List<PersonSyncFields>();

            #region --- Basic Properties ---

            // The external last name is trimmed only for the comparison. With internal "Smith" and
            // external " smith ", the compare returns 0, so nothing is logged or changed. An empty
            // external last name never clears the internal one.
            if (!string.IsNullOrEmpty(extPer.LastName) &&
                string.Compare(ftPerson.LastName, extPer.LastName.Trim(), StringComparison.CurrentCultureIgnoreCase) != 0)
            {
                // In AcceptExternal mode the log entry is written before the assignment, so the
                // entry's name still shows the old last name.
                if (m_syncModes[PersonSyncFields.LastName] == ObjectSyncMode.AcceptExternal)
                {
                    CreateLogEntry(log, ftPerson, SyncLogField.LastName, null, ftPerson.LastName, extPer.LastName);
                    ftPerson.LastName = extPer.LastName;
                }
                else if (m_syncModes[PersonSyncFields.LastName] == ObjectSyncMode.ManualUnlessInternalUnknown)
                {
                    // In ManualUnlessInternalUnknown mode an empty internal value counts as
                    // unknown and is filled. A known internal value that differs is reported
                    // instead of changed.
                    if (String.IsNullOrEmpty(ftPerson.LastName))
                    {
                        CreateLogEntry(log, ftPerson, SyncLogField.LastName, null, ftPerson.LastName, extPer.LastName);
                        ftPerson.LastName = extPer.LastName;
                    }
                    else if (!String.IsNullOrEmpty(extPer.LastName))
                    {
                        manualSyncRequired.Add(PersonSyncFields.LastName);
                    }
                }
            }

            // Unlike the last name, the first name is compared without trimming, so a value that
            // differs only by surrounding spaces counts as a change.
            if (!string.IsNullOrEmpty(extPer.FirstName) &&
                string.Compare(ftPerson.FirstName, extPer.FirstName, StringComparison.CurrentCultureIgnoreCase) != 0)
            {
                if (m_syncModes[PersonSyncFields.FirstName] == ObjectSyncMode.AcceptExternal)
                {
                    CreateLogEntry(log, ftPerson, SyncLogField.FirstName, null, ftPerson.FirstName, extPer.FirstName);
                    ftPerson.FirstName = extPer.FirstName;
                }
                else if (m_syncModes[PersonSyncFields.FirstName] == ObjectSyncMode.ManualUnlessInternalUnknown)
                {
                    if (String.IsNullOrEmpty(ftPerson.FirstName))
                    {
                        CreateLogEntry(log, ftPerson, SyncLogField.FirstName, null, ftPerson.FirstName, extPer.FirstName);
                        ftPerson.FirstName = extPer.FirstName;
                    }
                    else if (!String.IsNullOrEmpty(extPer.FirstName))
                    {
                        manualSyncRequired.Add(PersonSyncFields.FirstName);
                    }
                }
            }

            // There is no emptiness guard here. String.Compare treats null as different from "",
            // so internal "" against external null enters this block. In AcceptExternal mode the
            // middle name is then set to null. No log entry is written for middle-name changes in
            // any mode.
            if (string.Compare(ftPerson.MiddleName, extPer.MiddleName, StringComparison.CurrentCultureIgnoreCase) != 0)
            {
                if (m_syncModes[PersonSyncFields.MiddleName] == ObjectSyncMode.AcceptExternal)
                {
                    ftPerson.MiddleName = extPer.MiddleName;
                }
                else if (m_syncModes[PersonSyncFields.MiddleName] == ObjectSyncMode.ManualUnlessInternalUnknown)
                {
                    if (String.IsNullOrEmpty(ftPerson.MiddleName))
                    {
                        ftPerson.MiddleName = extPer.MiddleName;
                    }
                    else if (!String.IsNullOrEmpty(extPer.MiddleName))
                    {
                        manualSyncRequired.Add(PersonSyncFields.MiddleName);
                    }
                }
            }

            // Suffix and nickname follow the same rules as the middle name, except that applied
            // changes are logged. In AcceptExternal mode a null external value clears the internal
            // one.
            if (String.Compare(ftPerson.Suffix, extPer.Suffix, StringComparison.CurrentCultureIgnoreCase) != 0)
            {
                if (m_syncModes[PersonSyncFields.Suffix] == ObjectSyncMode.AcceptExternal)
                {
                    CreateLogEntry(log, ftPerson, SyncLogField.Suffix, null, ftPerson.Suffix, extPer.Suffix);
                    ftPerson.Suffix = extPer.Suffix;
                }
                else if (m_syncModes[PersonSyncFields.Suffix] == ObjectSyncMode.ManualUnlessInternalUnknown)
                {
                    if (String.IsNullOrEmpty(ftPerson.Suffix))
                    {
                        CreateLogEntry(log, ftPerson, SyncLogField.Suffix, null, ftPerson.Suffix, extPer.Suffix);
                        ftPerson.Suffix = extPer.Suffix;
                    }
                    else if (!String.IsNullOrEmpty(extPer.Suffix))
                    {
                        manualSyncRequired.Add(PersonSyncFields.Suffix);
                    }
                }
            }

            if (String.Compare(ftPerson.NickName, extPer.NickName, StringComparison.CurrentCultureIgnoreCase) != 0)
            {
                if (m_syncModes[PersonSyncFields.NickName] == ObjectSyncMode.AcceptExternal)
                {
                    CreateLogEntry(log, ftPerson, SyncLogField.NickName, null, ftPerson.NickName, extPer.NickName);
                    ftPerson.NickName = extPer.NickName;
                }
                else if (m_syncModes[PersonSyncFields.NickName] == ObjectSyncMode.ManualUnlessInternalUnknown)
                {
                    if (String.IsNullOrEmpty(ftPerson.NickName))
                    {
                        CreateLogEntry(log, ftPerson, SyncLogField.NickName, null, ftPerson.NickName, extPer.NickName);
                        ftPerson.NickName = extPer.NickName;
                    }
                    else if (!String.IsNullOrEmpty(extPer.NickName))
                    {
                        manualSyncRequired.Add(PersonSyncFields.NickName);
                    }
                }
            }

            // A null external IsMale means the source has no value, so the step is skipped.
            // Because the internal value is a plain bool with no unknown state,
            // ManualUnlessInternalUnknown always reports a difference rather than filling it.
            if (extPer.IsMale != null && ftPerson.IsMale != (bool)extPer.IsMale)
            {
                if (m_syncModes[PersonSyncFields.IsMale] == ObjectSyncMode.AcceptExternal)
                {
                    // The log stores localized text for both sides rather than the raw booleans.
                    CreateLogEntry(log, ftPerson, SyncLogField.IsMale, null,
                                    ftPerson.IsMale ? StringRepository.GetString(StringCode.Male) :
                                                      StringRepository.GetString(StringCode.Female),
                                    extPer.IsMale == true ? StringRepository.GetString(StringCode.Male) :
                                                            StringRepository.GetString(StringCode.Female));
                    ftPerson.IsMale = (bool)extPer.IsMale;
                }
                else if (m_syncModes[PersonSyncFields.IsMale] == ObjectSyncMode.ManualUnlessInternalUnknown)
                {
                    manualSyncRequired.Add(PersonSyncFields.IsMale);
                }
            }

            // Handedness uses the same rules as IsMale, and its log values are the localized left
            // and right labels.
            if (extPer.IsLeftHanded != null && ftPerson.IsLeftHanded != (bool)extPer.IsLeftHanded)
            {
                if (m_syncModes[PersonSyncFields.IsLeftHanded] == ObjectSyncMode.AcceptExternal)
                {
                    CreateLogEntry(log, ftPerson, SyncLogField.IsLeftHanded, null,
                                   ftPerson.IsLeftHanded ? StringRepository.GetString(StringCode.Left) :
                                                           StringRepository.GetString(StringCode.Right),
                                   extPer.IsLeftHanded == true ? StringRepository.GetString(StringCode.Left) :
                                                                 StringRepository.GetString(StringCode.Right));
                    ftPerson.IsLeftHanded = (bool)extPer.IsLeftHanded;
                }
                else if (m_syncModes[PersonSyncFields.IsLeftHanded] == ObjectSyncMode.ManualUnlessInternalUnknown)
                {
                    manualSyncRequired.Add(PersonSyncFields.IsLeftHanded);
                }
            }

            // The photo is only ever filled in, never replaced. With any mode other than
            // AcceptInternal, an internal photo that is already set stays unchanged, and a
            // differing one is neither logged nor reported. The URL comparison ignores case using
            // the invariant culture.
            if (!string.IsNullOrEmpty(extPer.PhotoURL) &&
                string.Compare(ftPerson.Photo, extPer.PhotoURL, StringComparison.InvariantCultureIgnoreCase) != 0)
            {
                if (m_syncModes[PersonSyncFields.PhotoURL] != ObjectSyncMode.AcceptInternal && String.IsNullOrEmpty(ftPerson.Photo))
                {
                    ftPerson.Photo = extPer.PhotoURL;
                }
            }

            // The first test compares the full values. The second test, on the date parts only,
            // filters out differences in time of day: 1990-03-04 08:00 against 1990-03-04 00:00
            // passes the first test but is equal as dates, so nothing changes.
            if (ftPerson.BirthDate != extPer.BirthDate)
            {
                DateTime? ftBD = ftPerson.BirthDate == null ? null : (DateTime?)ftPerson.BirthDate.Value.Date;
                DateTime? extBD = extPer.BirthDate == null ? null : (DateTime?)extPer.BirthDate.Value.Date;

                if (ftBD != extBD)
                {
                    if (m_syncModes[PersonSyncFields.BirthDate] == ObjectSyncMode.AcceptExternal)
                    {
                        // A null external birth date is ignored in AcceptExternal mode, so a known
                        // internal date is never cleared.
                        if (extBD != null) // ignore any external BDs that are null
                        {
                            CreateLogEntry(log, ftPerson, SyncLogField.BirthDate, null,
                                   ftBD != null ? ftBD.Value.ToShortDateString() : strUnknown, extBD.Value.ToShortDateString());
                            ftPerson.BirthDate = extBD.Value;
                        }
                    }
                    else if (m_syncModes[PersonSyncFields.BirthDate] == ObjectSyncMode.ManualUnlessInternalUnknown)
                    {
                        // The two dates differ at this point, so a null internal date implies a
                        // non-null external one, and extBD.Value is always set here. Only the year
                        // is written to the log.
                        if (ftBD == null)
                        {
                            CreateLogEntry(log, ftPerson, SyncLogField.BirthDate, null, strUnknown, extBD.Value.Year.ToString());
                            ftPerson.BirthDate = extBD;
                        }
                        else if (extBD != null)
                        {
                            // When both dates are known, only a different year is reported. For
                            // example, 1990-03-04 against 1990-05-06 is neither changed nor
                            // reported, so the internal date stands.
                            if (ftBD.Value.Year != extBD.Value.Year)
                            {
                                manualSyncRequired.Add(PersonSyncFields.BirthDate);
                            }
                        }
                    }
                }

             }
 
            if (extPer.BDVerified != null)
            {
                bool bdv = (bool)extPer.BDVerified;
                if (ftPerson.BirthdateVerified != bdv)
                {
                    // If accepting external or manual, always accept a transition from ! verified to verified.
                    if (m_syncModes[PersonSyncFields.BDVerified] == ObjectSyncMode.AcceptExternal ||
                        m_syncModes[PersonSyncFields.BDVerified] == ObjectSyncMode.ManualUnlessInternalUnknown)
                    {
                        CreateLogEntry(log, ftPerson, SyncLogField.BirthDateVerified, null,
                            ftPerson.BirthdateVerified ? StringRepository.GetString(StringCode.BirthdateVerified) : StringRepository.GetString(StringCode.BirthdateNotVerified),
                            (ftPerson.BirthdateVerified || bdv) ? StringRepository.GetString(StringCode.BirthdateVerified) : StringRepository.GetString(StringCode.BirthdateNotVerified));
                        // The OR can only move the flag from unverified to verified. With internal
                        // true and external false, the flag stays true and both log strings read
                        // verified, so CreateLogEntry drops the entry as unchanged.
                        ftPerson.BirthdateVerified |= bdv;
                    }
                }
            }

            // A null map, or an external club ID that is not a key in the map, counts as no club.
            // In AcceptExternal mode that clears Club1.
            FencingClub extClub = clubMap != null && clubMap.ContainsKey(extPer.Club1ID) ? clubMap[extPer.Club1ID] : null;
            if (ftPerson.Club1 != extClub)
            {
                if (m_syncModes[PersonSyncFields.Club1] == ObjectSyncMode.AcceptExternal)
                {
                    CreateLogEntry(log, ftPerson, SyncLogField.Club1, null,
                                    ftPerson.Club1 == null ? strUnknown : ftPerson.Club1.Name,
                                    extClub == null ? strUnknown : extClub.Name);
                    // SetClubs replaces both slots at once, so the current Club2 is passed back to
                    // keep it.
                    ftPerson.SetClubs(extClub, ftPerson.Club2);
                }
                else if (m_syncModes[PersonSyncFields.Club1] == ObjectSyncMode.ManualUnlessInternalUnknown)
                {
                    manualSyncRequired.Add(PersonSyncFields.Club1);
                }
            }

            // The extClub variable is reused for the second club, with the same lookup rules.
            extClub = clubMap != null && clubMap.ContainsKey(extPer.Club2ID) ? clubMap[extPer.Club2ID] : null;
            if (ftPerson.Club2 != extClub)
            {
                if (m_syncModes[PersonSyncFields.Club2] == ObjectSyncMode.AcceptExternal)
                {
                    // This compares against Club1 after the step above may have changed it, so one
                    // club never fills both slots. With both external IDs 5, Club1 becomes club 5
                    // and Club2 is left as it was. The same test also means Club2 is never cleared
                    // while Club1 is null.
                    if (ftPerson.Club1 != extClub)
                    {
                        CreateLogEntry(log, ftPerson, SyncLogField.Club2, null,
                            ftPerson.Club2 == null ? strUnknown : ftPerson.Club2.Name,
                            extClub == null ? strUnknown : extClub.Name);
                        ftPerson.SetClubs(ftPerson.Club1, extClub);
                    }
                }
                else if (m_syncModes[PersonSyncFields.Club2] == ObjectSyncMode.ManualUnlessInternalUnknown)
                {
                    manualSyncRequired.Add(PersonSyncFields.Club2);
                }
            }

            // The division is checked by its authority abbreviation, ignoring case with ordinal
            // rules. An internal null against an empty external value counts as no difference.
            if ((ftPerson.Division == null && !String.IsNullOrEmpty(extPer.AuthDivAbbr)) ||
                (ftPerson.Division != null && String.Compare(ftPerson.Division.AuthDivAbbr, extPer.AuthDivAbbr, StringComparison.OrdinalIgnoreCase) != 0))
            {
                // The repository is resolved as soon as a difference is found, even when the mode
                // leads to no change.
                IDivisionRepository divRep = IoC.Resolve<IDivisionRepository>();
                if (m_syncModes[PersonSyncFields.Division] == ObjectSyncMode.AcceptExternal)
                {
                    // If the repository returns null for the abbreviation, the internal division
                    // is cleared and the log shows the unknown text.
                    Division extDiv = divRep.GetByAuthDivStr(m_uow, extPer.AuthDivAbbr);
                    CreateLogEntry(log, ftPerson, SyncLogField.Division, null,
                                    ftPerson.Division == null ? strUnknown : ftPerson.Division.Abbreviation,
                                    extDiv == null ? strUnknown : extDiv.Abbreviation);
                    ftPerson.Division = extDiv;
                }
                else if (m_syncModes[PersonSyncFields.Division] == ObjectSyncMode.ManualUnlessInternalUnknown)
                {
                    manualSyncRequired.Add(PersonSyncFields.Division);
                }
            }

            // The country uses the same test as the division, but compares with current-culture
            // rules that ignore case.
            if ((ftPerson.Country == null && !String.IsNullOrEmpty(extPer.CountryAbbr)) ||
                (ftPerson.Country != null && String.Compare(ftPerson.Country.Abbreviation, extPer.CountryAbbr, StringComparison.CurrentCultureIgnoreCase) != 0))
            {
                ICountryRepository cRep = IoC.Resolve<ICountryRepository>();

                if (m_syncModes[PersonSyncFields.Country] == ObjectSyncMode.AcceptExternal)
                {
                    // The new log value is the raw external abbreviation. The assigned country is
                    // whatever GetByAbbr returns for it.
                    CreateLogEntry(log, ftPerson, SyncLogField.Country, null,
                        ftPerson.Country == null ? strUnknown : ftPerson.Country.Abbreviation,
                        extPer.CountryAbbr);
                    ftPerson.Country = cRep.GetByAbbr(m_uow, extPer.CountryAbbr);
                }
                else if (m_syncModes[PersonSyncFields.Country] == ObjectSyncMode.ManualUnlessInternalUnknown)
                {
                    manualSyncRequired.Add(PersonSyncFields.Country);
                }
            }

            // A null external region skips the step. A region of 0 is treated as unknown in the
            // log text and in the fill rule.
            if (extPer.Region != null)
            {
                int extRegion = (int)extPer.Region;

                if (ftPerson.Region != extRegion)
                {
                    if (m_syncModes[PersonSyncFields.Region] == ObjectSyncMode.AcceptExternal)
                    {
                        CreateLogEntry(log, ftPerson, SyncLogField.Region, null,
                                        ftPerson.Region == 0 ? strUnknown : ftPerson.Region.ToString(),
                                        extRegion == 0 ? strUnknown : extRegion.ToString());
                        ftPerson.Region = extRegion;
                    }
                    else if (m_syncModes[PersonSyncFields.Region] == ObjectSyncMode.ManualUnlessInternalUnknown)
                    {
                        // Only the case of internal 0 against a nonzero external value is filled.
                        // Every other difference is reported, including a known internal region
                        // against an external 0; for example, internal 3 against external 0 adds
                        // Region to the list.
                        if (ftPerson.Region == 0 && extRegion != 0)
                        {
                            CreateLogEntry(log, ftPerson, SyncLogField.Region, null, strUnknown, extRegion.ToString());
                            ftPerson.Region = extRegion;
                        }
                        else
                        {
                            manualSyncRequired.Add(PersonSyncFields.Region);
                        }
                    }
                }
            }

            // The referee expiry date ignores the mode table entirely. Whenever bSyncRefExp is
            // true and the dates differ by calendar day, the external value wins, and a null
            // external value clears the internal date.
            if (ftPerson.RefExpires != extPer.RefExpires && bSyncRefExp)
            {
                DateTime? ftRefEx = ftPerson.RefExpires == null ? null : (DateTime?)ftPerson.RefExpires.Value.Date;
                DateTime? extRefEx = extPer.RefExpires == null ? null : (DateTime?)extPer.RefExpires.Value.Date;

                if (ftRefEx != extRefEx)
                {
                    CreateLogEntry(log, ftPerson, SyncLogField.RefExpires, null,
                                    ftRefEx != null ? ftRefEx.Value.ToShortDateString() : strUnknown,
                                    extRefEx != null ? extRefEx.Value.ToShortDateString() : strUnknown);
                    ftPerson.RefExpires = extRefEx;
                }
            }

            // The IWAS classification is only filled in while the internal value is None. A
            // known internal classification is never replaced or flagged.
            if (ftPerson.IWASClassification != extPer.IwasClass && extPer.IwasClass != WheelchairCategory.None &&
                ftPerson.IWASClassification == WheelchairCategory.None)
            {
                CreateLogEntry(log, ftPerson, SyncLogField.IwasClassification, null, 
                    ftPerson.IWASClassification.ToString(), extPer.IwasClass.ToString());
                ftPerson.IWASClassification = extPer.IwasClass;
            }

            // The true country is copied whenever it differs, without a log entry and without
            // consulting the mode table.
            if (ftPerson.TrueCountry != extPer.TrueCountry)
            {
                ftPerson.TrueCountry= extPer.TrueCountry;
            }

            #endregion //  --- Basic Properties ---
            #region ---  Ratings ---

            // Each rating helper returns true only in a mode other than AcceptInternal and
            // AcceptExternal, and only when it finds a mismatch it left untouched.
            if (SyncWeaponRatings(extPer, ftPerson, log))
            {
                manualSyncRequired.Add(PersonSyncFields.WeaponRatings);
            }
            if (SyncRefereeRatings(extPer, ftPerson, log))
            {
                manualSyncRequired.Add(PersonSyncFields.RefereeRatings);
            }

            // Memberships are added or updated from every external membership on every call,
            // whatever the mode table says, and without log entries.
            UpdateMemberships(extPer, ftPerson);
            #endregion

            // An empty list means no field needs manual review, either because no difference was
            // found or because every difference was applied or ignored under its mode.
            return manualSyncRequired;
        }
        //--- Private Methods ---//
        private void UpdateMemberships(ExternalPerson extPer, Person ftPerson)
        {
            // Each membership's authority is looked up by abbreviation through a freshly resolved
            // repository, and the result is passed on even if the lookup returns null.
            IAuthorityRepository authRep = IoC.Resolve<IAuthorityRepository>();
            foreach (ExternalMembership em in extPer.Memberships)
            {
                Authority auth = authRep.GetByAbbr(m_uow, em.AuthAbbr);
                ftPerson.AddOrUpdateMembership(auth, em.MemberNum, em.ExpireDate, em.CanFenceLocal, em.CanFenceRegional);
            }
        }

        /// <summary>
        /// This returns true when a manual-review mode finds a difference. Both other modes return
        /// false: AcceptInternal changes nothing, and AcceptExternal applies the external ratings
        /// directly. In every mode, the per-authority cache behind the public properties is filled
        /// first.
        /// </summary>
        private bool SyncWeaponRatings(ExternalPerson extPer, Person ftPerson, List<SyncLogEntry> log)
        {
            IEnumerable<WeaponRating> ratings = ftPerson.GetAllWeaponRatings();

            // Union removes duplicate abbreviations using the default case-sensitive string
            // equality before each one is turned into an Authority.
            List<string> ftAuths = ratings.Select(w => w.Authority.Abbreviation).Distinct().ToList();
            IEnumerable<string> extAuths = extPer.WeaponRatings.Select(w => w.AuthAbbr).Distinct().ToList();
            IEnumerable<Authority> allAuths = ftAuths.Union(extAuths).Select(a => m_authRep.GetByAbbr(m_uow, a)).ToList();

            // precalculate these values, since we know we'll need them later
            foreach (Authority auth in allAuths)
            {
                // Copying into a local gives each lambda its own authority. The Where clauses run
                // right away through ToList, so the cached lists are snapshots taken before any
                // change.
                Authority aauth = auth;
                // Dictionary.Add needs a non-null key that is not already present. If the lookup
                // returns null, or two abbreviations map to the same Authority, this throws.
                // External ratings are grouped here by exact, case-sensitive abbreviation
                // equality.
                m_ftWeapRatingsByAuth.Add(aauth, ratings.Where(w => w.Authority == aauth).ToList());
                m_extWeapRatingsByAuth.Add(aauth, extPer.WeaponRatings.Where(w => w.AuthAbbr == aauth.Abbreviation).ToList());
            }

            // In AcceptInternal mode the cache is filled but no rating is compared or changed.
            if (m_syncModes[PersonSyncFields.WeaponRatings] == ObjectSyncMode.AcceptInternal)
            {
                return false;
            }

            if (m_syncModes[PersonSyncFields.WeaponRatings] == ObjectSyncMode.AcceptExternal)
            {
                foreach (Authority auth in allAuths)
                {
                    Authority aauth = auth;
                    // An authority whose data has no weapon-rating factory is skipped completely,
                    // so its internal ratings are neither cleared nor replaced.
                    IWeaponRatingFactory wrf = AuthDataFactory.GetAuthData(auth).WeaponRatingFactory;
                    if (wrf != null)
                    {
                        // This regrouping ignores case, unlike the cached grouping above, so
                        // "usfa" and "USFA" ratings both fall under the same authority here.
                        IEnumerable<ExternalRating> extAuthRatings = extPer.WeaponRatings.Where(r => string.Compare(r.AuthAbbr, aauth.Abbreviation, StringComparison.OrdinalIgnoreCase) == 0).ToList();

                        // SingleOrDefault throws if the authority has two external ratings for the
                        // same weapon. That call sits outside the try block below, so the
                        // exception leaves this method.
                        ExternalRating extRating = extAuthRatings.SingleOrDefault(r => r.Weapon == Weapon.Foil);
                        WeaponRating ftRating = ftPerson.GetWeaponRating(Weapon.Foil, auth);
                        // No external rating for a weapon means the internal one is removed. The
                        // log records the factory's unrated text as the new value.
                        if (extRating == null)
                        {
                            if (ftRating != null)
                            {
                                CreateLogEntry(log, ftPerson, SyncLogField.FoilWeaponRating, auth.Abbreviation, ftRating.ToString(), wrf.UnratedStr);
                                ftPerson.ClearWeaponRating(Weapon.Foil, auth);
                            }
                        }
                        else
                        {
                            // If the factory cannot parse the external string, the error is
                            // logged, the internal rating is kept and no sync log entry is
                            // written.
                            try
                            {
                                WeaponRating newRating = wrf.Create(Weapon.Foil, extRating.Value, m_uow, m_authRep);
                                CreateLogEntry(log, ftPerson, SyncLogField.FoilWeaponRating, auth.Abbreviation, 
                                    ftRating == null ? wrf.UnratedStr: ftRating.ToString(), newRating.ToString());
                                ftPerson.SetWeaponRating(newRating);
                            }
                            catch (Exception e)
                            {
                                s_log.Error("Create foil rating from string '" + extRating.Value + "' failed", e);
                            }
                        }
                        // Epee and saber repeat the foil steps, with their own log fields.
                        extRating = extAuthRatings.SingleOrDefault(r => r.Weapon == Weapon.Epee);
                        ftRating = ftPerson.GetWeaponRating(Weapon.Epee, auth);
                        if (extRating == null)
                        {
                            if (ftRating != null)
                            {
                                CreateLogEntry(log, ftPerson, SyncLogField.EpeeWeaponRating, auth.Abbreviation, ftRating.ToString(), wrf.UnratedStr);
                                ftPerson.ClearWeaponRating(Weapon.Epee, auth);
                            }
                        }
                        else
                        {
                            try
                            {
                                WeaponRating newRating = wrf.Create(Weapon.Epee, extRating.Value, m_uow, m_authRep);
                                CreateLogEntry(log, ftPerson, SyncLogField.EpeeWeaponRating, auth.Abbreviation,
                                    ftRating == null ? wrf.UnratedStr : ftRating.ToString(), newRating.ToString());
                                ftPerson.SetWeaponRating(newRating);
                            }
                            catch (Exception e)
                            {
                                s_log.Error("Create epee rating from string '" + extRating.Value + "' failed", e);
                            }
                        }
                        extRating = extAuthRatings.SingleOrDefault(r => r.Weapon == Weapon.Saber);
                        ftRating = ftPerson.GetWeaponRating(Weapon.Saber, auth);
                        if (extRating == null)
                        {
                            if (ftRating != null)
                            {
                                CreateLogEntry(log, ftPerson, SyncLogField.SaberWeaponRating, auth.Abbreviation, ftRating.ToString(), wrf.UnratedStr);
                                ftPerson.ClearWeaponRating(Weapon.Saber, auth);
                            }
                        }
                        else
                        {
                            try
                            {
                                WeaponRating newRating = wrf.Create(Weapon.Saber, extRating.Value, m_uow, m_authRep);
                                CreateLogEntry(log, ftPerson, SyncLogField.SaberWeaponRating, auth.Abbreviation,
                                    ftRating == null ? wrf.UnratedStr : ftRating.ToString(), newRating.ToString());
                                ftPerson.SetWeaponRating(newRating);
                            }
                            catch (Exception e)
                            {
                                s_log.Error("Create saber rating from string '" + extRating.Value + "' failed", e);
                            }
                        }
                    }
                }
                // The external ratings have been applied, so nothing is left for manual review.
                return false;
            }

            // The cached groups are compared one authority at a time, and the first difference
            // ends the loop with true.
            foreach (Authority auth in allAuths)
            {
                IEnumerable<WeaponRating> ftAuthRating = m_ftWeapRatingsByAuth[auth];
                IEnumerable<ExternalRating> extAuthRating = m_extWeapRatingsByAuth[auth];

                // A count check finds extra or missing ratings early. For example, internal foil
                // and epee against external foil alone gives 2 against 1, which returns true. With
                // equal counts, a weapon held on only one side is still caught below.
                if (ftAuthRating.Count() != extAuthRating.Count())
                {
                    return true;
                }

                // SingleOrDefault throws if either side has two ratings for the same weapon under
                // one authority.
                WeaponRating wr = ftAuthRating.SingleOrDefault(r => r.Weapon == Weapon.Foil);
                ExternalRating xr = extAuthRating.SingleOrDefault(r => r.Weapon == Weapon.Foil);
                if (! DoRatingsMatch(wr, xr))
                {
                    return true;
                }

                wr = ftAuthRating.SingleOrDefault(r => r.Weapon == Weapon.Epee);
                xr = extAuthRating.SingleOrDefault(r => r.Weapon == Weapon.Epee);
                if (!DoRatingsMatch(wr, xr))
                {
                    return true;
                }
                wr = ftAuthRating.SingleOrDefault(r => r.Weapon == Weapon.Saber);
                xr = extAuthRating.SingleOrDefault(r => r.Weapon == Weapon.Saber);
                if (!DoRatingsMatch(wr, xr))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// This mirrors SyncWeaponRatings for referee ratings. The differences are that the factory
        /// builds a rating from the weapon, the string and the authority, and that an unrated value
        /// is logged as an empty string.
        /// </summary>
        private bool SyncRefereeRatings(ExternalPerson extPer, Person ftPerson, List<SyncLogEntry> log)
        {
            IEnumerable<RefRating> ratings = ftPerson.GetAllRefRatings();

            // As with weapon ratings, the union of abbreviations is case-sensitive, and each
            // abbreviation is resolved to an Authority before it is cached.
            List<string> ftAuths = ratings.Select(w => w.Authority.Abbreviation).Distinct().ToList();
            IEnumerable<string> extAuths = extPer.RefRatings.Select(w => w.AuthAbbr).Distinct().ToList();
            IEnumerable<Authority> allAuths = ftAuths.Union(extAuths).Select(a => m_authRep.GetByAbbr(m_uow, a)).ToList();

            // precalculate these values, since we know we'll need them later
            foreach (Authority auth in allAuths)
            {
                Authority aauth = auth;
                // The same Add rules apply: the key must be non-null and unique, and the external
                // grouping uses exact abbreviation equality.
                m_ftRefRatingsByAuth.Add(aauth, ratings.Where(w => w.Authority == aauth).ToList());
                m_extRefRatingsByAuth.Add(aauth, extPer.RefRatings.Where(w => w.AuthAbbr == aauth.Abbreviation).ToList());
            }
            // In AcceptInternal mode only the cache is filled.
            if (m_syncModes[PersonSyncFields.RefereeRatings] == ObjectSyncMode.AcceptInternal)
            {
                return false;
            }
            if (m_syncModes[PersonSyncFields.RefereeRatings] == ObjectSyncMode.AcceptExternal)
            {
                foreach (Authority auth in allAuths)
                {
                    Authority aauth = auth;
                    // Authorities without a referee-rating factory are left as they are.
                    IRefRatingFactory rrf = AuthDataFactory.GetAuthData(auth).RefRatingFactory;
                    if (rrf != null)
                    {
                        // Grouping ignores case here, as in the weapon-rating branch.
                        IEnumerable<ExternalRating> extAuthRatings = extPer.RefRatings.Where(r => string.Compare(r.AuthAbbr, aauth.Abbreviation, StringComparison.OrdinalIgnoreCase) == 0).ToList();

                        ExternalRating extRating = extAuthRatings.SingleOrDefault(r => r.Weapon == Weapon.Foil);
                        RefRating ftRating = ftPerson.GetRefRating(Weapon.Foil, auth);
                        // A missing external referee rating clears the internal one, and the log
                        // shows an empty new value.
                        if (extRating == null)
                        {
                            if (ftRating != null)
                            {
                                CreateLogEntry(log, ftPerson, SyncLogField.FoilRefereeRating, auth.Abbreviation, ftRating.ToString(), "");
                                ftPerson.ClearRefRating(Weapon.Foil, auth);
                            }
                        }
                        else
                        {
                            // A failed parse keeps the existing referee rating and writes only an
                            // error to the application log.
                            try
                            {
                                RefRating newRating = rrf.Create(Weapon.Foil, (extRating.Value), auth);
                                CreateLogEntry(log, ftPerson, SyncLogField.FoilRefereeRating, auth.Abbreviation, 
                                    ftRating == null ? "" : ftRating.ToString(), newRating.ToString());
                                ftPerson.SetRefRating(newRating);
                            }
                            catch (Exception e)
                            {
                                s_log.Error("Create foil ref rating from string '" + extRating.Value + "' failed", e);
                            }
                        }
                        // Epee and saber repeat the foil steps, with their own log fields.
                        extRating = extAuthRatings.SingleOrDefault(r => r.Weapon == Weapon.Epee);
                        ftRating = ftPerson.GetRefRating(Weapon.Epee, auth);
                        if (extRating == null)
                        {
                            if (ftRating != null)
                            {
                                CreateLogEntry(log, ftPerson, SyncLogField.EpeeRefereeRating, auth.Abbreviation, ftRating.ToString(), "");
                                ftPerson.ClearRefRating(Weapon.Epee, auth);
                           }
                        }
                        else
                        {
                            try
                            {
                                RefRating newRating = rrf.Create(Weapon.Epee, (extRating.Value), auth);
                                CreateLogEntry(log, ftPerson, SyncLogField.EpeeRefereeRating, auth.Abbreviation, 
                                    ftRating == null ? "" : ftRating.ToString(), newRating.ToString());
                                ftPerson.SetRefRating(newRating);
                            }
                            catch (Exception e)
                            {
                                s_log.Error("Create epee ref rating from string '" + extRating.Value + "' failed", e);
                            }
                        }
                        extRating = extAuthRatings.SingleOrDefault(r => r.Weapon == Weapon.Saber);
                        ftRating = ftPerson.GetRefRating(Weapon.Saber, auth);
                        if (extRating == null)
                        {
                            if (ftRating != null)
                            {
                                CreateLogEntry(log, ftPerson, SyncLogField.SaberRefereeRating, auth.Abbreviation, ftRating.ToString(), "");
                                ftPerson.ClearRefRating(Weapon.Saber, auth);
                            }
                        }
                        else
                        {
                            try
                            {
                                RefRating newRating = rrf.Create(Weapon.Saber, (extRating.Value), auth);
                                CreateLogEntry(log, ftPerson, SyncLogField.SaberRefereeRating, auth.Abbreviation, 
                                    ftRating == null ? "" : ftRating.ToString(), newRating.ToString());
                                ftPerson.SetRefRating(newRating);
                            }
                            catch (Exception e)
                            {
                                s_log.Error("Create saber ref rating from string '" + extRating.Value + "' failed", e);
                            }
                        }
                    }
                }
                // The external referee ratings have been applied, so nothing is reported for
                // manual review.
                return false;
            }

            // The per-authority comparison works the same way as for weapon ratings: it checks
            // counts first, then each weapon, and returns true at the first mismatch.
            foreach (Authority auth in allAuths)
            {
                IEnumerable<RefRating> ftAuthRating = m_ftRefRatingsByAuth[auth];
                IEnumerable<ExternalRating> extAuthRating = m_extRefRatingsByAuth[auth];

                if (ftAuthRating.Count() != extAuthRating.Count())
                {
                    return true;
                }

                RefRating wr = ftAuthRating.SingleOrDefault(r => r.Weapon == Weapon.Foil);
                ExternalRating xr = extAuthRating.SingleOrDefault(r => r.Weapon == Weapon.Foil);
                if (!DoRatingsMatch(wr, xr))
                {
                    return true;
                }
                wr = ftAuthRating.SingleOrDefault(r => r.Weapon == Weapon.Epee);
                xr = extAuthRating.SingleOrDefault(r => r.Weapon == Weapon.Epee);
                if (!DoRatingsMatch(wr, xr))
                {
                    return true;
                }
                wr = ftAuthRating.SingleOrDefault(r => r.Weapon == Weapon.Saber);
                xr = extAuthRating.SingleOrDefault(r => r.Weapon == Weapon.Saber);
                if (!DoRatingsMatch(wr, xr))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Two ratings match when both are missing, or when both exist and their strings are equal
        /// ignoring case with ordinal rules. For example, "A12" against "a12" match, while "A12"
        /// against null do not.
        /// </summary>
        private static bool DoRatingsMatch(Rating wr, ExternalRating xr)
        {
            if (wr == null && xr != null || wr != null && xr == null)
            {
                return false;
            }
            if (wr == null)  // both are null
            {
                return true;
            }

            return string.Compare(wr.StrVal, xr.Value, StringComparison.OrdinalIgnoreCase) == 0;
        }

        /// <summary>
        /// A log entry is written only when a log list is supplied and the old and new display
        /// strings differ. Because many callers compute display strings, a change that renders
        /// identically, such as a verified flag that stays verified, leaves no entry.
        /// </summary>
        private void CreateLogEntry(List<SyncLogEntry> log, Person ftPer, SyncLogField field, string authAbbr, string oldVal, string newVal)
        {
            if (log == null)
            {
                return;
            }
            if (newVal == oldVal)
            {
                return;
            }
            // The name is read when the entry is created, in "Last, First" form, so it reflects
            // any name change already applied earlier in the same call.
            string name = String.Format("{0}, {1}", ftPer.LastName, ftPer.FirstName);
            log.Add(new SyncLogEntry(name, field, oldVal, newVal, authAbbr));
        }

        //--- Private Data Members ---//
        static private log4net.ILog s_log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// This is set by every constructor. The rating helpers use it to resolve abbreviations,
        /// and it is also passed to the weapon-rating factory.
        /// </summary>
        private IAuthorityRepository m_authRep;
        /// <summary>
        /// These dictionaries are keyed by Authority using its equality. They are cleared at the
        /// start of Synchronize and filled by the two rating helpers, and they stay readable
        /// through the public properties until the next call.
        /// </summary>
        private Dictionary<Authority, IEnumerable<WeaponRating>> m_ftWeapRatingsByAuth = new Dictionary<Authority, IEnumerable<WeaponRating >>();
        private Dictionary<Authority, IEnumerable<ExternalRating>> m_extWeapRatingsByAuth = new Dictionary<Authority, IEnumerable<ExternalRating>>();
        private Dictionary<Authority, IEnumerable<RefRating>> m_ftRefRatingsByAuth = new Dictionary<Authority, IEnumerable<RefRating>>();
        private Dictionary<Authority, IEnumerable<ExternalRating>> m_extRefRatingsByAuth = new Dictionary<Authority, IEnumerable<ExternalRating>>();
    }
}
