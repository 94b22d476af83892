/*
 * Declares the CSV field kinds a column can map to, and the contract of a CSV member importer. The
 * interface is laid out in stages: choose a file and separator, pick or save a format, map CSV
 * columns to field names and validate them, import the rows, then process the result through an
 * IDBSyncResponder. Between those stages it exposes the parsed external clubs and people, a
 * warning list, division filtering, and the clubs and people brought into the model.
 */
using log4net;
using System.Collections.Generic;

using DBSync = ValneTix.Model.DBSync;

namespace ValneTix.Model.CsvImport
{
    public enum CsvFieldType
    {
        FullName,     // includes first/middle/last/suffix/nick
        FirstName,
        MiddleName,
        LastName,
        Suffix,
        NickName,

		Gender,
        BirthDate,
        BDVerified,

        /// <summary>
        /// Ratings come as one column per weapon, for weapon ratings and referee ratings alike.
        /// </summary>
        FoilWeapRating,
        EpeeWeapRating,
        SaberWeapRating,

        FoilRefRating,
        EpeeRefRating,
        SaberRefRating,

        MemberNum,
        MemberType,
        MemberExpiration,

        CanFenceLocal,
        CanFenceRegional,

        ClubName,
        ClubAbbr,
        ClubMemberNum,

        Club2Name,
        Club2Abbr,
        Club2MemberNum,

        Division,
		Country,
		Region,
        ClubLocation,
        EventName,
		RegNotes,
		CheckedIn,
        RegFeePaid,
        EventFeePaid,

        PointRank,
        PointValue,

        PointListName,
        PointListGender,
        PointListWeapon,

        /// <summary>
        /// Team rows carry up to four fencers, each both by name and by member number.
        /// </summary>
        TeamName,
        TeamCaptain,
        TeamFencerName1,
        TeamFencerName2,
        TeamFencerName3,
        TeamFencerName4,
        TeamFencerMemberNum1,
        TeamFencerMemberNum2,
        TeamFencerMemberNum3,
        TeamFencerMemberNum4
    }

    public interface ICsvImporter
    {
        // Initial user parameters
        string InputFileName { get; set; }
        
		bool AllowSemicolons { get; }
        bool SemicolonSeparated { get; set; }

        // Multi-Stage Processing
        bool Multi { get; }

        // Format Selection
        IEnumerable<CsvFileFormat> Formats { get; }
        CsvFileFormat SelectedFormat { get; set; }

        // Saving New Formats
        string SaveFormatDesc { get; set; }

        // Subset by Division
        bool NeedDivisionSelection { get; }
        IEnumerable<Core.Division> AllDivisions { get; }
        /// <summary>
        /// Exposed as a List with only a getter, so callers change the selection in place rather
        /// than assigning a new one.
        /// </summary>
        List<Core.Division> DivisionsToInclude { get; }

        // Generic Reporting
        bool IsImportingClubs { get; }
        IEnumerable<string> WarningList { get; }

        // General-Purpose Members List
        IEnumerable<DBSync.ExternalClub> ClubList { get; }
        IEnumerable<DBSync.ExternalPerson> PersonList { get; }

        // For Review/Reassign
        List<DBSync.ExternalClub> UnattachedClubs { get; }
        void UpdateUnattached();

        // Main-Use Import Members List
        IEnumerable<Core.FencingClub> ImportedClubs { get; }
        IEnumerable<Core.Person> ImportedPeople { get; }

        // Column Mapping
        string[] GetCsvColumnNames();
        IEnumerable<string> GetAvailableFieldNames();

        /// <summary>
        /// Works from a CSV column index, the opposite direction to SetCsvColumnIndex, which takes
        /// a field name together with an index and a header.
        /// </summary>
        string GetMappedFieldName(int csvColIndex);
        void ClearColumnMappings();
        void SetCsvColumnIndex(string fieldName, int index, string header);
        bool ValidateMappings(bool bAllowMemNumWithoutName);

        // Save off implied formats
        void SaveFormats();
        void DeleteFormat(CsvFileFormat format);

        // Input
        void ImportData();

        // elaboration
        bool ProcessImportedData(DBSync.IDBSyncResponder resp);
    }
}
