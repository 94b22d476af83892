/*
 * Stores a person's member number, expiration date and local and regional eligibility for one
 * authority. IsCurrent combines expiry with those eligibility flags. Equality compares all five
 * fields, while the hash uses only the readonly authority, so the hash stays the same as the other
 * fields change.
 */
using System;
using ValneTix.Common;
using JetBrains.Annotations;

namespace ValneTix.Model.Core
{
    /// <summary>
    /// One person that might have a membership with an authority.
    /// </summary>
    [UsedImplicitly]
    public class Membership : IEquatable<Membership>
    {
        #region Construction

        [UsedImplicitly]
        protected Membership()
        {
        }

        public Membership(Authority auth)
        {
            m_authority = auth;
        }

        #endregion

        #region Properties

        public virtual Authority Authority => m_authority;

        /// <summary>
        /// The value passes through ClampLength(250) and is upper-cased, so "ab12" is stored as
        /// "AB12"; a result of "0" is stored as empty.
        /// </summary>
        public virtual string MemberNum { get { return m_memberNum; } set { m_memberNum = value.ClampLength(250).ToUpper(); if ( m_memberNum == "0" ) m_memberNum = string.Empty; } }

        public virtual DateTime? ExpirationDate { get { return m_expirationDate; } set { m_expirationDate = DateTimeUtil.ClampDate(value); } }

        public virtual bool CanFenceLocal
        {
            get { return m_bCanFenceLocal; }
            set { m_bCanFenceLocal = value; }
        }

        public virtual bool CanFenceRegional
        {
            get { return m_bCanFenceRegional; }
            set { m_bCanFenceRegional = value; }
        }

        public override string ToString()
        {
            return string.Format("{0} #{1}", m_authority.Abbreviation, m_memberNum);
        }

        /// <summary>
        /// Returns true if the membership has not expired at this time.
        /// </summary>
        public virtual bool IsCurrent(DateTime nowDate, FencingEvent ev)
        {
            if ( !m_expirationDate.HasValue )
            {
                return false;
            }
            if (ev != null && ev.Authority.Abbreviation == "USFA")
            {
                if (ev.IsRegionalEvent && m_bCanFenceRegional == false)
                    return false;
                if (ev.IsRegionalEvent == false && m_bCanFenceLocal == false)
                    return false;
            }
            return m_expirationDate.Value.Date >= nowDate.Date;
        }

        /// <summary>
        /// Requires the exact same runtime type, so a subclass instance never equals a base
        /// instance. The authority is compared with its type's != operator.
        /// </summary>
        public override bool Equals(Object obj)
        {
            // Check for null values and compare run-time types.
            if ( obj == null )
                return false;

            if ( this.GetType() != obj.GetType() )
                return false;

            Membership m = obj as Membership;
            if ( (object)m == null )
                return false;

            if ( m_authority != m.m_authority )
                return false;
            if ( m_memberNum != m.m_memberNum )
                return false;
            if ( m_expirationDate != m.m_expirationDate )
                return false;
            if ( m_bCanFenceLocal != m.m_bCanFenceLocal)
                return false;
            if (m_bCanFenceRegional != m.m_bCanFenceRegional)
                return false;

            return true;
        }

        /// <summary>
        /// Built only from the authority, so two memberships that Equals treats as equal always get
        /// the same hash.
        /// </summary>
        public override int GetHashCode()
        {
            return unchecked ( 37 * 397 ) + m_authority.GetHashCode();
        }

        public virtual bool Equals(Membership other)
        {
            return Equals((object)other);
        }

        /// <summary>
        /// Reference-equal or both-null operands count as equal; after that, type and field checks
        /// are left to Equals.
        /// </summary>
        public static bool operator ==( Membership lhs, Membership rhs )
        {
            // If both are null, or both are same instance, return true.
            if ( (object)lhs == (object)rhs )
                return true;

            // Check for null on either side.
            if ( (object)lhs == null || (object)rhs == null )
                return false;

            // Check for same type.
            if ( lhs.GetType() != rhs.GetType() )
                return false;

            return lhs.Equals(rhs);
        }

        public static bool operator !=( Membership lhs, Membership rhs )
        {
            return !( lhs == rhs );
        }

        #endregion

        #region Fields

        private readonly Authority m_authority;

        private string m_memberNum = string.Empty;

        private DateTime? m_expirationDate;

        /// <summary>
        /// Both eligibility flags default to true, so IsCurrent's authority check only rejects once
        /// a flag is set false.
        /// </summary>
        private bool m_bCanFenceLocal = true;

        private bool m_bCanFenceRegional = true;

        #endregion
    }
}
