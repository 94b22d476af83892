/*
 * Club entity with a checked name and abbreviation, plus location, country, division, member
 * number, FredID and a DuplicateOfID link. Setters normalise values as they store them. The
 * abbreviation and member number are upper-cased, a member number of "0" becomes empty, and a
 * division whose AuthDivAbbr is "USFA|National" is stored as null. DiffersFrom compares the stored
 * fields to detect edits.
 */
using ValneTix.Common;

namespace ValneTix.Model.Core
{
    public class FencingClub : FTEntity, IAffiliation
    {
        public virtual string Name
        {
            get { return m_name; }
            set
            {
                if (value == null)
                    throw new System.ArgumentNullException("value");

                // The name goes through ClampLength(250) and must come out non-empty. Null throws
                // ArgumentNullException and an empty result throws ArgumentException.
                var s = value.ClampLength(250);
                if (s.Length == 0)
                    throw new System.ArgumentException("value");

                m_name = s;
            }
        }

        /// <summary>
        /// ShortName returns the same value as Abbreviation.
        /// </summary>
        public virtual string ShortName { get { return m_abbr; } }

        public virtual string Abbreviation
        {
            get { return m_abbr; }
            set
            {
                if (value == null)
                    throw new System.ArgumentNullException("value");

                var s = value.ClampLength(250);
                if (s.Length == 0)
                    throw new System.ArgumentException("value");

                // Stored upper-cased, so "abc" becomes "ABC".
                m_abbr = s.ToUpper();
            }
        }

        public virtual string Location
        {
            get { return m_location; }
            set { m_location = value.ClampLength(250); }
        }

        public virtual Country Country
        {
            get { return m_country; }
            set { m_country = value; }
        }

        public virtual Division Division
        {
            get { return m_division; }
            set
            {
                // Choosing the division whose AuthDivAbbr is "USFA|National" clears the division
                // instead of storing it.
                if (value != null && value.AuthDivAbbr == "USFA|National")
                    m_division = null;
                else
                    m_division = value;
            }
        }

        public virtual int FredID
        {
            get { return m_fredID; }
            set { m_fredID = value; }
        }

        // Membership numbers are always in all upper case.
        public virtual string MemberNum
        {
            get { return m_memberNum; }
            set
            {
                // Upper-cased, and "0" is stored as empty, so such a value never reaches the
                // duplicate check in EditClubHelper.
                m_memberNum = value.ClampLength(250).ToUpper();
                if (m_memberNum == "0")
                    m_memberNum = string.Empty;
            }
        }

        public virtual long? DuplicateOfID { get { return m_duplicateID; } set { m_duplicateID = value; } }

        /// <summary>
        /// Compares name, abbreviation, location, member number, division and country. FredID and
        /// DuplicateOfID are not compared.
        /// </summary>
        public virtual bool DiffersFrom(FencingClub other)
        {
            if (m_name != other.m_name)
                return true;
            if (m_abbr != other.m_abbr)
                return true;
            if (m_location != other.m_location)
                return true;
            if (m_memberNum != other.m_memberNum)
                return true;
            if (m_division != other.m_division)
                return true;

            return m_country != other.m_country;
        }

        public override string ToString()
        {
            return m_name;
        }

        private string m_name = string.Empty;
        private string m_abbr = string.Empty;
        private string m_location = string.Empty;
        private string m_memberNum = string.Empty;
        private int m_fredID;
        private Country m_country;
        private Division m_division;
        private long? m_duplicateID;
    }
}
