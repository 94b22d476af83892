/*
 * Defines an age category for fencing events and converts it into birthdate bounds for a given
 * event date. Each category belongs to an authority, and a null authority stands for the FIE. Two
 * year offsets are subtracted from the season's year to get the earliest and latest allowed birth
 * years. The event's month, compared with the season start month, decides whether that year moves
 * forward by one. Update changes the stored rules and logs each change. DeDupeAndSortList merges
 * authority-specific categories with FIE ones into one ordered list.
 */
using System;
using System.Linq;
using log4net;
using System.Collections.Generic;

namespace ValneTix.Model.Core
{
    //==============================================================================================
    //	AgeLimit
    //==============================================================================================
    public class AgeLimit : FTEntity
    {
        #region Constructors
        //--------------------------------------------------------------------------------------
        [JetBrains.Annotations.UsedImplicitly]
        protected AgeLimit()
        {
        }

        //--------------------------------------------------------------------------------------
        public AgeLimit(Authority auth, string name, string shortName, string abbr, int minYearAdj,
            int maxYearAdj, int endMo, int endDay, int seasonStartMo, ScoreSheetType ssType)
        {
            // An FIE authority is stored as null, so all FIE categories share one form. Update and
            // DeDupeAndSortList both treat a null authority as meaning FIE.
            if (auth != null && auth.Abbreviation == "FIE")
                auth = null;

            m_auth = auth;
            m_name = name;
            m_shortName = shortName;
            m_abbr = abbr;
            m_minYearAdj = minYearAdj;
            m_maxYearAdj = maxYearAdj;
            m_endMonth = endMo;
            m_endDay = endDay;
            m_seasonStartMonth = seasonStartMo;
            m_ssType = ssType;
        }
        #endregion

        #region Methods
        //--------------------------------------------------------------------------------------
        public virtual bool Update(string name, string shortName, int minYearAdj, int maxYearAdj, int endMo,
            int endDay, int seasonStartMo, ScoreSheetType ssType)
        {
            bool bResult = false;
            // Used only for the log text, so a null authority is reported as "FIE".
            string agency = (m_auth == null) ? "FIE" : m_auth.Abbreviation;

            // Each field is compared and logged on its own, so the result is true if at least one
            // field changed. Fields whose values match are left alone and not logged.
            if (m_name != name)
            {
                s_log.InfoFormat("Authority {0} AgeLimit {1} changed name to {2}",
                    agency, m_name, name);
                m_name = name;
                bResult = true;
            }

            if (m_shortName != shortName)
            {
                // m_name has already been updated above, so if the name also changed, this and
                // every later message shows the new name.
                s_log.InfoFormat("Authority {0} AgeLimit {1} changed shortName to {2}",
                    agency, m_name, shortName);
                m_shortName = shortName;
                bResult = true;
            }

            if (m_minYearAdj != minYearAdj)
            {
                s_log.InfoFormat("Authority {0} AgeLimit {1} changed minYearAdj to {2}",
                    agency, m_name, minYearAdj);
                m_minYearAdj = minYearAdj;
                bResult = true;
            }

            if (m_maxYearAdj != maxYearAdj)
            {
                s_log.InfoFormat("Authority {0} AgeLimit {1} changed maxYearAdj to {2}",
                    agency, m_name, maxYearAdj);
                m_maxYearAdj = maxYearAdj;
                bResult = true;
            }

            if (m_endMonth != endMo)
            {
                s_log.InfoFormat("Authority {0} AgeLimit {1} changed endMonth to {2}",
                    agency, m_name, endMo);
                m_endMonth = endMo;
                bResult = true;
            }

            if (m_endDay != endDay)
            {
                s_log.InfoFormat("Authority {0} AgeLimit {1} changed endDay to {2}",
                    agency, m_name, endDay);
                m_endDay = endDay;
                bResult = true;
            }

            if (m_seasonStartMonth != seasonStartMo)
            {
                s_log.InfoFormat("Authority {0} AgeLimit {1} changed seasonStartMonth to {2}",
                    agency, m_name, seasonStartMo);
                m_seasonStartMonth = seasonStartMo;
                bResult = true;
            }

            if (m_ssType != ssType)
            {
                s_log.InfoFormat("Authority {0} AgeLimit {1} changed scoreSheetType to {2}",
                    agency, m_name, ssType);
                m_ssType = ssType;
                bResult = true;
            }

            // False means every argument matched the stored values, and nothing was written or
            // logged.
            return bResult;
        }

        //--------------------------------------------------------------------------------------
        public virtual System.DateTime GetMinBirthdate(System.DateTime eventDate, int seasonYearOffset)
        {
            // A zero offset means there is no lower birthdate bound, so the earliest possible
            // DateTime is returned.
            if (m_minYearAdj == 0)
                return System.DateTime.MinValue;

            int seasonStartYr = eventDate.Year + seasonYearOffset;
            int startYr;

            // Events before the season start month count toward the earlier season year. Events in
            // or after that month push the birth year forward by one. For example, with season
            // start month 8 and minYearAdj 20, a March event in year Y gives Y - 20, and an
            // October event gives Y - 19.
            if (eventDate.Month < m_seasonStartMonth)
                startYr = seasonStartYr - m_minYearAdj;
            else
                startYr = (seasonStartYr - m_minYearAdj) + 1;

            // The bound is the day after the configured end month and day. It is computed in the
            // season year so month and year-end rollovers are handled. An end of 12/31 becomes
            // 1/1, so the result for the March example above is 1 January of Y - 20.
            System.DateTime endDate = new System.DateTime(seasonStartYr, m_endMonth, m_endDay) +
                new System.TimeSpan(1, 0, 0, 0);

            // Only the month and day of the shifted end date are kept. They are put into the
            // computed start year.
            return new System.DateTime(startYr, endDate.Month, endDate.Day);
        }

