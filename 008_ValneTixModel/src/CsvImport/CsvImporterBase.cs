/*
 * Base class for CSV importers. It keeps the mapping from field types to CSV column indexes and
 * header texts, plus a list of named column formats that are read from and written back to XML
 * files. It also holds the club, person and warning lists that derived importers fill. Formats
 * come in through LoadFormats, and setting SelectedFormat copies one format's mappings into the
 * live maps. Fields can also be mapped one at a time by display name. ImportData resets the lists
 * and ID counters, UpdateUnattached then detaches people from unattached clubs, and NameConverter
 * splits "Last, First" style names into their parts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.Model.DBSync;
using ValneTix.Common;
using System.IO;
using System.Xml;

namespace ValneTix.Model.CsvImport
{
  /// <summary>
  /// Holds column-mapping and format state shared by derived importers, which supply the parsing,
  /// validation and processing through the abstract members.
  /// </summary>
  public abstract class CsvImporterBase : ICsvImporter
  {
    /// <summary>
    /// Built-in and user formats together, in load order followed by any saved through SaveFormats;
    /// only those flagged as user formats are ever written out.
    /// </summary>
    private List<CsvFileFormat> m_formats;
    private CsvFileFormat m_selFormat;
    /// <summary>
    /// Set by DeleteFormat so that SaveFormats rewrites the user file even when no new description
    /// was given.
    /// </summary>
    private bool m_bDeletedFormats;
    #region Public Properties
    public abstract bool ValidateMappings(bool bAllowMemNumWithoutName);
		public abstract bool ProcessImportedData(IDBSyncResponder responder);

    public string SaveFormatDesc
    {
      get { return m_saveFormatDesc; }
      set { m_saveFormatDesc = value; }
    }

    public IEnumerable<ExternalClub> ClubList
    {
      get { return m_clubList; }
    }

    public IEnumerable<ExternalPerson> PersonList
    {
			get { return m_personList; }
    }

    public abstract IEnumerable<FencingClub> ImportedClubs
    {
      get;
    }

    public abstract IEnumerable<Person> ImportedPeople
    {
      get;
    }
        
    public List<ExternalClub> UnattachedClubs
    {
      get { return m_unatClubs; }
    }

    /// <summary>
    /// True only when the authority has divisions and a Division column is actually mapped.
    /// </summary>
    public bool NeedDivisionSelection
    {
      get 
      {
        return m_authData.HasDivisions && 
          this.IsColumnPresent(CsvFieldType.Division);
      }
    }

    public IEnumerable<Division> AllDivisions
    {
      get { return m_allDivs; }
    }

    public List<Division> DivisionsToInclude
    {
      get { return m_divsToInclude; }
    }

    /// <summary>
    /// A mapping for either club-name column is enough to count as importing clubs.
    /// </summary>
    public bool IsImportingClubs
    {
      get 
      { 
        return this.IsColumnPresent(CsvFieldType.ClubName) ||
          this.IsColumnPresent(CsvFieldType.Club2Name);
      }
    }

    public IEnumerable<string> WarningList
    {
      get { return m_warningList; }
    }
    public string PreProcessOp
    {
      get
      {
        if (m_selFormat != null)
          return m_selFormat.PreProcessOp;
        return string.Empty;
      }
    }

    #endregion

    public string InputFileName
    {
      get { return m_inputFileName; }
      set { m_inputFileName = value; }
    }

    public bool SemicolonSeparated
    {
      get { return m_bSemicolonSep; }
      set { m_bSemicolonSep = value; }
    }
    public bool Multi
    {
      get { return m_bMulti; }
      set { m_bMulti = value; }
    }

    /// <summary>
    /// The separator can be chosen only while no format is selected, because a selected format
    /// fixes it.
    /// </summary>
    public virtual bool AllowSemicolons
    {
      get { return m_selFormat == null; }
    }

    public IEnumerable<CsvFileFormat> Formats
    {
      get { return m_formats; }
    }

    /// <summary>
    /// Replaces all current mappings with the format's own and takes its separator; null clears
    /// every mapping and falls back to commas. For example, ColumnMap {ClubName: 2} with
    /// ColumnHeaders {2: "Club"} leaves m_colMap[ClubName] = 2 and m_colHeaders[2] = "Club".
    /// </summary>
    public CsvFileFormat SelectedFormat
    {
      set 
      { 
        m_selFormat = value;
        // Cleared first so mappings from a previously selected format or from manual mapping do
        // not survive the switch.
        this.ClearColumnMappings();
        if (m_selFormat != null)
        {
          foreach (CsvFieldType col in m_selFormat.ColumnMap.Keys)
          {
            int index = m_selFormat.ColumnMap[col];
            SetCsvColumnIndex(col, index, m_selFormat.ColumnHeaders[index]);
          }
          m_bSemicolonSep = m_selFormat.SemicolonSep;
        }
        else
          m_bSemicolonSep = false;
      }
      get { return m_selFormat; }
    }

    /// <summary>
    /// Builds a user format from the live mappings when a save description is set, then writes the
    /// user file if that happened or if a format was deleted. Nothing is written when the derived
    /// class returns a null file name.
    /// </summary>
    public void SaveFormats()
    {
      bool bWriteFormats = m_bDeletedFormats;
      if (!string.IsNullOrEmpty(m_saveFormatDesc))
      {
        // look for dup
        CsvFileFormat fff = m_formats.FirstOrDefault((f) =>
          {
            return f.Description == m_saveFormatDesc;
          });
        // Descriptions act as keys: an existing format with exactly the same description, built-in
        // or user, is replaced rather than duplicated.
        if (fff != null)
          m_formats.Remove(fff);
        // create a new one and add it
        fff = new CsvFileFormat(m_saveFormatDesc,
          m_colMap, m_colHeaders, m_bSemicolonSep, string.Empty, string.Empty, m_bMulti, true);
        m_formats.Add(fff);
        bWriteFormats = true;
      }
      if (bWriteFormats)
      {
        string root;
        string fileName = this.GetUserFormatFileName(out root);
        if (fileName != null)
          this.WriteUserFormats(fileName, root);
      }
    }

    /// <summary>
    /// Derived classes supply the file path and XML root element name; returning null skips
    /// writing.
    /// </summary>
    protected abstract string GetUserFormatFileName(out string rootElementName);

    /// <summary>
    /// Formats not in the list are ignored. Clearing the selection here bypasses the SelectedFormat
    /// setter, so the live column mappings stay as they were.
    /// </summary>
    public void DeleteFormat(CsvFileFormat format)
    {
      if (m_formats.Contains(format))
      {
        m_formats.Remove(format);
        if (m_selFormat == format)
          m_selFormat = null;
        m_bDeletedFormats = true;
      }
    }

    #region Format File
    /// <summary>
    /// Overwrites the file with every user format and skips built-in ones. Each entry is tagged
    /// with the current authority's abbreviation, so LoadFormats for the same authority reads it
    /// back.
    /// </summary>
    private void WriteUserFormats(string fname, string rootElementName)
    {
      XmlTextWriter xw = new XmlTextWriter(fname, Encoding.UTF8);

      using (xw)
      {
        xw.Formatting = Formatting.Indented;
        xw.Indentation = 2;
        xw.IndentChar = ' ';

        xw.WriteStartDocument();
        xw.WriteStartElement(rootElementName);

        // The xmlns attribute puts the elements in the namespace that LoadFormats binds to the
        // "ft" prefix; without it, its XPath queries would match nothing.
        xw.WriteAttributeString("version", "4.0");
        xw.WriteAttributeString("xmlns", "http://www.valnetix.com");

        // get just the user style formats
  			IEnumerable<CsvFileFormat> uf =
  				from fff in m_formats
  				where fff.IsUserFormat == true
  				select fff;

				foreach (CsvFileFormat format in uf.ToList())
        {
          xw.WriteStartElement("CsvFormat");

          xw.WriteAttributeString("authority", m_auth.Abbreviation);
          // These are the format's own semicolon and multi settings.
          xw.WriteAttributeString("useSemicolons", format.SemicolonSep.ToString());
          xw.WriteAttributeString("multi", format.Multi.ToString());
          xw.WriteElementString("Description", format.Description);

          xw.WriteStartElement("ColumnList");
          foreach (CsvFieldType col in format.ColumnMap.Keys)
          {
            int index = format.ColumnMap[col];
            // Unmapped fields are left out, so ReadFormat only ever sees defined indexes.
            if (index != CSV_COL_UNDEFINED)
            {
              xw.WriteStartElement("Column");
              xw.WriteAttributeString("fieldType", col.ToString());
              xw.WriteAttributeString("colIndex", index.ToString());
              xw.WriteAttributeString("header", format.ColumnHeaders[index]);
              xw.WriteEndElement();
            }
          }
          xw.WriteEndElement();

          xw.WriteEndElement();
        }

        xw.WriteEndElement();
      }
    }

    /// <summary>
    /// Appends matching formats to m_formats and returns silently when the file is missing. It can
    /// be called more than once, for example for a built-in file and then a user file.
    /// </summary>
    protected void LoadFormats(string filename, string rootNodeName, 
      Authority auth, bool bUserFormat)
    {
      if (!File.Exists(filename))
        return;

      XmlDocument doc = new XmlDocument();
      // With no resolver, external resources referenced by the document are not fetched during
      // Load.
      doc.XmlResolver = null;
      doc.Load(filename);
      XmlNamespaceManager nsm = new XmlNamespaceManager(doc.NameTable);
      nsm.AddNamespace("ft", "http://www.valnetix.com");

      // For root "Formats" and authority "XYZ" this gives
      // /ft:Formats/ft:CsvFormat[@authority='XYZ' or @authority='*'], so wildcard formats load for
      // every authority.
      string xpath = string.Format(
        "/ft:{0}/ft:CsvFormat[@authority='{1}' or @authority='*']",
        rootNodeName, auth.Abbreviation);
      XmlNodeList nl = doc.SelectNodes(xpath, nsm);
      if (nl != null)
      {
        foreach (XmlNode node in nl)
        {
          ReadFormat(node, nsm, bUserFormat);
        }
      }
    }

    /// <summary>
    /// A Description element and a useSemicolons attribute must be present. "multi" defaults to
    /// false, and MemberTypeFilter and PreProcess default to null when absent.
    /// </summary>
    private void ReadFormat(XmlNode node, XmlNamespaceManager nsm, bool bUserFormat)
    {
      string desc = node["Description"].InnerText;
      bool bSemi = bool.Parse(node.Attributes["useSemicolons"].InnerText);
      bool bMulti = false;
      if (node.Attributes["multi"] != null)
        bMulti = bool.Parse(node.Attributes["multi"].InnerText);
      string inclMemTypes = null;

      XmlNode ape = node.SelectSingleNode("ft:MemberTypeFilter", nsm);
      if (ape != null)
        inclMemTypes = ape.Attributes["include"].Value;
      string preOp = null;
      ape = node.SelectSingleNode("ft:PreProcess", nsm);
      if (ape != null)
        preOp = ape.Attributes["operation"].Value;

      // The format starts with no mappings; columns are added one by one below.
      CsvFileFormat ff = new CsvFileFormat(desc, null, null, 
        bSemi, inclMemTypes, preOp, bMulti, bUserFormat);
      XmlNodeList nl = node.SelectNodes("ft:ColumnList/ft:Column", nsm);
      if (nl != null)
      {
        foreach (XmlNode colNode in nl)
        {
          if (colNode.Attributes != null)
          {
            string fldType = colNode.Attributes["fieldType"].Value.Trim();
            int nIndex = int.Parse(colNode.Attributes["colIndex"].Value.Trim());
            string header = "";
            if (colNode.Attributes["header"] != null)
              header = colNode.Attributes["header"].Value.Trim();

            // Only the enum parse (case-insensitive) and AddMapping are inside the try, so unknown
            // field names are skipped while a non-numeric colIndex throws out of LoadFormats.
            try
            {
              CsvFieldType col = (CsvFieldType)
                Enum.Parse(typeof(CsvFieldType), fldType, true);
              ff.AddMapping(col, nIndex, header);
            }
            catch
            {
            }
          }
        }
      }
      // Added even when every column entry was skipped.
      m_formats.Add(ff);
    }
    #endregion

    public void ClearColumnMappings()
    {
      m_colMap.Clear();
      m_colHeaders.Clear();
    }

    /// <summary>
    /// CSV_COL_UNDEFINED unmaps the field. Any other index overwrites both maps, so two fields may
    /// share one column, and that column's header is whichever was set last.
    /// </summary>
    private void SetCsvColumnIndex(CsvFieldType col, int index, string header)
    {
      if (index == CSV_COL_UNDEFINED)
      {
        if (m_colMap.ContainsKey(col))
          m_colMap.Remove(col);
        if (m_colHeaders.ContainsKey(index))
          m_colHeaders.Remove(index);
        return;
      }

      // associate the column type with the column index         
      m_colMap[col] = index;
      m_colHeaders[index] = header;
    }

    /// <summary>
    /// Finds the field type whose display name equals fieldName, using the first match in enum
    /// order. An unknown name changes nothing.
    /// </summary>
    public void SetCsvColumnIndex(string fieldName, int index, string header)
    {
      foreach (CsvFieldType col in m_fieldNames.Keys)
      {
        if (m_fieldNames[col] == fieldName)
        {
          this.SetCsvColumnIndex(col, index, header);
          return;
        }
      }
    }

    /// <summary>
    /// Reads the header row with the current separator, so SemicolonSeparated or SelectedFormat
    /// must be set before calling.
    /// </summary>
    public string[] GetCsvColumnNames()
    {
      CsvFile csv = new CsvFile();
      return csv.GetColumnHeaders(m_inputFileName, m_bSemicolonSep ? ';' : ',');
    }

    /// <summary>
    /// Unmapped fields report CSV_COL_UNDEFINED rather than throwing.
    /// </summary>
    protected int GetCsvColumnIndex(CsvFieldType col)
    {
      if (!m_colMap.ContainsKey(col))
        return CSV_COL_UNDEFINED;
      // otherwise
      return m_colMap[col];
    }

    protected bool IsColumnPresent(CsvFieldType col)
    {
      int index = this.GetCsvColumnIndex(col);
      return index != CSV_COL_UNDEFINED;
    }

    /// <summary>
    /// Display names are returned in enum order, because m_fieldNames is a SortedList keyed by
    /// field type.
    /// </summary>
    public IEnumerable<string> GetAvailableFieldNames()
    {
      string[] strAry = new string[m_fieldNames.Count];
      int index = 0;

      foreach (CsvFieldType col in m_fieldNames.Keys)
      {
        strAry[index] = m_fieldNames[col];
        index++;
      }
      return strAry;
    }

    /// <summary>
    /// Returns the display name of the first field mapped to the column, or null. Passing -1
    /// matches the first unmapped field, since unmapped fields report -1.
    /// </summary>
    public string GetMappedFieldName(int csvColIndex)
    {
      foreach (CsvFieldType col in m_fieldNames.Keys)
      {
        int index = this.GetCsvColumnIndex(col);
        if (csvColIndex == index)
        {
          return m_fieldNames[col];
        }
      }

      return null;
    }

    /// <summary>
    /// Out-of-range indexes, including -1 for an unmapped column, read as an empty string. For
    /// fields ["a", " b "], column 1 gives "b" and column 5 gives "".
    /// </summary>
    protected string GetRowField(IList<string> fields, int colNum)
    {
      if (colNum >= 0 && colNum < fields.Count)
      {
        if (colNum < fields.Count)
        {
          string value = fields[colNum];
          return value.Trim();
        }
      }
      return string.Empty;
    }

    /// <summary>
    /// Qualifies the club's authority with its division: authority "XYZ" and division "N" give
    /// "XYZ|N", and an empty division gives "XYZ|". IDs count up from 1 for each import.
    /// </summary>
    protected ExternalClub AddClub(string name, string abbr, string loc, 
      string memNum, string divAbbr, string countryAbbr)
    {
      string authAbbr = string.Format("{0}|{1}", m_auth.Abbreviation, divAbbr);
      ExternalClub ec = new ExternalClub(m_nextClubID, name, 
        abbr, loc, memNum, authAbbr, countryAbbr);

      m_clubList.Add(ec);
      m_nextClubID++;
      return ec;
    }

    #region ICsvImporter Members

    /// <summary>
    /// Resets the per-import lists and restarts both ID counters at 1; m_unatClubs is not cleared
    /// here.
    /// </summary>
    public virtual void ImportData()
    {
      m_clubList.Clear();
      m_personList.Clear();
      m_warningList.Clear();
      m_nextClubID = 1;
      m_nextPersonID = 1;
    }

    /// <summary>
    /// A club ID of 0 means no club. With unattached IDs {3}, a person with Club1ID 3 and Club2ID 5
    /// ends with 0 and 5.
    /// </summary>
    public void UpdateUnattached()
    {
      if (!m_unatClubs.Any())
        return;

      // Get the club IDs of the unattached clubs
      IList<long> ids = m_unatClubs.Select((club) => { return club.ID; }).ToList();
      // Go through the masterlist and remove 
      // the unattached club IDs
      foreach (ExternalPerson p in m_personList)
      {
        if (p.Club1ID != 0 && ids.Contains(p.Club1ID))
          p.Club1ID = 0;
        if (p.Club2ID != 0 && ids.Contains(p.Club2ID))
          p.Club2ID = 0;
      }
    }

    #endregion

    /// <summary>
    /// Matches a few country names case-insensitively and returns a replacement spelling. Any other
    /// input, null or empty included, comes back unchanged.
    /// </summary>
    protected string FixCountryName(string c)
    {
      if (string.IsNullOrEmpty(c))
        return c;
      string cn = c;

      switch (c.ToLowerInvariant())
      {
        case "turkey":
          cn = "Türkiye";
          break;
        case "czech republic":
          cn = "Czechia";
          break;
        case "curaçao":
          cn = "Netherlands Antilles";
          break;
        case "vatican city":
          cn = "Vatican City State";
          break;
        case "ivory coast":
          cn = "Cote d'Ivoire";
          break;
        case "united states of america virgin islands":
          cn = "Virgin Islands";
          break;
        case "united states of america minor outlying islands":
          cn = "United States Minor Outlying Islands";
          break;
      }
      return cn;
    }

    #region Private Members

    /// <summary>
    /// Sentinel index meaning a field has no CSV column.
    /// </summary>
    private const int CSV_COL_UNDEFINED = -1;

    protected CsvFile m_csvFile = new CsvFile();
    protected string m_inputFileName = string.Empty;
    private string m_saveFormatDesc = string.Empty;
    /// <summary>
    /// Field type to CSV column index, the live mapping used while parsing rows.
    /// </summary>
    private Dictionary<CsvFieldType, int> m_colMap = new Dictionary<CsvFieldType, int>();
    /// <summary>
    /// CSV column index to the header text shown for that column.
    /// </summary>
    private Dictionary<int, string> m_colHeaders = new Dictionary<int, string>();

    /// <summary>
    /// Display name for each importable field type; this class only reads it.
    /// </summary>
    protected SortedList<CsvFieldType, string> m_fieldNames =
      new SortedList<CsvFieldType, string>();
    protected bool m_bSemicolonSep;
    protected bool m_bMulti;

    /// <summary>
    /// Clubs whose IDs UpdateUnattached strips from people.
    /// </summary>
    protected List<ExternalClub> m_unatClubs = new List<ExternalClub>();
    protected List<ExternalClub> m_clubList = new List<ExternalClub>();
    protected long m_nextClubID = 1;
    protected List<ExternalPerson> m_personList = new List<ExternalPerson>();
    protected long m_nextPersonID = 1;
    protected List<string> m_warningList = new List<string>();

    protected IUnitOfWork m_uow;
    protected Authority m_auth;
    protected IAuthorityData m_authData;
		protected ClubSynchronizer m_clubSync;
		protected PersonSynchronizer m_personSync;


    private IEnumerable<Division> m_allDivs;
    private List<Division> m_divsToInclude;
    #endregion

    /// <summary>
    /// Loads every division for the authority once, through the repository resolved from the IoC
    /// container.
    /// </summary>
    protected CsvImporterBase(IUnitOfWork uow, Authority auth, 
      ObjectSyncMode defaultMode)
    {
      m_uow = uow;
      m_auth = auth;
      m_authData = AuthDataFactory.GetAuthData(auth);
			m_clubSync = new ClubSynchronizer(uow, defaultMode); 
			m_personSync = new PersonSynchronizer(uow, defaultMode);

      m_formats = new List<CsvFileFormat>();
      m_selFormat = null;
      m_bDeletedFormats = false;

      IDivisionRepository divRepo = IoC.Resolve<IDivisionRepository>();
      m_allDivs = divRepo.GetAll(m_uow, m_auth);
      // A separate list, so removing divisions from DivisionsToInclude leaves AllDivisions whole;
      // every division starts out included.
      m_divsToInclude = new List<Division>(m_allDivs);
    }
  }

  /// <summary>
  /// Splits personal names into first, middle initial, last, suffix and nickname, with "(None)"
  /// standing for an empty first or last name.
  /// </summary>
  public static class NameConverter
  {
    private static readonly string kNoMiddleInitial = string.Empty;
    private static readonly string kNoNickName = string.Empty;
    private static readonly string kNoSuffix = string.Empty;
    private const string kNoName = "(None)";

    /// <summary>
    /// Strips asterisks and splits at the last comma. "Smith Jr., John A." gives last "Smith Jr."
    /// and first " John A." before the second overload refines them.
    /// </summary>
    public static void Convert(string fullName,
      out string first, out string middle,
      out string last, out string suffix, out string nick)
    {
      if (fullName.Contains("*"))
        fullName = fullName.Replace("*", string.Empty);
			fullName = fullName.Trim();
      // walk back to find the last comma.  Rather than cutting it off
      // we want to preserve all but the rightmost comma.  Since last
      // name is terminated by a comma, the comma left over will be
      // split out into the first name cleanly.
      int nComma = fullName.LastIndexOf(',');

      // Make sure there's a comma placeholder in the last name
      if (nComma == -1)
      {
        // A name with no comma becomes all last name: "Smith" turns into "Smith, (None)", and the
        // trimmed first then equals kNoName, so first-name parsing is skipped.
        fullName = string.Format("{0}, {1}", fullName, kNoName);
        // now re-do it
        nComma = fullName.LastIndexOf(',');
      }

      // don't need to Trim the last name; will get trimmed by Convert function
      last = fullName.Substring(0, nComma);
      first = fullName.Substring(nComma + 1);

      Convert(ref first, out middle, ref last, out suffix, out nick);

    }

    /// <summary>
    /// Both names are trimmed and cleaned, and all three outputs start empty, so callers always get
    /// non-null values.
    /// </summary>
    public static void Convert(ref string first, out string middle,
      ref string last, out string suffix, out string nick)
    {
      first = first.Trim();
      last = last.Trim();
      middle = kNoMiddleInitial;
      suffix = kNoSuffix;
      nick = kNoNickName;

      if (first.Contains("*"))
        first = first.Replace("*", string.Empty);

      if (last.Contains("*"))
        last = last.Replace("*", string.Empty);

      // First-name parsing runs only when there are at least two words and the name is not the
      // placeholder.
      int nSpace = first.LastIndexOf(' ');
      if (first != kNoName && nSpace != -1)
      {
        string[] trimmer = first.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

        // A last word of one letter once dots are removed is taken as the middle initial,
        // upper-cased: "John a." gives "A".
        string mi = trimmer[trimmer.Length - 1].Replace(".", string.Empty).Trim();
        if (mi.Length == 1)
        {
          middle = mi.ToUpper();
          trimmer[trimmer.Length - 1] = null;
        }

        // Scans back to index 1 only, so the first word is never taken as a nickname. The last
        // parenthesized word becomes the nickname with quotes removed: "John (Jack) A." gives nick
        // "Jack", middle "A" and first "John".
        for (int i = trimmer.Length - 1; i > 0; i--)
        {
          if (trimmer[i] != null &&
            trimmer[i].StartsWith("(", StringComparison.Ordinal) &&
            trimmer[i].EndsWith(")", StringComparison.Ordinal))
          {
            nick = trimmer[i].Substring(1, trimmer[i].Length - 2).
              Replace("\"", string.Empty).Trim();
            trimmer[i] = null;
            break;
          }
        }

        // splice together
        first = string.Empty;
        // Rejoins the remaining words with single spaces; the leading space is trimmed afterwards.
        foreach (string s in trimmer)
          if (s != null)
            first = string.Format("{0} {1}", first, s);
        first = first.Trim();
      }

      // A last word that matches the list case-insensitively, ignoring commas, becomes the suffix
      // without dots, and the text before the last space becomes the last name. "Smith Jr." gives
      // last "Smith" and suffix "Jr"; lone V and X also count as suffixes.
      nSpace = last.LastIndexOf(' ');
      if (last != kNoName && nSpace != -1)
      {
        string[] trimmer = last.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

        //suffix
        string sf = trimmer[trimmer.Length - 1].Replace(",", string.Empty).Trim();
        string[] suffixes = new string[] { "Jr", "Jr.", "Sr", "Sr.", "II", "III", "IV", "V",
                    "VI", "VII", "VIII", "IX", "X" };
        foreach (string sfx in suffixes)
        {
          if (0 == string.Compare(sfx, sf, true))
          {
            suffix = sfx.Replace(".", string.Empty).Trim();
            last = last.Substring(0, nSpace).Replace(",", string.Empty).Trim();
            break;
          }
        }
      }

      // Empty parts fall back to the placeholder: from "Smith," the first name is empty and
      // becomes "(None)".
      if (first.Length == 0)
        first = kNoName;
      if (last.Length == 0)
        last = kNoName;
    }


  }

}
