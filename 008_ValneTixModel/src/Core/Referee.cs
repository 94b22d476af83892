/*
 * Represents a person acting as referee in one tournament. Weapon ratings and the primary country
 * come from the person, with ratings read for the tournament's authority. Up to three extra
 * countries, an error text and a PIN are stored here. Setting an extra country compacts the three
 * slots so filled ones come first and none equals the primary country, then records the change.
 * Eligibility and country conflicts between two referees are derived from these values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValneTix.Common;
using JetBrains.Annotations;

namespace ValneTix.Model.Core
{
  public class Referee : FTPublishableEntity
  {
    #region Initialization

    [UsedImplicitly]
    protected Referee()
    {
    }

    public Referee(Tournament t, Person p)
    {
      m_tourn = t;
      m_person = p;
    }

    public Referee(Tournament t, Person p, Guid guid)
      : base(guid)
    {
      m_tourn = t;
      m_person = p;
    }

    #endregion

    public virtual Tournament ParentTournament
    {
      get { return m_tourn; }
    }
    public virtual Person Person
    {
      get { return m_person; }
    }

    public virtual int? RefereePin
    {
      get { return m_refPin; }
      set { m_refPin = value; }
    }

    public virtual RefRating FoilRating
    {
      get { return m_person.GetRefRating(Weapon.Foil, m_tourn.Authority); }
    }
    public virtual RefRating EpeeRating
    {
      get { return m_person.GetRefRating(Weapon.Epee, m_tourn.Authority); }
    }
    public virtual RefRating SaberRating
    {
      get { return m_person.GetRefRating(Weapon.Saber, m_tourn.Authority); }
    }

    /// <summary>
    /// Any weapon other than foil or epee falls through to the saber rating.
    /// </summary>
    public virtual RefRating GetRating(Weapon w)
    {
      if (w == Weapon.Foil)
        return FoilRating;
      else if (w == Weapon.Epee)
        return EpeeRating;
      return SaberRating;
    }

    /// <summary>
    /// Looks first for an FIE rating when bFIE is set, then for a rating from the confed authority,
    /// and finally for the tournament authority's rating; the first non-null one is returned.
    /// </summary>
    public virtual RefRating GetBestRating(Weapon w, bool bFIE, string confed)
    {
      if (bFIE)
      {
        RefRating fie = m_person.GetRefRating(w, "FIE");
        if (fie != null)
          return fie;
      }

      if (!String.IsNullOrEmpty(confed))
      {
        RefRating coutryRating = m_person.GetRefRating(w, confed);
        if (coutryRating != null)
          return coutryRating;
      }

      return GetRating(w);
    }
    public virtual FencingClub Club1
    {
      get { return m_person.Club1; }
    }
    public virtual FencingClub Club2
    {
      get { return m_person.Club2; }
    }
    public virtual Division Division
    {
      get
      {
        // A division from another authority is hidden, so null can mean either no division or one
        // that belongs to a different authority.
        if (m_person.Division != null && m_person.Division.Authority == m_tourn.Authority)
          return m_person.Division;

        return null;
      }
    }
    public virtual Country Country
    {
      get { return m_person.Country; }
    }
    public virtual Country Country2
    {
      get { return m_country2; }
      set
      {
        // An unchanged value skips both normalization and change recording.
        if (m_country2 != value)
        {
          m_country2 = value;
          NormalizeCountries();
          RecordChange();
        }
      }
    }
    public virtual Country Country3
    {
      get { return m_country3; }
      set
      {
        if (m_country3 != value)
        {
          m_country3 = value;
          NormalizeCountries();
          RecordChange();
        }
      }
    }
    public virtual Country Country4
    {
      get { return m_country4; }
      set
      {
        if (m_country4 != value)
        {
          m_country4 = value;
          NormalizeCountries();
          RecordChange();
        }
      }
    }

    /// <summary>
    /// The primary country comes first, then the extra countries in slot order, with nulls skipped.
    /// </summary>
    public virtual IEnumerable<Country> AllCountries
    {
      get
      {
        List<Country> countries = new List<Country>();

        if (this.Country != null)
          countries.Add(this.Country);

        if (m_country2 != null)
          countries.Add(m_country2);

        if (m_country3 != null)
          countries.Add(m_country3);

        if (m_country4 != null)
          countries.Add(m_country4);

        return countries;
      }
    }
    public virtual string RefereeError
    {
      get { return m_refError; }
      set
      {
        if (m_refError != value)
        {
          // Any non-empty error text makes the referee ineligible in USFA tournaments.
          m_refError = value.ClampLength(250);
          RecordChange();
        }
      }
    }

    // Returns whether this referee can be used right now.
    public virtual bool IsEligible
    {
      // The expiry date belongs to the person, not to this tournament, and only date parts are
      // compared, so a referee whose rating expires today is still eligible.
      get
      {
        // If we're not USFA its always true.
        if (m_tourn.Authority.Abbreviation != "USFA")
          return true;

        // We need to have no error assigned.
        if (!String.IsNullOrEmpty(m_refError))
          return false;

        // We need a valid "expires" date.
        if (!m_person.RefExpires.HasValue)
          return false;

        // The "expires" date has to be now or later for us to be eligible.
        if (m_person.RefExpires.Value.Date < System.DateTime.Today.Date)
          return false;

        return true;
      }
    }

    public virtual string CountryList
    {
      get
      {
        // A primary country "A" plus one extra country "B" gives "A/B".
        return String.Join("/", AllCountries.Select(c => c.Abbreviation));
      }
    }

    /// <summary>
    /// Compares abbreviations rather than objects: if any abbreviation appears twice in the two
    /// combined lists the result is true, including a repeat within one referee's own list.
    /// </summary>
    public virtual bool HasConfictingCountries(Referee other)
    {
      List<string> conflicts = new List<string>();
      conflicts.AddRange(AllCountries.Select(c => c.Abbreviation));
      conflicts.AddRange(other.AllCountries.Select(c => c.Abbreviation));

      int origCount = conflicts.Count;
      int newCount = conflicts.Distinct().ToList().Count;

      if (newCount < origCount)
        return true;

      return false;
    }

    /// <summary>
    /// Drops empty slots and any extra country equal to the primary country, shifts the rest
    /// forward and pads with null, so Country2 null with Country3 X becomes Country2 X with
    /// Country3 null. Repeats among the extra slots themselves are kept.
    /// </summary>
    private void NormalizeCountries()
    {
      List<Country> addedConfederations = new List<Country>();
      if (m_country2 != null && m_country2 != Country)
        addedConfederations.Add(m_country2);
      if (m_country3 != null && m_country3 != Country)
        addedConfederations.Add(m_country3);
      if (m_country4 != null && m_country4 != Country)
        addedConfederations.Add(m_country4);

      while (addedConfederations.Count < 3)
        addedConfederations.Add(null);

      m_country2 = addedConfederations[0];
      m_country3 = addedConfederations[1];
      m_country4 = addedConfederations[2];
    }

    /// <summary>
    /// A null argument never matches, even when slots are empty.
    /// </summary>
    public virtual bool HasCountry(Country c)
    {
      if (c == null)
        return false;

      if (Country != null && Country == c)
        return true;
      if (m_country2 != null && m_country2 == c)
        return true;
      if (m_country3 != null && m_country3 == c)
        return true;
      if (m_country4 != null && m_country4 == c)
        return true;

      return false;
    }

    public override string ToString()
    {
      return m_person.LastName;
    }

    #region Data members

    private Tournament m_tourn;
    private Person m_person;
    private Country m_country2;
    private Country m_country3;
    private Country m_country4;
    private string m_refError;
    private int? m_refPin;
    #endregion
  }
}