        //--------------------------------------------------------------------------------------
        public virtual System.DateTime GetMaxBirthdate(System.DateTime eventDate, int seasonYearOffset)
        {
            // With no upper offset, the bound falls back to the end month and day in the current
            // clock year, not the event's year. This check reads the virtual MaxYearAdj property,
            // while GetMinBirthdate reads the field directly.
            if (MaxYearAdj == 0)
                return new System.DateTime(System.DateTime.Now.Year, m_endMonth, m_endDay);

            int seasonStartYr = eventDate.Year + seasonYearOffset;
            int startYr;

            // Uses the same season-month rule as GetMinBirthdate to choose between the season year
            // and the next year.
            if (eventDate.Month < m_seasonStartMonth)
                startYr = seasonStartYr - MaxYearAdj;
            else
                startYr = (seasonStartYr - MaxYearAdj) + 1;

            // Unlike the minimum bound, this uses the configured end month and day unchanged,
            // without adding a day.
            return new System.DateTime(startYr, m_endMonth, m_endDay);
        }
        #endregion

        #region Overrides
        //--------------------------------------------------------------------------------------
        public override string ToString()
        {
            // The abbreviation doubles as the display text.
            return m_abbr;
        }

        //--------------------------------------------------------------------------------------
        public static IEnumerable<AgeLimit> DeDupeAndSortList(IEnumerable<AgeLimit> ages)
        {
            // give priority to the our-authority versions of each age
            List<AgeLimit> deduped = new List<AgeLimit>();
            // Every category with a non-null authority is kept, even if two of them share an
            // abbreviation.
            deduped.AddRange(ages.Where(a => a.Authority != null));

            // now fold in the FIE-version of any age that we don't already have - based on its abbreviation 
            foreach (AgeLimit al in ages.Where(a => a.Authority == null))
            {
                // Checking against the growing list means an FIE category is dropped if an
                // authority category or an earlier FIE category already has its abbreviation.
                AgeLimit match = deduped.FirstOrDefault(a => a.Abbreviation == al.Abbreviation);
                if (match == null)
                    deduped.Add(al);
            }

            // Sorted by the upper year offset first, then the lower one. LINQ ordering is stable,
            // so ties keep the authority-first order built above. The sorted result is
            // materialized into a list.
            return (from age in deduped orderby age.MaxYearAdj, age.MinYearAdj select age).ToList();
        }
        #endregion

        #region Properties
        //--------------------------------------------------------------------------------------
        public virtual Authority Authority
        {
            get { return m_auth; }
        }

        //--------------------------------------------------------------------------------------
        public virtual string Name
        {
            get { return m_name; }
        }

        //--------------------------------------------------------------------------------------
        public virtual string ShortName
        {
            get { return m_shortName; }
        }

        //--------------------------------------------------------------------------------------
        public virtual string Abbreviation
        {
            get { return m_abbr; }
        }

        //--------------------------------------------------------------------------------------
        public virtual ScoreSheetType ScoreSheet
        {
            get { return m_ssType; }
        }

        //--------------------------------------------------------------------------------------
        public virtual int MinYearAdj
        {
            get { return m_minYearAdj; }
        }
        
        //--------------------------------------------------------------------------------------
        public virtual int MaxYearAdj
        {
            get { return m_maxYearAdj; }
        }
        
        //--------------------------------------------------------------------------------------
        public virtual int EndMonth
        {
            get { return m_endMonth; }
        }
        
        //--------------------------------------------------------------------------------------
        public virtual int EndDay
        {
            get { return m_endDay; }
        }

        //--------------------------------------------------------------------------------------
        public virtual int SeasonStartMonth
        {
            get { return m_seasonStartMonth; }
        }

        //--------------------------------------------------------------------------------------
        public virtual bool IsVeteran
        {
            get
            {
                // A category counts as veteran if its abbreviation starts with V in either case,
                // or exactly matches one of three other codes. The abbreviation must not be null
                // here.
                if (m_abbr.StartsWith("V", StringComparison.OrdinalIgnoreCase))
                    return true;

                // MoFuGe, 75+
                if (m_abbr == "GRVET" || m_abbr == "GVET" || m_abbr == "PVET")
                    return true;

                return false;
            }
        }
        #endregion

        #region Member data
        /// <summary>
        /// One logger is shared by all instances and is used only by Update.
        /// </summary>
        private static readonly ILog s_log = LogManager.GetLogger(typeof(AgeLimit));
        
        private string m_name;
        private string m_shortName;
        private string m_abbr;
        /// <summary>
        /// Used as the number of years subtracted from the season year to get the earliest birth
        /// year. Zero means there is no lower bound.
        /// </summary>
        private int m_minYearAdj;   // min age = m_minYearAdj + seasonStartYr
        /// <summary>
        /// Used as the number of years subtracted from the season year to get the latest birth
        /// year. Zero makes GetMaxBirthdate use the current year.
        /// </summary>
        private int m_maxYearAdj;   // max age = m_maxYearAdj + seasonStartYr
        private int m_endMonth;
        private int m_endDay;
        private int m_seasonStartMonth;
        /// <summary>
        /// Null means the category is the FIE version, as set in the constructor.
        /// </summary>
        private Authority m_auth = null;
        private ScoreSheetType m_ssType;
        #endregion
    }
}
