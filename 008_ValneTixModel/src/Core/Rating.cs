/*
 * Abstract base for weapon and referee ratings: a rank (higher is better), an effective year, a
 * weapon, an issuing authority and a display string. Ordering compares rank first and then year.
 * The comparison operators treat null as lower than any rating and return false when the two sides
 * are different subclasses. Equality ignores the display string.
 */
using System;

namespace ValneTix.Model.Core
{
  public abstract class Rating : IComparable
  {
    public virtual Weapon Weapon
    {
      get { return m_weapon; }
    }
    public virtual Authority Authority
    {
      get { return m_authority; }
    }
    public virtual int Year
    {
      get { return m_year; }
    }
    public virtual int Rank
    {
      get { return m_rank; }
    }
    public virtual string StrVal
    {
      get { return m_strVal; }
    }

    public override string ToString()
    {
      return m_strVal;
    }

    /// <summary>
    /// Rank minus the years elapsed since the rating year, so rank 500 from 2020 measured against
    /// 2023 gives 497. A null rating gives 0, and year 0 skips the decrease.
    /// </summary>
    public static int ComputeNumericValue(Rating r, int relativeToYear)
    {
      if (r == null)
        return 0;

      int val = r.Rank;
      if (r.Year != 0)
        val -= (relativeToYear - r.Year);

      return val;
    }

    /// <summary>
    /// Two ratings are equal only with the same runtime type, rank, year, weapon and authority;
    /// StrVal plays no part.
    /// </summary>
    public override bool Equals(object obj)
    {
      if (obj == null)
        return false;

      if (this.GetType() != obj.GetType())
        return false;

      Rating r = obj as Rating;
      if ((object)r == null)
        return false;

      if (m_rank != r.m_rank)
        return false;
      if (m_year != r.m_year)
        return false;
      if (m_weapon != r.m_weapon)
        return false;
      if (m_authority != r.m_authority)
        return false;

      return true;
    }

    public override int GetHashCode()
    {
      int hashCode = 37;
      hashCode *= 397;
      hashCode += m_weapon.GetHashCode();

      hashCode *= 397;
      hashCode += m_year.GetHashCode();

      hashCode *= 397;
      hashCode += m_rank.GetHashCode();

      // A null authority adds nothing to the hash, so ratings without an authority still hash.
      if (m_authority != null)
      {
        hashCode *= 397;
        hashCode += m_authority.GetHashCode();
      }

      return hashCode;
    }

    /// <summary>
    /// Unlike the operators, this casts without a type check, so ratings of two different
    /// subclasses are still compared by rank and year.
    /// </summary>
    public virtual int CompareTo(object obj)
    {
      return CompareRankAndYear(this, (Rating)obj);
    }

    public static bool operator ==(Rating lhs, Rating rhs)
    {
      if (ReferenceEquals(lhs, rhs))
        return true;

      if (ReferenceEquals(lhs, null) || ReferenceEquals(rhs, null))
        return false;

      if (lhs.GetType() != rhs.GetType())
        return false;

      return lhs.Equals(rhs);
    }

    public static bool operator !=(Rating lhs, Rating rhs)
    {
      return !(lhs == rhs);
    }

    /// <summary>
    /// Null is below any rating, but two nulls are not less than each other; mismatched types give
    /// false.
    /// </summary>
    public static bool operator <(Rating lhs, Rating rhs)
    {
      if (ReferenceEquals(lhs, null))
      {
        if (ReferenceEquals(rhs, null))
          return false;

        return true;
      }

      if (ReferenceEquals(rhs, null))
        return false;

      if (lhs.GetType() != rhs.GetType())
        return false;

      return CompareRankAndYear(lhs, rhs) < 0;
    }

    public static bool operator >(Rating lhs, Rating rhs)
    {
      if (ReferenceEquals(rhs, null))
      {
        if (ReferenceEquals(lhs, null))
          return false;

        return true;
      }

      if (ReferenceEquals(lhs, null))
        return false;

      if (lhs.GetType() != rhs.GetType())
        return false;

      return CompareRankAndYear(lhs, rhs) > 0;
    }

    /// <summary>
    /// Two nulls give true here. The equality test goes through ==, so two ratings with the same
    /// rank and year but a different weapon or authority are neither &lt; nor &lt;=.
    /// </summary>
    public static bool operator <=(Rating lhs, Rating rhs)
    {
      if (ReferenceEquals(lhs, null))
        return true;
      if (ReferenceEquals(rhs, null))
        return false;

      if (lhs.GetType() != rhs.GetType())
        return false;

      return (CompareRankAndYear(lhs, rhs) < 0 || lhs == rhs);
    }

    public static bool operator >=(Rating lhs, Rating rhs)
    {
      if (ReferenceEquals(rhs, null))
        return true;
      if (ReferenceEquals(lhs, null))
        return false;

      if (lhs.GetType() != rhs.GetType())
        return false;

      return (CompareRankAndYear(lhs, rhs) > 0 || lhs == rhs);
    }

    protected Rating()
    {
    }

    protected Rating(Weapon w, Authority auth, int rank, int year, string strVal)
    {
      m_weapon = w;
      m_authority = auth;
      m_rank = rank;
      m_year = year;
      m_strVal = strVal;
    }

    private static int CompareRankAndYear(Rating lhs, Rating rhs)
    {
      // Equal ranks fall back to year, so a later year sorts higher: rank 400 from 2022 is above
      // rank 400 from 2020.
      if (lhs.m_rank == rhs.m_rank)
        return lhs.Year - rhs.Year;
      else
        return lhs.m_rank - rhs.m_rank;
    }

    private readonly Weapon m_weapon;
    private readonly Authority m_authority;
    private readonly int m_year;
    private readonly int m_rank;
    private readonly string m_strVal;
  }
}
