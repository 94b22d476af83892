/*
 * Reads team registrations from CSV rows and adds them as teams to one team event. The constructor
 * registers the team-specific CSV column names and loads saved column formats, and
 * ValidateMappings checks that the columns a team needs are mapped. OnReadLine turns a row into a
 * staged TempTeam in m_importedTeams, resolving club, division, country and fencers through
 * repositories and logging problems to the warning list. ProcessImportedData later turns every
 * staged team into a Team on the event and reseeds it. The staged list links the two steps, so
 * rows must be read before processing, and ImportData empties the list before each run.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.IO;


using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.DBSync;
using ValneTix.Model.Repository;


using log4net;

namespace ValneTix.Model.CsvImport
{
    /// <summary>
    /// Importer for team events: rows are first staged in memory and only become Team objects on
    /// the event when ProcessImportedData runs.
    /// </summary>
    public class TeamEventRegCsvImporter : EventRegCsvImporter
    {
        //-----------------------------------------------------------
        #region Member Variables

        TeamEvent m_event = null;

        /// <summary>
        /// Filled by OnReadLine and emptied by ImportData. It is also checked for duplicates, so
        /// two rows with the same team name cannot both be staged.
        /// </summary>
        List<TempTeam> m_importedTeams = new List<TempTeam>();

        #endregion Member Variables

        //-----------------------------------------------------------
        #region Public Methods

        public TeamEventRegCsvImporter(TeamEvent ev, IUnitOfWork uow, ObjectSyncMode defaultMode) :
            base(uow, ev.Authority, defaultMode)
        {
            // The event supplies the duplicate-name check in OnReadLine and receives the teams in
            // ProcessImportedData.
            m_event = ev;

            // Adds the column names for team fields to the base map; the fourth fencer, the
            // alternate, gets name and member-number columns even though it is optional.
            m_fieldNames.Add(CsvFieldType.TeamName, StringRepository.GetString(StringCode.CsvTeamName));
            m_fieldNames.Add(CsvFieldType.ClubName, StringRepository.GetString(StringCode.CsvClubName));
            m_fieldNames.Add(CsvFieldType.Division, StringRepository.GetString(StringCode.CsvDivision));
            m_fieldNames.Add(CsvFieldType.Country, StringRepository.GetString(StringCode.CsvCountry));
            m_fieldNames.Add(CsvFieldType.TeamCaptain, StringRepository.GetString(StringCode.CsvTeamCaptain));
            m_fieldNames.Add(CsvFieldType.TeamFencerName1, StringRepository.GetString(StringCode.CsvTeamFencerName1));
            m_fieldNames.Add(CsvFieldType.TeamFencerName2, StringRepository.GetString(StringCode.CsvTeamFencerName2));
            m_fieldNames.Add(CsvFieldType.TeamFencerName3, StringRepository.GetString(StringCode.CsvTeamFencerName3));
            m_fieldNames.Add(CsvFieldType.TeamFencerName4, StringRepository.GetString(StringCode.CsvTeamFencerName4));
            m_fieldNames.Add(CsvFieldType.TeamFencerMemberNum1, StringRepository.GetString(StringCode.CsvTeamFencerMemNum1));
            m_fieldNames.Add(CsvFieldType.TeamFencerMemberNum2, StringRepository.GetString(StringCode.CsvTeamFencerMemNum2));
            m_fieldNames.Add(CsvFieldType.TeamFencerMemberNum3, StringRepository.GetString(StringCode.CsvTeamFencerMemNum3));
            m_fieldNames.Add(CsvFieldType.TeamFencerMemberNum4, StringRepository.GetString(StringCode.CsvTeamFencerMemNum4));

            // Loads the formats under the same root element name that GetUserFormatFileName
            // reports, so saved user formats and the shipped data file share one layout.
            string formatFile = PathManager.LocateDataFile("UserTeamRegCsvFormats.xml");
            LoadFormats(formatFile, "TeamRegCsvFormats", ev.Authority, true);
        }

        //-----------------------------------------------------------                
        public override bool ValidateMappings(bool bAllowMemNumWithoutName)
        {
            // The team name column is required because it identifies a row and is what the
            // duplicate check compares.
            if (GetCsvColumnIndex(CsvFieldType.TeamName) == -1) {
                throw new FTValidationException(FTErrorCode.Validation_CsvNoTeamName);
            }

            // Each of fencers 1 to 3 needs at least one mapped column, either name or member
            // number; fencer 4 is not checked because it is the optional alternate.
            if ((GetCsvColumnIndex(CsvFieldType.TeamFencerName1) == -1)
                && (GetCsvColumnIndex(CsvFieldType.TeamFencerMemberNum1) == -1)) {
                throw new FTValidationException(FTErrorCode.Validation_CsvNoTeamFencer1);
            }

            if ((GetCsvColumnIndex(CsvFieldType.TeamFencerName2) == -1)
                && (GetCsvColumnIndex(CsvFieldType.TeamFencerMemberNum2) == -1)) {
                throw new FTValidationException(FTErrorCode.Validation_CsvNoTeamFencer2);
            }

            if ((GetCsvColumnIndex(CsvFieldType.TeamFencerName3) == -1)
                && (GetCsvColumnIndex(CsvFieldType.TeamFencerMemberNum3) == -1)) {
                throw new FTValidationException(FTErrorCode.Validation_CsvNoTeamFencer3);
            }

            return true;
        }

        public override void ImportData()
        {
            // Clearing first stops teams staged by an earlier run from being added again and from
            // being reported as duplicates of themselves.
            m_importedTeams.Clear();
            base.ImportData();
        }

        #endregion Public Methods

        //-----------------------------------------------------------
        #region Member Methods
                
        protected override bool OnReadLine(IList<String> rowFields, long lineNum)
        {
            StringBuilder sb = new StringBuilder();
                        
            //retrieve Event Name
            string eventName = GetRowField(rowFields, GetCsvColumnIndex(CsvFieldType.EventName));

            //if event specified, attempt to match event with current
            if (!IsMatchingEvent(eventName)) {
                // Rows that belong to another event are skipped. This method returns true for
                // every outcome, including rows it rejects.
                return true;
            }

            // A row without a team name is dropped and no team is staged for it.
            string teamName = GetRowField(rowFields, GetCsvColumnIndex(CsvFieldType.TeamName));
            if (String.IsNullOrEmpty(teamName)) {                            
                sb.AppendLine(String.Format("The team on line {0} is missing a name.", lineNum));
                return true;
            }

            // A name already staged or already on the event is rejected case-insensitively, so
            // "Blades" after "BLADES" is skipped.
            if (IsDuplicateTeamName(teamName)) {                            
                sb.AppendLine(String.Format("A team named '{0}' is already in this event.", teamName));
                return true;
            }
            
            // The captain stays an empty string when its column is not mapped.
            string captain = "";
            if (GetCsvColumnIndex(CsvFieldType.TeamCaptain) != -1) {                
                captain = GetRowField(rowFields, GetCsvColumnIndex(CsvFieldType.TeamCaptain));
            }
                                    
            Division div;
            Country country;
            // Division and country lookups add their own warnings; either out value can be null.
            GetDivisionAndCountry(rowFields, lineNum, out div, out country);

            FencingClub club = null;
            // The club stays null when its column is missing, its cell is empty or no similar club
            // is found; the last two cases add a warning.
            if (GetCsvColumnIndex(CsvFieldType.ClubName) != -1) {

                string clubName = GetRowField(rowFields, GetCsvColumnIndex(CsvFieldType.ClubName));
                if (String.IsNullOrEmpty(clubName)) {
                    m_warningList.Add(String.Format("Team '{0}' is missing a club name, assuming Unattached.", teamName));
                }
                else {                    
                    IClubRepository clubRep = IoC.Resolve<IClubRepository>();
                    // When several similar clubs match, the first one returned is used.
                    IEnumerable<FencingClub> clubs = clubRep.GetSimilarClubs(m_uow, clubName, "");
                    if (clubs.Any()) {
                        // Take first one and proceed
                        club = clubs.First();
                    }
                    else {
                        m_warningList.Add(String.Format("Club '{0}' for team '{1}' was not found in the database, assuming Unattached.", clubName, teamName));
                    }
                }
            }

            //check fencers            
            List<Person> fencers = new List<Person>();
            // Fencers 1 to 3 are looked up in order. Any not found are left out with a warning, so
            // a staged team can have fewer than three fencers.
            for (int i = 0; i < 3; i++) {
                CsvFieldType[] nameFields = { CsvFieldType.TeamFencerName1, CsvFieldType.TeamFencerName2, CsvFieldType.TeamFencerName3 };
                CsvFieldType[] numFields = { CsvFieldType.TeamFencerMemberNum1, CsvFieldType.TeamFencerMemberNum2, CsvFieldType.TeamFencerMemberNum3 };
                Person fencer = FindFencer(rowFields, teamName, i + 1, numFields[i], nameFields[i]);
                if (fencer != null) {
                    fencers.Add(fencer);
                }
            }

            //alternate is optional
            int nAltNameCol = GetCsvColumnIndex(CsvFieldType.TeamFencerName4);
            int nAltMemNumCol = GetCsvColumnIndex(CsvFieldType.TeamFencerMemberNum4);
            // The alternate is only looked up when at least one of its two columns is mapped, so a
            // format without them creates no warnings.
            if ((nAltNameCol != -1) || (nAltMemNumCol != -1)) {
                Person alt = FindFencer(rowFields, teamName, 4, CsvFieldType.TeamFencerMemberNum4, CsvFieldType.TeamFencerName4);
                if (alt != null) {
                    fencers.Add(alt);
                }
            }

            //set up the team - we'll store the team away for now
            TempTeam team = new TempTeam();
            team.TeamName = teamName;
            team.Captain = captain;
            team.Club = club;
            team.Division = div;
            team.Country = country;
            team.Fencers = fencers;

            // The row is only staged here; nothing is added to the event until
            // ProcessImportedData.
            m_importedTeams.Add(team);

            return true;
        }

        //-----------------------------------------------------------        
        bool IsDuplicateTeamName(string teamName)
        {
            //check for dup in csv
            bool match1 = m_importedTeams.Select(tt => tt.TeamName).Any(tn => String.Compare(teamName, tn, StringComparison.OrdinalIgnoreCase) == 0);

            //check for dup event
            bool match2 = m_event.AllTeams.Any(t => String.Compare(teamName, t.Name, StringComparison.OrdinalIgnoreCase) == 0);

            // True when the name matches a team staged in this import or a team already in the
            // event, ignoring case in both checks.
            return (match1 || match2);
        }

        //-----------------------------------------------------------
        void GetDivisionAndCountry(IList<String> rowFields, long lineNum, out Division div, out Country c)
        {
            // Both outputs start as null, so a missing column or a failed lookup leaves them null.
            c = null;
            div = null;

            //---Handle Country
            if (IsColumnPresent(CsvFieldType.Country)) {
                // The country cell is first tried as an abbreviation, then as a full name after
                // FixCountryName, and a warning is added only when both fail.
                string country = GetRowField(rowFields, GetCsvColumnIndex(CsvFieldType.Country));
                if (country.Length == 0) {
                    m_warningList.Add(String.Format(StringRepository.GetString(StringCode.CsvCountryMissing), lineNum));
                }
                else {
                    ICountryRepository cRep = IoC.Resolve<ICountryRepository>();
                    c = cRep.GetByAbbr(m_uow, country);
                    if (c == null) {
                        c = cRep.GetByName(m_uow, FixCountryName(country));
                        if (c == null) {
                            m_warningList.Add(String.Format(StringRepository.GetString(StringCode.CsvCountryUnknown), country, lineNum));
                        }
                    }
                }
            }

            //---Handle Division
            if (IsColumnPresent(CsvFieldType.Division)) {
                string label = GetRowField(rowFields, GetCsvColumnIndex(CsvFieldType.Division));
                if (label.Length == 0) {
                    m_warningList.Add(String.Format(StringRepository.GetString(StringCode.CsvDivisionMissing), lineNum));
                    // An empty division cell ends the method here; the country has already been
                    // handled, so it is kept.
                    return;
                }

                // The division label is tried as an abbreviation, then as a name, both for this
                // authority. If both fail, it is tried as a country name.
                IDivisionRepository divRep = IoC.Resolve<IDivisionRepository>();
                div = divRep.GetByAbbr(m_uow, m_auth, label);
                if (div == null) {
                    div = divRep.GetByName(m_uow, m_auth, label);
                    //to support countries in Division column                    
                    if (div == null) {
                        ICountryRepository cRep = IoC.Resolve<ICountryRepository>();
                        Country labelCountry = cRep.GetByName(m_uow, label);
                        if (labelCountry == null) {
                            m_warningList.Add(String.Format(StringRepository.GetString(StringCode.CsvDivisionUnknown), label, lineNum));
                        }
                        else {
                            // A country found in the Division column replaces any country taken
                            // from the Country column on this row, and no division is set.
                            c = labelCountry;
                        }
                    }
                }
            }
        }

        //-----------------------------------------------------------
        Person FindFencer(IList<String> rowFields, string teamName, int fencerNum, CsvFieldType memNumField, CsvFieldType fullNameField)
        {
            // When the member-number column is mapped, it alone decides the match and the name
            // column is never read, even if it is mapped too.
            if (GetCsvColumnIndex(memNumField) != -1)
            {
                // The member number is upper-cased before lookup, so "ab123" is looked up as
                // "AB123".
                string memNum = GetRowField(rowFields, GetCsvColumnIndex(memNumField)).ToUpper();
                if (string.IsNullOrEmpty(memNum))
                {
                    m_warningList.Add(string.Format(StringRepository.GetString(StringCode.CsvTeamFencerNoMemNum), fencerNum, teamName));
                    return null;
                }

                // Lookup is by member number within this importer's authority; a miss adds a
                // warning and returns null.
                Person fencer = m_perRep.GetByMemberNum(m_uow, m_auth, memNum);
                if (fencer != null)
                {
                    return fencer;
                }

                m_warningList.Add(string.Format(StringRepository.GetString(StringCode.CsvTeamFencerNotFoundByMemNum), memNum, teamName));
                return null;
            }

            string fullName = GetRowField(rowFields, GetCsvColumnIndex(fullNameField));
            if (string.IsNullOrEmpty(fullName)) {
                m_warningList.Add(string.Format(StringRepository.GetString(StringCode.CsvTeamFencerNoName), fencerNum, teamName));
                return null;
            }

            string first, middle, last, preSuffix, postSuffix;
            // The full name is split into parts, but only the first and last parts are used for
            // matching.
            NameConverter.Convert(fullName, out first, out middle, out last, out preSuffix, out postSuffix);

            //try to match first w/ first name, or nickname
            IList<Person> fencers = m_perRep.GetByLastName(m_uow, last).ToList();
            foreach (Person p in fencers) {
                if (String.Compare(p.FirstName, first, StringComparison.CurrentCultureIgnoreCase) == 0) {
                    return p;
                }
                if (String.Compare(p.NickName, first, StringComparison.CurrentCultureIgnoreCase) == 0) {
                    return p;
                }                
            }

            m_warningList.Add(string.Format(StringRepository.GetString(StringCode.CsvTeamFencerNotFoundByName), fullName, teamName));
            return null;
        }

        //-----------------------------------------------------------
        public override bool ProcessImportedData(IDBSyncResponder responder)
        {
            //go through imported teams and add to event
            foreach (TempTeam tt in m_importedTeams) {

                // Each staged team becomes a Team of this event, copying its name, captain, club,
                // division, country and the fencers that were found.
                Team team = new Team(m_event);
                team.Name = tt.TeamName;
                team.Captain = tt.Captain;
                team.SetClub(tt.Club);
                team.SetDivision(tt.Division);
                team.SetCountry(tt.Country);

                foreach (Person p in tt.Fencers) {
                    team.AddFencer(p);
                }
                // New teams are added as Absent.
                m_event.AddTeam(team, CheckInState.Absent, true);
            }
            // Seeding runs only when at least one team was staged. The second argument is true
            // only when the seeds have not been changed by hand.
            if (m_importedTeams.Any())
            {
                m_event.DoInitialSeeding(true, !m_event.DidManualSeedChange);
            }
            return true;
        }
        
        /// <summary>
        /// Saved user formats go to Data\UserTeamRegCsvFormats.xml under AppDataPath, with the same
        /// root element name that the constructor loads.
        /// </summary>
        protected override string GetUserFormatFileName(out string rootElementName) {
            rootElementName = "TeamRegCsvFormats";
            return Path.Combine(Path.Combine(PathManager.AppDataPath, "Data"), "UserTeamRegCsvFormats.xml");            
        }

        #endregion Member Methods

        //-------------------------------------------------------------
        #region TempTeam Class

        private class TempTeam
        {
            /// <summary>
            /// Holds a row's resolved values between reading and processing; Club, Division and
            /// Country can be null, and Fencers holds only the fencers that were found.
            /// </summary>
            public string TeamName {
                get;
                set;
            }

            public string Captain {
                get;
                set;
            }

            public FencingClub Club {
                get;
                set;
            }

            public Division Division {
                get;
                set;
            }

            public Country Country {
                get;
                set;
            }

            public List<Person> Fencers {
                get;
                set;
            }
        }

        #endregion TempTeam Class

    }
}
