/*
 * Looks up a person in a web membership service for one authority and writes the result back to
 * the local database. CheckMembership fetches the member by membership number or else by name,
 * letting the responder pick among candidates, then synchronizes clubs, then person fields under
 * sync modes taken from the static preference flags, persists the person in a unit-of-work
 * transaction and queues rating changes for reseeding. DeserializeMember and DeserializeClub build
 * ExternalPerson and ExternalClub objects from the service XML, sharing one club list per lookup.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Net;
using System.IO;
using ValneTix.Model.Repository;
using ValneTix.Model.DBSync;
using ValneTix.Common;
using log4net;

namespace ValneTix.Model.Core
{
    public class MembershipChecker
    {
        private static ILog s_log = LogManager.GetLogger(typeof(MembershipChecker));

        // preferences to control sync policy
        [FTPreference("MembershipCheck", "SyncName")]
        public static bool MembershipSyncName = true;
        /// <summary>
        /// Each flag, when true, lets the service's value replace the local one for its fields;
        /// when false the local value is kept, as set through SetSyncMode in CheckMembership. Being
        /// static, one setting applies to every checker.
        /// </summary>
        [FTPreference("MembershipCheck", "SyncGender")]
        public static bool MembershipSyncGender = true;
        [FTPreference("MembershipCheck", "SyncBirthdate")]
        public static bool MembershipSyncBirthdate = true;
        [FTPreference("MembershipCheck", "SyncClubs")]
        public static bool MembershipSyncClubs = true;
        [FTPreference("MembershipCheck", "SyncDiv")]
        public static bool MembershipSyncDiv = true;
        [FTPreference("MembershipCheck", "SyncRegion")]
        public static bool MembershipSyncRegion = true;
        [FTPreference("MembershipCheck", "SyncCountry")]
        public static bool MembershipSyncCountry = true;
        [FTPreference("MembershipCheck", "SyncRatings")]
        public static bool MembershipSyncRatings = true;
        [FTPreference("MembershipCheck", "SyncRefRatings")]
        public static bool MembershipSyncRefRatings = true;

        private IUnitOfWork m_uow;
        private Authority m_auth;
        private IAuthorityData m_authData;
        private bool m_bReferee;
        /// <summary>
        /// Cached answer for IsAuthSupported; null until a check stores a value.
        /// </summary>
        private bool? m_bAuthSupported;
        /// <summary>
        /// Passed to the person synchronizer on each CheckMembership call and kept across calls
        /// until ClearLog.
        /// </summary>
        private List<SyncLogEntry> m_log = new List<SyncLogEntry>();

        /// <summary>
        /// Construct a MembershipChecker for the given authority.
        /// </summary>
        /// <param name="uow"></param>
        /// <param name="auth"></param>
        /// <param name="bReferee"></param>
        public MembershipChecker(IUnitOfWork uow, Authority auth, bool bReferee)
        {
            m_uow = uow;
            m_auth = auth;
            m_bReferee = bReferee;
            // The authority data supplies the weapon and referee rating factories that
            // DeserializeMember consults.
            m_authData = AuthDataFactory.GetAuthData(auth);
        }

        public IEnumerable<SyncLogEntry> Log
        {
            get { return m_log; }
        }

        public void ClearLog()
        {
            m_log.Clear();
        }

        /// <summary>
        /// Test whether the web membership service is up.
        /// </summary>
        /// <returns></returns>
        public bool IsServiceOnline(IWebMembershipResponder responder)
        {
            // Online means the request succeeded and returned a non-empty body; any exception,
            // such as a network or HTTP error, leaves false.
            bool bRetVal = false;
            try
            {
                // if the service is offline, we get an exception thrown here
                WebResponse resp = WebRequest.Create(string.Format("https://members.example/Member/{0}", m_auth.Abbreviation)).GetResponse();
                using (resp)
                {
                    Stream stream = resp.GetResponseStream();
                    if (stream != null)
                    {
                        using (stream)
                        {
                            StreamReader sr = new StreamReader(stream);
                            using (sr)
                            {
                                string result = sr.ReadToEnd();
                                if (!string.IsNullOrEmpty(result))
                                {
                                    // got response, return true
                                    bRetVal = true;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                s_log.Warn("Membership service not online", ex);
            }

            // The responder is told only on failure, and a null responder is allowed.
            if (!bRetVal && responder != null)
            {
                responder.OnServiceOffline();
            }
            return bRetVal;
        }

        public bool IsAuthSupported()
        {
            // Once a value is cached, later calls skip the web request.
            if (m_bAuthSupported != null)
            {
                return (bool)m_bAuthSupported;
            }
            try
            {
                // if the service is offline, we get an exception thrown here
                WebResponse resp = WebRequest.Create(string.Format("https://members.example/Member/{0}", m_auth.Abbreviation)).GetResponse();
                using (resp)
                {
                    Stream stream = resp.GetResponseStream();
                    if (stream != null)
                    {
                        using (stream)
                        {
                            StreamReader sr = new StreamReader(stream);
                            using (sr)
                            {
                                string result = sr.ReadToEnd();
                                // Only an exact body of "YES" caches true; any other body leaves
                                // the cache null, so the next call asks again, and an exception
                                // returns false without caching.
                                if (result == "YES")
                                {
                                    m_bAuthSupported = true;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                s_log.Warn("Auth check service failed", ex);
                return false;
            }
            if (m_bAuthSupported != null)
            {
                return (bool)m_bAuthSupported;
            }
            return false;
        }

        /// <summary>
        /// Check membership status for a single fencer and optionally update their person/club/membership info.
        /// </summary>
        /// <param name="ftPer"></param>
        /// <param name="resp"></param>
        public bool CheckMembership(Person ftPer, IWebMembershipResponder resp, out bool bCancel, out string refErr)
        {
            // Both outputs are set first so every early return leaves them defined.
            bCancel = false;
            refErr = "";
            IPersonRepository fr = IoC.Resolve<IPersonRepository>();
            List<ExternalClub> exClubs = new List<ExternalClub>();
            Membership m = ftPer.GetMembership(m_auth);
            ExternalPerson exPerResult;
            // The member number is preferred; a name search runs only when there is no membership
            // for this authority or its number is empty.
            if (m != null && !string.IsNullOrEmpty(m.MemberNum))
            {
                // by member number
                exPerResult = FindByMemberNum(m, exClubs);
            }
            else
            {
                // by name
                exPerResult = FindByLastName(ftPer, resp, exClubs, out bCancel);
                // A cancel from the responder stops the check before anything is saved.
                if (bCancel)
                {
                    return false;
                }
            }

            if (exPerResult == null)
            {
                // not found
                if (m != null)
                {
                    // mark expired; don't change any other info or weapon ratings
                    m.ExpirationDate = null;

                    m_uow.BeginTransaction();
                    fr.Persist(m_uow, ftPer);
                    m_uow.EndTransaction();

                    return true;
                }
                else
                {
                    return false;
                }
            }

            // synchronize clubs
            IDictionary<long, FencingClub> clubMap;
            if (MembershipSyncClubs)
            {
                // Each call uses a new Guid for its club sync; a null map from the sync is treated
                // as a cancel by the user.
                Guid uid = Guid.NewGuid();
                int totalFencers = 0;
                ClubDatabaseSync sync = new ClubDatabaseSync(m_uow, uid);
                clubMap = sync.Synchronize(exClubs, null, resp, ref totalFencers, exClubs.Count);
                if (clubMap == null)
                {
                    bCancel = true;
                    return false;
                }
            }
            else
            {
                // An empty map still lets the person sync run, and the club fields are set to
                // AcceptInternal below.
                clubMap = new Dictionary<long, FencingClub>();
            }

            // synchronize person
            PersonSynchronizer syncPer = new PersonSynchronizer(m_uow);
            // Name parts share one flag, so they are all taken from the service or all kept.
            syncPer.SetSyncMode(PersonSyncFields.LastName, MembershipSyncName ? ObjectSyncMode.AcceptExternal : ObjectSyncMode.AcceptInternal);
            syncPer.SetSyncMode(PersonSyncFields.FirstName, MembershipSyncName ? ObjectSyncMode.AcceptExternal : ObjectSyncMode.AcceptInternal);
            syncPer.SetSyncMode(PersonSyncFields.MiddleName, MembershipSyncName ? ObjectSyncMode.AcceptExternal : ObjectSyncMode.AcceptInternal);
            syncPer.SetSyncMode(PersonSyncFields.Suffix, MembershipSyncName ? ObjectSyncMode.AcceptExternal : ObjectSyncMode.AcceptInternal);
            syncPer.SetSyncMode(PersonSyncFields.NickName, MembershipSyncName ? ObjectSyncMode.AcceptExternal : ObjectSyncMode.AcceptInternal);
            syncPer.SetSyncMode(PersonSyncFields.Club1, MembershipSyncClubs ? ObjectSyncMode.AcceptExternal : ObjectSyncMode.AcceptInternal);
            syncPer.SetSyncMode(PersonSyncFields.Club2, MembershipSyncClubs ? ObjectSyncMode.AcceptExternal : ObjectSyncMode.AcceptInternal);
            syncPer.SetSyncMode(PersonSyncFields.Country, MembershipSyncCountry ? ObjectSyncMode.AcceptExternal : ObjectSyncMode.AcceptInternal);
            syncPer.SetSyncMode(PersonSyncFields.Division, MembershipSyncDiv ? ObjectSyncMode.AcceptExternal : ObjectSyncMode.AcceptInternal);
            syncPer.SetSyncMode(PersonSyncFields.Region, MembershipSyncRegion ? ObjectSyncMode.AcceptExternal : ObjectSyncMode.AcceptInternal);
            syncPer.SetSyncMode(PersonSyncFields.IsMale, MembershipSyncGender ? ObjectSyncMode.AcceptExternal : ObjectSyncMode.AcceptInternal);
            syncPer.SetSyncMode(PersonSyncFields.BirthDate, MembershipSyncBirthdate ? ObjectSyncMode.AcceptExternal : ObjectSyncMode.AcceptInternal);
            syncPer.SetSyncMode(PersonSyncFields.BDVerified, MembershipSyncBirthdate ? ObjectSyncMode.AcceptExternal : ObjectSyncMode.AcceptInternal);
            syncPer.SetSyncMode(PersonSyncFields.WeaponRatings, MembershipSyncRatings ? ObjectSyncMode.AcceptExternal : ObjectSyncMode.AcceptInternal);
            syncPer.SetSyncMode(PersonSyncFields.RefereeRatings, MembershipSyncRefRatings ? ObjectSyncMode.AcceptExternal : ObjectSyncMode.AcceptInternal);
            // Referee expiration and IwasClass always take the service value, whatever the
            // preferences.
            syncPer.SetSyncMode(PersonSyncFields.RefExpires, ObjectSyncMode.AcceptExternal);
            syncPer.SetSyncMode(PersonSyncFields.IwasClass, ObjectSyncMode.AcceptExternal);

            // Ratings are captured before the sync so changes can be detected after it.
            WeaponRating oldRatingFoil = ftPer.GetWeaponRating(Weapon.Foil, m_auth);
            WeaponRating oldRatingEpee = ftPer.GetWeaponRating(Weapon.Epee, m_auth);
            WeaponRating oldRatingSaber = ftPer.GetWeaponRating(Weapon.Saber, m_auth);
            syncPer.Synchronize(exPerResult, ftPer, clubMap, m_log, m_bReferee);
            // The synchronized person is saved inside its own transaction before reseed checks
            // run.
            m_uow.BeginTransaction();
            fr.Persist(m_uow, ftPer);
            m_uow.EndTransaction();

            // Referee checks skip reseeding; for fencers, each weapon whose converted Rating
            // differs from before is queued with the ReseedManager.
            if (!m_bReferee)
            {
                // check for changes to weapon ratings affecting reseeds
                if ((Rating)ftPer.GetWeaponRating(Weapon.Foil, m_auth) != (Rating)oldRatingFoil)
                {
                    ReseedManager.Instance.AddFencerChangedRating(ftPer, Weapon.Foil);
                }

                if ((Rating)ftPer.GetWeaponRating(Weapon.Epee, m_auth) != (Rating)oldRatingEpee)
                {
                    ReseedManager.Instance.AddFencerChangedRating(ftPer, Weapon.Epee);
                }

                if ((Rating)ftPer.GetWeaponRating(Weapon.Saber, m_auth) != (Rating)oldRatingSaber)
                {
                    ReseedManager.Instance.AddFencerChangedRating(ftPer, Weapon.Saber);
                }
            }

            // Referee error text from the service, empty when the element is absent.
            refErr = exPerResult.RefError;

            return true;
        }

        private ExternalPerson FindByMemberNum(Membership mem, List<ExternalClub> clubs)
        {
            ExternalPerson exPer = null;

            // Any failure is logged and yields null, which CheckMembership treats as not found.
            try
            {
                XDocument x = XDocument.Load(string.Format("https://members.example/Member/v4/{0}/{1}", m_auth.Abbreviation, mem.MemberNum));
                exPer = DeserializeMember(x.Root, clubs);
            }
            catch (WebException testEx)
            {
                s_log.WarnFormat("FindByMemberNum ({0}, {1}) returned {2}", m_auth.Abbreviation, mem.MemberNum, testEx.Message);
            }
            catch (Exception ex)
            {
                s_log.Warn("FindByMemberNum exception", ex);
            }

            return exPer;
        }

        private ExternalPerson FindByLastName(Person per, IWebMembershipResponder responder, List<ExternalClub> clubs, out bool bCancel)
        {
            IPersonRepository fr = IoC.Resolve<IPersonRepository>();
            List<ExternalPerson> exPerList = new List<ExternalPerson>();

            try
            {
                // The search key is last name then first name, under the authority's abbreviation.
                XDocument x = XDocument.Load(string.Format("https://members.example/Member/v4/{0}/Name/{1}/{2}", m_auth.Abbreviation, per.LastName, per.FirstName));

                // iterate over element 1 - "MemberList", skipping people already matched in the local DB
                foreach (XElement el2 in x.Elements(XmlUtil.FTNamespace + "MemberList").Elements(XmlUtil.FTNamespace + "Member"))
                {
                    // Candidates whose member number already belongs to a local person are
                    // dropped, so the responder sees only unclaimed memberships; their clubs still
                    // enter the shared list.
                    ExternalPerson exPer = DeserializeMember(el2, clubs);
                    // First() relies on DeserializeMember adding exactly one membership per
                    // person.
                    string memnum = exPer.Memberships.First().MemberNum;
                    Person alreadyMatchedFencer = fr.GetByMemberNum(m_uow, m_auth, memnum);
                    if (alreadyMatchedFencer == null)
                    {
                        exPerList.Add(exPer);
                    }
                }
            }
            catch (WebException testEx)
            {
                s_log.WarnFormat("FindByLastName ({0}, {1}) returned {2}", m_auth.Abbreviation, per.LastName, testEx.Status);
            }
            catch (Exception ex)
            {
                s_log.Warn("FindByLastName exception", ex);
            }

            // The responder is asked only when at least one candidate exists; an empty list
            // returns null with no cancel, and candidates gathered before an exception are still
            // offered.
            bCancel = false;
            ExternalPerson selectedMatch = null;
            if (exPerList.Any())
            {
                selectedMatch = responder.SelectMatchingPerson(per, exPerList, out bCancel);
            }

            return selectedMatch;
        }

        private ExternalPerson DeserializeMember(XElement perElement, List<ExternalClub> clubs)
        {
            ExternalPerson exPer = new ExternalPerson();

            exPer.ID = 1;
            exPer.LastName = XmlUtil.GetString(perElement, "LastName");
            exPer.FirstName = XmlUtil.GetString(perElement, "FirstName");
            exPer.MiddleName = XmlUtil.GetString(perElement, "MiddleName");
            exPer.Suffix = XmlUtil.GetString(perElement, "Suffix");
            exPer.NickName = XmlUtil.GetString(perElement, "NickName");

            // birthdate or just the birthyear
            DateTime? birthDate = XmlUtil.GetOptionalDateTime(perElement, "BirthDate");
            // A full birth date wins; otherwise a year Y becomes 1 January of Y, and a missing or
            // zero year leaves BirthDate unset.
            if (birthDate != null)
            {
                exPer.BirthDate = birthDate.Value;
            }
            else
            {
                int birthYear = XmlUtil.GetOptionalInt(perElement, "BirthYear", 0);
                if (birthYear != 0)
                {
                    exPer.BirthDate = new DateTime(birthYear, 1, 1);
                }
            }
            exPer.BDVerified = XmlUtil.GetBool(perElement, "BirthDateVerified");
            exPer.RefExpires = XmlUtil.GetOptionalDateTime(perElement, "RefExpirationDate");
            exPer.RefError = XmlUtil.GetOptionalString(perElement, "RefError", "");

            // handle FT nickname = first name
            if (!string.IsNullOrEmpty(exPer.NickName) && string.Compare(exPer.NickName, exPer.FirstName, StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                // A nickname equal to the first name, ignoring case, is cleared so only a distinct
                // nickname is kept.
                exPer.NickName = string.Empty;
            }

            // other fields
            string genderStr = XmlUtil.GetString(perElement, "Gender");
            // Any Gender text other than exactly "Male" gives false.
            exPer.IsMale = genderStr == "Male";
            string divisionStr = XmlUtil.GetString(perElement, "Division");
            // The division key joins authority and division with a bar: authority A and division D
            // give "A|D".
            exPer.AuthDivAbbr = string.Format("{0}|{1}", m_auth.Abbreviation, divisionStr);
            exPer.CountryAbbr = XmlUtil.GetString(perElement, "Country");

            // neutralize the Turkish letter that occasionally shows up in country codes
            if (exPer.CountryAbbr == "TÜR")
            {
                exPer.CountryAbbr = "TUR";
            }

            // A club ID of 0 means the element had no child elements, i.e. no club.
            exPer.Club1ID = DeserializeClub(perElement.Element(XmlUtil.FTNamespace + "PrimaryClub"), clubs);
            exPer.Club2ID = DeserializeClub(perElement.Element(XmlUtil.FTNamespace + "SecondaryClub"), clubs);
            exPer.Region = XmlUtil.GetOptionalIntNullable(perElement, "RegionNum");

            // Ratings are read only when the authority has a rating factory; empty values and the
            // factory's unrated text, compared ignoring case, add nothing.
            if (m_authData.WeaponRatingFactory != null)
            {
                string sFoilClass = XmlUtil.GetOptionalString(perElement, "FoilClassification", "");
                string sEpeeClass = XmlUtil.GetOptionalString(perElement, "EpeeClassification", "");
                string sSaberClass = XmlUtil.GetOptionalString(perElement, "SaberClassification", "");
                if (!string.IsNullOrEmpty(sFoilClass) && string.Compare(sFoilClass, m_authData.WeaponRatingFactory.UnratedStr, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    exPer.AddWeaponRating(Weapon.Foil, m_auth.Abbreviation, sFoilClass);
                }

                if (!string.IsNullOrEmpty(sEpeeClass) && string.Compare(sEpeeClass, m_authData.WeaponRatingFactory.UnratedStr, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    exPer.AddWeaponRating(Weapon.Epee, m_auth.Abbreviation, sEpeeClass);
                }

                if (!string.IsNullOrEmpty(sSaberClass) && string.Compare(sSaberClass, m_authData.WeaponRatingFactory.UnratedStr, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    exPer.AddWeaponRating(Weapon.Saber, m_auth.Abbreviation, sSaberClass);
                }
            }

            // Any non-empty referee rating is added under the authority's abbreviation.
            if (m_authData.RefRatingFactory != null)
            {
                // referee ratings
                string sRefRatingFoil = XmlUtil.GetOptionalString(perElement, "FoilRefRating", "");
                string sRefRatingEpee = XmlUtil.GetOptionalString(perElement, "EpeeRefRating", "");
                string sRefRatingSaber = XmlUtil.GetOptionalString(perElement, "SaberRefRating", "");
                if (!string.IsNullOrEmpty(sRefRatingFoil))
                {
                    exPer.AddRefRating(Weapon.Foil, m_auth.Abbreviation, sRefRatingFoil);
                }

                if (!string.IsNullOrEmpty(sRefRatingEpee))
                {
                    exPer.AddRefRating(Weapon.Epee, m_auth.Abbreviation, sRefRatingEpee);
                }

                if (!string.IsNullOrEmpty(sRefRatingSaber))
                {
                    exPer.AddRefRating(Weapon.Saber, m_auth.Abbreviation, sRefRatingSaber);
                }
            }

            // get FIE ratings if possible, just for reference
            if (m_authData.AuthAbbr != "FIE")
            {
                // These are stored under the abbreviation FIE next to the authority's own, whether
                // or not a referee rating factory exists.
                string sRefRatingFoil = XmlUtil.GetOptionalString(perElement, "FoilRefRatingFIE", "");
                string sRefRatingEpee = XmlUtil.GetOptionalString(perElement, "EpeeRefRatingFIE", "");
                string sRefRatingSaber = XmlUtil.GetOptionalString(perElement, "SaberRefRatingFIE", "");
                if (!string.IsNullOrEmpty(sRefRatingFoil))
                {
                    exPer.AddRefRating(Weapon.Foil, "FIE", sRefRatingFoil);
                }

                if (!string.IsNullOrEmpty(sRefRatingEpee))
                {
                    exPer.AddRefRating(Weapon.Epee, "FIE", sRefRatingEpee);
                }

                if (!string.IsNullOrEmpty(sRefRatingSaber))
                {
                    exPer.AddRefRating(Weapon.Saber, "FIE", sRefRatingSaber);
                }
            }

            // Expiration date and member number are read as required values, and the membership is
            // added on every successful parse.
            DateTime dtExpiration = XmlUtil.GetDateTime(perElement, "ExpirationDate");
            exPer.AddMembership(dtExpiration, m_auth.Abbreviation, XmlUtil.GetString(perElement, "MemberNum"),
                XmlUtil.GetBool(perElement, "CanFenceLocal"), XmlUtil.GetBool(perElement, "CanFenceRegional"));

            return exPer;
        }

        private long DeserializeClub(XElement el, List<ExternalClub> clubs)
        {
            // An element without children is a missing club and yields ID 0, which is never a
            // list-assigned ID.
            bool nulClub = !el.HasElements;
            if (nulClub)
            {
                return 0;
            }
            string clubName = XmlUtil.GetString(el, "Name");
            string clubAbbr = XmlUtil.GetString(el, "Abbreviation");
            string memNum = XmlUtil.GetString(el, "MemberNum");

            // Clubs are deduplicated by member number within the shared list; a new club gets the
            // list size plus one, so the first is 1 and the second 2.
            ExternalClub exClub = clubs.FirstOrDefault(c => c.MemberNum == memNum);
            if (exClub == null)
            {
                exClub = new ExternalClub(clubs.Count + 1, clubName, clubAbbr, "", memNum, "", "");
                clubs.Add(exClub);
            }

            return exClub.ID;
        }

        /// <summary>
        /// True when any fencer-relevant field syncs; the referee variant below swaps weapon
        /// ratings for referee ratings.
        /// </summary>
        public static bool SyncAnyFencerFields
        {
            get
            {
                return MembershipSyncName || MembershipSyncGender || MembershipSyncBirthdate || MembershipSyncClubs ||
                    MembershipSyncDiv || MembershipSyncRegion || MembershipSyncCountry || MembershipSyncRatings;
            }
        }

        public static bool SyncAnyRefereeFields
        {
            get
            {
                return MembershipSyncName || MembershipSyncGender || MembershipSyncBirthdate || MembershipSyncClubs ||
                    MembershipSyncDiv || MembershipSyncRegion || MembershipSyncCountry || MembershipSyncRefRatings;
            }
        }
    }
}
