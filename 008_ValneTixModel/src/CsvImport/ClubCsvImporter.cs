using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using Kent.Boogaart.KBCsv;

using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.DBSync;
using ValneTix.Model.Repository;

namespace ValneTix.Model.CsvImport {
    /// <summary>
    /// Class to import club data from a CSV file.
    /// </summary>
    public class ClubCsvImporter : CsvImporterBase {
        private IEnumerable<FencingClub> m_importedClubs;
        private string m_defCountry;

        /// <summary>
        /// The default country abbreviation is applied only to rows whose own country is still
        /// empty after matching, so a country column that is present but blank in a row still falls
        /// back to it.
        /// </summary>
        public ClubCsvImporter(IUnitOfWork uow, Authority auth, string defCountryAbbr, ObjectSyncMode defaultMode) : base(uow, auth, defaultMode) {
            m_defCountry = defCountryAbbr;  // country to use if there is no country column

            IAuthorityData authData = AuthDataFactory.GetAuthData(auth);

            // configure the possible data fields.
            m_fieldNames.Add(CsvFieldType.ClubName, StringRepository.GetString(StringCode.CsvClubName));
            m_fieldNames.Add(CsvFieldType.ClubAbbr, StringRepository.GetString(StringCode.CsvClubAbbr));
            m_fieldNames.Add(CsvFieldType.ClubMemberNum, StringRepository.GetString(StringCode.CsvClubMemberNum));
            m_fieldNames.Add(CsvFieldType.ClubLocation, StringRepository.GetString(StringCode.CsvClubLocation));
            m_fieldNames.Add(CsvFieldType.Country, StringRepository.GetString(StringCode.CsvCountry));

            // The Division field is offered only when the authority has divisions, so
            // IsColumnPresent(Division) stays false for the other authorities.
            if (authData.HasDivisions)
                m_fieldNames.Add(CsvFieldType.Division, StringRepository.GetString(StringCode.CsvDivision));

            string defaultFile = PathManager.LocateDataFile("ClubCsvFormats.xml");
            // The built-in formats are loaded first and the user formats second, with the flag
            // marking which formats came from the user file.
            LoadFormats(defaultFile, "ClubCsvFormats", auth, false);

            string userFile = PathManager.LocateDataFile("UserClubCsvFormats.xml");
            LoadFormats(userFile, "ClubCsvFormats", auth, true);
        }

        public override IEnumerable<FencingClub> ImportedClubs => m_importedClubs;

        public override IEnumerable<Person> ImportedPeople => null;

        /// <summary>
        /// Read data from the input CSV file.
        /// </summary>
        public override void ImportData() {
            // The base call runs before the file is loaded, so whatever it prepares (the input
            // file name, the separator and the selected format) is in place before Load reads any
            // rows.
            base.ImportData();

            // Read in the CSV file. We'll let the members
            // of this layer take care of the semantics. Since no
            // particular header row is required in clubs.csv, we'll
            // ask to have the values in it treated as data values.
            // (Most events managers will include the header row,
            // though - it makes it easier to understand what the
            // columns are when opening it in Excel.)
            //
            // Since the default column header that will be used if
            // we treat the first row as data is "column" + i, and this
            // won't match any of the headings we know, that will not
            // be a problem.
            m_csvFile.Load(m_inputFileName, new CsvFile.ReadCsvLineFunc(OnReadLine),
                m_bSemicolonSep ? ';' : ',',
                SelectedFormat == null ? null : SelectedFormat.ColumnHeaders);

            // set corresponding object synchronization modes on the ExternalClub object
            SetSyncModes();
        }
        /// <summary>
        /// This is called once for each CSV row and always returns true, so a bad row adds a
        /// warning or is skipped but never stops the load.
        /// </summary>
        private bool OnReadLine(IList<string> rowFields, long lineNum) {
            // club name - required

            string clubName = string.Empty;
            if (IsColumnPresent(CsvFieldType.ClubName)) {
                clubName = GetRowField(rowFields, GetCsvColumnIndex(CsvFieldType.ClubName));
                // An empty club name only adds a warning. The club is still created with an empty
                // name, so it can be matched later through its member number.
                if (string.IsNullOrEmpty(clubName)) {
                    m_warningList.Add(
                        string.Format(StringRepository.GetString(StringCode.CsvClubNameMissing), lineNum));
                    // continue, we'll fix this as we go through the database rows.
                } else {
                    // unattached entries are not clubs; skip the row.
                    if (clubName.Contains(StringRepository.GetString(StringCode.Unattached))) {
                        return true;
                    } else if (PreProcessOp == "1") {
                        // PreProcessOp == "1" means club abbreviation with dash before club name.
                        int dashIndex = clubName.IndexOf(" - ", StringComparison.Ordinal);
                        // For example, "ABC - Fencing Club" becomes "Fencing Club". A name without
                        // " - " is kept as it is, and the abbreviation part is thrown away instead
                        // of being copied to clubAbbr.
                        if (dashIndex != -1)
                            clubName = clubName.Substring(dashIndex + 3).Trim();
                    }
                }
            }

            // club abbreviation - optional

            string clubAbbr = string.Empty;
            if (IsColumnPresent(CsvFieldType.ClubAbbr)) {
                clubAbbr = GetRowField(rowFields, GetCsvColumnIndex(CsvFieldType.ClubAbbr));
                // if it's missing, we'll make one up later.
            }

            // club member number - used with the abbreviation when determining
            // if two clubs are the same, and therefore optional

            string clubMemberNum = string.Empty;
            if (IsColumnPresent(CsvFieldType.ClubMemberNum)) {
                clubMemberNum = GetRowField(rowFields, GetCsvColumnIndex(CsvFieldType.ClubMemberNum));
            }

            // Modifying club's ID so that it's all upper-case, to avoid issues.
            clubMemberNum = clubMemberNum.ToUpper();

            // club location - optional

            string clubLoc = string.Empty;
            if (IsColumnPresent(CsvFieldType.ClubLocation)) {
                clubLoc = GetRowField(rowFields, GetCsvColumnIndex(CsvFieldType.ClubLocation));
                // we default a missing value to an empty string.
            }

            // division and country, if present, may be full names or abbreviations.
            // All names and abbreviations must match values already in the database.
            // If not, the system will attempt to fix them later.
            GetDivisionAndCountry(rowFields, lineNum, out string divAbbr, out string countryAbbr);

            // The default country is applied after GetDivisionAndCountry. That method may have set
            // the country from a division cell that actually held a country name, and in that case
            // the default is not used.
            if (string.IsNullOrEmpty(countryAbbr) && !string.IsNullOrEmpty(m_defCountry))
                countryAbbr = m_defCountry;

            // create a new entry in the list
            string id = $"{m_auth.Abbreviation}|{divAbbr}";
            ExternalClub club = new ExternalClub(m_nextClubID, clubName, clubAbbr, clubLoc, clubMemberNum, id, countryAbbr);

            m_clubList.Add(club);
            // Club IDs count up only for rows that are kept, so skipped rows leave no gaps in the
            // numbering.
            m_nextClubID++;

            return true;
        }

