/*
 * Imports a USFA XML export into a tournament: the file is checked against a schema and its
 * Tournament ID against the tournament's external ID, then clubs and people are parsed, matched to
 * stored records and persisted, and referees and event registrations are synchronized.
 * LoadAndValidateXML must run first, since it sets the document, namespace manager and tournament
 * that every later method reads. ImportClubs returns the club map ImportPeople needs, and
 * ImportPeople returns the person map LoadReferees and UpdateEvents consume. Changes are appended
 * to one shared log, and new registrations reach the events through the visitor callbacks they
 * dispatch back into this class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Schema;

using log4net;
using ValneTix.Common;
using ValneTix.Model.Repository;
using ValneTix.Model.DBSync;


namespace ValneTix.Model.Core
{
    /// <summary>
    /// Acts as an event visitor so that events can call back into VisitIndividualEvent or
    /// VisitTeamEvent when registrations are added, letting one call site handle both event kinds.
    /// </summary>
    public class UsfaXmlCompetitorImporter : IEventVisitor
    {
        private static ILog s_log = LogManager.GetLogger(typeof(UsfaXmlCompetitorImporter));

        /// <summary>
        /// Parsed document and namespace manager are only set once schema validation passes in
        /// LoadAndValidateXML; every Load and Update method queries through them and needs them in
        /// place.
        /// </summary>
        private XmlDocument m_doc;
        private XmlNamespaceManager m_nsm;
        /// <summary>
        /// Tournament the import targets; its external ID is checked against the file, and its
        /// authority, referees and registration fees are read and updated by later steps.
        /// </summary>
        private Tournament m_tournament;
        /// <summary>
        /// Collects schema error messages for one validation pass; ValidateFile clears it before
        /// reading, so it only reflects the most recent file.
        /// </summary>
        private List<string> m_xsdErrors = new List<string>();
        /// <summary>
        /// Change log shared by every step that modifies data (fees, start times, referees, added
        /// or scratched fencers, teams) and also handed to the person synchronizer; this class only
        /// appends to it.
        /// </summary>
        private List<SyncLogEntry> m_log = new List<SyncLogEntry>();


        /// <summary>
        /// Exposes the accumulated change entries so a caller can show what the import altered.
        /// </summary>
        public IEnumerable<SyncLogEntry> ChangeLog { get { return m_log; } }

        /// <summary>
        /// Returns the live error list, so its contents change if another file is validated
        /// afterwards.
        /// </summary>
        public List<string> ValidationErrors { get { return m_xsdErrors; } }

        /// <summary>
        /// Returns false either when the schema reports errors, in which case no document is
        /// loaded, or when the file's TournamentID does not match the tournament; structural
        /// problems after a valid schema pass throw FTValidationException instead. The tournament
        /// is stored before validation, so it is set even on a false result.
        /// </summary>
        public bool LoadAndValidateXML( string fname, Tournament t )
        {
            m_tournament = t;
            // Validation runs as a separate streaming pass before the DOM load, filling
            // m_xsdErrors through ValidationEventHandler.
            ValidateFile( fname );
            if ( m_xsdErrors.Any() )
            {
                StringBuilder sb = new StringBuilder();
                // All messages are joined one per line so the log holds a single entry covering
                // the whole failure.
                foreach ( string err in m_xsdErrors )
                {
                    sb.AppendLine( err );
                }
                s_log.Error( "USFA XML XSD validation falied: " + sb?.ToString() );
                return false;
            }

            m_doc = new XmlDocument();
            try
            {
                m_doc.Load( fname );
            }
            catch ( Exception ex )
            {
                s_log.Error( "Unable to load USFA XML", ex );
                throw new FTValidationException( FTErrorCode.Unknown );
            }
            // The namespace prefix registered here is what every XPath in this class uses, so
            // elements are matched only when they live in this namespace.
            m_nsm = new XmlNamespaceManager( m_doc.NameTable );
            m_nsm.AddNamespace( "usfa", "https://member.usafencing.org/" );

            // validate the list is for this tournament
            if ( m_doc.DocumentElement == null )
            {
                s_log.Error( "Null document element" );
                throw new FTValidationException( FTErrorCode.Unknown );
            }
            // Compares the qualified name, so a root written with a prefix would fail this check
            // even if its local name matched.
            if ( m_doc.DocumentElement.Name != "FencingData" )
            {
                s_log.Error( "Root element not valid" );
                throw new FTValidationException( FTErrorCode.Unknown );
            }
            XmlNode tournNode = m_doc.SelectSingleNode( "/usfa:FencingData/usfa:Tournament", m_nsm );
            if ( tournNode == null )
            {
                s_log.Error( "Tournament element missing" );
                throw new FTValidationException( FTErrorCode.Unknown );
            }
            if ( tournNode.Attributes == null )
            {
                s_log.Error( "Tournament element attributes missing" );
                throw new FTValidationException( FTErrorCode.Unknown );
            }

            string id;
            try
            {
                // Indexing a missing attribute yields null and reading Value then throws, which
                // the catch turns into a validation exception.
                id = tournNode.Attributes["TournamentID"].Value;
            }
            catch
            {
                s_log.Error( "Unable to get ID attribute" );
                throw new FTValidationException( FTErrorCode.Unknown );
            }

            // The comparison ignores case, so an ID of "ab12" matches an external ID whose string
            // form is "AB12".
            if ( string.Compare( id, t.ExternalID.ToString(), StringComparison.InvariantCultureIgnoreCase ) != 0 )
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads the whole file once through a validating reader purely for its side effect: each
        /// schema problem reaches ValidationEventHandler and lands in m_xsdErrors.
        /// </summary>
        private void ValidateFile( string fname )
        {
            s_log.InfoFormat( "Validating {0}...", fname );

            XmlSchema xsd;
            // The schema file is located by name through PathManager; problems in the schema
            // itself go to the same handler as document errors.
            using ( XmlReader schemaReader = XmlReader.Create( PathManager.LocateSchemaFile( "UsfaImport.xsd" ) ) )
            {
                xsd = XmlSchema.Read( schemaReader, ValidationEventHandler );
            }
            XmlSchemaSet schemaSet = new XmlSchemaSet();
            schemaSet.Add( xsd );

            XmlReaderSettings settings = new XmlReaderSettings();
            settings.ValidationType = ValidationType.Schema;
            settings.Schemas = schemaSet;
            // Warnings are requested, but the handler keeps only errors, so warnings have no
            // effect on the result.
            settings.ValidationFlags = XmlSchemaValidationFlags.ReportValidationWarnings | XmlSchemaValidationFlags.ProcessIdentityConstraints;
            settings.ValidationEventHandler += ValidationEventHandler;
            m_xsdErrors.Clear();

            using ( XmlReader reader = XmlReader.Create( fname, settings ) )
            {
                // The loop body is empty because reading each node is what triggers validation.
                while ( reader.Read() )
                {
                }
            }
        }

        private void ValidationEventHandler( object sender, System.Xml.Schema.ValidationEventArgs args )
        {
            if ( args.Severity == XmlSeverityType.Error && args.Exception != null )
            {
                m_xsdErrors.Add( string.Format( "Line {0}, pos {1}: {2}",
                    args.Exception.LineNumber,
                    args.Exception.LinePosition,
                    args.Exception.Message ) );
            }
        }

        /// <summary>
        /// Turns every Club element into an ExternalClub by copying its non-empty, trimmed
        /// attributes; attributes with other names are ignored. A Club with no attributes at all
        /// throws FTValidationException.
        /// </summary>
        public List<ExternalClub> LoadClubs()
        {
            XmlNodeList clubNodes = m_doc.SelectNodes( "/usfa:FencingData/usfa:ClubDatabase/usfa:Club", m_nsm );
            if ( clubNodes == null )
            {
                s_log.Error( "Unable to get Club nodes" );
                throw new FTValidationException( FTErrorCode.Unknown );
            }

            List<ExternalClub> result = new List<ExternalClub>();
            foreach ( XmlNode clubNode in clubNodes )
            {
                if ( clubNode.Attributes == null )
                {
                    s_log.Error( "No attributes on Club node" );
                    throw new FTValidationException( FTErrorCode.Unknown );
                }

                ExternalClub extClub = new ExternalClub();

                foreach ( XmlAttribute att in clubNode.Attributes )
                {
                    // Blank or whitespace-only attributes are skipped, so the corresponding
                    // ExternalClub property keeps its default.
                    string val = att.Value?.Trim();
                    if ( string.IsNullOrEmpty( val ) )
                    {
                        continue;
                    }

                    switch ( att.Name )
                    {
                        case "USFAMemberNum":
                            // The member number is kept both as a numeric ID, which becomes the
                            // key of ImportClubs' result map, and as text used for repository
                            // lookup; a non-numeric value makes long.Parse throw.
                            extClub.ID = long.Parse( val );
                            extClub.MemberNum = val;
                            break;
                        case "Name":
                            extClub.Name = val;
                            break;
                        case "Abbreviation":
                            extClub.Abbreviation = val;
                            break;
                        case "Location":
                            extClub.Location = val;
                            break;
                        case "Country":
                            // Country codes are upper-cased so, for example, "usa" and "USA"
                            // resolve to the same stored country.
                            extClub.CountryAbbr = val.ToUpper();
                            break;
                        case "Division":
                            // The division name is translated into the stored "USFA|..." form that
                            // the division repository is queried with.
                            extClub.AuthDivAbbr = GetDivision( val );
                            break;
                    }
                }

                result.Add( extClub );
            }

            return result;
        }

        /// <summary>
        /// Matches each external club to a stored club, asks the responder to resolve ambiguous
        /// ones, then creates or synchronizes and persists each club. Returns a map from external
        /// club ID to stored club, or null when the responder declines; that null return happens
        /// before anything is persisted.
        /// </summary>
        public Dictionary<long, FencingClub> ImportClubs( IUnitOfWork uow,
            List<ExternalClub> toImport, IUsfaXmlImportResponder resp )
        {
            IClubRepository clubRepo = IoC.Resolve<IClubRepository>();
            ICountryRepository countryRepo = IoC.Resolve<ICountryRepository>();
            IDivisionRepository divRepo = IoC.Resolve<IDivisionRepository>();

            EditClubHelper editHelper = new EditClubHelper( clubRepo, uow );

            // A null value in matches means "create a new club"; a non-null value is the stored
            // club to update.
            Dictionary<ExternalClub, FencingClub> matches = new Dictionary<ExternalClub, FencingClub>();
            Dictionary<ExternalClub, IEnumerable<FencingClub>> similar = new Dictionary<ExternalClub, IEnumerable<FencingClub>>();

            foreach ( ExternalClub xc in toImport )
            {
                // First just look by member num
                FencingClub ftClub = null;
                // A club without a member number skips the direct lookup and falls through to name
                // similarity.
                if ( !string.IsNullOrEmpty( xc.MemberNum ) )
                {
                    ftClub = clubRepo.GetByMemberNum( uow, xc.MemberNum );
                }

                if ( ftClub != null )
                {
                    // We already have this club
                    matches.Add( xc, ftClub );
                }
                else
                {
                    // New club, or we don't have member # recorded. Look for similar
                    IEnumerable<FencingClub> similarClubs = editHelper.GetSimilarNamedClubs( xc.Name, 0 );
                    // Enumerables from GetSimilarNamedClubs are walked several times here (Any,
                    // Count, First), so each call re-enumerates the helper's result.
                    if ( similarClubs.Any() )
                    {
                        // The club has a similar name to one or more other clubs
                        if ( similarClubs.Count() == 1 &&
                            string.Compare( xc.Name, similarClubs.First().Name, StringComparison.CurrentCultureIgnoreCase ) == 0 )
                        {
                            // Only one other club and it has same name, assume same club
                            matches.Add( xc, similarClubs.First() );
                        }
                        else
                        {
                            // There are multiple similar clubs, record for review by the user
                            similar.Add( xc, similarClubs );
                        }
                    }
                    else
                    {
                        // Add as a new club
                        matches.Add( xc, null );
                    }
                }
            }

            if ( similar.Any() )
            {
                // Ask how to resolve duplicates
                Dictionary<ExternalClub, FencingClub> merges = resp.MatchSimilarClubs( similar );
                // A null result from the responder is treated as cancellation of the whole club
                // import.
                if ( merges == null )
                {
                    return null;
                }
                foreach ( ExternalClub xc in merges.Keys )
                {
                    // Adding a club that is already a key in matches would make Dictionary.Add
                    // throw, so the responder's keys are expected to come only from the similar
                    // set.
                    matches.Add( xc, merges[xc] );
                }
            }

            // Now complete the updates and imports
            Dictionary<long, FencingClub> result = new Dictionary<long, FencingClub>();
            foreach ( ExternalClub xc in matches.Keys )
            {
                FencingClub ftClub = matches[xc];
                if ( ftClub == null )
                {
                    // New
                    ftClub = new FencingClub();
                    ftClub.Name = xc.Name;
                    ftClub.Abbreviation = xc.Abbreviation;
                    ftClub.MemberNum = xc.MemberNum;
                    ftClub.Location = xc.Location;

                    // New clubs get their country and division from repository lookups by code;
                    // what is assigned when a code is unknown depends on those repositories.
                    ftClub.Country = countryRepo.GetByAbbr( uow, xc.CountryAbbr );
                    ftClub.Division = divRepo.GetByAuthDivStr( uow, xc.AuthDivAbbr );
                }
                else
                {
                    SynchronizeClub( uow, xc, ftClub );
                }

                // Each club is persisted in its own transaction, so clubs already saved stay saved
                // if a later one fails.
                uow.BeginTransaction();
                clubRepo.Persist( uow, ftClub );
                uow.EndTransaction();

                // Two external clubs with the same ID would make this Add throw.
                result.Add( xc.ID, ftClub );
            }

            return result;
        }

        /// <summary>
        /// Sets every listed club field to accept the external value, so the imported data
        /// overwrites the stored club for those fields.
        /// </summary>
        private void SynchronizeClub( IUnitOfWork uow, ExternalClub extClub, FencingClub ftClub )
        {
            // Synchronize the Club
            ClubSynchronizer syncer = new ClubSynchronizer( uow );
            syncer.SetSyncMode( ClubSyncFields.Name, ObjectSyncMode.AcceptExternal );
            syncer.SetSyncMode( ClubSyncFields.Abbreviation, ObjectSyncMode.AcceptExternal );
            syncer.SetSyncMode( ClubSyncFields.Division, ObjectSyncMode.AcceptExternal );
            syncer.SetSyncMode( ClubSyncFields.Country, ObjectSyncMode.AcceptExternal );
            syncer.SetSyncMode( ClubSyncFields.MemberNum, ObjectSyncMode.AcceptExternal );
            syncer.SetSyncMode( ClubSyncFields.Location, ObjectSyncMode.AcceptExternal );
            syncer.Synchronize( extClub, ftClub );
        }

        /// <summary>
        /// Turns every Person element into an ExternalPerson, parsing its attributes and then its
        /// USFA membership, weapon classifications and referee ratings from child elements. A
        /// Person with no attributes throws FTValidationException.
        /// </summary>
        public List<ExternalPerson> LoadPeople()
        {
            XmlNodeList perNodes = m_doc.SelectNodes( "/usfa:FencingData/usfa:PersonDatabase/usfa:Person", m_nsm );
            if ( perNodes == null )
            {
                s_log.Error( "Unable to get Person nodes" );
                throw new FTValidationException( FTErrorCode.Unknown );
            }

            List<ExternalPerson> result = new List<ExternalPerson>();
            foreach ( XmlNode perNode in perNodes )
            {
                if ( perNode.Attributes == null )
                {
                    s_log.Error( "No attributes on Person node" );
                    throw new FTValidationException( FTErrorCode.Unknown );
                }

                ExternalPerson extPer = new ExternalPerson();
                // Name fields start as empty strings rather than null, so later comparisons and
                // copies work when an attribute is absent or blank.
                extPer.FirstName = "";
                extPer.LastName = "";
                extPer.MiddleName = "";
                extPer.NickName = "";
                extPer.Suffix = "";
                foreach ( XmlAttribute att in perNode.Attributes )
                {
                    string val = att.Value?.Trim();
                    if ( string.IsNullOrEmpty( val ) )
                    {
                        continue;
                    }

                    switch ( att.Name )
                    {
                        case "PersonID":
                            extPer.ID = long.Parse( val );
                            break;
                        case "LastName":
                            extPer.LastName = val;
                            break;
                        case "FirstName":
                            extPer.FirstName = val;
                            break;
                        case "MiddleName":
                            extPer.MiddleName = val;
                            break;
                        case "NickName":
                            extPer.NickName = val;
                            break;
                        case "Suffix":
                            extPer.Suffix = val;
                            break;
                        case "Gender":
                            // Any value other than "M" sets IsMale to false, and only "L" marks
                            // left-handed.
                            extPer.IsMale = (val == "M");
                            break;
                        case "Handedness":
                            extPer.IsLeftHanded = (val == "L");
                            break;
                        case "BirthYear":
                            // Only a birth year is supplied, so the date is fixed to January 1;
                            // "1998" becomes 1998-01-01.
                            extPer.BirthDate = new DateTime( int.Parse( val ), 1, 1 );
                            break;
                        case "BirthdateVerified":
                            // The match is exact and case-sensitive, so only "True" sets the flag.
                            extPer.BDVerified = ( val == "True" );
                            break;
                        case "Country":
                            // Country codes are upper-cased and the form "TÜR" is normalized to
                            // "TUR" so it resolves to the same stored country.
                            string abbr = val.ToUpper();
                            if ( abbr == "TÜR" )
                            {
                                abbr = "TUR";
                            }
                            extPer.CountryAbbr = abbr;
                            break;
                        case "Division":
                            extPer.AuthDivAbbr = GetDivision( val );
                            break;
                        case "Club1":
                            extPer.Club1ID = long.Parse( val );
                            break;
                        case "Club2":
                            extPer.Club2ID = long.Parse( val );
                            break;
                        case "RegionID":
                            extPer.Region = int.Parse( val );
                            break;
                        case "ProfilePicture":
                            extPer.PhotoURL = val;
                            break;
                        case "RegistrationFeePaid":
                            // Parsed with the invariant culture so a value like "12.50" reads the
                            // same on any machine locale.
                            extPer.RegFeePaid = float.Parse( val, System.Globalization.CultureInfo.InvariantCulture );
                            break;
                    }
                }
                // A second club identical to the first is cleared to 0 so the person is not linked
                // to one club twice.
                if ( extPer.Club2ID == extPer.Club1ID )
                {
                    extPer.Club2ID = 0;
                }
                // A nickname equal to the first name carries no extra information and is blanked.
                if ( extPer.NickName == extPer.FirstName )
                {
                    extPer.NickName = "";
                }
                GetMembership( perNode, extPer );
                GetWeaponRatings( perNode, extPer );
                GetRefRatings( perNode, extPer );

                result.Add( extPer );
            }

            return result;
        }

        /// <summary>
        /// Reads the first Membership child whose Org is USFA; a person without one, or whose
        /// element has no attributes, gets no membership added.
        /// </summary>
        private void GetMembership( XmlNode perNode, ExternalPerson per )
        {
            XmlNode memNode = perNode.SelectSingleNode( "usfa:Memberships/usfa:Membership[@Org='USFA']", m_nsm );
            if ( memNode == null )
            {
                // The person is not a member of USFA
                return;
            }
            if ( memNode.Attributes == null )
            {
                return;
            }

            DateTime? expDate = null;
            bool localFence = false;
            bool regFence = false;
            foreach ( XmlAttribute att in memNode.Attributes )
            {
                string val = att.Value?.Trim();
                if ( string.IsNullOrEmpty( val ) )
                {
                    continue;
                }

                switch ( att.Name )
                {
                    case "Expires":
                        // An unparsable expiry date leaves the date null instead of failing the
                        // import.
                        if ( DateTime.TryParse( val, out DateTime expiry ) )
                        {
                            expDate = expiry;
                        }
                        break;
                    case "CanFenceLocal":
                        // bool.Parse accepts "True" or "False" in any case and throws on anything
                        // else.
                        localFence = bool.Parse( val );
                        break;
                    case "CanFenceRegional":
                        regFence = bool.Parse( val );
                        break;
                }
            }

            // The element's inner text is passed together with the expiry and fence flags.
            per.AddMembership( expDate, "USFA", memNode.InnerText, localFence, regFence );
        }

        /// <summary>
        /// Adds one USFA weapon rating per Classification child, with the element text as the
        /// rating value; elements without attributes are skipped.
        /// </summary>
        private void GetWeaponRatings( XmlNode perNode, ExternalPerson per )
        {
            XmlNodeList wepNodes = perNode.SelectNodes( "usfa:WeaponClassifications/usfa:Classification[@Org='USFA']", m_nsm );
            if ( wepNodes == null )
            {
                return;
            }

            foreach ( XmlNode wepNode in wepNodes )
            {
                if ( wepNode.Attributes == null )
                {
                    continue;
                }

                // The Weapon attribute must be present, since reading Value of a missing attribute
                // throws.
                string wepStr = wepNode.Attributes["Weapon"].Value;
                Weapon wep;
                // Any weapon name other than "Epee" or "Foil" is treated as Saber.
                if ( wepStr == "Epee" )
                {
                    wep = Weapon.Epee;
                }
                else if ( wepStr == "Foil" )
                {
                    wep = Weapon.Foil;
                }
                else
                {
                    wep = Weapon.Saber;
                }

                string rating = wepNode.InnerText;

                per.AddWeaponRating( wep, "USFA", rating );
            }
        }

        /// <summary>
        /// Same mapping as GetWeaponRatings, applied to Rating children under RefereeRatings and
        /// stored as referee ratings.
        /// </summary>
        private void GetRefRatings( XmlNode perNode, ExternalPerson per )
        {
            XmlNodeList wepNodes = perNode.SelectNodes( "usfa:RefereeRatings/usfa:Rating[@Org='USFA']", m_nsm );
            if ( wepNodes == null )
            {
                return;
            }

            foreach ( XmlNode wepNode in wepNodes )
            {
                if ( wepNode.Attributes == null )
                {
                    continue;
                }

                string wepStr = wepNode.Attributes["Weapon"].Value;
                Weapon wep;
                if ( wepStr == "Epee" )
                {
                    wep = Weapon.Epee;
                }
                else if ( wepStr == "Foil" )
                {
                    wep = Weapon.Foil;
                }
                else
                {
                    wep = Weapon.Saber;
                }

                string rating = wepNode.InnerText;

                per.AddRefRating( wep, "USFA", rating );
            }
        }

        /// <summary>
        /// Maps the exported division name to the stored abbreviation and prefixes it with "USFA|";
        /// for example "North Texas" becomes "USFA|North TX". Names not listed pass through
        /// unchanged, so "Alaska" becomes "USFA|Alaska".
        /// </summary>
        private string GetDivision( string extAbbr )
        {
            string ftAbbr;
            switch ( extAbbr )
            {
                case "US Fencing":
                    ftAbbr = "";
                    break;
                case "Border Texas":
                    ftAbbr = "Border TX";
                    break;
                case "Central California":
                    ftAbbr = "Central CA";
                    break;
                case "Central Florida":
                    ftAbbr = "Central FL";
                    break;
                case "Central Pennsylvania":
                    ftAbbr = "Central PA";
                    break;
                case "Columbus":
                    ftAbbr = "Columbus OH";
                    break;
                case "Gateway Florida":
                    ftAbbr = "Gateway FL";
                    break;
                case "Gold Coast Florida":
                    ftAbbr = "Gold Coast";
                    break;
                case "Green Mountain":
                    ftAbbr = "Green Mt.";
                    break;
                case "Hudson-Berkshire":
                    ftAbbr = "Huds-Berks";
                    break;
                case "Inland Empire":
                    ftAbbr = "Inland Emp";
                    break;
                case "Metropolitan NYC":
                    ftAbbr = "Metro NYC";
                    break;
                case "Mountain Valley":
                    ftAbbr = "Mt. Valley";
                    break;
                case "Nebraska-South Dakota":
                    ftAbbr = "Nebr-S.Dak";
                    break;
                case "North Carolina":
                    ftAbbr = "N. Carolina";
                    break;
                case "North Texas":
                    ftAbbr = "North TX";
                    break;
                case "Northeast Pennsylvania":
                    ftAbbr = "Northeast PA";
                    break;
                case "Northern California":
                    ftAbbr = "Northern CA";
                    break;
                case "Northern Ohio":
                    ftAbbr = "Northern OH";
                    break;
                case "Plains Texas":
                    ftAbbr = "Plains TX";
                    break;
                case "San Bernardino":
                    ftAbbr = "San Bern'do";
                    break;
                case "South Carolina":
                    ftAbbr = "S. Carolina";
                    break;
                case "South Jersey":
                    ftAbbr = "S. Jersey";
                    break;
                case "South Texas":
                    ftAbbr = "South TX";
                    break;
                case "Southern California":
                    ftAbbr = "Southern CA";
                    break;
                case "Southwest Ohio":
                    ftAbbr = "Southwest OH";
                    break;
                case "Utah-Southern Idaho":
                    ftAbbr = "Utah-S.Idaho";
                    break;
                case "Westchester-Rockland":
                    ftAbbr = "West-Rock";
                    break;
                case "Western New York":
                    ftAbbr = "Western NY";
                    break;
                case "Western Pennsylvania":
                    ftAbbr = "Western PA";
                    break;
                case "Western Washington":
                    ftAbbr = "Western WA";
                    break;
                default:
                    ftAbbr = extAbbr;
                    break;
            }
            return $"USFA|{ftAbbr}";
        }

        /// <summary>
        /// Matches each external person to a stored person, asks the responder about ambiguous
        /// ones, then creates or synchronizes each person, applies any changed registration fee,
        /// and persists. Returns a map from external person ID to stored person, or null if the
        /// responder declines, in which case nothing has been persisted yet.
        /// </summary>
        public Dictionary<long, Person> ImportPeople( IUnitOfWork uow,
            List<ExternalPerson> toImport, Dictionary<long, FencingClub> clubMap, IUsfaXmlImportResponder resp )
        {
            ICountryRepository countryRepo = IoC.Resolve<ICountryRepository>();
            IDivisionRepository divRepo = IoC.Resolve<IDivisionRepository>();
            IPersonRepository perRepo = IoC.Resolve<IPersonRepository>();
            IAuthorityRepository authRepo = IoC.Resolve<IAuthorityRepository>();

            EditPersonHelper editHelper = new EditPersonHelper( uow );

            Dictionary<ExternalPerson, Person> matches = new Dictionary<ExternalPerson, Person>();
            Dictionary<ExternalPerson, IEnumerable<Person>> similar = new Dictionary<ExternalPerson, IEnumerable<Person>>();

            foreach ( ExternalPerson xp in toImport )
            {
                // First just look by member num
                Person ftPer = null;
                // The member number lookup only uses a membership whose authority abbreviation
                // equals the tournament's authority; without one, matching falls back to names.
                ExternalMembership ourMem = xp.Memberships.FirstOrDefault( m => m.AuthAbbr == m_tournament.Authority.Abbreviation );
                if ( ourMem != null )
                {
                    ftPer = perRepo.GetByMemberNum( uow, m_tournament.Authority, ourMem.MemberNum );
                }

                if ( ftPer != null )
                {
                    // We already have this person
                    matches.Add( xp, ftPer );
                }
                else
                {
                    // New person, or we don't have member # recorded. Look for similar
                    IEnumerable<Person> similarPers = editHelper.GetSimilarPeople( xp.FirstName, xp.LastName, xp.NickName, xp.IsMale, 0 );
                    if ( similarPers.Any() )
                    {
                        // The person has a similar name to one or more other people
                        if ( similarPers.Count() == 1 )
                        {
                            // Only one other person, assume same person
                            matches.Add( xp, similarPers.First() );
                        }
                        else
                        {
                            // There are multiple similar people, record for review by the user
                            similar.Add( xp, similarPers );
                        }
                    }
                    else
                    {
                        // Add as a new person
                        matches.Add( xp, null );
                    }
                }
            }

            if ( similar.Any() )
            {
                // Ask how to resolve duplicates
                Dictionary<ExternalPerson, Person> merges = resp.MatchSimilarPeople( similar, clubMap );
                if ( merges == null )
                {
                    return null;
                }
                foreach ( ExternalPerson xp in merges.Keys )
                {
                    matches.Add( xp, merges[xp] );
                }
            }

            // Load weapon and ref ratings into our format
            IAuthorityData authData = AuthDataFactory.GetAuthData( m_tournament.Authority.Abbreviation );

            // Now complete the updates and imports
            Dictionary<long, Person> result = new Dictionary<long, Person>();
            foreach ( ExternalPerson xp in matches.Keys )
            {
                Person ftPer = matches[xp];
                if ( ftPer == null )
                {
                    // New
                    ftPer = new Person();
                    ftPer.LastName = xp.LastName;
                    ftPer.FirstName = xp.FirstName;
                    ftPer.MiddleName = xp.MiddleName;
                    ftPer.Suffix = xp.Suffix;
                    ftPer.NickName = xp.NickName;
                    // Unknown gender defaults to male, unknown handedness to right-handed, and
                    // unknown region to 0.
                    ftPer.IsMale = xp.IsMale ?? true;
                    ftPer.BirthDate = xp.BirthDate;
                    ftPer.BirthdateVerified = (xp.BDVerified.HasValue ? xp.BDVerified.Value : false);
                    ftPer.IsLeftHanded = xp.IsLeftHanded ?? false;
                    ftPer.Photo = xp.PhotoURL;

                    ftPer.Country = countryRepo.GetByAbbr( uow, xp.CountryAbbr );
                    ftPer.Division = divRepo.GetByAuthDivStr( uow, xp.AuthDivAbbr );
                    ftPer.Region = xp.Region ?? 0;
                    // Club links are set only when the club ID is in the map built by ImportClubs;
                    // unmatched IDs leave the club unset.
                    if ( clubMap.ContainsKey( xp.Club1ID ) )
                    {
                        ftPer.Club1 = clubMap[xp.Club1ID];
                    }
                    if ( clubMap.ContainsKey( xp.Club2ID ) )
                    {
                        ftPer.Club2 = clubMap[xp.Club2ID];
                    }

                    // Only the membership for the tournament's authority is copied onto the new
                    // person.
                    ExternalMembership ourMan = xp.Memberships.FirstOrDefault( m => m.AuthAbbr == m_tournament.Authority.Abbreviation );
                    if ( ourMan != null )
                    {
                        Membership mem = new Membership( m_tournament.Authority );
                        mem.MemberNum = ourMan.MemberNum;
                        mem.CanFenceLocal = ourMan.CanFenceLocal;
                        mem.CanFenceRegional = ourMan.CanFenceRegional;
                        ftPer.AddMembership( mem );
                    }

                    foreach ( ExternalRating xr in xp.WeaponRatings )
                    {
                        if ( !string.IsNullOrEmpty( xr.Value ) )
                        {
                            try
                            {
                                // A factory that throws on an unrecognized rating leaves that
                                // weapon unrated rather than stopping the import.
                                var ftRating = authData.WeaponRatingFactory.Create( xr.Weapon, xr.Value, uow, authRepo );
                                ftPer.SetWeaponRating( ftRating );
                            }
                            catch ( Exception )
                            {
                                // Ignore invalid ratings
                            }
                        }
                    }

                    foreach ( ExternalRating xr in xp.RefRatings )
                    {
                        if ( !string.IsNullOrEmpty( xr.Value ) )
                        {
                            try
                            {
                                var ftRating = authData.RefRatingFactory.Create( xr.Weapon, xr.Value, m_tournament.Authority );
                                ftPer.SetRefRating( ftRating );
                            }
                            catch ( Exception )
                            {
                                // Ignore invalid ratings
                            }
                        }
                    }
                }
                else
                {
                    SynchronizePerson( uow, xp, ftPer, clubMap );
                }

                // Applies to both new and matched people: a difference of a cent or more is logged
                // and replaced; for example stored 25.00 and imported 30.00 logs the change and
                // stores 30.00, while 25.00 and 25.004 leaves it alone.
                if ( xp.RegFeePaid.HasValue )
                {
                    float ftFeePaid = m_tournament.GetRegFeePaid( ftPer );
                    if ( Math.Abs( ftFeePaid - xp.RegFeePaid.Value ) >= .01 )
                    {
                        // Amounts are formatted with the "C" currency format, so the log text
                        // follows the current culture.
                        m_log.Add( new SyncLogEntry( $"{ftPer.LastName}, {ftPer.FirstName}",
                            SyncLogField.RegFeePaid, ftFeePaid.ToString( "C" ), xp.RegFeePaid.Value.ToString( "C" ), "" ) );
                        m_tournament.SetRegFeePaid( ftPer, xp.RegFeePaid.Value );
                    }
                }

                // One transaction per person, so people persisted earlier remain if a later one
                // fails.
                uow.BeginTransaction();
                perRepo.Persist( uow, ftPer );
                uow.EndTransaction();

                result.Add( xp.ID, ftPer );
            }

            return result;
        }

        /// <summary>
        /// Sets the listed person fields and both rating kinds to accept the external value before
        /// synchronizing; entries describing changes go into the shared log.
        /// </summary>
        private void SynchronizePerson( IUnitOfWork uow, ExternalPerson extPer, Person ftPer,
            Dictionary<long, FencingClub> clubMap )
        {
            // Synchronize the person
            PersonSynchronizer syncer = new PersonSynchronizer( uow );
            syncer.SetSyncMode( PersonSyncFields.LastName, ObjectSyncMode.AcceptExternal );
            syncer.SetSyncMode( PersonSyncFields.FirstName, ObjectSyncMode.AcceptExternal );
            syncer.SetSyncMode( PersonSyncFields.MiddleName, ObjectSyncMode.AcceptExternal );
            syncer.SetSyncMode( PersonSyncFields.NickName, ObjectSyncMode.AcceptExternal );
            syncer.SetSyncMode( PersonSyncFields.Suffix, ObjectSyncMode.AcceptExternal );
            syncer.SetSyncMode( PersonSyncFields.IsMale, ObjectSyncMode.AcceptExternal );
            syncer.SetSyncMode( PersonSyncFields.IsLeftHanded, ObjectSyncMode.AcceptExternal );
            syncer.SetSyncMode( PersonSyncFields.BirthDate, ObjectSyncMode.AcceptExternal );
            syncer.SetSyncMode( PersonSyncFields.BDVerified, ObjectSyncMode.AcceptExternal );
            syncer.SetSyncMode( PersonSyncFields.PhotoURL, ObjectSyncMode.AcceptExternal );
            // Club fields are given the accept-external mode only when some clubs were imported;
            // with an empty map they keep the synchronizer's own default mode.
            if ( clubMap.Any() )
            {
                syncer.SetSyncMode( PersonSyncFields.Club1, ObjectSyncMode.AcceptExternal );
                syncer.SetSyncMode( PersonSyncFields.Club2, ObjectSyncMode.AcceptExternal );
            }
            syncer.SetSyncMode( PersonSyncFields.Region, ObjectSyncMode.AcceptExternal );
            syncer.SetSyncMode( PersonSyncFields.Division, ObjectSyncMode.AcceptExternal );
            syncer.SetSyncMode( PersonSyncFields.Country, ObjectSyncMode.AcceptExternal );

            syncer.SetSyncMode( PersonSyncFields.WeaponRatings, ObjectSyncMode.AcceptExternal );
            syncer.SetSyncMode( PersonSyncFields.RefereeRatings, ObjectSyncMode.AcceptExternal );

            // The last argument (bSyncRefExp) is passed as true to PersonSynchronizer.
            syncer.Synchronize( extPer, ftPer, clubMap, m_log, true );
        }

        /// <summary>
        /// Adds each listed referee who maps to an imported person and is not already a tournament
        /// referee, logging each addition; existing referees are never removed.
        /// </summary>
        public void LoadReferees( Dictionary<long, Person> people )
        {
            XmlNodeList refNodes = m_doc.SelectNodes( "/usfa:FencingData/usfa:Tournament/usfa:Referees/usfa:Referee", m_nsm );
            if ( refNodes == null )
            {
                s_log.Error( "Unable to get Referee nodes" );
                throw new FTValidationException( FTErrorCode.Unknown );
            }

            List<long> importRefs = new List<long>();
            foreach ( XmlNode refNode in refNodes )
            {
                if ( refNode.Attributes != null && refNode.Attributes["PersonID"] != null )
                {
                    // Referee elements with a missing or non-numeric PersonID are skipped
                    // silently.
                    if ( long.TryParse( refNode.Attributes["PersonID"].Value, out long id ) )
                    {
                        importRefs.Add( id );
                    }
                }
            }

            // Add any refs that we don't have
            foreach ( long id in importRefs )
            {
                // IDs that did not come through ImportPeople cannot be resolved to a Person and
                // are ignored.
                if ( people.ContainsKey( id ) )
                {
                    Person refPer = people[id];
                    if ( m_tournament.Referees.SingleOrDefault( r => r.Person == refPer ) == null )
                    {
                        m_log.Add( new SyncLogEntry( $"{refPer.LastName}, {refPer.FirstName}", SyncLogField.RefereeAdded,
                            "", "Added to tournament", "" ) );
                        m_tournament.AddReferee( refPer );
                    }
                }
            }
        }

        /// <summary>
        /// For every event that has not started, updates its start time from the file and
        /// reconciles its registrations, building team or individual registration lists from the
        /// matching Event element.
        /// </summary>
        public void UpdateEvents( IUnitOfWork uow, Dictionary<long, Person> people,
            Dictionary<long, FencingClub> clubs,
            List<FencingEvent> events,
            IUsfaXmlImportResponder resp )
        {
            ICountryRepository countryRepo = IoC.Resolve<ICountryRepository>();
            IDivisionRepository divRepo = IoC.Resolve<IDivisionRepository>();

            XmlNodeList eventNodes = m_doc.SelectNodes( "/usfa:FencingData/usfa:Tournament/usfa:Events/usfa:Event", m_nsm );
            if ( eventNodes == null )
            {
                s_log.Error( "Unable to get Event nodes" );
                throw new FTValidationException( FTErrorCode.Unknown );
            }

            foreach ( FencingEvent ftEvent in events )
            {
                // Started events are left untouched so a running event's competitors and seeding
                // are not changed.
                if ( ftEvent.IsStarted )
                {
                    continue;
                }

                // The event is located by its external ID inside the XPath predicate; an event
                // with no matching element is logged as a warning and skipped.
                XmlNode eventNode = m_doc.SelectSingleNode( "/usfa:FencingData/usfa:Tournament/usfa:Events/usfa:Event[@EventID='" + ftEvent.ExternalID + "']", m_nsm );
                if ( eventNode == null )
                {
                    s_log.Warn( "Unable to find Event node for event " + ftEvent.ExternalID );
                    continue;
                }

                if ( eventNode.Attributes != null && eventNode.Attributes["EventDateTime"] != null )
                {
                    // DateTime.Parse uses the current culture and throws on an unreadable value; a
                    // differing time is logged and replaces the stored one.
                    DateTime extDT = DateTime.Parse( eventNode.Attributes["EventDateTime"].Value );
                    if ( !ftEvent.DateAndTime.Equals( extDT ) )
                    {
                        m_log.Add( new SyncLogEntry( resp.GetEventName( ftEvent ), SyncLogField.EventStartTime,
                            ftEvent.DateAndTime.ToShortDateString() + " " + ftEvent.DateAndTime.ToShortTimeString(),
                            extDT.ToShortDateString() + " " + extDT.ToShortTimeString(), "" ) );
                        ftEvent.DateAndTime = extDT;
                    }
                }

                if ( ftEvent.IsTeam )
                {
                    List<ImportedTeam> teams = new List<ImportedTeam>();
                    XmlNodeList regNodes = eventNode.SelectNodes( "usfa:TeamReg", m_nsm );
                    if ( regNodes != null )
                    {
                        foreach ( XmlNode regNode in regNodes )
                        {
                            // Team registrations without a TeamID are skipped; the TeamName and
                            // TeamCaptain attributes are then read without a presence check and
                            // must exist.
                            if ( regNode.Attributes == null || regNode.Attributes["TeamID"] == null )
                            {
                                continue;
                            }

                            ImportedTeam it = new ImportedTeam();
                            it.ID = int.Parse( regNode.Attributes["TeamID"].Value );
                            it.TeamName = regNode.Attributes["TeamName"].Value;
                            it.TeamCaptain = regNode.Attributes["TeamCaptain"].Value;
                            if ( regNode.Attributes["TeamClub"] != null )
                            {
                                // A club ID not found in the imported club map leaves the team's
                                // club unset.
                                long clubID = long.Parse( regNode.Attributes["TeamClub"].Value );
                                if ( clubs.ContainsKey( clubID ) )
                                {
                                    it.Club = clubs[clubID];
                                }
                            }

                            if ( regNode.Attributes["TeamDivision"] != null )
                            {
                                string divAbbr = GetDivision( regNode.Attributes["TeamDivision"].Value );
                                it.Division = divRepo.GetByAuthDivStr( uow, divAbbr );
                            }

                            if ( regNode.Attributes["TeamCountry"] != null )
                            {
                                string abbr = regNode.Attributes["TeamCountry"].Value.ToUpper();
                                if ( abbr == "TÜR" )
                                {
                                    abbr = "TUR";
                                }
                                it.Country = countryRepo.GetByAbbr( uow, abbr );
                            }

                            if ( regNode.Attributes["EventFeePaid"] != null )
                            {
                                it.FeePaid = float.Parse( regNode.Attributes["EventFeePaid"].Value, System.Globalization.CultureInfo.InvariantCulture );
                            }

                            XmlNodeList fencerNodes = regNode.SelectNodes( "usfa:TeamFencer", m_nsm );
                            if ( fencerNodes != null )
                            {
                                foreach ( XmlNode fencerNode in fencerNodes )
                                {
                                    // Team members whose PersonID was not imported are left out of
                                    // the team.
                                    if ( fencerNode.Attributes["PersonID"] != null )
                                    {
                                        long persID = long.Parse( fencerNode.Attributes["PersonID"].Value );
                                        if ( people.ContainsKey( persID ) )
                                        {
                                            it.People.Add( people[persID] );
                                        }
                                    }
                                }
                            }

                            teams.Add( it );
                        }

                    }

                    ProcessTeamRegistrations( ftEvent, teams, resp);
                }
                else
                {
                    Dictionary<Person, float?> regList = new Dictionary<Person, float?>();
                    XmlNodeList regNodes = eventNode.SelectNodes( "usfa:Reg", m_nsm );
                    if ( regNodes != null )
                    {
                        foreach ( XmlNode regNode in regNodes )
                        {
                            // Registrations without a PersonID are skipped, and those whose person
                            // was not imported are dropped at the map check below.
                            if ( regNode.Attributes == null || regNode.Attributes["PersonID"] == null )
                            {
                                continue;
                            }

                            long persID = long.Parse( regNode.Attributes["PersonID"].Value );
                            float? feePaid = null;
                            if ( regNode.Attributes["EventFeePaid"] != null )
                            {
                                feePaid = float.Parse( regNode.Attributes["EventFeePaid"].Value, System.Globalization.CultureInfo.InvariantCulture );
                            }

                            if ( people.ContainsKey( persID ) )
                            {
                                // The same person registered twice in one event would make this
                                // Add throw.
                                regList.Add( people[persID], feePaid );
                            }
                        }
                    }

                    ProcessRegistrations( ftEvent, regList, resp );
                }
            }
        }

        /// <summary>
        /// Reconciles an individual event's competitors with the imported registrations: listed
        /// competitors have their event fee updated, unlisted ones still absent are scratched, and
        /// listed people not yet in the event are added before reseeding.
        /// </summary>
        private void ProcessRegistrations( FencingEvent ev, Dictionary<Person, float?> registrations, IUsfaXmlImportResponder resp )
        {
            // Process the fencers on our list
            foreach ( Competitor comp in ev.AllCompetitors )
            {
                // Note-- only works for individuals
                Person per = comp.EventFencers.First().Fencer;
                if ( registrations.ContainsKey( per ) )
                {
                    // Check fee paid
                    float? feePaid = registrations[per];
                    if ( feePaid.HasValue )
                    {
                        float eventFeePaid = feePaid.Value;
                        // Fee changes use the same one-cent tolerance as registration fees.
                        if ( Math.Abs( eventFeePaid - comp.EventFeePaid ) >= .01 )
                        {
                            string per_name = $"{per.LastName}, {per.FirstName} in {resp.GetEventName( ev )}";
                            m_log.Add( new SyncLogEntry( per_name, SyncLogField.EventFeePaid, comp.EventFeePaid.ToString( "C" ), eventFeePaid.ToString( "C" ), ""));
                            comp.EventFeePaid = eventFeePaid;
                        }
                    }

                    // Remove from the list
                    registrations.Remove( per );
                }
                else
                {
                    // Competitor is not on the list
                    if ( comp.CheckInState == CheckInState.Absent )
                    {
                        // Not checked in, scratch
                        string per_name = $"{per.LastName}, {per.FirstName} in {resp.GetEventName( ev )}";
                        m_log.Add( new SyncLogEntry( per_name, SyncLogField.FencerStatusInEvent, "Absent", "Scratched", "" ) );
                        comp.CheckInState = CheckInState.Scratched;
                    }
                }
            }

            // Any remaining people on the imported list get added
            //-- they may get added before or after reseeding. Either is OK.
            ev.AcceptVisitor( this, registrations, resp );

            // Re-seed
            // -- New Fencers are "absent", so would get put at end of rating and excluded in the DE bracket
            ev.DoInitialSeeding( true, true );
        }

        /// <summary>
        /// Teams are matched only by external ID: new ones are added and existing ones are left as
        /// they are, with none updated or scratched.
        /// </summary>
        private void ProcessTeamRegistrations( FencingEvent ev, List<ImportedTeam> registrations, IUsfaXmlImportResponder resp )
        {
            // -- Can't update team members, so can't match by membership. Not sure if we can capture
            //-- a scratch from a paper-based scoresheet

            // Now import the event participants
            List<ImportedTeam> importTeams = new List<ImportedTeam>();
            foreach ( ImportedTeam it in registrations )
            {
                // A team counts as already present when some competitor has the same external ID.
                if ( null == ev.AllCompetitors.FirstOrDefault( c => c.ExternalID == it.ID ) )
                {
                    importTeams.Add( it );
                }
            }

            // The event dispatches to VisitTeamEvent with the new teams list and the responder.
            ev.AcceptVisitor( this, importTeams, resp );

            // Re-seed
            // -- New Fencers are "absent", so would get put at end of rating and excluded in the DE bracket
            ev.DoInitialSeeding( true, true );
        }

        /// <summary>
        /// Holds one team registration parsed from the file until it is turned into a Team in
        /// VisitTeamEvent.
        /// </summary>
        private class ImportedTeam
        {
            public ImportedTeam()
            { 
                People = new List<Person>();
            }

            public int ID { get; set; }
            public string TeamName { get; set; }
            public string TeamCaptain { get; set; }
            public FencingClub Club { get; set; }
            public Division Division { get; set; }
            public Country Country { get; set; }
            public float? FeePaid { get; set; }
            /// <summary>
            /// The member list is created in the constructor and the property has no setter, so
            /// callers add to it but cannot replace it.
            /// </summary>
            public List<Person> People { get; }
        }

        /// <summary>
        /// Expects args[0] to be the person-to-fee map and args[1] the responder, as passed by
        /// ProcessRegistrations; each person is added as absent, gets the fee when one was given,
        /// and is logged.
        /// </summary>
        public object VisitIndividualEvent( IndividualEvent ev, params object[] args )
        {
            Dictionary<Person, float?> people = (Dictionary<Person, float?>)args[0];
            IUsfaXmlImportResponder resp = (IUsfaXmlImportResponder)args[1];
            foreach ( Person per in people.Keys )
            {
                Individual indiv = ev.AddFencer( per, CheckInState.Absent );
                if ( people[per].HasValue )
                {
                    indiv.EventFeePaid = people[per].Value;
                }

                string per_name = $"{per.LastName}, {per.FirstName} in {resp.GetEventName(ev)}";
                m_log.Add( new SyncLogEntry( per_name, SyncLogField.FencerStatusInEvent, "", "Added", ""));
            }
            return null;
        }

        /// <summary>
        /// Expects args[0] to be the list of imported teams and args[1] the responder; each becomes
        /// a new absent Team with a zero registration fee, an event fee defaulting to 0, its
        /// members added, and a log entry.
        /// </summary>
        public object VisitTeamEvent( TeamEvent ev, params object[] args )
        {
            List<ImportedTeam> teams = (List<ImportedTeam>)args[0];
            IUsfaXmlImportResponder resp = (IUsfaXmlImportResponder)args[1];
            foreach ( ImportedTeam iteam in teams )
            {
                Team team = new Team( ev );
                team.ExternalID = iteam.ID;
                team.EventFeePaid = iteam.FeePaid ?? 0;
                team.RegFeePaid = 0;
                team.CheckInState = CheckInState.Absent;
                team.Name = iteam.TeamName;
                team.Captain = iteam.TeamCaptain;
                // Club, division and country are passed as found, which may be null when the file
                // lacked them or the lookup failed.
                team.SetClub( iteam.Club );
                team.SetDivision( iteam.Division );
                team.SetCountry( iteam.Country );

                foreach ( Person per in iteam.People )
                {
                    team.AddFencer( per );
                }

                ev.AddTeam( team, CheckInState.Absent, true );

                string log_name = $"{team.Name} in {resp.GetEventName( ev )}";
                m_log.Add( new SyncLogEntry( log_name, SyncLogField.TeamAdded, "", "Added", ""));
            }

            return null;
        }
    }
}
