/*
 * Holds a governing authority: its name, its upper-cased abbreviation, an optional country, and
 * the settings that AuthDataFactory turns into cached AuthorityData. The constructors check and
 * normalise the name and the abbreviation. Update replaces the editable settings, logs each one
 * that changes and reports whether anything changed. Abbreviation and country have no setter and
 * can only be given at construction. Fields start from initialiser defaults, so a season end of
 * month 7, day 31 holds until a constructor or Update sets other values.
 */
using ValneTix.Common;
using JetBrains.Annotations;
using log4net;
using System;

namespace ValneTix.Model.Core
{
    public class Authority : FTEntity
    {
        /// <summary>
        /// Leaves every field at its initialiser value.
        /// </summary>
        [UsedImplicitly] public Authority() { }

        /// <summary>
        /// Chains to the three-argument constructor first, so name and abbreviation are checked
        /// before the settings are copied. The settings themselves are stored without any checks.
        /// </summary>
        public Authority(string name, string abbr, Country country, string ageAbbr, bool bScratch,
                         string wr, string rr, int seasonMonth, int seasonDay, bool bFIERules, bool bFred)
            : this(name, abbr, country)
        {
            m_defAgeAbbr = ageAbbr;
            m_bDefaultScratch = bScratch;
            m_weapRatings = wr;
            m_refRatings = rr;
            m_seasonEndMonth = seasonMonth;
            m_seasonEndDay = seasonDay;
            m_bUseFIERules = bFIERules;
            m_bShowFred = bFred;
        }

        public Authority(string name, string abbr, Country country)
        {
            if (name == null)
                throw new ArgumentNullException("name");
            // The name is trimmed before the empty check, so "   " is rejected and " Foo " is
            // stored as "Foo".
            name = name.Trim();
            if (name.Length == 0)
                throw new ArgumentException("name");

            if (abbr == null)
                throw new ArgumentNullException("abbr");
            // Trimmed and upper-cased, so " abc " becomes "ABC", which is the form AuthDataFactory
            // uses as its map key.
            abbr = abbr.Trim().ToUpper();
            if (abbr.Length == 0)
                throw new ArgumentException("abbr");

            m_name = name;
            m_abbr = abbr;
            m_country = country;
        }

        public virtual bool Update(string name, string ageAbbr, bool bScratch, string wr, string rr, int seasonMonth,
                                   int seasonDay, bool bFIERules, bool bFred)
        {
            // Becomes true if any single field differs. The log messages use m_name, so after a
            // name change the later messages in this call show the new name.
            bool bChanged = false;

            if (name == null)
                throw new ArgumentNullException("name");
            name = name.Trim();
            if (name.Length == 0)
                throw new ArgumentException("name");
            if (m_name != name)
            {
                s_log.InfoFormat("Authority {0} changed name to {1}", m_name, name);
                m_name = name;
                bChanged = true;
            }

            // The remaining fields are compared by plain equality and stored without checks. A
            // null ageAbbr differs from the empty-string default and counts as a change.
            if (m_defAgeAbbr != ageAbbr)
            {
                s_log.InfoFormat("Authority {0} changed defAgeAbbr to {1}", m_name, ageAbbr);
                m_defAgeAbbr = ageAbbr;
                bChanged = true;
            }

            if (m_bDefaultScratch != bScratch)
            {
                s_log.InfoFormat("Authority {0} changed defaultScratch to {1}", m_name, bScratch);
                m_bDefaultScratch = bScratch;
                bChanged = true;
            }

            if (m_weapRatings != wr)
            {
                s_log.InfoFormat("Authority {0} changed weaponRatings to {1}", m_name, wr);
                m_weapRatings = wr;
                bChanged = true;
            }

            if (m_refRatings != rr)
            {
                s_log.InfoFormat("Authority {0} changed refRatings to {1}", m_name, rr);
                m_refRatings = rr;
                bChanged = true;
            }

            if (m_seasonEndMonth != seasonMonth)
            {
                s_log.InfoFormat("Authority {0} changed seasonMonth to {1}", m_name, seasonMonth);
                m_seasonEndMonth = seasonMonth;
                bChanged = true;
            }

            if (m_seasonEndDay != seasonDay)
            {
                s_log.InfoFormat("Authority {0} changed seasonDay to {1}", m_name, seasonDay);
                m_seasonEndDay = seasonDay;
                bChanged = true;
            }

            if (m_bUseFIERules != bFIERules)
            {
                s_log.InfoFormat("Authority {0} changed useFIERules to {1}", m_name, bFIERules);
                m_bUseFIERules = bFIERules;
                bChanged = true;
            }

            if (m_bShowFred != bFred)
            {
                s_log.InfoFormat("Authority {0} changed showFred to {1}", m_name, bFred);
                m_bShowFred = bFred;
                bChanged = true;
            }

            // The return value is the only sign of a change; this method only updates fields and
            // logs, and stores nothing itself.
            return bChanged;
        }

        public virtual string Name { get { return m_name; } }
        public virtual string Abbreviation { get { return m_abbr; } }
        public virtual Country Country { get { return m_country; } }
        public virtual string RefRatings { get { return m_refRatings; } }
        public virtual bool DefaultScratchExcluded { get { return m_bDefaultScratch; } }
        public virtual string DefaultAgeAbbr { get { return m_defAgeAbbr; } }
        public virtual string WeapRatings { get { return m_weapRatings; } }
        public virtual int SeasonEndMonth { get { return m_seasonEndMonth; } }
        public virtual int SeasonEndDay { get { return m_seasonEndDay; } }
        public virtual bool UseFIERules { get { return m_bUseFIERules; } }
        public virtual bool ShowFred { get { return m_bShowFred; } }

        public virtual bool IsFIEOrConfederation
        {
            // True only when there is no country, FIE rules are on, and the abbreviation is not
            // the EVFC constant. An authority with a country is never counted, whatever its rules.
            get { return m_country == null && m_bUseFIERules && m_abbr != AuthDataFactory.kAuthEVFC; }
        }

        public override string ToString()
        {
            // Uses the country's abbreviation when there is a country and the authority's own
            // otherwise, giving for example "ABC - Name".
            if (m_country != null)
                return string.Format("{0} - {1}", m_country.Abbreviation, m_name);
            else
                return string.Format("{0} - {1}", m_abbr, m_name);
        }

        private static ILog s_log = LogManager.GetLogger(typeof(Authority));

        private string m_name = string.Empty;
        private string m_abbr = string.Empty;
        private Country m_country;
        private string m_defAgeAbbr = string.Empty;
        /// <summary>
        /// Scratch exclusion defaults to true when the parameterless or three-argument constructor
        /// is used.
        /// </summary>
        private bool m_bDefaultScratch = true;
        private string m_refRatings = string.Empty;
        private string m_weapRatings = string.Empty;
        /// <summary>
        /// The season end defaults to month 7, day 31. Values from the constructor or Update are
        /// stored without checking them against a calendar.
        /// </summary>
        private int m_seasonEndMonth = 7;
        private int m_seasonEndDay = 31;
        private bool m_bUseFIERules;
        private bool m_bShowFred;
    }
}