        //-----------------------------------------------------------------------------
        // helper routines
        //-----------------------------------------------------------------------------

        /// <summary>
        /// If there's a column for division/country, retrieve their abbreviations by using the abbreviations of the country and division
        /// that appear in the row, or, failing that, by attempting to match entire names with entries in the
        /// database. If this fails, it's still OK because we'll attempt to fix by associating clubs with divisions later, based
        /// on matching their member numbers.
        /// </summary>
        /// <param name="rowFields">the row of interest</param>
        /// <param name="lineNum">the line number (for reporting warnings)</param>
        /// <param name="divAbbr">out param: will contain division's abbreviation, if found, or empty string</param>
        /// <param name="countryAbbr">out param: will contain country's abbreviation, if found, or empty string</param>
        private void GetDivisionAndCountry(IList<string> rowFields, long lineNum, out string divAbbr, out string countryAbbr) {
            // Both out values start empty, so every early return still hands back defined strings.
            divAbbr = string.Empty;
            countryAbbr = string.Empty;

            if (IsColumnPresent(CsvFieldType.Country)) {
                countryAbbr = GetRowField(rowFields, GetCsvColumnIndex(CsvFieldType.Country));
                if (countryAbbr.Length == 0) {
                    m_warningList.Add(
                        string.Format(StringRepository.GetString(StringCode.CsvCountryMissing), lineNum));
                } else {
                    // See if we can match to the country abbreviation or to a country name. If we can't,
                    // we'll just default to the value in the database (later code).
                    ICountryRepository repo = IoC.Resolve<ICountryRepository>();
                    Country country = repo.GetByAbbr(m_uow, countryAbbr);
                    if (country == null) {
                        // An abbreviation lookup is tried first, then a name lookup. When neither
                        // matches, the country is cleared and a warning is added.
                        country = repo.GetByName(m_uow, FixCountryName(countryAbbr));
                        if (country == null) {
                            m_warningList.Add(
                                string.Format(StringRepository.GetString(StringCode.CsvCountryUnknown),
                                    countryAbbr, lineNum));
                            countryAbbr = string.Empty;
                        }
                    }
                    if (country != null) {
                        countryAbbr = country.Abbreviation;
                    }
                }
            }

            if (IsColumnPresent(CsvFieldType.Division)) {
                divAbbr = GetRowField(rowFields, GetCsvColumnIndex(CsvFieldType.Division));
                if (divAbbr.Length == 0) {
                    m_warningList.Add(
                        string.Format(StringRepository.GetString(StringCode.CsvDivisionMissing), lineNum));
                    // A blank division cell returns early, so divAbbr stays empty while any
                    // country found above is kept.
                    return;
                }

                // see if a repository can find the division
                if (divAbbr == "Utah/S.Idaho 1" || divAbbr == "Utah/S.Idaho 2") {
                    // Exception for FS USAPH CSV files. The importer does this correction (and others) as well.
                    divAbbr = "Utah-S.Idaho";
                }

                IDivisionRepository repo = IoC.Resolve<IDivisionRepository>();
                // An abbreviation lookup is tried first, then a name lookup, both limited to this
                // authority.
                Division division = repo.GetByAbbr(m_uow, m_auth, divAbbr);
                if (division == null) {
                    division = repo.GetByName(m_uow, m_auth, divAbbr);
                    if (division == null) {
                        // see if it's a country! This happens sometimes due to problems with 
                        // the external database. In such cases we'll repaire the file here.
                        //  Since we modify it, you won't see the error message.
                        ICountryRepository repoCountry = IoC.Resolve<ICountryRepository>();
                        // A division cell that holds a country name overwrites the country found
                        // in the country column, and no warning is added for it.
                        Country c = repoCountry.GetByName(m_uow, divAbbr);
                        if (c == null) {
                            // we couldn't find the division; that's OK, because we also have club's member
                            // numbers to go by, which is major component to match2 the algorithm.
                            m_warningList.Add(
                                string.Format(StringRepository.GetString(StringCode.CsvDivisionUnknown), divAbbr,
                                    lineNum));
                        } else {
                            countryAbbr = c.Abbreviation;
                        }
                        // Whichever way the lookup fails, the division is cleared so that no
                        // unknown abbreviation goes into the club ID.
                        divAbbr = string.Empty;
                    }
                }

                if (division != null) {
                    divAbbr = division.Abbreviation;
                }
            }
        }

