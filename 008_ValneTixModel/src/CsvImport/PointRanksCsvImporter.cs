/*
 * Imports fencer point-list rankings from a CSV file into a tournament. The base importer reads
 * the rows and calls OnReadLine for each one. OnReadLine finds the fencer by member number or by
 * name, parses the rank, and stores a RankValue. In single mode the rank goes into one list for
 * the point list, weapon and gender held in fields. In multi mode it goes into a bucket keyed by
 * the list, gender and weapon read from the row. ImportData resets this state, runs the base
 * import and adds count messages. ProcessImportedData then clears old rankings, can turn point
 * totals into positions, applies the ranks and reseeds affected events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using ValneTix.Model.Core;
using ValneTix.Common;
using ValneTix.Model.DBSync;
using ValneTix.Model.Repository;

namespace ValneTix.Model.CsvImport
{
  public class PointRanksCsvImporter : PersonCsvImporter
  {
    private const string XmlFileHeader = "PointRanksCsvFormats";

    private IPersonRepository m_perRep;
    private Tournament m_tourn;
    private PointList m_pointList;
    private bool m_bAbsolutePoints;
    private Weapon m_weapon;
    private GenderMix m_gender;

    /// <summary>
    /// Ranks collected in single-list mode, all for m_pointList and m_weapon.
    /// </summary>
    private List<RankValue> m_importedRanks = new List<RankValue>();

    /// <summary>
    /// Key for one target list in multi mode. Two keys are equal when the list (compared with !=),
    /// the gender and the weapon all match, so rows naming the same list, gender and weapon fall
    /// into the same bucket.
    /// </summary>
    private class ListParams
    {
      public ListParams(PointList pl, GenderMix gender, Weapon weapon)
      {
        List = pl;
        Gender = gender;
        Weapon = weapon;
      }
      public PointList List { get; private set; }
      public GenderMix Gender { get; private set; }
      public Weapon Weapon { get; private set; }
      public override bool Equals(object obj)
      {
        // If parameter is null return false.
        if (obj == null || GetType() != obj.GetType())
        {
          return false;
        }

        // If parameter cannot be cast to ListParams return false.
        ListParams p = obj as ListParams;
        if ((object)p == null)
        {
          return false;
        }

        // Return true if the fields match:
        if (List != p.List)
        {
          return false; 
        }
        if (Gender != p.Gender)
        {
          return false;
        }
        if (Weapon != p.Weapon)
        {
          return false;
        }
        return true;
      }
      public override int GetHashCode()
      {
        int result = 37 * 397;
        // Mixes all three members with the multiplier 397, so keys that Equals treats as equal
        // land in the same dictionary slot.
        result = ((result + List.GetHashCode()) * 397 + Gender.GetHashCode()) * 397 + Weapon.GetHashCode();
        return result;
      }
    }
    /// <summary>
    /// One rank list per ListParams key, filled only in multi mode. m_curList holds the key of the
    /// latest accepted row, so MatchList can spot a list that comes back after other lists.
    /// </summary>
    Dictionary<ListParams, List<RankValue>> m_importedRanksByList = new Dictionary<ListParams, List<RankValue>>();
    private ListParams m_curList = null;
    
    public PointRanksCsvImporter(IUnitOfWork uow, Authority auth, PointList pl, Weapon w, GenderMix gender)
      : base(uow, pl.ParentTournament.Authority, ObjectSyncMode.AcceptExternal)
    {
      m_pointList = pl;
      m_weapon = w;
      m_gender = gender;
      m_tourn = pl.ParentTournament;
      m_perRep = IoC.Resolve<IPersonRepository>();
      m_bAbsolutePoints = false;

      // An exact, case-sensitive match on this one authority abbreviation switches on multi-list
      // import. Multi-list import also requires the list name, gender and weapon columns.
      if (auth.Abbreviation == "USFA")
      {
        m_bMulti = true;
      }

      // Registers the display names of the extra columns that this importer can map.
      m_fieldNames.Add(CsvFieldType.PointRank, StringRepository.GetString(StringCode.CsvRanking));
      m_fieldNames.Add(CsvFieldType.PointListName, StringRepository.GetString(StringCode.CsvPointListName));
      m_fieldNames.Add(CsvFieldType.PointListGender, StringRepository.GetString(StringCode.CsvPointListGender));
      m_fieldNames.Add(CsvFieldType.PointListWeapon, StringRepository.GetString(StringCode.CsvPointListWeapon));

      // Load the standard set of formats
      var dataDir = PathManager.LocateDataFile("PointRanksCsvFormats.xml");
      // The built-in formats load first and the user formats load after them. The last argument
      // marks which set is which.
      LoadFormats(dataDir, XmlFileHeader, auth, false);

      dataDir = PathManager.LocateDataFile("UserPointRanksCsvFormats.xml");
      LoadFormats(dataDir, XmlFileHeader, auth, true);

    }

    public PointList PointList { get { return m_pointList; } set { m_pointList = value; } }
    public bool AbsolutePoints { get { return m_bAbsolutePoints; } set { m_bAbsolutePoints = value; } }
    public Weapon Weapon { get { return m_weapon; } set { m_weapon = value; } }
    public GenderMix Gender { get { return m_gender; } set { m_gender = value; } }
    public IEnumerable<PointList> PointLists { get { return m_tourn.PointLists; } }

    protected override string GetUserFormatFileName(out string rootElementName)
    {
      rootElementName = XmlFileHeader;
      return Path.Combine(Path.Combine(PathManager.AppDataPath, "Data"), "UserPointRanksCsvFormats.xml");
    }

    public override IEnumerable<FencingClub> ImportedClubs
    {
      get
      {
        // The importer produces rankings, not clubs or people, so both collections are null.
        return null;
      }
    }

    public override IEnumerable<Person> ImportedPeople
    {
      get
      {
        return null;
      }
    }

    public override void ImportData()
    {
      // State is reset before the base import runs, so a repeated import does not add to the ranks
      // of an earlier run.
      m_importedRanks.Clear();
      m_importedRanksByList.Clear();
      m_curList = null;
      base.ImportData();
      m_personList.Clear();

      if (m_bMulti)
      {
        foreach (var p in m_importedRanksByList.Keys)
        {
          // Reports one message per list with the rank count, list name, gender and weapon.
          m_warningList.Add(string.Format(StringRepository.GetString(StringCode.CsvNumRanksImported1), m_importedRanksByList[p].Count, p.List.Name, p.Gender, p.Weapon));
        }
      }
      else
      {
        m_warningList.Add(string.Format(StringRepository.GetString(StringCode.CsvNumRanksImported2), m_importedRanks.Count));
      }
    }

    /// <summary>
    /// Every path returns true, so a bad row never stops reading. Rejected rows only add a warning.
    /// </summary>
    protected override bool OnReadLine(IList<string> rowFields, long lineNum)
    {
      string firstName = string.Empty;
      string lastName = string.Empty;

      string memNum = GetMemberNum(rowFields);
      // With no member number, the name is required. A null from GetPersonName skips the row with
      // no further warning here.
      if (string.IsNullOrEmpty(memNum))
      {
        var extraPersonInfo = GetPersonName(rowFields, lineNum);
        if (extraPersonInfo == null)
          return true;

        firstName = extraPersonInfo.FirstName;
        lastName = extraPersonInfo.LastName;
      }

      Person fencer = null;
      // try a lookup by Member Number
      if (!string.IsNullOrEmpty(memNum))
        fencer = m_perRep.GetByMemberNum(m_uow, m_auth, memNum);

      // if member number not specified or no match found by member number, search by name.
      if (fencer == null)
      {
        // The name is read only at this point, when a member number was given but matched no
        // person.
        if (!string.IsNullOrEmpty(memNum))
        {
          var extraPersonInfo = GetPersonName(rowFields, lineNum);
          if (extraPersonInfo != null)
          {
            firstName = extraPersonInfo.FirstName;
            lastName = extraPersonInfo.LastName;
          }
        }
        // The first person with this last name whose first name or nickname matches the given
        // first name, ignoring case, is chosen.
        foreach (Person perMatch in m_perRep.GetByLastName(m_uow, lastName))
        {
          if (string.Compare(perMatch.FirstName, firstName, StringComparison.CurrentCultureIgnoreCase) == 0)
          {
            fencer = perMatch;
            break;
          }
          if (string.Compare(perMatch.NickName, firstName, StringComparison.CurrentCultureIgnoreCase) == 0)
          {
            fencer = perMatch;
            break;
          }
        }
      }

      // no member found.
      if (fencer == null)
      {
        m_warningList.Add(string.Format(StringRepository.GetString(StringCode.CsvRankFencerNotFound), lineNum));
        return true;
      }

      // Make sure we found a number.
      string strRank = GetRowField(rowFields, GetCsvColumnIndex(CsvFieldType.PointRank));
      // Removes every capital T before parsing, so a value such as T12 parses as 12.
      // float.TryParse here follows the current culture.
      strRank = strRank.Replace("T", string.Empty);
      float fRank;
      if (!float.TryParse(strRank, out fRank))
      {
        m_warningList.Add(string.Format(StringRepository.GetString(StringCode.CsvRankInvalid), 
          strRank, fencer.LastName, fencer.FirstName));
        return true;
      }


      if (!m_bMulti)
      {
        // Single list import
        RankValue rank = new RankValue(fencer, m_weapon, m_pointList, fRank);
        m_importedRanks.Add(rank);
      }
      else
      {
        // Multi-list import.
        string listName = GetRowField(rowFields, GetCsvColumnIndex(CsvFieldType.PointListName));
        if (string.IsNullOrEmpty(listName))
        {
          m_warningList.Add(string.Format(StringRepository.GetString(StringCode.CsvPointListNameMissing), lineNum));
          return true;
        }

        string fencerGender = GetRowField(rowFields, GetCsvColumnIndex(CsvFieldType.PointListGender));
        if (string.IsNullOrEmpty(fencerGender))
        {
          m_warningList.Add(string.Format(StringRepository.GetString(StringCode.CsvPointListGenderMissing), lineNum));
          return true;
        }

        string listWeapon = GetRowField(rowFields, GetCsvColumnIndex(CsvFieldType.PointListWeapon));
        if (string.IsNullOrEmpty(listWeapon))
        {
          m_warningList.Add(string.Format(StringRepository.GetString(StringCode.CsvPointListWeaponMissing), lineNum));
          return true;
        }

        ListParams listInfo = MatchList(lineNum, listName, fencerGender, listWeapon);
        if (listInfo == null)
          return true;


        // A male fencer on a women's list, or a non-male fencer on a men's list, is warned about
        // and skipped. Mixed lists accept either.
        if ((fencer.IsMale && listInfo.Gender == GenderMix.Womens || !fencer.IsMale && listInfo.Gender == GenderMix.Mens))
        {
          m_warningList.Add(String.Format(StringRepository.GetString(
            StringCode.CsvRankGenderMismatch2), fencer.LastName, fencer.FirstName, lineNum));
        }
        else
        {
          // Create the ranking!
          RankValue rank = new RankValue(fencer, listInfo.Weapon, listInfo.List, fRank);
          m_importedRanksByList[listInfo].Add(rank);
        }

      }

      return true;
    }
    public override bool ValidateMappings(bool bAllowMemNumWithoutName)
    {
      if (!IsColumnPresent(CsvFieldType.PointRank))
      {
        throw new FTValidationException(FTErrorCode.Validation_CsvNoRanking);
      }
      if (!IsColumnPresent(CsvFieldType.MemberNum))
      {
        base.ValidateMappings(true);
      }
      if (m_bMulti)
      {
        // Multi mode needs all three list columns, because OnReadLine rejects any row missing one
        // of them.
        if (!IsColumnPresent(CsvFieldType.PointListName) || !IsColumnPresent(CsvFieldType.PointListGender) || !IsColumnPresent(CsvFieldType.PointListWeapon))
        {
          throw new FTValidationException(FTErrorCode.Validation_CsvNoMultiListFields);
        }
      }

      return true;
    }

    public override bool ProcessImportedData(IDBSyncResponder resp)
    {
      if (m_bMulti)
      {
        // Uses one total across all lists, and curRank is passed from one list to the next, so
        // progress rises steadily over the whole import.
        int totalRanks = m_importedRanksByList.Sum(l => l.Value.Count);
        int curRank = 0;
        foreach (var p in m_importedRanksByList.Keys)
        {
          curRank = ProcessRanks(p.Weapon, p.Gender, p.List, m_importedRanksByList[p], resp, curRank, totalRanks);
        }
      }
      else
      {
        ProcessRanks(m_weapon, m_gender, m_pointList, m_importedRanks, resp, 0, m_importedRanks.Count);
      }

      // Reseed any events that had a cached rank for any imported fencer
      var eventsToReseed = ReseedManager.Instance.GetEventsToReseed(m_tourn);
      ReseedManager.Instance.ReseedEvents(m_tourn, eventsToReseed);

      return true;
    }

    /// <summary>
    /// Clears the existing rankings for this weapon, gender and list before applying the new ones.
    /// Fencers returned by the clear are recorded as changed, so those who lost a rank are also
    /// reseeded. Returns the progress counter moved forward by the number of ranks applied.
    /// </summary>
    private int ProcessRanks(Weapon w, GenderMix gender, PointList pl, IEnumerable<RankValue> ranks, IDBSyncResponder resp, 
      int curRank, int numRanks)
    {

      // Clear old ranks.
      var fencersWithoutRank = m_tourn.ClearWeaponRankings(w, gender, pl);
      if (fencersWithoutRank != null)
      {
        foreach (var p in fencersWithoutRank)
        {
          ReseedManager.Instance.AddFencerChangedRanking(p, w, pl);
        }
      }

      // Convert absolute numbers to ranked positions.
      if (m_bAbsolutePoints)
      {
        // group by weapon/list
        var rankGroups = ranks.OrderByDescending(r => r.Value).GroupBy(r => new { r.Weapon, r.PointList });
        var convertedRanks = new List<RankValue>();
        foreach (var rankGroup in rankGroups)
        {
          int pos = 1;
          float lastValue = -1.0F;
          int lastPos = 0;
          foreach (var r in rankGroup)
          {
            if (Math.Abs(r.Value - lastValue) < 0.0001F)
            {
              // same as previous fencer
              RankValue rank = new RankValue(r.Fencer, r.Weapon, r.PointList, (float)lastPos);
              convertedRanks.Add(rank);
            }
            else
            {
              RankValue rank = new RankValue(r.Fencer, r.Weapon, r.PointList, pos);
              convertedRanks.Add(rank);

              // set these as they become the new last value and last pos.
              lastValue = r.Value;
              lastPos = pos;
            }
            pos++;
          }

        }

        // Swap the converted ranks for the ranks.
        ranks = convertedRanks;
      }

      // Apply the new ranks.
      foreach (var r in ranks)
      {
        // Only fencers for which SetWeaponRanking returns true are recorded for reseeding.
        if (m_tourn.SetWeaponRanking(r.Fencer, r.Weapon, r.PointList, r.Value))
        {
          ReseedManager.Instance.AddFencerChangedRanking(r.Fencer, r.Weapon, r.PointList);
        }

        curRank++;
        // The loop runs only when there are ranks, and numRanks is at least curRank, so the
        // division is safe. For example, 3 of 8 gives 37 percent.
        resp.OnUpdatePersonProgress(curRank * 100 / numRanks, curRank, numRanks);
      }

      return curRank;

    }

    private ListParams MatchList(long lineNum, string name, string gender, string weapon)
    {
      // SingleOrDefault throws if two of the tournament's point lists share this name, ignoring
      // case.
      var pl = PointLists.SingleOrDefault(l => String.Compare(l.Name, name, StringComparison.CurrentCultureIgnoreCase) == 0);
      if (pl == null)
      {
        m_warningList.Add(String.Format(StringRepository.GetString(StringCode.CsvPointListNameUnknown), name, lineNum));
        return null; 
      }

      GenderMix g;
      // The gender and weapon words are matched in lower case in separate switches. That is why
      // "f" means women's here but foil in the weapon switch below.
      switch (gender.ToLower())
      {
        case "men's":
        case "mens":
        case "male":
        case "m":
        case "boy's":
        case "boys":
          g = GenderMix.Mens;
          break;

        case "women's":
        case "womens":
        case "female":
        case "f":
        case "w":
        case "girl's":
        case "girls":
          g = GenderMix.Womens;
          break;

        case "mixed":
        case "x":
          g = GenderMix.Mixed;
          break;

        default:
          m_warningList.Add(string.Format(StringRepository.GetString(StringCode.CsvPointListGenderUnknown), gender, lineNum));
          return null;
      }

      Weapon w;
      switch (weapon.ToLower())
      {
        case "epee":
        case "épée":
        case "e":
          w = Weapon.Epee;
          break;

        case "foil":
        case "f":
          w = Weapon.Foil;
          break;

        case "sabre":
        case "saber":
        case "s":
          w = Weapon.Saber;
          break;

        default:
          m_warningList.Add(string.Format(StringRepository.GetString(StringCode.CsvPointListWeaponUnknown), weapon, lineNum));
          return null;
      }

      var key = new ListParams(pl, g, w);

      // A key that differs from the previous row's key but already has a bucket means that list's
      // rows are split up. Such a row is warned about and dropped. For example, with rows for
      // lists A, A, B, A, the fourth row is rejected. Each list's rows must therefore be
      // consecutive.
      if (!key.Equals(m_curList))
      {
        if (m_importedRanksByList.ContainsKey(key))
        {
          m_warningList.Add(String.Format(StringRepository.GetString(StringCode.CsvPointListEntryApart), name, gender, weapon, lineNum));
          return null;
        }
        m_curList = key; 
        m_importedRanksByList.Add(key, new List<RankValue>());
      }

      return key;

    }

  }
}
