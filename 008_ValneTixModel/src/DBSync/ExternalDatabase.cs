/*
 * Imports clubs and people from an external source into the local model and keeps maps from
 * external IDs to the local objects they became. ExternalDatabase runs the club sync first and
 * then the person sync through one unit of work, handing the club map to the person sync.
 * ExternalPerson, ExternalRating and ExternalMembership hold the external records, built either
 * from FTX XML elements or through the Add methods. If either sync returns null, that map is reset
 * to empty and Synchronize returns false, so later lookups fail with an unmapped-ID error.
 */
using System.Collections.Generic;
using System.Linq;
using log4net;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Model.DBSync
{
  public class ExternalDatabase
  {
    /// <summary>
    /// The database ID is passed to both the club and person syncs on every Synchronize call.
    /// </summary>
    public ExternalDatabase(System.Guid dbid)
    {
      m_dbID = dbid;
    }

    /// <summary>
    /// Passes null for both custom synchronizers.
    /// </summary>
    public bool Synchronize(IEnumerable<ExternalClub> extClubs, IEnumerable<ExternalPerson> extPeople, bool bIgnoreRefRatings, IUnitOfWork uow, IDBSyncResponder resp)
    {
      return Synchronize(extClubs, extPeople, clubSync: null, perSync: null, bIgnoreRefRatings, uow, resp);
    }
    public bool Synchronize(IEnumerable<ExternalClub> extClubs, IEnumerable<ExternalPerson> extPeople,
      ClubSynchronizer clubSync, PersonSynchronizer perSync, bool bIgnoreRefRatings, IUnitOfWork uow, IDBSyncResponder resp)
    {
      // nCurOp is passed by ref to both syncs, so person progress continues from where the club
      // sync stopped, measured against one shared total.
      int nCurOp = 0;
      // Null collections count as zero; Count() enumerates each sequence once here, before the
      // syncs enumerate it again.
      int numTotalOps = (extClubs == null ? 0 : extClubs.Count()) + (extPeople == null ? 0 : extPeople.Count());
      // Pads the total by a tenth using integer division, e.g. 50 clubs plus 150 people gives 200,
      // then 200 + 20 = 220.
      numTotalOps += (numTotalOps / 10);  // Set this a bit high, since we save after every "block

      // Now the clubs
      ClubDatabaseSync cds = new ClubDatabaseSync(uow, m_dbID);
      m_mappedClubs = cds.Synchronize(extClubs, clubSync, resp, ref nCurOp, numTotalOps);
      // On failure the club map becomes empty rather than null, so GetClub throws the unmapped
      // error instead of failing on a null map; the person map keeps its earlier contents.
      if (m_mappedClubs == null)
      {
        m_mappedClubs = new Dictionary<long, FencingClub>();
        return false;
      }

      // Synchronize the people
      PersonDatabaseSync pds = new PersonDatabaseSync(uow, m_dbID, m_mappedClubs);
      // Receives the finished club map, which is why clubs must be synchronized first.
      m_mappedPeople = pds.Synchronize(extPeople, perSync, bIgnoreRefRatings, resp, ref nCurOp, numTotalOps);
      if (m_mappedPeople == null)
      {
        // Same reset as for clubs, so GetPerson and ImportedPeople see an empty map after a failed
        // person sync.
        m_mappedPeople = new Dictionary<long, Person>();
        return false;
      }
      return true;
    }

    /// <summary>
    /// External ID 0 means no club and yields null; any other ID missing from the map is logged and
    /// thrown, including every nonzero ID before Synchronize has run.
    /// </summary>
    public FencingClub GetClub(long extID)
    {
      if (extID == 0)
        return null;  // No club

      if (!m_mappedClubs.ContainsKey(extID))
      {
        s_log.ErrorFormat("Club ID {0} not found in the club map!", extID);
        throw new FTException(FTErrorCode.DBSync_UnmappedClub);
      }
      return m_mappedClubs[extID];
    }

    /// <summary>
    /// Same rule as GetClub: 0 gives null, an unknown nonzero ID is logged and thrown.
    /// </summary>
    public Person GetPerson(long extID)
    {
      if (extID == 0)
        return null;  // No person

      if (!m_mappedPeople.ContainsKey(extID))
      {
        s_log.ErrorFormat("Person ID {0} not found in the person map!", extID);
        throw new FTException(FTErrorCode.DBSync_UnmappedPerson);
      }
      return m_mappedPeople[extID];
    }

    private System.Guid m_dbID;
    private IDictionary<long, FencingClub> m_mappedClubs = new Dictionary<long, FencingClub>();
    private IDictionary<long, Person> m_mappedPeople = new Dictionary<long, Person>();

    /// <summary>
    /// Both properties return the map's values, so their contents change after each Synchronize
    /// call.
    /// </summary>
    public IEnumerable<FencingClub> ImportedClubs { get { return m_mappedClubs.Values; } }
    public IEnumerable<Person> ImportedPeople { get { return m_mappedPeople.Values; } }

    private ILog s_log = LogManager.GetLogger(typeof(ExternalDatabase));
  }

  /// <summary>
  /// Flat record of one external person plus lists of ratings and memberships, filled either by
  /// CreateFromFTX or by the Add methods.
  /// </summary>
  public class ExternalPerson
  {
    public long ID { get; set; }
    public string LastName { get; set; }
    public string FirstName { get; set; }
    public string MiddleName { get; set; }
    public string Suffix { get; set; }
    public string NickName { get; set; }
    public bool? IsMale { get; set; }
    public bool? IsLeftHanded { get; set; }
    public System.DateTime? BirthDate { get; set; }
    public bool? BDVerified { get; set; }
    /// <summary>
    /// FredID and FIEID are 0 when absent from the XML.
    /// </summary>
    public int FredID { get; set; }
    public long FIEID { get; set; }
    public string ODFID { get; set; }
    /// <summary>
    /// Club IDs default to 0, which GetClub treats as no club.
    /// </summary>
    public long Club1ID { get; set; }
    public long Club2ID { get; set; }
    public string AuthDivAbbr { get; set; }
    public string CountryAbbr { get; set; }
    public int? Region { get; set; }
    public System.DateTime? RefExpires { get; set; }
    public string RefError { get; set; }
    public string PhotoURL { get; set; }
    public float? RegFeePaid { get; set; }
    public WheelchairCategory IwasClass { get; set; }
    public string TrueCountry { get; set; }

    public IEnumerable<ExternalRating> WeaponRatings { get { return m_weaponRatings; } }
    public IEnumerable<ExternalRating> RefRatings { get { return m_refRatings; } }
    public IEnumerable<ExternalMembership> Memberships { get { return m_memberships; } }

    /// <summary>
    /// Reads one person element; LastName and FirstName use the non-optional getter, while the
    /// other fields fall back to empty, null or 0 when missing.
    /// </summary>
    public static ExternalPerson CreateFromFTX(System.Xml.Linq.XElement perElement, bool bFixNameCase)
    {
      ExternalPerson exPer = new ExternalPerson();

      exPer.ID = XmlUtil.GetLong(perElement, "id", true);
      exPer.LastName = XmlUtil.GetString(perElement, "LastName", false);
      exPer.FirstName = XmlUtil.GetString(perElement, "FirstName", false);
      exPer.MiddleName = XmlUtil.GetOptionalString(perElement, "MiddleName", string.Empty, false);
      exPer.Suffix = XmlUtil.GetOptionalString(perElement, "Suffix", string.Empty, false);
      exPer.NickName = XmlUtil.GetOptionalString(perElement, "Nickname", string.Empty, false);

      string sGen = XmlUtil.GetOptionalString(perElement, "Gender", string.Empty, false);
      // Any value starting with M in any case is male and any other non-empty value is female,
      // e.g. "male" gives true and "F" gives false; a missing value leaves IsMale null.
      if (!string.IsNullOrEmpty(sGen))
        exPer.IsMale = sGen.ToUpper().StartsWith("M", System.StringComparison.Ordinal);

      string sHand = XmlUtil.GetOptionalString(perElement, "Handedness", string.Empty, false);
      // Same rule with L: "left" gives true, "R" gives false, missing stays null.
      if (!string.IsNullOrEmpty(sHand))
        exPer.IsLeftHanded = sHand.ToUpper().StartsWith("L", System.StringComparison.Ordinal);

      exPer.BirthDate = XmlUtil.GetOptionalDateTime(perElement, "BirthDate", false);
      exPer.BDVerified = XmlUtil.GetOptionalBool(perElement, "BDVerified", false, false);

      exPer.FredID = XmlUtil.GetOptionalInt(perElement, "FredID", 0, false);
      exPer.FIEID = XmlUtil.GetOptionalLong(perElement, "FIEID", 0, false);
      exPer.ODFID = XmlUtil.GetOptionalString(perElement, "ODFID", null, false);

      exPer.Club1ID = XmlUtil.GetOptionalLong(perElement, "Club1", 0, false);
      exPer.Club2ID = XmlUtil.GetOptionalLong(perElement, "Club2", 0, false);

      exPer.AuthDivAbbr = XmlUtil.GetOptionalString(perElement, "Division", string.Empty, false);
      exPer.CountryAbbr = XmlUtil.GetOptionalString(perElement, "Country", string.Empty, false);
      exPer.Region = XmlUtil.GetOptionalIntNullable(perElement, "Region", false);
      exPer.RefExpires = XmlUtil.GetOptionalDateTime(perElement, "RefExpires", false);
      exPer.PhotoURL = XmlUtil.GetOptionalString(perElement, "PhotoURL", string.Empty, false);

      exPer.IwasClass = XmlUtil.GetOptionalEnum<WheelchairCategory>(perElement, "IwasClass", WheelchairCategory.None, false);

      exPer.TrueCountry = XmlUtil.GetOptionalString(perElement, "TrueCountry", null, false);

      // Runs before FixCase and ignores case, so nickname "BOB" with first name "Bob" is dropped.
      if (!string.IsNullOrEmpty(exPer.NickName) && string.Compare(exPer.NickName, exPer.FirstName, System.StringComparison.CurrentCultureIgnoreCase) == 0)
        exPer.NickName = string.Empty;    // Don't import the nickname if it's identical to the first name

      // Load returns null for entries without an authority or text, and those are skipped; of
      // several entries with the same weapon and authority only the first is kept.
      foreach (System.Xml.Linq.XElement wrEl in XmlUtil.GetList(perElement, "WeaponRating"))
      {
        ExternalRating exRat = ExternalRating.Load(wrEl);
        if (exRat != null && !exPer.m_weaponRatings.Any(wr => wr.Weapon == exRat.Weapon && wr.AuthAbbr == exRat.AuthAbbr))
        {
          exPer.m_weaponRatings.Add(exRat);
        }
      }
      foreach (System.Xml.Linq.XElement rrEl in XmlUtil.GetList(perElement, "RefereeRating"))
      {
        ExternalRating exRat = ExternalRating.Load(rrEl);
        if (exRat != null && !exPer.m_refRatings.Any(rr => rr.Weapon == exRat.Weapon && rr.AuthAbbr == exRat.AuthAbbr))
        {
          exPer.m_refRatings.Add(exRat);
        }
      }
      // Memberships are not checked for duplicates.
      foreach (System.Xml.Linq.XElement mem in XmlUtil.GetList(perElement, "Membership"))
      {
        ExternalMembership exMem = ExternalMembership.Load(mem);
        if (exMem != null)
          exPer.m_memberships.Add(exMem);
      }

      // Case fixing is the last step, so the nickname check and the rating duplicate checks see
      // the raw text.
      if (bFixNameCase)
      {
        exPer.LastName = FixCase(exPer.LastName);
        exPer.FirstName = FixCase(exPer.FirstName);
        exPer.MiddleName = FixCase(exPer.MiddleName);
        exPer.Suffix = FixCase(exPer.Suffix);
        exPer.NickName = FixCase(exPer.NickName);
      }
      return exPer;
    }
    /// <summary>
    /// Uppercases the first character and each character after whitespace or a hyphen and
    /// lowercases all others, e.g. "mary-ANNE o'neil" gives "Mary-Anne O'neil"; a null input
    /// produces an empty string.
    /// </summary>
    public static string FixCase(string str)
    {
      System.Text.StringBuilder bld = new System.Text.StringBuilder(str);
      bool bFirstChar = true;
      for (int i = 0; i < bld.Length; ++i)
      {
        if (bFirstChar)
        {
          bld[i] = char.ToUpper(bld[i]);
          bFirstChar = false;
        }
        else if (char.IsWhiteSpace(bld[i]) || bld[i] == '-')
        {
          bFirstChar = true;
        }
        else
          bld[i] = char.ToLower(bld[i]);
      }
      return bld.ToString();
    }

    /// <summary>
    /// Does nothing if a rating with this weapon and authority already exists, the same duplicate
    /// rule CreateFromFTX applies.
    /// </summary>
    public void AddWeaponRating(Weapon w, string authAbbr, string val)
    {
      if (!m_weaponRatings.Any(wr => wr.Weapon == w && wr.AuthAbbr == authAbbr))
      {
        ExternalRating exRat = new ExternalRating(w, authAbbr, val);
        m_weaponRatings.Add(exRat);
      }
    }
    /// <summary>
    /// Same duplicate rule as AddWeaponRating, applied to the referee list.
    /// </summary>
    public void AddRefRating(Weapon w, string authAbbr, string val)
    {
      if (!m_refRatings.Any(rr => rr.Weapon == w && rr.AuthAbbr == authAbbr))
      {
        ExternalRating exRat = new ExternalRating(w, authAbbr, val: val);
        m_refRatings.Add(exRat);
      }
    }
    /// <summary>
    /// Always appends; the defaults allow local but not regional fencing, matching the defaults
    /// used by ExternalMembership.Load.
    /// </summary>
    public void AddMembership(System.DateTime? expDate, string authAbbr, string memNum, bool bCanFenceLocal = true, bool bCanFenceRegional = false)
    {
      ExternalMembership exMem = new ExternalMembership(expDate, authAbbr, memNum, bCanFenceLocal, bCanFenceRegional);
      m_memberships.Add(exMem);
    }

    private List<ExternalRating> m_weaponRatings = new List<ExternalRating>();
    private List<ExternalRating> m_refRatings = new List<ExternalRating>();
    private List<ExternalMembership> m_memberships = new List<ExternalMembership>();
  }

  /// <summary>
  /// Immutable weapon, authority and rating value, used for both fencing and referee ratings.
  /// </summary>
  public class ExternalRating
  {
    public ExternalRating(Weapon w, string authAbbr, string val)
    {
      Weapon = w;
      AuthAbbr = authAbbr;
      Value = val;
    }
    /// <summary>
    /// The rating value is the element's text; the weapon is required, and a missing authority or
    /// empty text gives null, which the caller skips.
    /// </summary>
    public static ExternalRating Load(System.Xml.Linq.XElement el)
    {
      Weapon weap = XmlUtil.GetEnum<Weapon>(el, "weapon", true);
      string auth = XmlUtil.GetString(el, "authority", true);
      string val = (string)el;
      if (string.IsNullOrEmpty(auth) || string.IsNullOrEmpty(val))
        return null;
      else
        return new ExternalRating(weap, auth, val);
    }
    public Weapon Weapon { get; }
    public string AuthAbbr { get; }
    public string Value { get; }
  }

  /// <summary>
  /// Immutable membership record whose member number comes from the element's text.
  /// </summary>
  public class ExternalMembership
  {
    public ExternalMembership(System.DateTime? expDate, string authAbbr, string memNum, bool bCanFenceLocal, bool bCanFenceRegional)
    {
      ExpireDate = expDate;
      AuthAbbr = authAbbr;
      MemberNum = memNum;
      CanFenceLocal = bCanFenceLocal;
      CanFenceRegional = bCanFenceRegional;
    }
    /// <summary>
    /// canFenceLocal defaults to true and canFenceRegional to false when absent; returns null when
    /// the authority or the member number is empty.
    /// </summary>
    public static ExternalMembership Load(System.Xml.Linq.XElement el)
    {
      System.DateTime? expDate = XmlUtil.GetOptionalDateTime(el, "expirationDate", true);
      string auth = XmlUtil.GetString(el, "authority", true );
      bool bCanFenceLocal = XmlUtil.GetOptionalBool(el, "canFenceLocal", true, bAttribute: true);
      bool bCanFenceRegional = XmlUtil.GetOptionalBool(el, "canFenceRegional", false, bAttribute: true);
      string val = (string)el;
      if (string.IsNullOrEmpty(auth) || string.IsNullOrEmpty(val))
        return null;
      else
        return new ExternalMembership(expDate, auth, val, bCanFenceLocal, bCanFenceRegional);
    }
    public System.DateTime? ExpireDate { get; }
    public string AuthAbbr { get; }
    public string MemberNum { get; }
    public bool CanFenceLocal { get; }
    public bool CanFenceRegional { get; }
  }
}