        //-----------------------------------------------------------------------------
        // routines required by CsvImporterBase
        //-----------------------------------------------------------------------------

        // Verify that the passed column mappings support a proper import.
        public override bool ValidateMappings(bool bAllowMemNumWithoutName) {
            // We'll throw if any pre-requisites are not met, to be caught by the UI layer.

            // club name MUST be present
            int clubColNum = GetCsvColumnIndex(CsvFieldType.ClubName);
            // Only the club-name column is required. The bAllowMemNumWithoutName argument is not
            // read here.
            if (clubColNum == -1) {
                throw new FTValidationException(FTErrorCode.Validation_CsvNoClubName3);
            }

            return true;
        }

        /// <summary>
        /// Synchronize the imported data with the database.
        /// All-in-one routine. Modifies the database. Return true if successful, false if not.
        /// </summary>
        /// <returns>true for success, false otherwise
        ///   The GUI will determine what to do in case of failure. ImportStatus subclass
        ///   can be used to report details.</returns>
        public override bool ProcessImportedData(IDBSyncResponder resp) {
            ExternalDatabase database = new ExternalDatabase(Guid.NewGuid());
            // Clubs and people are passed together, and m_personList is expected to be empty in a
            // club import.
            bool ok = database.Synchronize(m_clubList, m_personList, m_clubSync, m_personSync,
               true,  // needed to auto-create Individual or Team objects because we don't track
                      // authority of club registrations.
               m_uow, resp);
            // Only a CLUB sync returns a non-null list of clubs!
            m_importedClubs = database.ImportedClubs.ToList();

            return ok;
        }

        // full path to Csv formats file
        protected override string GetUserFormatFileName(out string rootElementName) {
            rootElementName = "ClubCsvFormats";
            return Path.Combine(Path.Combine(PathManager.AppDataPath, "Data"), "UserClubCsvFormats.xml");
        }

        // based on available fields, set the synchronization mode of each club field
        private void SetSyncModes() {
            // A field whose column is missing is set to ManualUnlessInternalUnknown, so an absent column is never
            // taken to mean an empty value that should overwrite the stored data.
            m_clubSync.SetSyncMode(ClubSyncFields.Name,
                IsColumnPresent(CsvFieldType.ClubName) ? ObjectSyncMode.AcceptInternal : ObjectSyncMode.ManualUnlessInternalUnknown
            );
            m_clubSync.SetSyncMode(ClubSyncFields.Abbreviation,
                IsColumnPresent(CsvFieldType.ClubAbbr) ? ObjectSyncMode.AcceptInternal : ObjectSyncMode.ManualUnlessInternalUnknown
           );
            m_clubSync.SetSyncMode(ClubSyncFields.MemberNum,
                IsColumnPresent(CsvFieldType.ClubMemberNum) ? ObjectSyncMode.AcceptInternal : ObjectSyncMode.ManualUnlessInternalUnknown
           );
            m_clubSync.SetSyncMode(ClubSyncFields.Location,
                IsColumnPresent(CsvFieldType.ClubLocation) ? ObjectSyncMode.AcceptInternal : ObjectSyncMode.ManualUnlessInternalUnknown
           );
            m_clubSync.SetSyncMode(ClubSyncFields.Division,
                IsColumnPresent(CsvFieldType.Division) ? ObjectSyncMode.AcceptInternal : ObjectSyncMode.ManualUnlessInternalUnknown
           );
            m_clubSync.SetSyncMode(ClubSyncFields.Country,
                IsColumnPresent(CsvFieldType.Country) ? ObjectSyncMode.AcceptInternal : ObjectSyncMode.ManualUnlessInternalUnknown
           );
        }
    }
}
