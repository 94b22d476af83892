/*
 * Domain entity for a person: names, sex, handedness, birth data, clubs, country and external IDs,
 * plus memberships per authority and competition and referee ratings per weapon and authority.
 * Setters clamp strings with ClampLength and dates with DateTimeUtil.ClampDate. The
 * birthdate-verified flag drops to false whenever no birth date is held, and the club setters keep
 * the two slots from holding the same club. Membership and rating helpers replace, rather than
 * duplicate, an entry for the same authority or the same weapon and authority.
 */
using ValneTix.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValneTix.Model.Core
{
    public class Person : FTEntity
    {
        public static DateTime? kBirthDateUnknown = default(DateTime?);

        public virtual string FirstName
        {
            get { return m_firstName; }
            set
            {
                // First and last names are required: null throws ArgumentNullException, and a
                // value that is empty after clamping to 250 characters throws ArgumentException.
                if (value == null) throw new ArgumentNullException("value");
                string clamp = value.ClampLength(250);
                if (clamp.Length == 0) throw new ArgumentException("value");
                m_firstName = clamp;
            }
        }

        public virtual string LastName
        {
            get { return m_lastName; }
            set
            {
                if (value == null) throw new ArgumentNullException("value");
                string clamp = value.ClampLength(250);
                if (clamp.Length == 0) throw new ArgumentException("value");
                m_lastName = clamp;
            }
        }

        public virtual string MiddleName
        {
            get { return m_middleName; }
            set
            {
                m_middleName = value.ClampLength(250);
            }
        }

        public virtual string Suffix
        {
            get { return m_suffix; }
            set
            {
                m_suffix = value.ClampLength(250);
            }
        }

        public virtual string NickName
        {
            get { return m_nickName; }
            set
            {
                m_nickName = value.ClampLength(250);
            }
        }

        public virtual bool IsMale
        {
            get { return m_bIsMale; }
            set { m_bIsMale = value; }
        }

        public virtual bool IsLeftHanded
        {
            get { return m_bIsLeftHanded; }
            set { m_bIsLeftHanded = value; }
        }

        /// <summary>
        ///  Birth date can either be a partial birthdate (only a year) or a full birthdate
        ///  (year, month, day).  A "birthdate year" holds the year value.
        /// </summary>
        public virtual DateTime? BirthDate
        {
            get { return m_birthDate; }
            set
            {
                // Clearing the date also clears BirthdateVerified, so a verified flag is never
                // kept without a date.
                m_birthDate = DateTimeUtil.ClampDate(value);
                if (!m_birthDate.HasValue) m_bBirthdateVerified = false;
            }
        }

        public virtual int BirthYear
        {
            get
            {
                if (!m_birthDate.HasValue) return 0;
                return m_birthDate.Value.Year;
            }
            set
            {
                // Years outside DateTimeUtil's MinDate to MaxDate range become 0, which clears the
                // birth date. A year alone gives 1 January of that year. With a full date already
                // stored, month and day are kept, so setting a non-leap year on a leap-day date
                // makes the DateTime constructor throw and the catch clears the date.
                int val = value;
                if (val < DateTimeUtil.MinDate.Year || val > DateTimeUtil.MaxDate.Year) val = 0;
                if (val == 0) m_birthDate = default(DateTime?);
                else
                {
                    try
                    {
                        if (!m_birthDate.HasValue)
                            m_birthDate = new DateTime(val, 1, 1);
                        else
                            m_birthDate = new DateTime(val, m_birthDate.Value.Month, m_birthDate.Value.Day);
                        m_birthDate = DateTimeUtil.ClampDate(m_birthDate);
                    }
                    catch
                    {
                        m_birthDate = default(DateTime?);
                    }
                }
                if (!m_birthDate.HasValue) m_bBirthdateVerified = false;
            }
        }

        public virtual bool BirthdateVerified
        {
            get { return m_bBirthdateVerified; }
            set
            {
                m_bBirthdateVerified = value;
                // The flag can be true only while a birth date is held; setting true without one
                // leaves it false.
                if (!m_birthDate.HasValue) m_bBirthdateVerified = false;
            }
        }

        /// <summary>
        /// Birthdate can either be a birth year only (which is used for veterans categories), or a
        /// full date which gives more exact age information.  Ages given just as year can be calculated
        /// with GetAge(asOfEndOfYear).  If we don't know either birthdate or birth year, returns null.
        /// </summary>
        public virtual int? GetAge(int asOfEndOfYear)
        {
            // Only the year is used, giving the age reached by the end of asOfEndOfYear: birth
            // year Y-40 with asOfEndOfYear Y gives 40. An unknown birth date returns null.
            int iBirthYear = BirthYear;
            if (iBirthYear == 0) return null;
            return asOfEndOfYear - iBirthYear;
        }

        public virtual string GetVetAgeCategoryInEvent(FencingEvent ev)
        {
            // Only veteran events with a known birth year get a category.
            if (ev.AgeLimit == null || !ev.AgeLimit.IsVeteran) return null;
            if (BirthYear == 0) return null;

            int eventYear = ev.DateAndTime.Year;
            // Late-year events count toward the next year, with the cutoff depending on the
            // authority abbreviation: after October for "FIE", after August for "FCA" and after
            // July otherwise. SeasonYearOffset is then added.
            if (ev.Authority.Abbreviation == "FIE") 
            {
                if (ev.DateAndTime.Month > 10) eventYear++;
            }
            else if (ev.Authority.Abbreviation == "FCA")
            {
                if (ev.DateAndTime.Month > 8) eventYear++;
            }
            else
            {
                if (ev.DateAndTime.Month > 7) eventYear++;
            }

            int offset = eventYear + ev.SeasonYearOffset;
            // Example: an "FIE" event in month 11 of year Y with offset 0 uses Y+1, so someone
            // born in Y-59 is 60 and gets V60. Bands are checked from oldest down; V35 exists only
            // under "FCA", and anyone younger gets null.
            int iAge = offset - BirthYear;
            if (iAge >= 70) return "V70";
            if (iAge >= 60) return "V60";
            if (iAge >= 50) return "V50";
            if (iAge >= 40) return "V40";
            if (ev.Authority.Abbreviation == "FCA" && iAge >= 35) return "V35";
            return null;
        }

        /// <summary>
        /// Up to two of a person's clubs.  If only one is known, Club1 should be set and Club2 should be null.
        /// </summary>
        public virtual FencingClub Club1
        {
            get { return m_club1; }
            // Assigning the club already held in Club2 is silently ignored and leaves Club1
            // unchanged; null is always accepted.
            set { if (value == null || value != m_club2) m_club1 = value; }
        }

        public virtual FencingClub Club2
        {
            get { return m_club2; }
            set { if (value == null || value != m_club1) m_club2 = value; }
        }

        public virtual void SetClubs(FencingClub fc1, FencingClub fc2)
        {
            // Sets both slots at once; passing the same club twice keeps it only as Club1, with
            // Club2 null.
            if (fc1 == fc2) fc2 = null;
            m_club1 = fc1;
            m_club2 = fc2;
        }

        public virtual Division Division
        {
            get { return m_division; }
            set { m_division = value; }
        }

        public virtual Country Country
        {
            get { return m_country; }
            set { m_country = value; }
        }

        public virtual string TrueCountry
        {
            get { return m_trueCountry; }
            set
            {
                m_trueCountry = value.ClampLength(16);
            }
        }

        public virtual int FredID
        {
            get { return m_fredID; }
            set { m_fredID = value; }
        }

        public virtual long FIEID
        {
            get { return m_fieID; }
            set { m_fieID = value; }
        }

        public virtual string ODFID
        {
            get { return m_odfID; }
            set { m_odfID = value; }
        }

        public virtual int Region
        {
            get { return m_region; }
            set { m_region = value; }
        }

        public virtual DateTime? RefExpires
        {
            get { return m_refExpires; }
            set { m_refExpires = DateTimeUtil.ClampDate(value); }
        }

        public virtual string Photo
        {
            get { return m_photo; }
            set
            {
                m_photo = value.ClampLength(500);
            }
        }

        public virtual long? DuplicateOfID
        {
            get { return m_duplicateID; }
            set { m_duplicateID = value; }
        }

        /// <summary>
        /// Classification in a wheelchair event.
        /// </summary>
        public virtual WheelchairCategory IWASClassification
        {
            get { return m_iwasClass; }
            set { m_iwasClass = value; }
        }

        /// <summary>
        /// This person's memberships.
        /// </summary>
        public virtual IEnumerable<Membership> Memberships
        {
            get { return m_memberships; }
        }

        public virtual Membership GetMembership(string authAbbr)
        {
            // SingleOrDefault throws if more than one membership matches; AddMembership and
            // AddOrUpdateMembership keep at most one per authority. This overload matches by
            // abbreviation text.
            return m_memberships.SingleOrDefault(m => m.Authority.Abbreviation == authAbbr);
        }

        public virtual Membership GetMembership(Authority auth)
        {
            if (auth == null) return null;
            return m_memberships.SingleOrDefault(m => m.Authority == auth);
        }

        public virtual void AddMembership(Membership newMem)
        {
            if (newMem == null) return;
            // Any existing membership for the same authority is removed first, so the new one
            // replaces it.
            Membership oldMem = m_memberships.SingleOrDefault(m => m.Authority == newMem.Authority);
            if (oldMem != null) m_memberships.Remove(oldMem);
            m_memberships.Add(newMem);
        }

        public virtual Membership AddOrUpdateMembership(Authority auth, string memNum, DateTime? expDate, bool bCanFenceLocal, bool bCanFenceRegional)
        {
            // An existing membership for auth is updated in place, and its member number is always
            // overwritten. The fencing permissions change when no expDate is given, when none is
            // stored, or when expDate is not earlier than the stored date. The expiration itself
            // is replaced whenever expDate is given, even if it is earlier.
            Membership mem = m_memberships.SingleOrDefault(m => m.Authority == auth);
            if (mem != null)
            {
                mem.MemberNum = memNum;
                if (expDate != null)
                {
                    if (mem.ExpirationDate == null || (expDate.Value >= mem.ExpirationDate))
                    {
                        mem.CanFenceLocal = bCanFenceLocal;
                        mem.CanFenceRegional = bCanFenceRegional;
                    }
                    mem.ExpirationDate = expDate;
                }
                else
                {
                    mem.CanFenceLocal = bCanFenceLocal;
                    mem.CanFenceRegional = bCanFenceRegional;
                }
            }
            else
            {
                mem = new Membership(auth);
                mem.MemberNum = memNum;
                mem.ExpirationDate = expDate;
                mem.CanFenceLocal = bCanFenceLocal;
                mem.CanFenceRegional = bCanFenceRegional;
                m_memberships.Add(mem);
            }
            return mem;
        }

        public virtual void RemoveMembership(Authority auth)
        {
            if (auth == null) return;
            Membership mem = m_memberships.SingleOrDefault(m => m.Authority == auth);
            if (mem == null) return;
            m_memberships.Remove(mem);
        }

        /// <summary>
        /// A person can rate on different weapons in different authorities.
        /// </summary>
        public virtual List<WeaponRating> GetAllWeaponRatings()
        {
            // Returns a new list, so callers can add to or remove from it without changing the
            // person's ratings.
            List<WeaponRating> list = new List<WeaponRating>();
            list.AddRange(m_weaponRatings);
            return list;
        }

        public virtual WeaponRating GetWeaponRating(Weapon w, Authority auth)
        {
            foreach (WeaponRating wr in m_weaponRatings)
            {
                if (wr.Weapon == w && wr.Authority == auth) return wr;
            }
            return null;
        }

        public virtual void SetWeaponRating(WeaponRating newRating)
        {
            WeaponRating wr = GetWeaponRating(newRating.Weapon, newRating.Authority);
            // Both sides are compared as Rating, so Rating's == decides. A new rating equal to the
            // stored one leaves the set untouched; otherwise the stored rating for that weapon and
            // authority is replaced.
            if ((Rating)wr == (Rating)newRating) return;
            if ((Rating)wr != null) m_weaponRatings.Remove(wr);
            m_weaponRatings.Add(newRating);
        }

        public virtual void ClearWeaponRating(Weapon w, Authority auth)
        {
            WeaponRating wr = GetWeaponRating(w, auth);
            if ((Rating)wr != null) m_weaponRatings.Remove(wr);
        }

        /// <summary>
        /// A person can ref on different weapons in different authorities.
        /// </summary>
        public virtual List<RefRating> GetAllRefRatings()
        {
            List<RefRating> list = new List<RefRating>();
            list.AddRange(m_refRatings);
            return list;
        }

        public virtual RefRating GetRefRating(Weapon w, Authority auth)
        {
            foreach (RefRating rr in m_refRatings)
            {
                if (rr.Weapon == w && rr.Authority == auth) return rr;
            }
            return null;
        }

        public virtual RefRating GetRefRating(Weapon w, string authAbbr)
        {
            foreach (RefRating rr in m_refRatings)
            {
                // This overload matches the authority by abbreviation text rather than by
                // Authority instance.
                if (rr.Weapon == w && rr.Authority.Abbreviation == authAbbr) return rr;
            }
            return null;
        }

        public virtual void SetRefRating(RefRating newRating)
        {
            RefRating rr = GetRefRating(newRating.Weapon, newRating.Authority);
            if ((Rating)rr == (Rating)newRating) return;
            if ((Rating)rr != null) m_refRatings.Remove(rr);
            m_refRatings.Add(newRating);
        }

        public virtual void ClearRefRating(Weapon w, Authority auth)
        {
            RefRating rr = GetRefRating(w, auth);
            if ((Rating)rr != null) m_refRatings.Remove(rr);
        }

        public override string ToString()
        {
            // Only the last name is shown.
            return m_lastName;
        }

        private string m_lastName = string.Empty;
        private string m_firstName = string.Empty;
        private string m_middleName = string.Empty;
        private string m_suffix = string.Empty;
        private string m_nickName = string.Empty;
        /// <summary>
        /// A new person defaults to male, with no birth date and the birth date unverified.
        /// </summary>
        private bool m_bIsMale = true;
        private DateTime? m_birthDate = kBirthDateUnknown;
        private bool m_bIsLeftHanded = false;
        private bool m_bBirthdateVerified = false;
        private string m_photo;
        private string m_trueCountry;
        private DateTime? m_refExpires;
        private ISet<Membership> m_memberships = new HashSet<Membership>();
        private ISet<WeaponRating> m_weaponRatings = new HashSet<WeaponRating>();
        private ISet<RefRating> m_refRatings = new HashSet<RefRating>();
        private WheelchairCategory m_iwasClass;
        private int m_fredID;
        private long m_fieID;
        private string m_odfID;
        private long? m_duplicateID;
        private FencingClub m_club1;
        private FencingClub m_club2;
        private Division m_division;
        private Country m_country;
        private int m_region;
    }
}
