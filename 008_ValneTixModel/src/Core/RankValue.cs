/*
 * Holds a fencer's value on one point list for one weapon. Equality compares the value within a
 * small tolerance, while the hash uses only the fencer, weapon and list.
 */
using JetBrains.Annotations;
using System;

namespace ValneTix.Model.Core
{
  // Represents a fencer's final seed on a weapon from an event.
  public class RankValue : IEquatable<RankValue>
  {
    #region Initialization

    [UsedImplicitly]
    protected RankValue()
    {
    }

    // Constructor for when we have a list.
    public RankValue(Person per, Weapon w, PointList list, float val)
    {
      m_person = per;
      m_weapon = w;
      m_pointList = list;
      // Rounded to two decimals here, so 3.14159 becomes 3.14; the Value setter stores its input
      // without rounding.
      m_value = (float)Math.Round(val, 2);
    }
    #endregion

    public virtual Person Fencer
    {
      get { return m_person; }
    }
    public virtual Weapon Weapon
    {
      get { return m_weapon; }
    }
    public virtual PointList PointList
    {
      get { return m_pointList; }
    }
    public virtual float Value
    {
      get { return m_value; }
      set { m_value = value; }
    }

    /// <summary>
    /// Values closer than this compare equal, for example 1.0 and 1.00005.
    /// </summary>
    public const float kEpsilon = 0.0001f;

    public virtual bool Equals(RankValue other)
    {
      // Routes through the object overload, so both paths share the same checks, including the
      // exact runtime type match.
      return Equals((object)other);
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj))
      {
        return false;
      }

      if (GetType() != obj.GetType())
      {
        return false;
      }

      RankValue rhs = obj as RankValue;

      if (ReferenceEquals(null, rhs))
      {
        return false;
      }


      float otherVal = rhs.Value;
      if (Math.Abs(Value - otherVal) > kEpsilon)
      {
        return false;
      }

      if (Weapon != ((RankValue)obj).Weapon)
      {
        return false;
      }

      if (PointList != ((RankValue)obj).PointList)
      {
        return false;
      }

      if (Fencer != ((RankValue)obj).Fencer)
      {
        return false;
      }

      return true;
    }

    /// <summary>
    /// The value is left out because equality tolerates small differences, and hashing it could
    /// give two equal objects different hashes.
    /// </summary>
    public override int GetHashCode()
    {
      unchecked
      {
        int result = 37;
        result *= 397;
        result += m_person.GetHashCode();

        result *= 397;
        result += m_weapon.GetHashCode();

        result *= 397;
        result += m_pointList.GetHashCode();

        return result;
      }
    }

    public static bool operator ==(RankValue lhs, RankValue rhs)
    {
      if (ReferenceEquals(lhs, rhs))
      {
        return true;
      }

      if (ReferenceEquals(lhs, null) || ReferenceEquals(rhs, null))
      {
        return false;
      }

      if (lhs.GetType() != rhs.GetType())
      {
        return false;
      }

      return lhs.Equals(rhs);
    }

    public static bool operator !=(RankValue lhs, RankValue rhs)
    {
      return !(lhs == rhs);
    }

    private readonly Person m_person;
    private float m_value;
    private readonly Weapon m_weapon;
    private readonly PointList m_pointList;
  }
}
